/*
 * Drives the drink tab through the console device as a user would, then checks both the screen
 * text and Settings.Current after each step. OnDrinkTab starts the app past the splash and opens
 * the tab, and WithWeight builds on it by typing a weight and confirming it. Level reads the water
 * layer's size from the screen. Settings.Current is read right after a tap returns, so each
 * assertion sees the state the app stored while handling that tap.
 */
using FenviVio.Daily.Droid;
using Xunit;

namespace Daily.Tests
{
    public class DrinkTests
    {
        /// <summary>
        /// The caller owns the returned run and must dispose it.
        /// </summary>
        static AppRun OnDrinkTab()
        {
            var app = AppRun.Started();
            app.Tap("button_trinken");
            return app;
        }

        static AppRun WithWeight(int weight)
        {
            var app = OnDrinkTab();
            app.Type("#weighTextBox", weight.ToString());
            // The pattern matches the first menu line with a quoted title, so the same tap works
            // whichever title the menu item shows.
            app.Tap("menu \"");
            return app;
        }

        /// <summary>
        /// Takes the rest of the "#amountLinearLayout " line, such as "480x80", or "none" when the
        /// layout is absent, as it is at zero liters.
        /// </summary>
        static string Level(AppRun app) => app.Screen.Contains("#amountLinearLayout")
            ? app.Screen.Split("#amountLinearLayout ")[1].Split('\n')[0] : "none";

        [Fact]
        public void DrinkJob_EnterTheWeight_AddAGlass_AndTheWaterRises()
        {
            using var app = OnDrinkTab();
            Assert.Contains("menu \"Organise my day\" enabled", app.Screen);
            Assert.Contains("scroll 800", app.Screen);
            Assert.Contains("#weighTextBox \"75\"", app.Screen);

            app.Type("#weighTextBox", "80");
            Assert.Contains("keyboard: shown", app.Screen);
            var screen = app.Tap("menu \"");
            Assert.Equal(80, Settings.Current.Weight);
            Assert.Contains("menu \"Weight\" enabled", screen);
            Assert.Contains("scroll 0", screen);
            // 2.8 for 80 kg, with 2.1 as the cap for 60 kg in the glasses test, fits 0.035 liters
            // per kilogram.
            Assert.Contains("#amountTextView \"2.8\"", screen);
            Assert.Contains("#numberPickerSize value 0.5l of 0.2l 0.4l 0.5l 0.75l 1l 2l", screen);
            Assert.DoesNotContain("keyboard", screen);

            app.Tap("#imageButtonAdd");
            Assert.Equal(0.5f, Settings.Current.LitersDrunkToday);
            // 0.5 of a 2.8 target gives 0.5 / 2.8 × 450 ≈ 80.4, shown as 80; the 60 kg case gives
            // 2 / 2.1 × 450 ≈ 428.6, shown as 428.
            Assert.Equal("480x80", Level(app));
        }

        [Fact]
        public void WeightCheck_EnablesTheMenuItemOnlyFrom10To249()
        {
            using var app = OnDrinkTab();
            // 10 and 249 are the accepted bounds; an empty or non-numeric entry also disables the
            // item.
            foreach (var (typed, enabled) in new[] { ("9", false), ("10", true), ("249", true), ("250", false), ("", false), ("7a", false) })
            {
                app.Type("#weighTextBox", typed);
                Assert.Contains("menu \"Organise my day\" " + (enabled ? "enabled" : "disabled"), app.Screen);
            }
            // The last entry, "7a", is invalid, so the tap stores nothing and Weight keeps 0,
            // although the box first showed 75.
            app.Tap("menu \"");
            Assert.Contains("scroll 800", app.Screen);
            Assert.Equal(0, Settings.Current.Weight);
        }

        [Fact]
        public void Glasses_AreKeptBetweenZeroAndTheTarget()
        {
            using var app = WithWeight(60);
            app.Type("#numberPickerSize", "2l");
            // Subtracting at zero stays at zero and removes the water layer.
            app.Tap("#imageButtonSubtract");
            Assert.Equal(0f, Settings.Current.LitersDrunkToday);
            Assert.Equal("none", Level(app));

            app.Tap("#imageButtonAdd");
            Assert.Equal(2f, Settings.Current.LitersDrunkToday);
            Assert.Equal("480x428", Level(app));
            // A second 2 l glass would make 4 l, but the total stops at the 2.1 l target.
            app.Tap("#imageButtonAdd");
            Assert.Equal(2.1f, Settings.Current.LitersDrunkToday);
            Assert.Equal("480x450", Level(app));

            app.Type("#numberPickerSize", "0.75l");
            app.Tap("#imageButtonSubtract");
            // 2.1 − 0.75 = 1.35, compared to three decimals because of float rounding.
            Assert.Equal(1.35f, Settings.Current.LitersDrunkToday, 3);
        }

        [Fact]
        public void GlassSize_IsKeptInSettings_AndShownOnTheNextStart()
        {
            using var app = WithWeight(70);
            app.Type("#numberPickerSize", "1l");
            // In the list 0.2l, 0.4l, 0.5l, 0.75l, 1l, 2l, "1l" is index 4.
            Assert.Equal(4, Settings.Current.LastDrinkIndex);
            app.Do("quit");

            // A new run on the same data folder loads the settings saved by the first.
            using var again = AppRun.Started(app.DataDir);
            Assert.Contains("#numberPickerSize value 1l", again.Tap("button_trinken"));
        }

        [Fact]
        public void Keyboard_HidesOnATouchOfTheScrollView_OrWhenTheTabIsLeft()
        {
            using var app = WithWeight(70);
            app.Tap("menu \"Weight\"");
            Assert.Contains("scroll 800", app.Screen);
            Assert.Contains("menu \"Organise my day\"", app.Screen);

            app.Tap("#weighTextBox");
            // Editing the weight again empties the box.
            Assert.Contains("#weighTextBox \"\"", app.Screen);
            Assert.Contains("keyboard: shown", app.Screen);
            Assert.DoesNotContain("keyboard", app.Tap("#drinkScrollView"));

            app.Tap("#weighTextBox");
            Assert.DoesNotContain("keyboard", app.Tap("button_essen"));
            // The box is still empty, so the menu item is disabled when the tab comes back.
            Assert.Contains("menu \"Organise my day\" disabled", app.Tap("button_trinken"));
        }
    }
}
