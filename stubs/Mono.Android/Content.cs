// Stand-in of Android.Content, Android.Content.PM and Android.Content.Res (Mono.Android cannot be
// had here): contexts, intents, receivers and the app's resources read from its Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Content
{
    public class Context
    {
        public const string NotificationService = "notification";
        public const string AlarmService = "alarm";
        public const string InputMethodService = "input_method";

        public Resources Resources => Platform.Resources;
        public AssetManager Assets { get; } = new AssetManager();
        public PackageManager PackageManager { get; } = new PackageManager();
        public string PackageName => PackageManager.Manifest.Attribute("package").Value;
        public Java.IO.File FilesDir => new Java.IO.File(Platform.DataDir);

        public string GetString(int resId) => Resources.GetString(resId);
        public object GetSystemService(string name) => Platform.Service(name);
        public void StartActivity(Intent intent) => Platform.StartActivity(intent);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        internal string Action, MimeType;
        internal Android.Net.Uri Data;
        internal Type Component;
        internal ActivityFlags Flags;
        internal Dictionary<string, object> ExtrasMap;

        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Bundle Extras => ExtrasMap == null ? null : new Bundle(ExtrasMap);

        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);

        Intent Put(string name, object value)
        {
            (ExtrasMap ??= new Dictionary<string, object>())[name] = value;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetType(string type) { MimeType = type; return this; }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent("android.intent.action.CHOOSER").Put("android.intent.extra.INTENT", target).Put("android.intent.extra.TITLE", title);

        /// <summary>Android's filterEquals: action, data, type and component; extras do not count.</summary>
        internal bool FilterEquals(Intent other) =>
            Action == other.Action && Data?.ToString() == other.Data?.ToString() && MimeType == other.MimeType && Component == other.Component;

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("action=" + Action);
            if (Data != null) parts.Add("data=" + Data);
            if (MimeType != null) parts.Add("type=" + MimeType);
            if (Component != null) parts.Add("component=" + Component.Name);
            if (ExtrasMap != null)
                parts.Add("extras {" + string.Join(", ", ExtrasMap.Select(e =>
                    e.Key + "=" + (e.Value is string[] a ? "[" + string.Join(", ", a) + "]" : e.Value is Intent i ? "{" + i + "}" : e.Value))) + "}");
            return string.Join(" ", parts);
        }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class DialogClickEventArgs : EventArgs { }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute { }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum LaunchMode { Multiple, SingleTop }

    [Flags]
    public enum PackageInfoFlags { }

    public class PackageInfo
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager
    {
        internal XElement Manifest => XElement.Load(System.IO.Path.Combine(Platform.AppDir, "Properties", "AndroidManifest.xml"));

        /// <summary>
        /// Ignores packageName and flags and reads the app's own manifest; Android throws
        /// NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            new PackageInfo { VersionName = Manifest.Attribute(Platform.AndroidNs + "versionName")?.Value };
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public Configuration Configuration { get; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public Stream OpenRawResource(int id) => File.OpenRead(Platform.ResourceFile(id, "Raw"));
        public Drawable GetDrawable(int id) => new BitmapDrawable(this, BitmapFactory.DecodeResource(this, id));
        internal string GetString(int id) => Platform.GetString(id);
    }

    public class Configuration
    {
        /// <summary>
        /// Gives only the two-letter language of the current culture, with no country; Android
        /// reports the device's full locale.
        /// </summary>
        public Java.Util.Locale Locale => new Java.Util.Locale(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
    }

    public class AssetManager
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(System.IO.Path.Combine(Platform.AppDir, "Assets", fileName));
        }
    }
}
