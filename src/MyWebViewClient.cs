/*
 * Intercepts link navigation in the welcome page's WebView and routes each link by its URI scheme.
 * "app" links switch the action bar's navigation tab, and "mailto" links open an email chooser.
 * "http" and "https" links open an external viewer, and "tel" links open the dialer. Any other
 * scheme is left for the WebView to load itself.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Webkit;
using Android.App;

namespace FenviVio.Daily.Droid
{
    class MyWebViewClient : WebViewClient
    {
        public MyWebViewClient(ActionBar actionBar, Context context)
        {
            _actionBar = actionBar;
            _context = context;
        }

        private ActionBar _actionBar;
        private Context _context;

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // System.Uri throws on a relative or malformed URL, so such links raise an exception
            // here.
            var uri = new System.Uri(url);

            switch (uri.Scheme)
            {
                case ("app"):
                    {
                        switch (uri.Host)
                        {
                            case("meal"):
                                _actionBar.SetSelectedNavigationItem(1);
                                break;
                            case("drink"):
                                _actionBar.SetSelectedNavigationItem(2);
                                break;
                        }
                    }
                    break;
                case("mailto"):
                    {
                        var i = new Intent(Intent.ActionSend);
                        // message/rfc822 is the MIME type of an email message.
                        i.SetType("message/rfc822");
                        // Strips "mailto:" and any query, and passes the rest as the recipient;
                        // the query's subject and body go with the mail.
                        i.PutExtra(Intent.ExtraEmail, new string[] { uri.ToString().Substring(uri.Scheme.Length + 1).Split('?')[0] });
                        var query = System.Web.HttpUtility.ParseQueryString(uri.Query);
                        if (query["subject"] != null) i.PutExtra(Intent.ExtraSubject, query["subject"]);
                        if (query["body"] != null) i.PutExtra(Intent.ExtraText, query["body"]);
                        _context.StartActivity(Intent.CreateChooser(i, "Send Email"));
                    }
                    break;
                case("https"):
                case("http"):
                        // The link opens outside the app; returning true keeps the WebView on the
                        // current page.
                        _context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                        break;

                case("tel"):
                        _context.StartActivity(new Intent(Intent.ActionDial, Android.Net.Uri.Parse(url)));
                    break;
                default:
                    // Returning false lets the WebView load the URL itself.
                    return false;
            }

            return true;
        }
    }
}
