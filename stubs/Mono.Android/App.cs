// Stand-in of Android.App (Mono.Android cannot be had here): activities, fragments, the action
// bar's tabs, dialogs, alarms and notifications, working on the console device's Platform.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        internal readonly DecorView Decor;
        internal readonly List<Fragment> Fragments = new List<Fragment>();
        internal Menu OptionsMenu = new Menu();
        internal bool Resumed;
        ActionBar _actionBar;

        public Activity()
        {
            Decor = new DecorView(this);
        }

        public Intent Intent { get; internal set; }
        public Window Window { get; } = new Window();
        public ActionBar ActionBar => _actionBar ??= new ActionBar(this);
        internal bool HasActionBar => _actionBar != null;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnDestroy() { }
        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Always passes a null bundle, so saved state is never restored; Android passes the saved
        /// Bundle when it recreates an activity.
        /// </summary>
        internal void PerformCreate() => OnCreate(null);
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal void PerformDestroy() => OnDestroy();

        public void SetContentView(int layoutResId) => LayoutInflater.From(this).Inflate(layoutResId, Decor, true);
        public void Finish() => Platform.Finish(this);

        /// <summary>
        /// Ignores nonRoot and always returns true; Android does nothing and returns false when
        /// nonRoot is false and the activity is not the root of its task.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot)
        {
            Platform.ToBackground();
            return true;
        }

        public void RunOnUiThread(Action action) => Platform.RunOnUiThread(action);

        /// <summary>Builds the options menu again from the attached fragments that have one.</summary>
        internal void InvalidateOptionsMenu()
        {
            // Only fragments that have a view and asked for a menu fill it, and the menu is
            // rebuilt at once; Android also calls the activity's own OnCreateOptionsMenu and
            // rebuilds the menu later.
            OptionsMenu = new Menu();
            foreach (var f in Fragments.Where(f => f.View != null && f.HasOptionsMenu))
                f.OnCreateOptionsMenu(OptionsMenu, new MenuInflater(this));
        }

        internal void SelectMenuItem(IMenuItem item)
        {
            if (!item.IsEnabled) return;
            // Only fragments are offered the item, in the order they were added; Android first
            // offers it to the activity's OnOptionsItemSelected.
            foreach (var f in Fragments.Where(f => f.View != null && f.HasOptionsMenu).ToList())
                if (f.OnOptionsItemSelected(item)) return;
        }
    }

    /// <summary>The window's content frame, the size of the screen.</summary>
    internal class DecorView : Android.Widget.FrameLayout
    {
        internal readonly IBinder Token = new Binder();

        public DecorView(Context context) : base(context)
        {
            LayoutParameters = new LayoutParams(Platform.ScreenWidth, Platform.ScreenHeight);
        }
    }

    public enum ActionBarNavigationMode { Standard, List, Tabs }

    public class ActionBar
    {
        internal readonly List<Tab> Tabs = new List<Tab>();
        internal Tab Selected;
        readonly Activity _activity;

        internal ActionBar(Activity activity) { _activity = activity; }

        public ActionBarNavigationMode NavigationMode { get; set; }
        public string Title { get; set; }

        public Tab NewTab() => new Tab();

        public void AddTab(Tab tab)
        {
            Tabs.Add(tab);
            if (Tabs.Count == 1) Select(tab);
        }

        public void SetSelectedNavigationItem(int position) => Select(Tabs[position]);

        internal void Select(Tab tab)
        {
            // Selecting the tab that is already selected does nothing here; Android raises
            // TabReselected for it.
            if (tab == Selected) return;
            var transaction = new FragmentTransaction(_activity);
            var old = Selected;
            Selected = tab;
            old?.Raise(false, new TabEventArgs(transaction));
            tab.Raise(true, new TabEventArgs(transaction));
            transaction.Commit();
        }

        public class Tab
        {
            public Drawable Icon { get; private set; }
            public event EventHandler<TabEventArgs> TabSelected;
            public event EventHandler<TabEventArgs> TabUnselected;

            public Tab SetIcon(Drawable icon)
            {
                Icon = icon;
                return this;
            }

            internal void Raise(bool selected, TabEventArgs e) => (selected ? TabSelected : TabUnselected)?.Invoke(this, e);
        }

        public class TabEventArgs : EventArgs
        {
            internal TabEventArgs(FragmentTransaction transaction) { FragmentTransaction = transaction; }
            public FragmentTransaction FragmentTransaction { get; }
        }
    }

    public class Fragment
    {
        internal int ContainerId;
        internal bool HasOptionsMenu, Resumed;

        public Activity Activity { get; internal set; }
        public View View { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnPause() { }
        public virtual void OnDestroyView() { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;
        public string GetString(int resId) => Activity.GetString(resId);
    }

    public class FragmentTransaction
    {
        readonly Activity _activity;
        readonly List<Action> _operations = new List<Action>();

        internal FragmentTransaction(Activity activity) { _activity = activity; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            _operations.Add(() =>
            {
                fragment.Activity = _activity;
                fragment.ContainerId = containerViewId;
                _activity.Fragments.Add(fragment);
                fragment.OnCreate(null);
                CreateView(fragment);
            });
            return this;
        }

        public FragmentTransaction Attach(Fragment fragment)
        {
            _operations.Add(() => CreateView(fragment));
            return this;
        }

        public FragmentTransaction Detach(Fragment fragment)
        {
            _operations.Add(() =>
            {
                if (fragment.Resumed)
                {
                    fragment.Resumed = false;
                    fragment.OnPause();
                }
                if (fragment.View != null) fragment.OnDestroyView();
                fragment.View?.Parent?.RemoveView(fragment.View);
                fragment.View = null;
            });
            return this;
        }

        void CreateView(Fragment fragment)
        {
            var container = _activity.Decor.FindViewById<ViewGroup>(fragment.ContainerId);
            fragment.View = fragment.OnCreateView(LayoutInflater.From(_activity), container, null);
            if (fragment.View != null) container.AddView(fragment.View);
            // Marks the fragment resumed to match its activity without calling OnResume, which
            // Android would call for a fragment added to a resumed activity.
            fragment.Resumed = _activity.Resumed;
        }

        internal void Commit()
        {
            // Runs the queued operations at once, in the order they were added; Android's Commit
            // is public and schedules them to run later on the main thread.
            _operations.ForEach(o => o());
            _activity.InvalidateOptionsMenu();
        }
    }

    public class AlertDialog
    {
        internal Activity Owner;
        internal string Title, Message;
        internal readonly List<(string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new List<(string, EventHandler<DialogClickEventArgs>)>();

        internal void Click(int which)
        {
            Platform.Dialogs.Remove(this);
            Buttons[which].Handler?.Invoke(this, new DialogClickEventArgs());
        }

        public class Builder
        {
            readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context) { _dialog.Owner = context as Activity; }

            public Builder SetTitle(string title) { _dialog.Title = title; return this; }
            public Builder SetMessage(string message) { _dialog.Message = message; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.Buttons.Insert(0, (text, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.Buttons.Add((text, handler));
                return this;
            }

            public AlertDialog Show()
            {
                Platform.Dialogs.Add(_dialog);
                return _dialog;
            }
        }
    }

    public enum AlarmType { RtcWakeup }

    public class AlarmManager
    {
        /// <summary>One alarm per PendingIntent: an equal one replaces it.</summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Cancel(operation);
            Platform.Alarms.Add((triggerAtMillis, operation));
        }

        public void Cancel(PendingIntent operation) => Platform.Alarms.RemoveAll(a => a.Operation.Equals(operation));
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x08000000 }

    public class PendingIntent
    {
        internal readonly bool IsBroadcast;
        internal readonly int RequestCode;
        internal readonly Intent Intent;

        PendingIntent(bool isBroadcast, int requestCode, Intent intent)
        {
            IsBroadcast = isBroadcast;
            RequestCode = requestCode;
            Intent = intent;
        }

        /// <summary>
        /// The context and flags are ignored, and each call makes a new object; Android returns the
        /// existing PendingIntent that matches.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(true, requestCode, intent);
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(false, requestCode, intent);

        /// <summary>Equal when kind, request code and intent are, extras left out, as Android compares them.</summary>
        public override bool Equals(object obj) => obj is PendingIntent p && p.IsBroadcast == IsBroadcast && p.RequestCode == RequestCode && p.Intent.FilterEquals(Intent);
        public override int GetHashCode() => RequestCode;

        internal void Send()
        {
            if (IsBroadcast) Platform.Broadcast(Intent);
            else Platform.StartActivity(Intent);
        }
    }

    public class Notification
    {
        internal string Title, Text;
        internal int SmallIcon;
        internal Bitmap LargeIcon;
        internal PendingIntent ContentIntent;
        internal Android.Net.Uri Sound;

        public class Builder
        {
            public Builder(Context context) { }

            public Notification Notification { get; } = new Notification();

            public Builder SetContentTitle(string title) { Notification.Title = title; return this; }
            public Builder SetContentText(string text) { Notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { Notification.SmallIcon = icon; return this; }
            public Builder SetLargeIcon(Bitmap icon) { Notification.LargeIcon = icon; return this; }
            public Builder SetContentIntent(PendingIntent intent) { Notification.ContentIntent = intent; return this; }
            public Builder SetSound(Android.Net.Uri sound) { Notification.Sound = sound; return this; }
        }
    }

    public class NotificationManager
    {
        public void Notify(int id, Notification notification) => Platform.Notifications[id] = notification;
        public void Cancel(int id) => Platform.Notifications.Remove(id);
    }
}
