/*
 * Static helpers shared by the app. They run a one-second tick timer and schedule or cancel the
 * single reminder alarm handled by MyBroadcastReceiver. They also compute the current Unix time in
 * milliseconds, send an analytics hit over HTTP and convert dp to pixels.
 */
using System;
using Android.Graphics;
using Android.Content;
using Android.Webkit;
using System.Threading.Tasks;
using System.Net;
using Android.Media;
using Android.App;
using System.Diagnostics;
using System.Timers;
using Android.Graphics.Drawables;
using System.Threading;

namespace FenviVio.Daily.Droid
{
    public static class Tools
    {
        private const int _requestCodeSender = 111;
        /// <summary>
        /// StopTimer disposes this field without checking it, so calling it before StartTimer
        /// throws a NullReferenceException.
        /// </summary>
        private static System.Timers.Timer _timer;

        public static event EventHandler TimerTick;

        public static void StartTimer()
        {
            _timer = new System.Timers.Timer(1000);

            // System.Timers.Timer raises Elapsed on a thread-pool thread, so TimerTick handlers
            // run off the UI thread. They must marshal any view updates back to it.
            _timer.Elapsed += (s, e) =>
            {
                TimerTick?.Invoke(null, EventArgs.Empty);
            };

            _timer.Start();
        }

        public static void StopTimer()
        {
            _timer.Dispose();
            _timer = null;
        }

        /// <summary>
        /// Intent equality ignores extras. Every alarm therefore shares one PendingIntent identity
        /// through _requestCodeSender, and setting a new one replaces any earlier pending reminder;
        /// UpdateCurrent gives that PendingIntent the new action and body.
        /// </summary>
        public static void CreateAlarmForNotification(string action, string body, long minutes, Context context)
        {
            var alarmIntent = new Intent(context, typeof(MyBroadcastReceiver));
            alarmIntent.PutExtra("action", action);
            alarmIntent.PutExtra("body", body);

            var pendingIntent = PendingIntent.GetBroadcast(context, _requestCodeSender, alarmIntent, PendingIntentFlags.UpdateCurrent);

            var alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
            // RtcWakeup expects wall-clock milliseconds since the Unix epoch. For minutes = 30,
            // the alarm fires at now + 1,800,000 ms.
            alarmManager.Set(AlarmType.RtcWakeup, Tools.getNowDateTimeAsLong() + minutes * 60 * 1000, pendingIntent);
        }

        /// <summary>
        /// The action and body only fill extras, which do not affect matching. Cancel therefore
        /// removes the pending reminder whatever values are passed.
        /// </summary>
        public static void DeleteAlarmForNotification(string action, string body, Context context)
        {
            var alarmIntent = new Intent(context, typeof(MyBroadcastReceiver));
            alarmIntent.PutExtra("action", action);
            alarmIntent.PutExtra("body", body);

            var pendingIntent = PendingIntent.GetBroadcast(context, _requestCodeSender, alarmIntent, PendingIntentFlags.UpdateCurrent);

            var alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
            alarmManager.Cancel(pendingIntent);
        }

        /// <summary>
        /// Returns milliseconds since 1970-01-01 UTC, the same scale the AlarmManager uses.
        /// </summary>
        public static long getNowDateTimeAsLong()
        {
            var timeStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var timeEnd = DateTime.UtcNow;
            return (long)(timeEnd - timeStart).TotalMilliseconds;
        }

        /// <summary>
        /// Reads the user agent from a short-lived WebView on the calling thread, then sends one
        /// event hit. z gets a new Guid on every call. On start, the request runs in the
        /// background; on end, RunSynchronously blocks the caller until it finishes. No request is
        /// sent while a debugger is attached, and any network error is silently ignored.
        /// </summary>
        public static void SendGAnalytics(bool start, Context context)
        {
            string userAgent;

            using (var view = new WebView(context))
            {
                userAgent = view.Settings.UserAgentString;
            }

            var task = new Task(() =>
            {
                var url = string.Format("https://ssl.google-analytics.com/collect?v=1&tid={0}&aip=&cid={1}&ul={2}&an=none&av={3}&sr={4}x{5}&t=event&ec=general&ea={6}&sc={8}&ua={9}&z={7}",
                    "UA-XXXXXXXX-X",
                    Settings.Current.AnalyticsId,
                    context.Resources.Configuration.Locale.Language,
                    context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName,
                    context.Resources.DisplayMetrics.WidthPixels,
                    context.Resources.DisplayMetrics.HeightPixels,
                    start ? "enterforeground" : "enterbackground",
                    Guid.NewGuid(),
                    start ? "start" : "end",
                    userAgent);

                if (!Debugger.IsAttached)
                    using (var client = new WebClient())
                        try
                        {
                            client.DownloadData(url);
                        }
                        catch { }
            });

            if (start)
                task.Start();
            else
                task.RunSynchronously();
        }

        public static float ConvertDpToPixels(this float dp, Context context)
        {
            // For 3dp on a screen with density 2.0, this returns 6 pixels.
            return dp * context.Resources.DisplayMetrics.Density;
        }
    }
}
