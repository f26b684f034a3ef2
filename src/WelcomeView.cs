/*
 * Fragment that shows a local HTML page in a WebView whose links are handled by MyWebViewClient.
 * The page is built once from an asset template and a raw style resource. The WebView instance is
 * kept and moved into each newly inflated layout, so the page is not loaded again.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.IO;

namespace FenviVio.Daily.Droid
{
    class WelcomeView: Fragment
    {
        private WebView _webView = null;
        private string _completeHtml;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            string html, style;

            using (var rdr = new StreamReader(Application.Context.Assets.Open("Sites/Body.html")))
            {
                html = rdr.ReadToEnd();
            }

            using(var rdr = new StreamReader(Activity.Resources.OpenRawResource(Resource.Raw.body)))
            {
                style = rdr.ReadToEnd();
            }

            // The template is a format string: {0} receives the style text, and any literal braces
            // in the HTML must be doubled or Format throws.
            _completeHtml = string.Format(html, style);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                                          Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.WelcomeLayout, container, false);

            if (_webView == null)
            {
                _webView = view.FindViewById<WebView>(Resource.Id.webView1);
                _webView.SetWebViewClient(new MyWebViewClient(Activity.ActionBar, Activity));
                // The asset base URL lets relative links and images in the page resolve inside
                // assets/Sites.
                _webView.LoadDataWithBaseURL("file:///android_asset/Sites/", _completeHtml, "text/html", "utf-8", null);
            }
            else
            {
                // A view can have only one parent, so the kept WebView is detached from its old
                // layout first. This assumes the WebView is at index 0 of that layout.
                var parent = (LinearLayout)_webView.Parent;
                parent.RemoveViewAt(0);

                var linearLayout = view.FindViewById<LinearLayout>(Resource.Id.linearLayout1);
                // This removes the freshly inflated placeholder at index 0 so the kept WebView can
                // take its place.
                linearLayout.RemoveViewAt(0);
                linearLayout.AddView(_webView);
            }

            return view;
        }
    }
}
