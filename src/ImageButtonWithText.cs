/*
 * Builds a compound Android view: an image button with a centred label over it, and a title split
 * across two text views. The context-only and two-argument constructors inflate the
 * ImageButtonWithText layout into this LinearLayout and keep the four child views, which every
 * method below uses. SetProperties is the one-call setup: it stores the colours, tints the image,
 * sets the label and splits the title.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace FenviVio.Daily.Droid
{
	public class ImageButtonWithText : LinearLayout
	{
		public ImageButton ImgButton;
		public TextView InnerTextView;
		public TextView TitleTextView1;
		public TextView TitleTextView2;
		public Color HighlightedColor, NormalColor;

		public ImageButtonWithText (Context context) :
			base (context)
		{
			// Passing this as root attaches the inflated children here, so the lookups below
			// search this layout's own children.
			var view = LayoutInflater.From (context).Inflate (Resource.Layout.ImageButtonWithText, this);

			// find the child views.
			ImgButton = view.FindViewById<ImageButton>(Resource.Id.imgBtnWithText);
			TitleTextView1 = view.FindViewById<TextView> (Resource.Id.txtTitle1);
			TitleTextView2 = view.FindViewById<TextView> (Resource.Id.txtTitle2);
			InnerTextView = view.FindViewById<TextView>(Resource.Id.txtBtnWithText);
		}

		public ImageButtonWithText (Context context, IAttributeSet attrs) :
			base (context, attrs)
		{
			View view = LayoutInflater.From (context).Inflate (Resource.Layout.ImageButtonWithText, this);

			// find the child views.
			ImgButton = view.FindViewById<ImageButton>(Resource.Id.imgBtnWithText);
			TitleTextView1 = view.FindViewById<TextView> (Resource.Id.txtTitle1);
			TitleTextView2 = view.FindViewById<TextView> (Resource.Id.txtTitle2);
			InnerTextView = view.FindViewById<TextView>(Resource.Id.txtBtnWithText);
		}

		public ImageButtonWithText (Context context, IAttributeSet attrs, int defStyle) :
			base (context, attrs, defStyle)
		{
		}

		public void SetProperties (Color normalColor, Color highlightedColor, int imageId, string innerText, string titleText,
			bool boldText)
		{
			NormalColor = normalColor;
			HighlightedColor = highlightedColor;
			if (boldText) {
				TitleTextView1.SetTypeface (null, TypefaceStyle.Bold);
				TitleTextView2.SetTypeface (null, TypefaceStyle.Bold);
			}
			// The image is tinted with the normal colour and has no white backing, and the centred
			// label is drawn in the highlighted colour.
			UpdateImgButton (imageId, normalColor, false, highlightedColor, innerText);
			UpdateTitleText (titleText);
			SetTitleColor (Color.Black);
		}

		public void UpdateTitleText (string text)
		{
			// Both halves are cleared first, so a title that is not split leaves the second line
			// empty. Measure(0, 0) measures with unspecified specs, which gives each view's
			// natural width.
			TitleTextView1.Text = TitleTextView2.Text = string.Empty;
			TitleTextView1.Measure(0, 0);
			TitleTextView2.Measure(0, 0);

			// A hyphen after the first character takes priority and stays on the first line:
			// "Twenty-One" becomes "Twenty-" and "One".
			if (!string.IsNullOrEmpty (text) && text.IndexOf ('-') > 0) {
				TitleTextView1.Text = text.Substring (0, text.IndexOf ('-') + 1);
				TitleTextView2.Text = text.Substring(text.IndexOf('-') + 1, text.Length - text.IndexOf('-') - 1);
			} else if (!string.IsNullOrEmpty (text) && text.IndexOf (' ') > 0) {
				TitleTextView1.Text = text.Substring (0, text.IndexOf (' ') + 1);
				TitleTextView2.Text = text.Substring(text.IndexOf(' ') + 1, text.Length - text.IndexOf(' ') - 1);
				TitleTextView1.Measure (0, 0);
				TitleTextView2.Measure (0, 0);
				var width = TitleTextView1.LayoutParameters.Width;
				bool tooWide = TitleTextView1.MeasuredWidth >= width;
				if (tooWide) {
					int index = text.IndexOf (' ');
					// Moves the break to each later space until both lines are narrower than the
					// width: "Good Morning Sunshine" goes from "Good " / "Morning Sunshine" to
					// "Good Morning " / "Sunshine". With no space left, index becomes text.Length
					// and the last split tried stays.
					do {
						index = (text.IndexOf (' ', index + 1) < 0) ? text.Length : text.IndexOf (' ', index + 1);
						if (index < text.Length) {
							TitleTextView1.Text = text.Substring (0, index + 1);
							TitleTextView2.Text = text.Substring (index + 1, text.Length - index - 1);
							TitleTextView1.Measure (0, 0);
							TitleTextView2.Measure (0, 0);
							tooWide = TitleTextView1.MeasuredWidth >= width || TitleTextView2.MeasuredWidth >= width;
						} 
						if (!tooWide)
							break;
					} while (index < text.Length);
				}
			} else {
				// Reached for null or empty text, or text with no hyphen or space after its first
				// character.
				TitleTextView1.Text = text;
			}
		}

		public void SetTitleColor (Color color)
		{
			TitleTextView1.SetTextColor (color);
			TitleTextView2.SetTextColor (color);
		}

		public void UpdateImgButton (int imageResource, Color color, bool hasWhiteBackGround, Color colorCenteredText,
			string centeredText = null)
		{
			ImgButton.SetImageDrawable (ImageCache.GetColouredImage (imageResource, color, Context));
			ImgButton.SetBackgroundDrawable (hasWhiteBackGround ? 
				ImageCache.GetColouredImage (Resource.Drawable.WhiteRound, Color.White, Context) : null);
			// A null label leaves the previous centred text and its colour unchanged.
			if (centeredText != null) {
				InnerTextView.SetTextColor (colorCenteredText);
				InnerTextView.Text = centeredText;
			}
		}
	}
}
