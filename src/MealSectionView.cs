/*
 * Builds the UI for one meal from two inflated layouts. The first is a control row with a title,
 * time labels, an expand/collapse button and a start/stop button. The second is an expanded panel
 * with a triangle pointer and one image button per entry in Settings.Proteins. Button clicks are
 * passed on through the public handlers with this object as sender. The caller pushes state back
 * through SetSelectedProteinIndex, SetLabelText, SetStartStopButtonSelectedState and
 * SetProteinButtonRotation. Both layouts are inflated without attaching, so the caller must add
 * ControlLinearLayout and ExpandedLinearLayout to its views.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Animation;
using Android.Text;
using Color = Android.Graphics.Color;

namespace FenviVio.Daily.Droid
{
    public static class Colors
    {
        public static readonly Color DarkGray = Color.Rgb(169, 169, 169);
        public static readonly Color LightBlue = Color.Rgb(89, 213, 255);
        public static readonly Color MiddleBlue = Color.Rgb(0, 168, 255);
        public static readonly Color DarkBlue = Color.Rgb(56, 81, 196);
        public static readonly Color Green = Color.Rgb(127, 235, 0);
    }

    /// <summary>
    /// SelectedProteinIndex indexes both Settings.Proteins and the section's protein buttons. It is
    /// -1 when the clicked view matches no button.
    /// </summary>
    public class ProteinEventArgs : EventArgs
    {
        public int SelectedProteinIndex { get; set; }
    }

    public class MealSectionView
    {
        public LinearLayout ExpandedLinearLayout;
        public LinearLayout ControlLinearLayout;
        /// <summary>
        /// These are plain delegate fields, not events. Each click handler checks for null before
        /// invoking, so leaving them unset is allowed.
        /// </summary>
        public EventHandler ExpandCollapseClicked;
        public EventHandler StartStopClicked;
        public EventHandler<ProteinEventArgs> ProteinClicked;

        public MealSectionView(View parentView, Context context, string mealTitle, Color mainColor, bool showDividerLayout)
        {
            var layoutInflater = LayoutInflater.From(context);
            // The parent is passed only so layout parameters are resolved. With attachToRoot
            // false, the row is not yet in the view tree.
            ControlLinearLayout = (LinearLayout)layoutInflater.Inflate(Resource.Layout.MealControlLayout, (ViewGroup)parentView, false);

            if (!showDividerLayout)
                ControlLinearLayout.RemoveView(ControlLinearLayout.FindViewById<LinearLayout>(Resource.Id.Divider));

            _expandCollapseButton = ControlLinearLayout.FindViewById<ImageButtonWithText>(Resource.Id.ExpandCollapseButton);

            _expandCollapseButton.SetProperties(mainColor, mainColor, Resource.Drawable.Settings, string.Empty, string.Empty, true);

            _expandCollapseButton.SetTitleColor(_expandCollapseButton.HighlightedColor);

            _expandCollapseButton.ImgButton.Click += (object sender, EventArgs e) =>
            {
                if (ExpandCollapseClicked != null)
                    ExpandCollapseClicked(this, EventArgs.Empty);
            };

            _startStopButton = ControlLinearLayout.FindViewById<ImageButtonWithText>(Resource.Id.StartStopButton);

            _startStopButton.SetProperties(Color.Black, Color.Black,
                Resource.Drawable.StartBowl, context.GetString(Resource.String.Meal_Start), "", false);
            // This starting look matches SetStartStopButtonSelectedState(false): start icon, dark
            // gray, and the Meal_Start label.
            _startStopButton.UpdateImgButton(Resource.Drawable.StartBowl, Colors.DarkGray, false, Colors.DarkGray, context.GetString(Resource.String.Meal_Start));

            _startStopButton.ImgButton.Click += (sender, e) =>
            {
                if (StartStopClicked != null)
                    StartStopClicked(this, EventArgs.Empty);
            };

            TitleTextView = ControlLinearLayout.FindViewById<TextView>(Resource.Id.MealTitle);
            TitleTextView.Text = mealTitle;

            TimeTextView = ControlLinearLayout.FindViewById<TextView>(Resource.Id.MealTimeTextView);
            TimePrefixTextView = ControlLinearLayout.FindViewById<TextView>(Resource.Id.MealTimePrefixStartTextView);

            ExpandedLinearLayout = (LinearLayout)layoutInflater.Inflate(Resource.Layout.ExpandedProteinSelectionLayout, (ViewGroup)parentView, false);

            var selectionOfProteinLayout = ExpandedLinearLayout.FindViewById<LinearLayout>(Resource.Id.SelectionOfProteinLayout);
            // The triangle's apex sits 60dp from the left edge of the selection layout.
            selectionOfProteinLayout.AddView(new BorderTriangleView(context, mainColor, 60f.ConvertDpToPixels(context)));

            var linearOfImages = ExpandedLinearLayout.FindViewById<LinearLayout>(Resource.Id.LinearOfImages);

            // Buttons are added in Settings.Proteins order, so a button's position in
            // _proteinButtons equals its protein's index. SetSelectedProteinIndex and the click
            // lookup rely on this.
            foreach (var p in Settings.Proteins)
            {
                var imageLayout = new ImageButtonWithText(context);

                imageLayout.SetProperties(Colors.DarkGray, mainColor, p.ImageResource, string.Empty, p.Title, false);
                // SetSelectedProteinIndex uses NormalColor as the tint for every button that is
                // not selected.
                imageLayout.NormalColor = Colors.DarkGray;

                linearOfImages.AddView(imageLayout);
                _proteinButtons.Add(imageLayout);

                // The index is found by matching the sender against each button's ImgButton. If
                // this ImageButton is not that same object, FindIndex returns -1.
                imageLayout.FindViewById<ImageButton>(Resource.Id.imgBtnWithText).Click += (sender, e) =>
                {
                    if (ProteinClicked != null)
                        ProteinClicked(this, new ProteinEventArgs()
                            {
                                SelectedProteinIndex = _proteinButtons
                                    .FindIndex((ImageButtonWithText bwl) => { return bwl.ImgButton == sender; })
                            });
                };
            }
        }

        private List<ImageButtonWithText> _proteinButtons = new List<ImageButtonWithText>();
        public ImageButtonWithText _expandCollapseButton, _startStopButton;
        private TextView TitleTextView, TimeTextView, TimePrefixTextView;

        /// <summary>
        /// Tints the button at index with its HighlightedColor and gives it a highlighted title;
        /// all other buttons get NormalColor and a black title. Index -1 clears the selection and
        /// puts the Settings icon back on the expand button with a null title. For index 2, the
        /// third button lights up and the expand button shows Proteins[2]'s image and title. Any
        /// other out-of-range index throws.
        /// </summary>
        public void SetSelectedProteinIndex(int index)
        {
            for (int i = 0; i < _proteinButtons.Count; i++)
            {
                _proteinButtons[i].UpdateImgButton(Settings.Proteins[i].ImageResource, i == index ? _proteinButtons[i].HighlightedColor : _proteinButtons[i].NormalColor, i == index, Color.Transparent, null);
                _proteinButtons[i].SetTitleColor(i == index ? _proteinButtons[i].HighlightedColor : Color.Black);
            }

            _expandCollapseButton.UpdateImgButton(index == -1 ? Resource.Drawable.Settings : Settings.Proteins[index].ImageResource,
                _expandCollapseButton.HighlightedColor, false, Color.Transparent, null);
            _expandCollapseButton.UpdateTitleText(index == -1 ? null : Settings.Proteins[index].Title);
        }

        public void SetProteinButtonRotation(float degree)
        {
            // Rotation animates over 500ms to an absolute angle rather than adding to the current
            // one. Calling it twice with the same degree leaves the button unchanged.
            _expandCollapseButton.ImgButton.Animate().SetDuration(500).Rotation(degree).Start();
        }

        public void SetLabelText(string timePrefixText, string timeText, string startStopText)
        {
            // Only the prefix and start/stop texts decide the gray look; timeText does not. For
            // example, ("Started", "12:30", null) still shows both time labels in dark gray.
            var grayed = timePrefixText == null || startStopText == null;

            TimePrefixTextView.SetTextColor(grayed ? Colors.DarkGray : Color.Black);
            TimePrefixTextView.Text = timePrefixText;

            TimeTextView.SetTextColor(grayed ? Colors.DarkGray : Color.Black);
            TimeTextView.Text = timeText;

            _startStopButton.TitleTextView1.Text = startStopText;
        }

        public void SetStartStopButtonSelectedState(bool state)
        {
            // true shows the stop icon with the Meal_End label; false restores the constructor's
            // start state.
            if (state)
                _startStopButton.UpdateImgButton(Resource.Drawable.Stop, Colors.DarkGray, false, Color.White, Application.Context.GetString(Resource.String.Meal_End));
            else
                _startStopButton.UpdateImgButton(Resource.Drawable.StartBowl, Colors.DarkGray, false, Colors.DarkGray, Application.Context.GetString(Resource.String.Meal_Start));
        }
    }
}
