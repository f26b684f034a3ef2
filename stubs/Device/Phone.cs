// The console device that stands in for the phone: it boots the stand-in platform with the app,
// prints the screen as text and takes the user's touches as typed lines (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Device
{
    public class Phone : IDisposable
    {
        readonly List<Action<string>> _nodes = new List<Action<string>>();
        StringBuilder _screen;

        /// <summary>Starts the app's launcher activity with the given data folder as its FilesDir.</summary>
        public Phone(string dataDir)
        {
            Platform.Start(Assembly.Load("Daily.Droid"), dataDir);
            Platform.RunLoop();
            Render();
        }

        public string Screen { get; private set; }

        /// <summary>Runs one command, lets the UI loop do what is due, and returns the new screen.</summary>
        public string Run(string command)
        {
            var words = command.Trim().Split(' ', 3);
            switch (words[0])
            {
                case "tap": Node(words[1])(null); break;
                case "type": Node(words[1])(words.Length > 2 ? words[2] : ""); break;
                case "back": if (Platform.Foreground) Platform.Top?.OnBackPressed(); break;
                case "home": Platform.ToBackground(); break;
                case "open": Platform.Open(); break;
                case "alarm": if (!Platform.FireNextAlarm()) throw new ArgumentException("no alarm is set"); break;
                case "wait": Platform.Advance(long.Parse(words[1])); break;
                case "quit": Platform.Pause(Platform.Top); break;
                case "screen": break;
                default: throw new ArgumentException("unknown command: " + words[0]);
            }
            Platform.RunLoop();
            Render();
            return Screen;
        }

        public void Dispose() => Platform.Pause(Platform.Top);

        Action<string> Node(string number) =>
            int.TryParse(number, out var n) && n > 0 && n <= _nodes.Count ? _nodes[n - 1] : throw new ArgumentException("no node " + number);

        string Number(Action<string> action)
        {
            _nodes.Add(action);
            return "[" + _nodes.Count + "] ";
        }

        void Line(int depth, string text) => _screen.Append(' ', depth * 2).AppendLine(text);

        void Render()
        {
            _nodes.Clear();
            _screen = new StringBuilder();
            var top = Platform.Top;
            if (top == null || !Platform.Foreground)
                Line(0, "== home screen");
            else
            {
                Line(0, "== " + top.GetType().Name + ((top.Window.Flags & WindowManagerFlags.Fullscreen) != 0 ? " (fullscreen)" : ""));
                if (top.HasActionBar)
                {
                    var bar = top.ActionBar;
                    Line(0, "title: " + bar.Title);
                    foreach (var tab in bar.Tabs)
                        Line(0, Number(_ => bar.Select(tab)) + "tab " + Describe(tab.Icon) + (tab == bar.Selected ? " (selected)" : ""));
                    foreach (var item in top.OptionsMenu.Items)
                        Line(0, Number(_ => top.SelectMenuItem(item)) + "menu \"" + item.TitleFormatted + "\" " + (item.IsEnabled ? "enabled" : "disabled"));
                }
                Render(top.Decor, 0, 0, 0, Platform.ScreenHeight);
                foreach (var dialog in Platform.Dialogs.Where(d => d.Owner == top).ToList())
                {
                    Line(0, "dialog: " + dialog.Title + ": " + dialog.Message);
                    for (var i = 0; i < dialog.Buttons.Count; i++)
                    {
                        var which = i;
                        Line(1, Number(_ => dialog.Click(which)) + "button \"" + dialog.Buttons[i].Text + "\"");
                    }
                }
            }
            if (Platform.Keyboard != null) Line(0, "keyboard: shown");
            foreach (var notification in Platform.Notifications.Values.ToList())
                Line(0, Number(_ => notification.ContentIntent?.Send()) + "notification \"" + notification.Title + "\": " + notification.Text);
            foreach (var alarm in Platform.Alarms.OrderBy(a => a.At))
                Line(0, "alarm at " + DateTimeOffset.FromUnixTimeMilliseconds(alarm.At).LocalDateTime.ToString("HH:mm:ss")
                    + ": " + (alarm.Operation.IsBroadcast ? "broadcast " : "activity ") + alarm.Operation.Intent);
            foreach (var intent in Platform.SentIntents)
                Line(0, "sent to another app: " + intent);
            Screen = _screen.ToString();
        }

        static string Describe(Android.Graphics.Drawables.Drawable d) =>
            d == null ? "none" : d.Name + " " + d.Width + "x" + d.Height + (d.Tint is Color tint ? " tint " + tint : "");

        /// <summary>One line a shown view; what lies outside a ScrollView's window is not shown.</summary>
        void Render(View view, int depth, int y, int windowTop, int windowBottom)
        {
            var height = view.Height;
            if (height <= 0 || y + height <= windowTop || y >= windowBottom) return;
            var text = new StringBuilder();
            if (Tappable(view)) text.Append(Number(typed => Touch(view, typed)));
            text.Append(view.GetType().Name);
            if (view.Id != 0) text.Append(" #").Append(Platform.NameOf(view.Id));
            switch (view)
            {
                case TextView t:
                    text.Append(" \"").Append(t.Text).Append('"');
                    if (!t.TextColor.Equals(Color.Black)) text.Append(" color ").Append(t.TextColor);
                    break;
                case ImageView i:
                    if (i.Drawable != null) text.Append(" image ").Append(Describe(i.Drawable));
                    if (i.ColorFilter is Color filter) text.Append(" filter ").Append(filter);
                    break;
                case NumberPicker p:
                    text.Append(" value ").Append(p.DisplayedValues?[p.Value] ?? p.Value.ToString());
                    if (p.DisplayedValues != null) text.Append(" of ").Append(string.Join(" ", p.DisplayedValues));
                    break;
                case ScrollView s:
                    text.Append(" scroll ").Append(s.ScrollY);
                    break;
            }
            if (view.Background != null) text.Append(" background ").Append(view.Background.Name);
            if (view.Rotation != 0) text.Append(" rotation ").Append(view.Rotation);
            text.Append(' ').Append(view.Width).Append('x').Append(height);
            Line(depth, text.ToString());

            var canvas = new Canvas();
            view.Draw(canvas);
            foreach (var drawn in canvas.Drawn) Line(depth + 1, "drew " + drawn);

            if (view is WebView web) RenderPage(web, depth + 1);
            if (view is ViewGroup group)
            {
                if (group is ScrollView scroll)
                {
                    windowTop = Math.Max(windowTop, y);
                    windowBottom = Math.Min(windowBottom, y + height);
                    y -= scroll.ScrollY;
                }
                var stacked = group is LinearLayout linear && linear.Orientation == Orientation.Vertical;
                foreach (var child in group.Children.ToList())
                {
                    Render(child, depth + 1, y, windowTop, windowBottom);
                    if (stacked) y += child.Height;
                }
            }
        }

        void RenderPage(WebView web, int depth)
        {
            var page = Regex.Replace(web.Data ?? "", "<style.*?</style>", "", RegexOptions.Singleline);
            var words = Regex.Replace(Regex.Replace(page, "<[^>]*>", " "), @"\s+", " ").Trim();
            Line(depth, "page " + web.Url + (words.Length > 0 ? ": " + words : ""));
            foreach (Match link in Regex.Matches(page, "<a href=\"([^\"]*)\">(.*?)</a>"))
            {
                var url = link.Groups[1].Value;
                Line(depth, Number(_ => web.FollowLink(url)) + "link \"" + link.Groups[2].Value + "\" " + url);
            }
        }

        static bool Tappable(View view) =>
            view.HasClick || view.HasTouch || view is EditText || view is NumberPicker
            || (view.GetType().Assembly != typeof(View).Assembly && FirstClickable(view) != null);

        static View FirstClickable(View view) =>
            view.HasClick ? view : (view as ViewGroup)?.Children.Select(FirstClickable).FirstOrDefault(v => v != null);

        /// <summary>A touch, as Android gives it: listeners first; an EditText takes the keyboard and
        /// the typed text; a view without a click handler passes the tap to its first child that has one.</summary>
        static void Touch(View view, string typed)
        {
            if (view is NumberPicker picker)
            {
                if (typed != null)
                {
                    var index = Array.IndexOf(picker.DisplayedValues ?? new string[0], typed);
                    picker.Turn(index >= 0 ? index : int.Parse(typed));
                }
                return;
            }
            if (view.PerformTouch()) return;
            if (view is EditText edit)
            {
                Platform.Keyboard = edit;
                if (typed != null) edit.Text = (edit.Text ?? "") + typed;
                return;
            }
            FirstClickable(view)?.PerformClick();
        }
    }
}
