/*
 * Handles the reminder alarm that Tools.CreateAlarmForNotification schedules. If the app is in the
 * foreground, it opens MainActivity at once with an "alert" flag. Otherwise it posts a system
 * notification with sound, whose text is the alarm's "body" extra and whose tap opens MainActivity
 * with the same flag.
 */
using System.Text;
using Android.Content;
using Android.Media;
using Android.App;
using Android.Graphics;

namespace FenviVio.Daily.Droid
{
    [BroadcastReceiver]
    public class MyBroadcastReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Every reminder uses this one ID, so a new notification replaces the one still showing.
        /// </summary>
        public static readonly int MY_NOTIFICATION_ID = 12345;

        public override void OnReceive (Context context, Intent intent)
        {
            var notificationIntent = new Intent(context, typeof(MainActivity));
            notificationIntent.PutExtra("alert", true);

            if (Settings.Current != null && Settings.Current.AppIsInForeground)
            {
                // A receiver's context is not an activity, so starting an activity from it needs
                // NewTask.
                notificationIntent.SetFlags(ActivityFlags.NewTask);
                context.StartActivity(notificationIntent);
            }
            else
            {
                // UpdateCurrent puts the current extras into any existing matching PendingIntent.
                var contentIntent = PendingIntent.GetActivity(context, 0,
                                             notificationIntent, PendingIntentFlags.UpdateCurrent);
                var extra = intent.Extras;
                var bmp = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.Body);
                var builder = new Notification.Builder(context)
                    .SetContentTitle("FenviVio Daily")
                    .SetSmallIcon(Resource.Drawable.Icon)
                    .SetLargeIcon(Bitmap.CreateScaledBitmap(bmp, bmp.Width / 2, bmp.Height / 2, true))
                    .SetContentText(extra.GetString("body"))
                    .SetContentIntent(contentIntent)
                    .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));

                // Get the notification manager:
                var notificationManager =
                    context.GetSystemService(Context.NotificationService) as NotificationManager;

                // Publish the notification:
                notificationManager.Notify(MY_NOTIFICATION_ID, builder.Notification);
            }
        }
    }
}
