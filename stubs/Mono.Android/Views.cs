// Stand-in of Android.Views and its Animations and InputMethods (Mono.Android cannot be had here):
// views with sizes from the device's fixed screen, layouts inflated from the app's XML, menus.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views.Animations;
using Android.Widget;

namespace Android.Views
{
    public class View
    {
        internal int Id;
        internal Drawable Background;
        internal IOnTouchListener TouchListener;
        internal float Rotation;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }

        public Context Context { get; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public ViewGroup Parent { get; internal set; }
        public int Width => Platform.Size(this, false);
        public int Height => Platform.Size(this, true);
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;

        /// <summary>Measures the content size, as an unspecified measure spec does.</summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasuredWidth = Platform.Content(this, false);
            MeasuredHeight = Platform.Content(this, true);
        }

        /// <summary>
        /// Does nothing here, since sizes are computed on each read. Android schedules a new layout
        /// pass.
        /// </summary>
        public void RequestLayout() { }

        public bool Post(Action action)
        {
            Platform.Post(action, 0);
            return true;
        }

        /// <summary>The animation runs to its end on the UI loop.</summary>
        public void StartAnimation(Android.Views.Animations.Animation animation) => Platform.Post(animation.RunToEnd, 0);

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        public void SetOnTouchListener(IOnTouchListener listener) => TouchListener = listener;
        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public Android.OS.IBinder WindowToken
        {
            get
            {
                View root = this;
                while (root.Parent != null) root = root.Parent;
                return (root as DecorView)?.Token;
            }
        }

        protected virtual void OnDraw(Canvas canvas) { }
        internal void Draw(Canvas canvas) => OnDraw(canvas);

        internal bool HasClick => Click != null;
        internal bool HasTouch => Touch != null || TouchListener != null;

        internal bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>A touch goes to the listener, then to the Touch handlers; true when consumed.</summary>
        internal bool PerformTouch()
        {
            if (TouchListener != null && TouchListener.OnTouch(this, new MotionEvent())) return true;
            if (Touch == null) return false;
            var e = new TouchEventArgs();
            Touch(this, e);
            return e.Handled;
        }

        public class TouchEventArgs : EventArgs
        {
            public bool Handled { get; set; } = true;
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }
    }

    public enum DescendantFocusability { BeforeDescendants, AfterDescendants, BlockDescendants }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int ChildCount => Children.Count;
        public DescendantFocusability DescendantFocusability { get; set; }

        public View GetChildAt(int index) => Children[index];

        public void AddView(View child) => AddView(child, child.LayoutParameters ?? DefaultLayoutParams());

        internal void AddView(View child, LayoutParams layoutParams)
        {
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = layoutParams;
            child.Parent = this;
            Children.Add(child);
        }

        public void RemoveView(View view)
        {
            if (Children.Remove(view)) view.Parent = null;
        }

        public void RemoveViewAt(int index)
        {
            Children[index].Parent = null;
            Children.RemoveAt(index);
        }

        internal virtual LayoutParams DefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public class MotionEvent { }

    public class ViewPropertyAnimator
    {
        readonly View _view;
        float _rotation;

        internal ViewPropertyAnimator(View view) { _view = view; _rotation = view.Rotation; }

        /// <summary>
        /// The duration is ignored and Start sets the rotation at once. Android animates toward it
        /// over the duration.
        /// </summary>
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator Rotation(float value) { _rotation = value; return this; }
        public void Start() => _view.Rotation = _rotation;
    }

    [Flags]
    public enum WindowManagerFlags { Fullscreen = 0x400 }

    public class Window
    {
        internal WindowManagerFlags Flags;

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
    }

    public interface IMenu
    {
        IMenuItem GetItem(int index);
    }

    public interface IMenuItem
    {
        /// <summary>
        /// A plain string here; Xamarin types this property as a Java.Lang.ICharSequence.
        /// </summary>
        string TitleFormatted { get; }
        bool IsEnabled { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetEnabled(bool enabled);
    }

    internal class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem GetItem(int index) => Items[index];
    }

    internal class MenuItem : IMenuItem
    {
        public string TitleFormatted { get; private set; }
        public bool IsEnabled { get; private set; } = true;
        public IMenuItem SetTitle(string title) { TitleFormatted = title; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
    }

    public class MenuInflater
    {
        readonly Context _context;

        internal MenuInflater(Context context) { _context = context; }

        public void Inflate(int menuRes, IMenu menu)
        {
            // Only each item's title is read here, and items get no id, so id, enabled, visible,
            // icon and nested groups in the menu XML are lost. Android's inflater applies them.
            foreach (var item in XElement.Load(Platform.ResourceFile(menuRes, "Menu")).Elements("item"))
                ((Menu)menu).Items.Add((MenuItem)new MenuItem().SetTitle(LayoutInflater.Value(_context, (string)item.Attribute(Platform.AndroidNs + "title"))));
        }
    }

    /// <summary>Turns layout XML into views: id, sizes, orientation, text and src are read.</summary>
    public class LayoutInflater
    {
        readonly Context _context;

        LayoutInflater(Context context) { _context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = XElement.Load(Platform.ResourceFile(resource, "Layout"));
            var view = Create(xml);
            if (root == null) return view;
            if (!attachToRoot)
            {
                view.LayoutParameters = Params(xml);
                return view;
            }
            root.AddView(view, Params(xml));
            return root;
        }

        View Create(XElement xml)
        {
            // Tags such as merge, include and fragment get no special handling and fail here as
            // unknown classes. Android's inflater treats them specially.
            var name = xml.Name.LocalName;
            var type = name.Contains('.')
                ? Platform.App.GetType(name) ?? typeof(View).Assembly.GetType(name)
                : new[] { "Android.Widget.", "Android.Webkit.", "Android.Views." }.Select(p => typeof(View).Assembly.GetType(p + name)).FirstOrDefault(t => t != null);
            if (type == null) throw new InvalidOperationException("Error inflating class " + name);
            // The attribute set passed is always null here, so custom views can read no XML
            // attributes through it. Android passes the parsed attributes.
            var view = (View)type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }).Invoke(new object[] { _context, null });

            string Attribute(string a) => (string)xml.Attribute(Platform.AndroidNs + a);
            if (Attribute("id") is string id) view.Id = Platform.IdOf("Id", id.Substring(id.IndexOf('/') + 1));
            if (view is LinearLayout linear && Attribute("orientation") is string orientation)
                linear.Orientation = orientation == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            if (view is TextView text && Attribute("text") is string value) text.Text = Value(_context, value);
            if (view is ImageView image && Attribute("src") is string src)
                image.SetImageDrawable(_context.Resources.GetDrawable(Platform.IdOf("Drawable", src.Substring(src.IndexOf('/') + 1))));

            foreach (var child in xml.Elements())
                ((ViewGroup)view).AddView(Create(child), Params(child));
            return view;
        }

        static ViewGroup.LayoutParams Params(XElement xml) =>
            new ViewGroup.LayoutParams(Dimension((string)xml.Attribute(Platform.AndroidNs + "layout_width")), Dimension((string)xml.Attribute(Platform.AndroidNs + "layout_height")));

        static int Dimension(string value)
        {
            switch (value)
            {
                case "match_parent":
                case "fill_parent":
                    return ViewGroup.LayoutParams.MatchParent;
                case null:
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
            }
            var number = float.Parse(new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), System.Globalization.CultureInfo.InvariantCulture);
            // Any suffix other than px is scaled as dp, and the result is truncated. For example,
            // 16dp or 16sp gives 24, and 15dp gives 22 where Android rounds to 23. Android also
            // scales sp by the font size and converts pt, in and mm by the screen's dpi.
            return (int)(value.EndsWith("px") ? number : number * Platform.Density);
        }

        /// <summary>A literal, or the string that a @string/NAME reference names.</summary>
        internal static string Value(Context context, string value) =>
            value != null && value.StartsWith("@string/") ? context.GetString(Platform.IdOf("String", value.Substring(8))) : value;
    }
}

namespace Android.Views.Animations
{
    public class Animation
    {
        public long Duration { get; set; }

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }

        internal void RunToEnd() => ApplyTransformation(1f, new Transformation());
    }

    public class Transformation { }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null || Platform.Keyboard == null) return false;
            Platform.Keyboard = null;
            return true;
        }
    }
}
