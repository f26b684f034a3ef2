/*
 * Checks three things: links in the pages, the meal reminder when its alarm fires, and the daily
 * reset of drinks and meals. WithRunningMeal starts Breakfast with eggs and closes its dialog, so
 * an alarm is pending; the "alarm" command fires it, and the outcome depends on whether
 * MainActivity or the home screen is shown. The day test moves Settings.Current.Today back a day
 * both while the app runs and between two starts.
 */
using System;
using System.Threading;
using FenviVio.Daily.Droid;
using Xunit;

namespace Daily.Tests
{
    public class PagesReminderDayTests
    {
        [Fact]
        public void Links_SwitchTabs_OrGoToOtherApps_AndNeverLoadInTheWebView()
        {
            using var app = AppRun.Started();
            Assert.Contains("title: Meals", app.Tap("link \"Plan your meals\""));
            app.Tap("button_konzept");
            Assert.Contains("title: Drinks", app.Tap("link \"Track your drinks\""));

            app.Tap("button_beratung");
            var screen = app.Tap("link \"advice@example.com\"");
            // The mail link opens a chooser that wraps a SEND intent of type message/rfc822 with
            // the address.
            Assert.Contains("sent to another app: action=android.intent.action.CHOOSER extras {android.intent.extra.INTENT="
                + "{action=android.intent.action.SEND type=message/rfc822 extras {android.intent.extra.EMAIL=[advice@example.com]}}, "
                + "android.intent.extra.TITLE=Send Email}", screen);
            screen = app.Tap("link \"+1 555 0100\"");
            // The phone link dials the number with its spaces removed.
            Assert.Contains("sent to another app: action=android.intent.action.DIAL data=tel:+15550100", screen);
            screen = app.Tap("link \"example.com\"");
            Assert.Contains("sent to another app: action=android.intent.action.VIEW data=https://example.com/", screen);
            // The page stays on Contact after the web link goes to the browser.
            Assert.Contains("page file:///android_asset/Sites/: Contact", screen);
        }

        static AppRun WithRunningMeal()
        {
            var app = AppRun.Started();
            app.Tap("button_essen");
            app.Tap("#ExpandCollapseButton", "\"Breakfast\"");
            app.Tap("image Mnf_Eggs", "#LinearOfImages");
            app.Tap("#StartStopButton", "\"Breakfast\"");
            app.Tap("button \"OK\"");
            return app;
        }

        [Fact]
        public void Reminder_ShowsTheAlert_InTheForeground_OrANotificationInTheBackground()
        {
            using (var app = WithRunningMeal())
            {
                // In the foreground the alert is a dialog, with no notification, and the fired
                // alarm is no longer listed.
                var screen = app.Do("alarm");
                Assert.StartsWith("== MainActivity", screen);
                Assert.Contains("dialog: Meals: Ten minutes of your meal are left.", screen);
                Assert.DoesNotContain("notification", screen);
                Assert.DoesNotContain("alarm at", screen);
            }

            using (var app = WithRunningMeal())
            {
                // "home" puts the app in the background before the alarm fires.
                Assert.StartsWith("== home screen", app.Do("home"));
                var screen = app.Do("alarm");
                Assert.StartsWith("== home screen", screen);
                Assert.Contains("notification \"FenviVio Daily\": Ten minutes of your meal are left.", screen);

                // Tapping the notification reopens MainActivity on the Meals tab, shows the alert
                // and removes the notification.
                screen = app.Tap("notification");
                Assert.StartsWith("== MainActivity\ntitle: Meals", screen);
                Assert.Contains("dialog: Meals: Ten minutes of your meal are left.", screen);
                Assert.DoesNotContain("notification", screen);
                Assert.True(Settings.Current.AppIsInForeground);
            }
        }

        [Fact]
        public void Day_IsSavedOnPause_AndClearedOnTheFirstCheckOfANewDay()
        {
            using var app = WithRunningMeal();
            app.Tap("button_trinken");
            app.Type("#weighTextBox", "90");
            app.Tap("menu \"");
            app.Tap("#imageButtonAdd");
            // Back pauses the app, which saves the day's state.
            app.Do("back");

            using (var again = AppRun.Started(app.DataDir))
            {
                Assert.Equal(90, Settings.Current.Weight);
                Assert.Equal(0.5f, Settings.Current.LitersDrunkToday);
                // 10 is the index of Mnf_Eggs.
                Assert.Equal(10, Settings.Current.MealProteinIndices[0]);
                Assert.Contains("image Stop", again.Tap("button_essen"));

                // Moving Today back while the app runs lets its next day check see a new day; the
                // sleep gives that check time to run.
                Settings.Current.Today = DateTime.Now.Date.AddDays(-1);
                Thread.Sleep(1500);
                Assert.DoesNotContain("image Stop", again.Do("screen"));
                Assert.Equal(0f, Settings.Current.LitersDrunkToday);
                // The reset clears the drinks and the running meal but keeps the weight.
                Assert.Equal(90, Settings.Current.Weight);

                again.Tap("button_trinken");
                again.Tap("#imageButtonAdd");
                again.Do("quit");
                // Saved after quit, so the next start loads a stale day and clears it on load.
                Settings.Current.Today = DateTime.Now.Date.AddDays(-1);
                Settings.SaveToXml(Settings.Current);
            }

            using var nextDay = AppRun.Started(app.DataDir);
            Assert.Equal(0f, Settings.Current.LitersDrunkToday);
            Assert.Equal(new[] { -1, -1, -1 }, Settings.Current.MealProteinIndices);
            Assert.Equal(DateTime.MinValue, Settings.Current.MealStartDateTimes[0]);
            Assert.Equal(90, Settings.Current.Weight);
            Assert.Equal(DateTime.Now.Date, Settings.Current.Today);
        }
    }
}
