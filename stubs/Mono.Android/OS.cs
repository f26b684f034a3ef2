// Stand-in of Android.OS, Android.Net, Android.Media, Android.Runtime, Android.Util, Java.IO and
// Java.Util (Mono.Android cannot be had here): the small types the app passes around.
using System;
using System.Collections.Generic;
using Android.App;

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, object> _values;

        internal Bundle(Dictionary<string, object> values) { _values = values; }

        public bool GetBoolean(string key) => _values.TryGetValue(key, out var v) && v is bool b && b;
        public string GetString(string key) => _values.TryGetValue(key, out var v) ? v as string : null;
    }

    public class Handler
    {
        readonly List<Action> _posted = new List<Action>();

        public bool PostDelayed(Action action, long delayMillis)
        {
            _posted.Add(action);
            Platform.Post(action, delayMillis);
            return true;
        }

        /// <summary>With a null token, takes back everything this handler posted that has not run.</summary>
        public void RemoveCallbacksAndMessages(object token) => Platform.Unpost(_posted.Contains);
    }

    public interface IBinder { }

    internal class Binder : IBinder { }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string _uri;

        Uri(string uri) { _uri = uri; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => _uri;
    }
}

namespace Android.Media
{
    public enum RingtoneType { Notification = 2 }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/notification_sound");
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Does nothing here, whereas Xamarin's version rewrites the Resource id fields of
        /// referenced libraries to the app's values.
        /// </summary>
        public static void UpdateIdValues() { }
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public class DisplayMetrics
    {
        /// <summary>
        /// Fixed at 480 by 800 pixels and density 1.5 here, where Android reports the actual
        /// display.
        /// </summary>
        public int WidthPixels => Platform.ScreenWidth;
        public int HeightPixels => Platform.ScreenHeight;
        public float Density => Platform.Density;
    }
}

namespace Java.IO
{
    public class File
    {
        internal File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child)) { }

        public string AbsolutePath { get; }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);
    }
}

namespace Java.Util
{
    public class Locale
    {
        internal Locale(string language) { Language = language; }
        public string Language { get; }
    }
}
