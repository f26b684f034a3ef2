/*
 * Builds the meal tracking screen and a web-based contact screen. MealView creates three meal
 * sections once per fragment instance and stacks each section's control bar and collapsible
 * protein panel in one vertical layout, which is moved into the new ScrollView whenever the view
 * is rebuilt. Each meal's state is derived on demand from the start time, end time and protein
 * index in Settings.Current, with DateTime.MinValue meaning "not set". Start/stop taps advance a
 * meal from Ready to Running to Done, and timer ticks refresh the labels. ContactView fills an
 * HTML template with raw contact markup and keeps its WebView across view rebuilds.
 * ResizeAnimation animates a view's layout height, which the section panels use to expand and
 * collapse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.Graphics.Drawables;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Runtime;
using Android.Views.Animations;
using Android.Webkit;

namespace FenviVio.Daily.Droid
{
    public class MealView : Fragment
    {
        /// <summary>
        /// Never stored; GetMealState recomputes the value from the settings arrays every time it
        /// is needed.
        /// </summary>
        private enum MealState
        {
            PredecessorMissing,
            ProteinMissing,
            Ready,
            Running,
            Done
        };

        //Erstellung der MealSectionView's
        private List<MealSectionView> _mealSections = new List<MealSectionView>();
        /// <summary>
        /// Index of the one section whose protein panel is open, or -1 when all are closed; at most
        /// one is open at a time.
        /// </summary>
        private int _expandedIndex = -1;
        /// <summary>
        /// Each loop pass in OnCreate overwrites this, so the value kept is the last section's
        /// natural panel height, and it is used as the open height for every section.
        /// </summary>
        private int _expandedHeight = 0;
        private LinearLayout _mealContentLayout;
        private ScrollView _mainScrollView;
        /// <summary>
        /// Held so OnDestroyView can remove the same delegate that OnCreateView added.
        /// </summary>
        private EventHandler _timerTick;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Array positions match the meal indices used by the Settings arrays: 0 breakfast, 1
            // lunch, 2 dinner.
            string[] mealNames = new[]
            {
                GetString(Resource.String.meal_breakfast),
                GetString(Resource.String.meal_lunch),
                GetString(Resource.String.meal_dinner)
            };

            var mealColors = new[]
            {
                Colors.LightBlue,
                Colors.MiddleBlue,
                Colors.DarkBlue
            };

            _mealContentLayout = new LinearLayout(Activity);
            _mealContentLayout.Orientation = Orientation.Vertical;

            //erstellen der Sections
            for (int i = 0; i < mealNames.Length; i++)
            {
                // The last argument is false only for the first section.
                var mealSectionView = new MealSectionView(_mealContentLayout, Activity, mealNames[i],
                    mealColors[i], i != 0);
                mealSectionView.ExpandCollapseClicked = ExpandCollapseClicked;

                //Sections dem Screen hinzufügen
                mealSectionView.ControlLinearLayout.RequestLayout();
                _mealContentLayout.AddView(mealSectionView.ControlLinearLayout);

                // MeasureSpec 0 is UNSPECIFIED with size 0, so the panel reports its natural
                // height; the height is then forced to 0 so every panel starts closed.
                mealSectionView.ExpandedLinearLayout.Measure(0, 0);
                _expandedHeight = mealSectionView.ExpandedLinearLayout.MeasuredHeight;
                mealSectionView.ExpandedLinearLayout.LayoutParameters.Height = 0;
                mealSectionView.ExpandedLinearLayout.RequestLayout();

                mealSectionView.ProteinClicked = ProteinClicked;
                mealSectionView.StartStopClicked += StartStopClicked;

                _mealContentLayout.AddView(mealSectionView.ExpandedLinearLayout);

                _mealSections.Add(mealSectionView);
            }
        }

        /// <summary>
        /// Can run several times for one fragment instance (after each detach/attach), while
        /// OnCreate ran once, so the section views built there are reused here.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //In die Layout-Datei fließen
            View result = inflater.Inflate(Resource.Layout.MealView, null, false);

            //Höhe der einzelnen Sections
            foreach (var mealSectionView in _mealSections)
                mealSectionView.ControlLinearLayout.LayoutParameters.Height = container.Height / _mealSections.Count;

            // A view can have only one parent. On a rebuild the shared content layout is still the
            // child of the previous ScrollView and must be removed from it before being added to
            // the new one.
            _mainScrollView = result.FindViewById<ScrollView>(Resource.Id.MealContentsScrollView);

            //Den Platz im Vordergrund schaffen
            if (_mealContentLayout.Parent == null)
                _mainScrollView.AddView(_mealContentLayout);
            else
            {
                ((ScrollView)_mealContentLayout.Parent).RemoveViewAt(0);
                _mainScrollView.AddView(_mealContentLayout);
            }

            // Reapplies the open/closed state held in _expandedIndex to the reused panels.
            UpdateMealSectionFrames();

            // Restores the saved protein choice for each of the three meals; an index below zero
            // means none is chosen.
            for (int i=0;i<3;i++)
                _mealSections[i].SetSelectedProteinIndex(Settings.Current.MealProteinIndices[i]);

            // A handler is added on every OnCreateView and removed again in OnDestroyView.
            _timerTick = delegate
            {
                // UpdateUIState changes views, so the tick is marshalled onto the UI thread.
                Activity.RunOnUiThread(()=>UpdateUIState());
            };
            Tools.TimerTick += _timerTick;

            UpdateUIState();

            return result;
        }

        public override void OnDestroyView()
        {
            Tools.TimerTick -= _timerTick;
            base.OnDestroyView();
        }

        /// <summary>
        /// Animates every panel toward its target height over 500 ms: the open one to
        /// _expandedHeight, all others to 0, and rotates the open section's protein button by 45
        /// degrees. The last section's panel is set to full height at once, and the ScrollView is
        /// scrolled down by that height so the panel below the final control bar comes into view.
        /// </summary>
        private void UpdateMealSectionFrames()
        {
            for (int i=0;i<_mealSections.Count;i++)
            {
                if (_expandedIndex == i)
                {
                    if (_expandedIndex == _mealSections.Count - 1)
                    {
                        _mealSections[_mealSections.Count - 1].ExpandedLinearLayout.LayoutParameters.Height = _expandedHeight;
                        ObjectAnimator.OfInt(_mainScrollView, "ScrollY", _expandedHeight).SetDuration(500).Start();
                    }
                    else
                    {
                        ResizeAnimation a = new ResizeAnimation(_mealSections[i].ExpandedLinearLayout, _mealSections[i].ExpandedLinearLayout.LayoutParameters.Height, _expandedHeight, 500);
                        _mealSections[i].ExpandedLinearLayout.StartAnimation(a);
                    }
                }
                else
                {
                    ResizeAnimation a = new ResizeAnimation(_mealSections[i].ExpandedLinearLayout, _mealSections[i].ExpandedLinearLayout.LayoutParameters.Height, 0, 500);
                    _mealSections[i].ExpandedLinearLayout.StartAnimation(a);
                }

                _mealSections[i].SetProteinButtonRotation((_expandedIndex == i ? 45 : 0));
            }
        }

        /// <summary>
        /// Toggles: tapping the open section closes it, tapping another switches to it. Example:
        /// open 1, tap 1 gives -1; open 1, tap 2 gives 2.
        /// </summary>
        public void ExpandCollapseClicked(object sender, EventArgs e)
        {
            MealSectionView mealSectionView = (MealSectionView) sender;
            int i = _mealSections.IndexOf(mealSectionView);

            _expandedIndex = i == _expandedIndex ? -1 : i;

            UpdateMealSectionFrames();
        }

        /// <summary>
        /// Precedence: a start time means Running or Done, decided by whether an end time exists.
        /// An unstarted meal is PredecessorMissing unless the previous meal is Done, and only after
        /// that check is the protein tested. The recursion stops at the first started meal: for
        /// dinner with lunch Done, breakfast is not looked at.
        /// </summary>
        private MealState GetMealState(int index)
        {
            DateTime mealStartTime = Settings.Current.MealStartDateTimes[index];
            DateTime mealEndTime = Settings.Current.MealEndDateTimes[index];

            if (mealStartTime != DateTime.MinValue) // Running, Done
            {
                if (mealEndTime == DateTime.MinValue)
                    return MealState.Running;
                else
                {
                    return MealState.Done;
                }
            }
            else // PredecessorMissing, ProteinMissing, Ready
            {
                if (index > 0)
                {
                    if (GetMealState(index - 1) != MealState.Done)
                        return MealState.PredecessorMissing;
                }

                if (Settings.Current.MealProteinIndices[index] < 0) return MealState.ProteinMissing;
                return MealState.Ready;
            }
        }

        /// <summary>
        /// Label rules: Running shows the start time and the elapsed time so far; Done shows the
        /// start time and the meal's duration. An unstarted meal whose predecessor is Done shows
        /// the earliest start, its predecessor's end plus five hours (breakfast ended 07:30 gives
        /// 12:30); any other meal shows "--:--". The "hh" format shows only the hours part of the
        /// span, so whole days do not appear.
        /// </summary>
        private void UpdateUIState()
        {
            for (int i = 0; i < _mealSections.Count; i++)
            {
                var state = GetMealState(i);
                var mealSectionView = _mealSections[i];

                if (state == MealState.Running)
                {
                    mealSectionView.SetLabelText(GetString(Resource.String.meal_at),
                        Settings.Current.MealStartDateTimes[i].ToShortTimeString().ToLower(),
                        (DateTime.Now - Settings.Current.MealStartDateTimes[i]).ToString("hh\\:mm\\:ss"));
                }
                else if (state == MealState.Done)
                {
                    mealSectionView.SetLabelText(GetString(Resource.String.meal_at),
                        Settings.Current.MealStartDateTimes[i].ToShortTimeString().ToLower(),
                        (Settings.Current.MealEndDateTimes[i] - Settings.Current.MealStartDateTimes[i]).ToString("hh\\:mm\\:ss"));
                }
                else
                {
                    if (i > 0 && GetMealState(i - 1) == MealState.Done)
                    {
                        mealSectionView.SetLabelText(GetString(Resource.String.meal_from),
                            Settings.Current.MealEndDateTimes[i - 1].AddHours(5).ToShortTimeString().ToLower(), null);
                    }
                    else
                    {
                        mealSectionView.SetLabelText(null, "--:--", null);
                    }
                }

                mealSectionView.SetStartStopButtonSelectedState(state == MealState.Running);
            }
        }

        /// <summary>
        /// Changes are only made in Settings.Current here; they reach disk when the activity
        /// pauses.
        /// </summary>
        private void StartStopClicked(object sender, EventArgs e)
        {
            int mealIndex = _mealSections.IndexOf((MealSectionView)sender);
            
            switch (GetMealState(mealIndex))
            {
                case MealState.PredecessorMissing:
                    new AlertDialog.Builder(Activity).SetTitle(GetString(Resource.String.meal_title))
                        .SetMessage(GetString(Resource.String.meal_finishPreviousMeal))
                        .SetPositiveButton(GetString(Resource.String.global_ok), delegate { }).Show();
                    break;
                case MealState.ProteinMissing:
                    new AlertDialog.Builder(Activity).SetTitle(GetString(Resource.String.meal_title))
                        .SetMessage(GetString(Resource.String.meal_selectProtein))
                        .SetPositiveButton(GetString(Resource.String.global_ok), delegate { }).Show();
                    break;
                case MealState.Ready:
                    // The gap check is strict: a previous end at 12:00 allows a start at 17:01 but
                    // refuses one at exactly 17:00.
                    DateTime now = DateTime.Now;
					//abfrage, ob eine Pause von 5 Stunden zur vorherigen Mahlzeit liegt
                    if(mealIndex == 0 || Settings.Current.MealEndDateTimes[mealIndex -1].AddHours(5) < now)
                    {
                        Settings.Current.MealStartDateTimes[mealIndex] = now;
                        // The alarm is created with the same title and message that the Running
                        // branch passes to DeleteAlarmForNotification when the meal is stopped.
                        Tools.CreateAlarmForNotification(GetString(Resource.String.meal_title),GetString(Resource.String.meal_tenMinutesLeft), 50 ,Activity);

                        new AlertDialog.Builder(Activity).SetTitle(GetString(Resource.String.meal_title))
                            .SetMessage(GetString(Resource.String.meal_startWithProtein))
                            .SetPositiveButton(GetString(Resource.String.global_ok), delegate { }).Show();
                    }
                    else
                    {
                        new AlertDialog.Builder(Activity).SetTitle(GetString(Resource.String.meal_title))
                            .SetMessage(GetString(Resource.String.meal_doFiveHoursBreak))
                            .SetPositiveButton(GetString(Resource.String.global_ok), delegate { }).Show();
                    }
                    break;
                case MealState.Running:
                    Settings.Current.MealEndDateTimes[mealIndex] = DateTime.Now;
                    Tools.DeleteAlarmForNotification(GetString(Resource.String.meal_title), GetString(Resource.String.meal_tenMinutesLeft), Activity);
                    break;
                // On confirmation, start and end times are cleared for this meal and every later
                // one, so later meals fall back to PredecessorMissing; protein choices are kept.
                // The dialog does not block, so the UpdateUIState after the switch runs before the
                // user answers, and the OK handler refreshes again.
                case MealState.Done:
                    new AlertDialog.Builder(Activity).SetTitle(GetString(Resource.String.meal_title))
                        .SetMessage(GetString(Resource.String.meal_restartMeal))
                        .SetPositiveButton(GetString(Resource.String.global_ok), delegate
                            {
                                for (int i = mealIndex; i < 3; i++)
                                    Settings.Current.MealStartDateTimes[i] = Settings.Current.MealEndDateTimes[i] = DateTime.MinValue;

                                UpdateUIState();
                            })
                            .SetNegativeButton(GetString(Resource.String.global_cancel), delegate { }).Show();
                    break;
            }

            UpdateUIState();
        }

        /// <summary>
        /// A protein is locked once the meal has started. Tapping the current choice again clears
        /// it to -1. Because that case becomes -1 first, the Contains check only finds the protein
        /// on another meal. Example: indices {3,-1,-1}, lunch tapping 3 is refused; breakfast
        /// tapping 3 clears it.
        /// </summary>
        public void ProteinClicked(object sender, ProteinEventArgs e)
        {
            int sectionViewIndex = _mealSections.IndexOf((MealSectionView)sender);

            if (GetMealState(sectionViewIndex) == MealState.Done || GetMealState(sectionViewIndex) == MealState.Running)
            {
                new AlertDialog.Builder(Activity).SetTitle(GetString(Resource.String.meal_title))
                    .SetMessage(GetString(Resource.String.meal_proteinCannotBeChanged))
                    .SetPositiveButton(GetString(Resource.String.global_ok), delegate { }).Show();

                return;
            }

            if (Settings.Current.MealProteinIndices[sectionViewIndex] == e.SelectedProteinIndex)
                e.SelectedProteinIndex = -1;

            if (e.SelectedProteinIndex != -1 && Settings.Current.MealProteinIndices.Contains(e.SelectedProteinIndex))
            {
                new AlertDialog.Builder(Activity).SetTitle(GetString(Resource.String.meal_title))
                    .SetMessage(GetString(Resource.String.meal_dontUseProteinTwice))
                    .SetPositiveButton(GetString(Resource.String.global_ok), delegate { }).Show();
                return;
            }

            // Stores the choice in settings and shows it in the section in one step, so both
            // always agree.
            _mealSections[sectionViewIndex].SetSelectedProteinIndex(Settings.Current.MealProteinIndices[sectionViewIndex] = e.SelectedProteinIndex);

            // A real choice toggles the panel, which closes it when this section is the open one.
            if (e.SelectedProteinIndex != -1)
                ExpandCollapseClicked(sender, null);
        }
    }

    /// <summary>
    /// Builds its HTML once per fragment instance and keeps one WebView across view rebuilds, so
    /// the page is not reloaded when the tab is shown again.
    /// </summary>
    internal class ContactView : Fragment
    {
        WebView _webView;
        string _completeHtml;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //
            // Generate contact page
            //
            string html, contactHtml;
            using (var sr = new System.IO.StreamReader(Android.App.Application.Context.Assets.Open(@"Sites/Body.html")))
            {
                html = sr.ReadToEnd();
            }

            using (var sr = new System.IO.StreamReader(Activity.Resources.OpenRawResource(Resource.Raw.contact)))
            {
                contactHtml = sr.ReadToEnd();
            }

            // The template's {0} placeholder receives the contact markup; any literal brace in
            // Body.html must be doubled, or String.Format throws a FormatException.
            _completeHtml = String.Format(html, contactHtml);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Uses the WelcomeView layout, which supplies the WebView this screen needs.
            View result = inflater.Inflate(Resource.Layout.WelcomeView, container, false);

            if (_webView == null)
            {
                _webView = result.FindViewById<WebView>(Resource.Id.webview);
                _webView.SetWebViewClient(new MyWebViewClient(Activity.ActionBar, Activity));
                // The base URL points at the app's assets folder, so relative links and images in
                // the page resolve against Sites.
                _webView.LoadDataWithBaseURL("file:///android_asset/Sites/", _completeHtml, "text/html", "utf-8", null);
            }
            else
            {
                ((LinearLayout)_webView.Parent).RemoveViewAt(0);
                var viewGroup = result.FindViewById<LinearLayout>(Resource.Id.MainWebView);
                viewGroup.RemoveViewAt(0);
                viewGroup.AddView(_webView);
            }

            return result;
        }
    }

    public class Protein
    {
        public string Title { get; set; }
        public int ImageResource { get; set; }
    }

    /// <summary>
    /// Changes the view's real layout height rather than drawing a transformation, so surrounding
    /// views reflow on each frame and the final height stays after the animation ends.
    /// </summary>
    public class ResizeAnimation : Animation
    {
        View _view;
        float _toHeight, _fromHeight;

        public ResizeAnimation(View v, float fromHeight, float toHeight, long duration)
        {
            _toHeight = toHeight;
            _fromHeight = fromHeight;
            _view = v;
            // Animation durations are in milliseconds; callers here pass 500.
            Duration = duration;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            // Linear interpolation between the two heights: from 0 to 300 at interpolatedTime 0.5
            // gives 150; the (int) cast truncates fractions.
            var newHeight = ((_toHeight - _fromHeight) * interpolatedTime) + _fromHeight;
            _view.LayoutParameters.Height = (int)newHeight;
            _view.RequestLayout();
        }
    }
}
