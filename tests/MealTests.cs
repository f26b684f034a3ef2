/*
 * Checks the meal tab, where Breakfast, Lunch and Dinner each have an expand button that opens a
 * list of protein images and a start/stop button that runs the meal. Many nodes share one id, so
 * each tap passes a section title or "#LinearOfImages" as the after-text to pick the node below
 * it. Pick chains both taps to choose a protein for one meal. Tests that need past times quit the
 * app, edit Settings.Current, call SaveToXml and then start a new run on the same data folder, so
 * the app loads the edited times.
 */
using System;
using Android.App;
using FenviVio.Daily.Droid;
using Xunit;

namespace Daily.Tests
{
    public class MealTests
    {
        static AppRun OnMealTab(string dataDir = null)
        {
            var app = AppRun.Started(dataDir);
            app.Tap("button_essen");
            return app;
        }

        static void Pick(AppRun app, string meal, string proteinImage)
        {
            // The search starts at the line with the quoted meal title, so the first expand button
            // below it is the one tapped.
            app.Tap("#ExpandCollapseButton", "\"" + meal + "\"");
            // Searching below "#LinearOfImages" hits the open list rather than a header that
            // already shows the same image.
            app.Tap("image " + proteinImage, "#LinearOfImages");
        }

        /// <summary>
        /// All text from the first "dialog:" on; without a dialog IndexOf gives −1 and Substring
        /// throws.
        /// </summary>
        static string Dialog(AppRun app) => app.Screen.Substring(app.Screen.IndexOf("dialog:"));

        [Fact]
        public void MealJob_PickAProtein_StartTheMeal_AndStopIt()
        {
            using var app = OnMealTab();
            var screen = app.Tap("#ExpandCollapseButton", "\"Breakfast\"");
            // An open section rotates its icon by 45 degrees and draws an outline with a notch
            // under the button, in the section's color.
            Assert.Contains("image Settings 96x96 tint #FF59D5FF rotation 45", screen);
            Assert.Contains("drew path M0,1.5 L64.5,1.5 L90,27 L115.5,1.5 L480,1.5 (stroke #FF59D5FF", screen);
            Assert.Contains("#txtTitle1 \"Cottage \"", screen);
            Assert.Contains("#txtTitle2 \"cheese\"", screen);
            // Splitting the list's text by "ImageButtonWithText" gives one piece more than there
            // are buttons, so 17 proteins are listed.
            Assert.Equal(17, screen.Split("#LinearOfImages")[1].Split("\"Lunch\"")[0].Split("ImageButtonWithText").Length - 1);

            // Choosing a protein closes the list and shows the chosen image and title in the
            // header.
            screen = app.Tap("image Mnf_Eggs", "#LinearOfImages");
            Assert.DoesNotContain("#LinearOfImages", screen);
            Assert.Contains("image Mnf_Eggs 96x96 tint #FF59D5FF 96x96", screen);
            Assert.Contains("#txtTitle1 \"Eggs\" color #FF59D5FF", screen);

            app.Tap("#StartStopButton", "\"Breakfast\"");
            Assert.StartsWith("dialog: Meals: Enjoy your meal. Start with the protein.", Dialog(app));
            // Starting schedules an alarm 50 minutes ahead, whose broadcast carries the ten-minute
            // message.
            Assert.Contains("alarm at " + DateTime.Now.AddMinutes(50).ToString("HH:mm"), app.Screen);
            Assert.Contains("broadcast component=MyBroadcastReceiver extras {action=Meals, body=Ten minutes of your meal are left.}", app.Screen);
            screen = app.Tap("button \"OK\"");
            Assert.Contains("#MealTimePrefixStartTextView \"at\"", screen);
            // The start time is shown as the stored start in lower-case short time.
            Assert.Contains("#MealTimeTextView \"" + Settings.Current.MealStartDateTimes[0].ToShortTimeString().ToLower() + "\"", screen);
            Assert.Contains("image Stop", screen);
            Assert.Contains("#txtBtnWithText \"End\"", screen);
            // While running, the title shows the elapsed time, here under ten seconds.
            Assert.Matches("#txtTitle1 \"00:00:0\\d\"", screen);

            // A second tap ends the meal without a dialog, cancels the alarm and sets the prefix
            // to "from".
            screen = app.Tap("#StartStopButton", "\"Breakfast\"");
            Assert.DoesNotContain("alarm at", screen);
            Assert.DoesNotContain("image Stop", screen);
            Assert.Matches("#txtTitle1 \"00:00:0\\d\"", screen);
            Assert.Contains("#MealTimePrefixStartTextView \"from\"", screen);
        }

        [Fact]
        public void ProteinTitle_WithAFirstWordTooWide_IsSplitAtALaterSpace()
        {
            using var app = OnMealTab();
            // Calls the button directly through the top activity's view tree, since the split is
            // not reachable by a tap.
            var button = Platform.Top.Decor.FindViewById<ImageButtonWithText>(Resource.Id.ExpandCollapseButton);
            button.UpdateTitleText("Skimmed milk quark");
            // The text is split at "milk " and the trailing space stays on the first line, as in
            // "Cottage ".
            Assert.Equal("Skimmed milk ", button.TitleTextView1.Text);
            Assert.Equal("quark", button.TitleTextView2.Text);
        }

        [Fact]
        public void ExpandCollapse_TheSameButtonOrAnotherSectionsCollapsesIt()
        {
            using var app = OnMealTab();
            app.Tap("#ExpandCollapseButton", "\"Breakfast\"");
            var screen = app.Tap("#ExpandCollapseButton", "\"Breakfast\"");
            Assert.DoesNotContain("#LinearOfImages", screen);
            Assert.DoesNotContain("rotation", screen);

            app.Tap("#ExpandCollapseButton", "\"Breakfast\"");
            screen = app.Tap("#ExpandCollapseButton", "\"Dinner\"");
            // Only Dinner's list is open, with Dinner's own tint, and the view scrolls to 184.
            Assert.Single(screen.Split("#LinearOfImages"), s => s.Contains("\"Dinner\""));
            Assert.Contains("image Settings 96x96 tint #FF3851C4 rotation 45", screen);
            Assert.Contains("scroll 184", screen);
        }

        [Fact]
        public void OrderAndProteinRules_BlockAStartOrAChange_WithTheirDialogs()
        {
            using var app = OnMealTab();
            // Lunch cannot start before Breakfast is done.
            app.Tap("#StartStopButton", "\"Lunch\"");
            Assert.StartsWith("dialog: Meals: Finish the previous meal first.", Dialog(app));
            app.Tap("button \"OK\"");

            app.Tap("#StartStopButton", "\"Breakfast\"");
            Assert.StartsWith("dialog: Meals: Select a protein for this meal first.", Dialog(app));
            app.Tap("button \"OK\"");

            Pick(app, "Breakfast", "Fish_Cod");
            app.Tap("#StartStopButton", "\"Breakfast\"");
            app.Tap("button \"OK\"");
            Pick(app, "Breakfast", "Fish_Sole");
            Assert.StartsWith("dialog: Meals: The protein cannot be changed once the meal has started.", Dialog(app));
            // 6 is Fish_Cod's index; the refused change leaves it stored.
            Assert.Equal(6, Settings.Current.MealProteinIndices[0]);
        }

        [Fact]
        public void Proteins_ToggleOnASecondTap_AndAreUsedOnceADay()
        {
            using var app = OnMealTab();
            Pick(app, "Breakfast", "Fish_Salmon");
            // Fish_Salmon is stored as index 2 and, when the list opens again, it shows a white
            // round background.
            Assert.Equal(2, Settings.Current.MealProteinIndices[0]);
            app.Tap("#ExpandCollapseButton", "\"Breakfast\"");
            Assert.Contains("image Fish_Salmon 96x96 tint #FF59D5FF background WhiteRound", app.Screen);

            // Tapping the chosen protein again clears the choice to −1, greys the image and keeps
            // the list open.
            var screen = app.Tap("image Fish_Salmon", "#LinearOfImages");
            Assert.Equal(-1, Settings.Current.MealProteinIndices[0]);
            Assert.Contains("image Fish_Salmon 96x96 tint #FFA9A9A9 96x96", screen);
            Assert.Contains("#LinearOfImages", screen);

            app.Tap("image Fish_Salmon", "#LinearOfImages");
            Pick(app, "Dinner", "Fish_Salmon");
            Assert.StartsWith("dialog: Meals: Do not use a protein twice a day.", Dialog(app));
            // Salmon, chosen again for Breakfast, is refused for Dinner, which stays at −1.
            Assert.Equal(new[] { 2, -1, -1 }, Settings.Current.MealProteinIndices);
        }

        [Fact]
        public void FiveHourBreak_IsShownAsTheFromTime_AndKeptBeforeTheNextStart()
        {
            using var app = OnMealTab();
            Pick(app, "Breakfast", "Mnf_Eggs");
            Pick(app, "Lunch", "Fish_Tuna");
            app.Tap("#StartStopButton", "\"Breakfast\"");
            app.Tap("button \"OK\"");
            app.Tap("#StartStopButton", "\"Breakfast\"");
            // The earliest next start is Breakfast's end plus five hours, shown in the Lunch
            // section.
            var from = Settings.Current.MealEndDateTimes[0].AddHours(5).ToShortTimeString().ToLower();
            Assert.Contains("#MealTimeTextView \"" + from + "\"", app.Screen.Split("\"Lunch\"")[1]);

            app.Tap("#StartStopButton", "\"Lunch\"");
            Assert.StartsWith("dialog: Meals: Keep a break of five hours between two meals.", Dialog(app));
            // A refused start leaves DateTime.MinValue, the value meaning not started.
            Assert.Equal(DateTime.MinValue, Settings.Current.MealStartDateTimes[1]);

            app.Do("quit");
            // Breakfast now ended five hours and one minute ago, so the break rule no longer
            // blocks Lunch.
            Settings.Current.MealStartDateTimes[0] = DateTime.Now.AddHours(-6);
            Settings.Current.MealEndDateTimes[0] = DateTime.Now.AddHours(-5).AddMinutes(-1);
            Settings.SaveToXml(Settings.Current);
            using var later = OnMealTab(app.DataDir);
            later.Tap("#StartStopButton", "\"Lunch\"");
            Assert.StartsWith("dialog: Meals: Enjoy your meal.", Dialog(later));
            Assert.NotEqual(DateTime.MinValue, Settings.Current.MealStartDateTimes[1]);
        }

        [Fact]
        public void Restart_OfADoneMeal_ClearsItAndTheLaterOnes_OrCancelKeepsThem()
        {
            using var app = OnMealTab();
            Pick(app, "Breakfast", "Mnf_Eggs");
            app.Do("quit");
            var start = DateTime.Now.AddHours(-8);
            // Breakfast started eight hours ago and Lunch two hours ago, each lasting 40 minutes;
            // Dinner is unstarted.
            Settings.Current.MealStartDateTimes = new[] { start, start.AddHours(6), DateTime.MinValue };
            Settings.Current.MealEndDateTimes = new[] { start.AddMinutes(40), start.AddHours(6).AddMinutes(40), DateTime.MinValue };
            Settings.SaveToXml(Settings.Current);

            using var later = OnMealTab(app.DataDir);
            later.Tap("#StartStopButton", "\"Breakfast\"");
            Assert.StartsWith("dialog: Meals: Restart this meal?", Dialog(later));
            later.Tap("button \"Cancel\"");
            // Cancel keeps Breakfast, whose title shows end minus start, 00:40:00.
            Assert.Contains("#txtTitle1 \"00:40:00\"", later.Screen);
            Assert.Equal(start, Settings.Current.MealStartDateTimes[0]);

            later.Tap("#StartStopButton", "\"Lunch\"");
            // Confirming a restart of Lunch clears its times and those of the later meals but
            // leaves Breakfast; Lunch is not started again.
            var screen = later.Tap("button \"OK\"");
            Assert.Equal(new[] { start, DateTime.MinValue, DateTime.MinValue }, Settings.Current.MealStartDateTimes);
            Assert.Equal(DateTime.MinValue, Settings.Current.MealEndDateTimes[1]);
            Assert.Contains("#MealTimePrefixStartTextView \"from\"", screen.Split("\"Lunch\"")[1]);
        }
    }
}
