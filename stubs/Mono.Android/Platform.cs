// Stand-in of the Android system for the console device: the UI loop and its clock, the activity
// stack and its lifecycle, resources read from the app's Resources folder, alarms, notifications
// and the intents sent to other apps. Not Android's code: plain behaviour written from the app's calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    internal static class Platform
    {
        internal const int ScreenWidth = 480, ScreenHeight = 800, CharWidth = 12, LineHeight = 30;
        internal const float Density = 1.5f;
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        internal static Assembly App;
        internal static string AppDir, DataDir;
        internal static Resources Resources;
        internal static Dictionary<int, (string Kind, string Name)> ResourceNames;
        internal static Dictionary<string, string> Strings;

        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static bool Foreground;
        internal static readonly List<AlertDialog> Dialogs = new List<AlertDialog>();
        internal static readonly List<(long At, PendingIntent Operation)> Alarms = new List<(long, PendingIntent)>();
        internal static readonly SortedDictionary<int, Notification> Notifications = new SortedDictionary<int, Notification>();
        internal static readonly List<Intent> SentIntents = new List<Intent>();
        internal static EditText Keyboard;
        internal static readonly NotificationManager NotificationManager = new NotificationManager();
        internal static readonly AlarmManager AlarmManager = new AlarmManager();
        internal static readonly Android.Views.InputMethods.InputMethodManager InputMethodManager = new Android.Views.InputMethods.InputMethodManager();

        internal static long Clock;
        static long _sequence;
        static int _uiThread;
        static readonly List<(long Due, long Seq, Action Run)> Queue = new List<(long, long, Action)>();
        static readonly ConcurrentQueue<Action> FromOtherThreads = new ConcurrentQueue<Action>();

        internal static Activity Top => Stack.LastOrDefault();

        /// <summary>Boots the device: a clean system, the app's resources, then its launcher activity.</summary>
        internal static void Start(Assembly app, string dataDir)
        {
            App = app;
            AppDir = Path.GetDirectoryName(app.Location);
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            Stack.Clear(); Dialogs.Clear(); Alarms.Clear(); Notifications.Clear(); SentIntents.Clear(); Queue.Clear();
            while (FromOtherThreads.TryDequeue(out _)) { }
            Keyboard = null; Foreground = false; Clock = 0;
            _uiThread = Environment.CurrentManagedThreadId;

            var resource = app.GetTypes().First(t => t.Name == "Resource" && t.DeclaringType == null);
            ResourceNames = new Dictionary<int, (string, string)>();
            foreach (var kind in resource.GetNestedTypes())
                foreach (var field in kind.GetFields().Where(f => f.IsLiteral))
                    ResourceNames[(int)field.GetRawConstantValue()] = (kind.Name, field.Name);
            Strings = XElement.Load(Path.Combine(AppDir, "Resources", "values", "strings.xml")).Elements("string")
                .ToDictionary(e => (string)e.Attribute("name"), e => e.Value.Replace("\\'", "'").Replace("\\n", "\n"));
            Resources = new Resources();
            Application.Context = new Application();
            Open();
        }

        internal static Type Launcher => App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        // Resources
        internal static int IdOf(string kind, string name)
        {
            foreach (var pair in ResourceNames)
                if (pair.Value.Kind == kind && pair.Value.Name == name)
                    return pair.Key;
            throw new Resources.NotFoundException(kind + " " + name);
        }

        internal static string NameOf(int id) => ResourceNames.TryGetValue(id, out var n) ? n.Name : null;

        internal static string ResourceFile(int id, string kind)
        {
            if (!ResourceNames.TryGetValue(id, out var n) || n.Kind != kind)
                throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            var folder = Path.Combine(AppDir, "Resources", kind.ToLowerInvariant());
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == n.Name) : null;
            return file ?? throw new Resources.NotFoundException(kind + " " + n.Name);
        }

        internal static string GetString(int id)
        {
            if (ResourceNames.TryGetValue(id, out var n) && n.Kind == "String" && Strings.TryGetValue(n.Name, out var s))
                return s;
            throw new Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        internal static object Service(string name) => name switch
        {
            Context.NotificationService => NotificationManager,
            Context.AlarmService => AlarmManager,
            Context.InputMethodService => InputMethodManager,
            _ => null
        };

        // The UI loop
        internal static void Post(Action action, long delay) => Queue.Add((Clock + delay, _sequence++, action));
        internal static void Unpost(Predicate<Action> match) => Queue.RemoveAll(q => match(q.Run));

        internal static void RunOnUiThread(Action action)
        {
            if (Environment.CurrentManagedThreadId == _uiThread) action();
            else FromOtherThreads.Enqueue(action);
        }

        /// <summary>Runs everything that is due on the device clock, the work of other threads included.</summary>
        internal static void RunLoop()
        {
            while (true)
            {
                while (FromOtherThreads.TryDequeue(out var other)) Post(other, 0);
                var due = Queue.Where(q => q.Due <= Clock).OrderBy(q => q.Due).ThenBy(q => q.Seq).FirstOrDefault();
                if (due.Run == null) return;
                Queue.Remove(due);
                due.Run();
            }
        }

        internal static void Advance(long ms)
        {
            var end = Clock + ms;
            RunLoop();
            while (Queue.Count > 0 && Queue.Min(q => q.Due) <= end)
            {
                Clock = Math.Max(Clock, Queue.Min(q => q.Due));
                RunLoop();
            }
            Clock = end;
            RunLoop();
        }

        // Activities
        internal static void StartActivity(Intent intent)
        {
            var type = intent.Component;
            if (type == null)
            {
                // An intent with no component is only recorded here, so nothing opens. Android
                // would resolve it to a matching activity of another app, or throw
                // ActivityNotFoundException when none exists.
                SentIntents.Add(intent);
                return;
            }
            var attribute = type.GetCustomAttribute<ActivityAttribute>()
                ?? throw new ActivityNotFoundException("Unable to find explicit activity class " + type.FullName);
            var top = Top;
            Foreground = true;
            if (top != null && top.GetType() == type && attribute.LaunchMode == LaunchMode.SingleTop)
            {
                Pause(top);
                top.PerformNewIntent(intent);
                Resume(top);
                return;
            }
            if (top != null)
            {
                Pause(top);
                // A NoHistory activity is dropped from the stack here without any stop or destroy
                // callback. Android finishes it, so its onStop and onDestroy still run.
                if (top.GetType().GetCustomAttribute<ActivityAttribute>().NoHistory)
                    Stack.Remove(top);
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            Stack.Add(activity);
            activity.PerformCreate();
            Resume(activity);
        }

        internal static void Finish(Activity activity)
        {
            if (!Stack.Contains(activity)) return;
            var wasTop = activity == Top;
            Pause(activity);
            Stack.Remove(activity);
            activity.PerformDestroy();
            Dialogs.RemoveAll(d => d.Owner == activity);
            if (Stack.Count == 0) Foreground = false;
            else if (wasTop && Foreground) Resume(Top);
        }

        internal static void Pause(Activity activity)
        {
            if (activity == null || !activity.Resumed) return;
            activity.Resumed = false;
            foreach (var f in activity.Fragments.Where(f => f.Resumed))
            {
                f.Resumed = false;
                f.OnPause();
            }
            activity.PerformPause();
        }

        internal static void Resume(Activity activity)
        {
            activity.Resumed = true;
            activity.PerformResume();
            foreach (var f in activity.Fragments.Where(f => f.View != null))
                f.Resumed = true;
        }

        internal static void ToBackground()
        {
            Pause(Top);
            Foreground = false;
        }

        /// <summary>The launcher icon: starts the app, or brings its task to the front.</summary>
        internal static void Open()
        {
            if (Top == null)
                StartActivity(new Intent(Application.Context, Launcher));
            else if (!Foreground)
            {
                Foreground = true;
                Resume(Top);
            }
        }

        internal static void Broadcast(Intent intent)
        {
            // Only an intent naming a receiver class that carries the attribute is delivered here,
            // and each delivery gets a fresh instance. Android also delivers to receivers matched
            // by action and to those registered at runtime.
            if (intent.Component?.GetCustomAttribute<BroadcastReceiverAttribute>() != null)
                ((BroadcastReceiver)Activator.CreateInstance(intent.Component)).OnReceive(Application.Context, intent);
        }

        /// <summary>The next alarm goes off now.</summary>
        internal static bool FireNextAlarm()
        {
            if (Alarms.Count == 0) return false;
            var next = Alarms.OrderBy(a => a.At).First();
            Alarms.Remove(next);
            next.Operation.Send();
            return true;
        }

        // Sizes, as Android's measure gives them on this fixed screen.
        internal static int Size(View view, bool vertical)
        {
            var lp = view.LayoutParameters;
            var size = lp == null ? ViewGroup.LayoutParams.WrapContent : vertical ? lp.Height : lp.Width;
            if (size >= 0) return size;
            if (size == ViewGroup.LayoutParams.MatchParent) return Available(view, vertical) ?? Content(view, vertical);
            return Content(view, vertical);
        }

        static int? Available(View view, bool vertical)
        {
            var parent = view.Parent;
            if (parent == null || (parent is ScrollView && vertical)) return null;
            var lp = parent.LayoutParameters;
            var size = lp == null ? ViewGroup.LayoutParams.WrapContent : vertical ? lp.Height : lp.Width;
            return size >= 0 ? size : Available(parent, vertical);
        }

        internal static int Content(View view, bool vertical)
        {
            switch (view)
            {
                case TextView text:
                    // Text is given a fixed 12 pixels a character and one 30-pixel line, whatever
                    // the font. For example, "Start" is 60 by 30 here. Android measures with the
                    // font and wraps lines.
                    return vertical ? LineHeight : (text.Text ?? "").Length * CharWidth;
                case ImageView image:
                    return image.Drawable == null ? 0 : vertical ? image.Drawable.Height : image.Drawable.Width;
                case LinearLayout linear when (linear.Orientation == Orientation.Vertical) == vertical:
                    return linear.Children.Sum(c => Size(c, vertical));
                case ViewGroup group:
                    return group.Children.Select(c => Size(c, vertical)).DefaultIfEmpty().Max();
                default:
                    return Available(view, vertical) ?? 0;
            }
        }
    }
}
