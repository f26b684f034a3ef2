/*
 * Hosts the app's four tab screens and runs the lifecycle of the shared Settings.Current object.
 * OnCreate loads the settings from XML, or builds defaults, and hooks a day-change reset onto
 * Tools.TimerTick. It then builds action-bar tabs whose fragments are created on first selection
 * and afterwards only attached and detached, so each fragment instance keeps its state. OnResume
 * and OnPause bracket the foreground period: they start and stop the Tools timer, flip
 * AppIsInForeground, and OnPause writes the settings back to XML. An intent with a true "alert"
 * extra, arriving through OnCreate or OnNewIntent, cancels the notification and shows a meal
 * warning.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Webkit;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.PM;

namespace FenviVio.Daily.Droid
{
    /// <summary>
    /// With SingleTop, an intent aimed at an instance already on top is delivered to OnNewIntent
    /// rather than creating a new activity, so that path has to handle the alert extra too.
    /// </summary>
    [Activity(LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : Activity
    {
        private Fragment _welcomeViewFragment, _contactViewFragment,_mealViewFragment,_drinkViewFragment;
        /// <summary>
        /// Kept in a field so the exact delegate added in OnCreate can be removed in OnDestroy; a
        /// second lambda written there would be a different delegate and the removal would do
        /// nothing.
        /// </summary>
        private readonly EventHandler _resetOnNewDay = (sender, args) => Settings.Current.ResetOnNewDay();

        protected override void OnNewIntent(Intent intent)
        {
            // Covers the SingleTop case where OnCreate does not run again for the new intent.
            RemoveNotification(intent.Extras);
            base.OnNewIntent(intent);
        }

        private void RemoveNotification(Bundle extras)
        {
            //Nach Klick auf die Notification Warnung anzeigen, Notification aus der Liste entfernen
            if (extras != null && extras.GetBoolean("alert"))
            {
                NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                // Cancels by the fixed id on MyBroadcastReceiver, so it removes whichever
                // notification was posted under that id.
                notificationManager.Cancel(MyBroadcastReceiver.MY_NOTIFICATION_ID);

                new AlertDialog.Builder(this).SetTitle(GetString(Resource.String.meal_title))
                    .SetMessage(GetString(Resource.String.meal_tenMinutesLeft))
                    .SetPositiveButton(GetString(Resource.String.global_ok), delegate { }).Show();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Used with a Multiply filter, which scales each colour channel by value/255: a white
            // icon pixel (255) becomes 100, roughly 39 % brightness.
            var grayColor = new Color(100, 100, 100);

            RemoveNotification(Intent.Extras);

            // Settings.Current must be assigned before the tabs are added, because adding the
            // first tab selects it and its fragment and OnResume read the settings. When loading
            // yields null, fresh defaults are used with LastDrinkIndex set to 2.
            Settings settings = Settings.LoadFromXml<Settings>();
            if (settings == null)
            {
                settings = new Settings();
                settings.LastDrinkIndex = 2;
            }
            Settings.Current = settings;

            // An id is generated only while it is still empty; it is stored with the rest of the
            // settings by SaveToXml in OnPause and then reused.
            if (Settings.Current.AnalyticsId == Guid.Empty)
                Settings.Current.AnalyticsId = Guid.NewGuid();

            // Each timer tick checks for a day change, so meals and drinks reset at midnight even
            // while the app stays open. The handler is removed again in OnDestroy.
            Tools.TimerTick += _resetOnNewDay;

            SetContentView(Resource.Layout.Main);

            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;

            //
            // Tab 1: Welcome
            //
            var tab1 = ActionBar.NewTab();
            // Each tab gets its own BitmapDrawable, so the colour filter set on one tab's icon
            // does not tint another.
            tab1.SetIcon(GetResizedTabIcon(Resource.Drawable.button_konzept));
            SetIconColorFilter(tab1, grayColor);
            // The first selection creates the fragment and adds it to fragmentContainer; later
            // selections attach the same instance, whose view is rebuilt but whose fields survive.
            tab1.TabSelected += (sender, e) =>
            {
                if (_welcomeViewFragment == null)
                {
                    _welcomeViewFragment = new WelcomeView();
                    e.FragmentTransaction.Add(Resource.Id.fragmentContainer, _welcomeViewFragment);
                }
                else
                {
                    e.FragmentTransaction.Attach(_welcomeViewFragment);
                }

                SetIconColorFilter(tab1, Colors.Green);
                ActionBar.Title = GetString(Resource.String.welcome_title);
            };
            // Detach tears down the fragment's view but keeps the instance referenced by the field
            // for the next Attach.
            tab1.TabUnselected += (sender, e) =>
            {
                if (_welcomeViewFragment != null)
                    e.FragmentTransaction.Detach(_welcomeViewFragment);

                SetIconColorFilter(tab1, grayColor);
            };
            // Adding the first tab to an action bar selects it, so its TabSelected handler runs
            // here; that is why the handlers are wired before AddTab.
            ActionBar.AddTab(tab1);

            //
            // Tab 2: Meal
            //
            var tab2 = ActionBar.NewTab();
            tab2.SetIcon(GetResizedTabIcon(Resource.Drawable.button_essen));
            SetIconColorFilter(tab2, grayColor);
            tab2.TabSelected += (sender, e) =>
            {
                if (_mealViewFragment == null)
                {
                    _mealViewFragment = new MealView();
                    e.FragmentTransaction.Add(Resource.Id.fragmentContainer, _mealViewFragment);
                }
                else
                {
                    e.FragmentTransaction.Attach(_mealViewFragment);
                }

                SetIconColorFilter(tab2, Colors.Green);
                ActionBar.Title = GetString(Resource.String.meal_title);
            };
            tab2.TabUnselected += (sender, e) =>
            {
                if (_mealViewFragment != null) 
                    e.FragmentTransaction.Detach(_mealViewFragment);

                SetIconColorFilter(tab2, grayColor);
            };
            ActionBar.AddTab(tab2);

            //
            // Tab 3: Drink
            //
            var tab3 = ActionBar.NewTab();
            tab3.SetIcon(GetResizedTabIcon(Resource.Drawable.button_trinken));
            SetIconColorFilter(tab3, grayColor);
            tab3.TabSelected += (sender, e) =>
            {
                if (_drinkViewFragment == null)
                {
                    _drinkViewFragment = new DrinkView();
                    e.FragmentTransaction.Add(Resource.Id.fragmentContainer, _drinkViewFragment);
                }
                else
                {
                    e.FragmentTransaction.Attach(_drinkViewFragment);
                }

                SetIconColorFilter(tab3, Colors.Green);
                ActionBar.Title = GetString(Resource.String.drink_title);
            };
            tab3.TabUnselected += (sender, e) =>
            {
                if (_drinkViewFragment != null) e.FragmentTransaction.Detach(_drinkViewFragment);
                SetIconColorFilter(tab3, grayColor);
            };
            ActionBar.AddTab(tab3);

            //
            // Tab 4: Contact
            //
            var tab4 = ActionBar.NewTab();
            tab4.SetIcon(GetResizedTabIcon(Resource.Drawable.button_beratung));
            SetIconColorFilter(tab4, grayColor);
            tab4.TabSelected += (sender, e) =>
            {
                if (_contactViewFragment == null)
                {
                    _contactViewFragment = new ContactView();
                    e.FragmentTransaction.Add(Resource.Id.fragmentContainer, _contactViewFragment);
                }
                else
                    e.FragmentTransaction.Attach(_contactViewFragment);

                SetIconColorFilter(tab4, Colors.Green);
                ActionBar.Title = GetString(Resource.String.contact_title);
            };
            tab4.TabUnselected += (sender, e) =>
            {
                if (_contactViewFragment != null) e.FragmentTransaction.Detach(_contactViewFragment);
                SetIconColorFilter(tab4, grayColor);
            };
            ActionBar.AddTab(tab4);
        }
        /// <summary>
        /// Behandelt was beim erneuten anzeigen geladen wird
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            Settings.Current.AppIsInForeground = true;

            // Reset drinks and meals if a new day is reached
            Settings.Current.ResetOnNewDay();

            // The timer runs only between OnResume and OnPause, so TimerTick subscribers such as
            // the day reset and MealView only fire while the activity is in the foreground.
            Tools.StartTimer();

            Tools.SendGAnalytics(true, this);
        }
        /// <summary>
        /// Behandelt was beim verschwinden des Bildschirms geschehen soll
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            Tools.StopTimer();

            Settings.Current.AppIsInForeground = false;
            // Settings are persisted each time the activity leaves the foreground; meal and drink
            // changes made in the fragments are written here.
            Settings.SaveToXml(Settings.Current);

            Tools.SendGAnalytics(false,this);
        }

        /// <summary>
        /// Unsubscribes the shared day-reset handler so it stops firing after this activity is
        /// gone.
        /// </summary>
        protected override void OnDestroy()
        {
            Tools.TimerTick -= _resetOnNewDay;
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            // Back sends the whole task to the background instead of finishing the activity, so
            // the tab fragments and their state survive and OnDestroy is not reached this way.
            MoveTaskToBack(true);
        }

        private static void SetIconColorFilter(ActionBar.Tab tab, Color color)
        {
            // Multiply mode tints the icon in place; selection handlers switch between green and
            // gray.
            tab.Icon.SetColorFilter(color, PorterDuff.Mode.Multiply);
        }

        private Drawable GetResizedTabIcon(int resource)
        {
            // The icon is decoded at the device's resource density and halved in both directions
            // with filtering, e.g. 96x96 becomes 48x48; integer division makes an odd 97 px side
            // 48.
            Bitmap bitmap = BitmapFactory.DecodeResource(Resources, resource);
            return new BitmapDrawable(Resources, Bitmap.CreateScaledBitmap(bitmap, bitmap.Width / 2,bitmap.Height / 2, true));
        }
    }
}
