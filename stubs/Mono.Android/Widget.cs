// Stand-in of Android.Widget, Android.Webkit and Android.Text (Mono.Android cannot be had here):
// the widgets the app looks up, with the state and events the app reads back.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal, Vertical }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }

        public Orientation Orientation { get; set; }

        internal override LayoutParams DefaultLayoutParams() =>
            Orientation == Orientation.Vertical ? new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent) : base.DefaultLayoutParams();
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal override LayoutParams DefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
    }

    public class ScrollView : FrameLayout
    {
        int _scrollY;

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>The offset never goes past the content: it is clamped to between 0 and the child's
        /// height less the window's when set, and again when read, since sizes are laid out on reading.</summary>
        public int ScrollY
        {
            get => _scrollY = Clamp(_scrollY);
            set => _scrollY = Clamp(value);
        }

        int Clamp(int y) => Math.Max(0, Math.Min(y, (ChildCount == 0 ? 0 : Children[0].Height) - Height));
    }

    public class TextView : View
    {
        string _text;

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>Setting the text tells the watchers, as Android's TextWatchers are told.</summary>
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        internal Color TextColor = Color.Black;

        public void SetText(string text, BufferType type) => Text = text;
        public void SetTextColor(Color color) => TextColor = color;
        /// <summary>
        /// Ignored here, so the typeface and style never change.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) { }

        public enum BufferType { Normal, Spannable, Editable }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        internal Drawable Drawable;
        internal Color? ColorFilter;

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetColorFilter(Color color) => ColorFilter = color;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class NumberPicker : LinearLayout
    {
        internal string[] DisplayedValues;

        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        /// <summary>
        /// Setting Value stores any number here. Android's setValue keeps the value within MinValue
        /// to MaxValue, wrapping round when the wheel wraps.
        /// </summary>
        public int Value { get; set; }
        public bool WrapSelectorWheel { get; set; }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        public void SetDisplayedValues(string[] displayedValues) => DisplayedValues = displayedValues;

        /// <summary>The user turns the wheel: only this, not a set of Value, tells the listener.</summary>
        internal void Turn(int value)
        {
            var old = Value;
            Value = Math.Max(MinValue, Math.Min(MaxValue, value));
            // A turn here is clamped even when WrapSelectorWheel is set. Android wraps past the
            // ends in that case.
            if (Value != old) ValueChanged?.Invoke(this, new ValueChangeEventArgs());
        }

        public class ValueChangeEventArgs : EventArgs { }
    }
}

namespace Android.Webkit
{
    public class WebView : View, IDisposable
    {
        internal WebViewClient Client;
        internal string Url, Data;

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WebSettings Settings { get; } = new WebSettings();

        public void SetWebViewClient(WebViewClient client) => Client = client;

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            // Only the base URL and data are kept; the MIME type, encoding and history URL are
            // ignored.
            Url = baseUrl;
            Data = data;
        }

        /// <summary>A tapped link: the client may take it, else the WebView loads it.</summary>
        internal void FollowLink(string url)
        {
            if (Client != null && Client.ShouldOverrideUrlLoading(this, url)) return;
            Url = url;
            Data = null;
        }

        public void Dispose() { }
    }

    public class WebSettings
    {
        /// <summary>
        /// A fixed string here. Android's also names the OS version, the device model and the
        /// browser engine versions.
        /// </summary>
        public string UserAgentString => "Mozilla/5.0 (Linux; Android) AppleWebKit/537.36 (KHTML, like Gecko) Mobile";
    }

    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs { }
}
