/*
 * Checks the splash timing, the tab bar, loading of saved settings and the reuse of tab fragments
 * and their views. The tab test keeps the top activity and the first WebView to compare them after
 * switching, and counts the handlers on Tools' private TimerTick field to see that the meal page
 * does not add one per attach.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Webkit;
using FenviVio.Daily.Droid;
using Xunit;

namespace Daily.Tests
{
    public class StartAndTabsTests
    {
        [Fact]
        public void Start_ShowsTheFullscreenSplash_ThenTheMainScreenWithWelcome()
        {
            // A plain AppRun skips Started, so the splash is still visible.
            using var app = new AppRun();
            Assert.StartsWith("== SplashActivity (fullscreen)", app.Screen);
            // At 1999 ms the splash remains and one more millisecond opens the main screen, which
            // is why Started waits 2000.
            app.Do("wait 1999");
            Assert.StartsWith("== SplashActivity", app.Screen);

            var screen = app.Do("wait 1");
            Assert.StartsWith("== MainActivity\ntitle: Welcome", screen);
            Assert.Equal(4, screen.Split('\n').Count(l => l.Contains("] tab ")));
            Assert.Contains("tab button_konzept 48x48 tint #FF7FEB00 (selected)", screen);
            Assert.Contains("tab button_essen 48x48 tint #FF646464", screen);
            Assert.Contains("link \"Plan your meals\" app://meal", screen);
            // The default glass is index 2, 0.5 l.
            Assert.Equal(2, Settings.Current.LastDrinkIndex);

            // Back from the main screen sends the task away; the splash is not on the stack.
            Assert.StartsWith("== home screen", app.Do("back"));
            // "open" brings back MainActivity, not the splash.
            Assert.StartsWith("== MainActivity", app.Do("open"));
        }

        [Fact]
        public void SavedSettings_AreLoadedOnTheNextStart()
        {
            using var first = AppRun.Started();
            var id = Settings.Current.AnalyticsId;
            first.Do("quit");
            // Quitting writes settings.xml into the run's data folder.
            Assert.True(File.Exists(Path.Combine(first.DataDir, "settings.xml")));

            using var second = AppRun.Started(first.DataDir);
            // The AnalyticsId made on the first start is loaded on the second.
            Assert.Equal(id, Settings.Current.AnalyticsId);
        }

        [Fact]
        public void Tabs_MakeEachFragmentOnce_AndKeepItsViewsAcrossDetachAndAttach()
        {
            using var app = AppRun.Started();
            var activity = Platform.Top;
            var welcomePage = activity.Decor.FindViewById<WebView>(Resource.Id.webView1);

            Assert.Contains("\"Breakfast\"", app.Tap("button_essen"));
            // Taken while the meal page is shown, as the baseline for the end of the test.
            var timerHandlers = TimerHandlers();
            Assert.Contains("title: Meals", app.Screen);
            // All three meals start unstarted, each showing "--:--".
            Assert.Equal(3, app.Screen.Split('\n').Count(l => l.Contains("#MealTimeTextView \"--:--\"")));
            Assert.Contains("#weighTextBox \"75\"", app.Tap("button_trinken"));
            Assert.Contains("link \"advice@example.com\"", app.Tap("button_beratung"));
            Assert.Contains("tab button_beratung 48x48 tint #FF7FEB00 (selected)", app.Screen);
            Assert.Contains("tab button_konzept 48x48 tint #FF646464", app.Screen);

            app.Tap("button_konzept");
            app.Tap("button_beratung");
            app.Tap("button_konzept");
            Assert.Contains("title: Welcome", app.Screen);
            // After repeated switches there is one fragment per tab, four in all.
            Assert.Equal(4, activity.Fragments.Count);
            // The Welcome WebView is the same instance, not a new view.
            Assert.Same(welcomePage, activity.Decor.FindViewById<WebView>(Resource.Id.webView1));
            Assert.Contains("link \"Plan your meals\"", app.Screen);

            // The meal page ticks with one handler while shown, and none while detached.
            app.Tap("button_essen");
            Assert.Equal(timerHandlers, TimerHandlers());
        }

        /// <summary>
        /// Reads the private static TimerTick delegate by reflection and counts its invocation
        /// list.
        /// </summary>
        static int TimerHandlers() =>
            ((System.Delegate)typeof(Tools).GetField("TimerTick", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).GetInvocationList().Length;
    }
}
