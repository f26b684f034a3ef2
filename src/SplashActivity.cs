/*
 * Shows a full-screen splash layout, then starts MainActivity after 2000 ms (at once when a
 * debugger is attached) and finishes itself. NoHistory also keeps it off the back stack.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;

namespace FenviVio.Daily.Droid
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true,
        ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges=ConfigChanges.Orientation|ConfigChanges.ScreenSize)]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// Created during construction on the main thread, so the posted callback runs on that
        /// thread.
        /// </summary>
        private readonly Handler _handler = new Handler();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Window.AddFlags(WindowManagerFlags.Fullscreen);

            SetContentView(Resource.Layout.Splash);

            _handler.PostDelayed(() =>
            {
                StartActivity(typeof(MainActivity));
                Finish();
            }, System.Diagnostics.Debugger.IsAttached ? 0 : 2000);
        }

        /// <summary>
        /// Back during the wait finishes the splash; the main screen is then not opened.
        /// </summary>
        protected override void OnDestroy()
        {
            _handler.RemoveCallbacksAndMessages(null);
            base.OnDestroy();
        }
    }
}
