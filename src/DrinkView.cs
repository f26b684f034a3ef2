/*
 * Tracks the liters drunk today on a water gauge page, and sets body weight on a settings page
 * that sits below it in one vertical layout inside a scroll view. The add and subtract buttons
 * change the day's total by the selected glass size, and the gauge animates to the new level. The
 * single menu item scrolls between the two pages and saves the weight on the way back. Its title
 * follows the page, and it is enabled only while the typed weight is valid. SetSettingsPosition
 * and the weight box's TextChanged handler both use that menu item, so it has to exist before
 * either one runs.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Animation;
using Android.Graphics.Drawables.Shapes;
using Android.Text;

namespace FenviVio.Daily.Droid
{
	public class DrinkView : Fragment
	{
		private LinearLayout _amountLayout;
		private FrameLayout _waterLayout;
		private ScrollView _drinkScrollView;
		public SettingsPosition CurrentSettingsPosition;
		private IMenuItem _settingsButton;
		private EditText _weightEditText;
		private TextView _amounTextView;
		/// <summary>
		/// Daily target in liters is 0.035 per unit of weight, rounded to one decimal, so a weight
		/// of 80 gives 2.8.
		/// </summary>
		private float LitersToDrinkDaily => (float)Math.Round((0.035f * Settings.Current.Weight), 1);
		/// <summary>
		/// Glass sizes in liters, indexed by the picker value stored in LastDrinkIndex.
		/// </summary>
		float[] _sizes = new float[] { 0.20f, 0.40f, 0.50f, 0.75f, 1f, 2f };
		private NumberPicker _sizePicker;
		private LinearLayout _mainDrinkContentScrollView;
	
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			_mainDrinkContentScrollView = new LinearLayout(Activity);
			_mainDrinkContentScrollView.Orientation = Orientation.Vertical;

			var viewMain = LayoutInflater.From(Activity).Inflate(Resource.Layout.Drink, null);
			_waterLayout = viewMain.FindViewById<FrameLayout>(Resource.Id.waterframLayout);
			_amountLayout = viewMain.FindViewById<LinearLayout>(Resource.Id.amountLinearLayout);
			_amounTextView = viewMain.FindViewById<TextView>(Resource.Id.amountTextView);
			var viewSettings = LayoutInflater.From(Activity).Inflate(Resource.Layout.DrinkSettings, null);
			_weightEditText = viewSettings.FindViewById<EditText>(Resource.Id.weighTextBox);

			_sizePicker = viewMain.FindViewById<NumberPicker>(Resource.Id.numberPickerSize);
			// Picker values are the indices 0 to 5, and each index shows the label built from its
			// size; index 2 shows the label for 0.5.
			_sizePicker.MaxValue = _sizes.Length -1;
			_sizePicker.MinValue = 0;            
			var displayedValues = _sizes.Select(x => x.ToString() + "l").ToArray();
			_sizePicker.SetDisplayedValues(displayedValues);
			_sizePicker.Value = Settings.Current.LastDrinkIndex;
			// Blocking descendant focus keeps the picker's inner text field from taking focus and
			// opening the keyboard.
			_sizePicker.DescendantFocusability = DescendantFocusability.BlockDescendants;
			_sizePicker.WrapSelectorWheel = false;
			_sizePicker.ValueChanged += (e, i) =>
			{
				Settings.Current.LastDrinkIndex = _sizePicker.Value;
			};			

			var addButton = viewMain.FindViewById<ImageButton>(Resource.Id.imageButtonAdd);
			addButton.SetColorFilter(Colors.MiddleBlue);
			addButton.Click += delegate 
			{
				// The sum may go past the target or below zero; SetAndAnimateWaterTo clamps it.
				SetAndAnimateWaterTo(Settings.Current.LitersDrunkToday + _sizes[Settings.Current.LastDrinkIndex]);
			};

			var subtractButton = viewMain.FindViewById<ImageButton>(Resource.Id.imageButtonSubtract);
			subtractButton.SetColorFilter(Colors.MiddleBlue);
			subtractButton.Click += delegate 
			{
				SetAndAnimateWaterTo(Settings.Current.LitersDrunkToday - _sizes[Settings.Current.LastDrinkIndex]);
			};

			// A stored weight of 0 means no weight has been set yet, so 75 is offered as the
			// starting text.
			_weightEditText.SetText((Settings.Current.Weight == 0 ? 75 : Settings.Current.Weight).ToString(), TextView.BufferType.Editable);

			_weightEditText.Touch += (sender, e) =>
			{
				// Clearing the box makes the TextChanged check disable the menu item until a valid
				// weight is typed. Marking the keyboard as open lets a later touch or a pause hide
				// it.
				_weightEditText.Text = string.Empty;
				e.Handled = false;
				CurrentSettingsPosition = SettingsPosition.VisibleWithKeyboard;
			};

			_weightEditText.TextChanged += (e, i) =>
			{
				int weight;
				// Only whole numbers from 10 to 249 enable the item, which is what lets
				// OnOptionsItemSelected call int.Parse without a check.
				_settingsButton.SetEnabled(int.TryParse(_weightEditText.Text, out weight) && weight > 9 && weight < 250);
			};

			// Child 0 must be the gauge page, because SetSettingsPosition scrolls by that child's
			// height to reach the settings page.
			_mainDrinkContentScrollView.AddView(viewMain);
			_mainDrinkContentScrollView.AddView(viewSettings);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
		{
			SetHasOptionsMenu(true);
			var view = inflater.Inflate (Resource.Layout.Drinks, container, false);
		
			for (var i = 0; i < _mainDrinkContentScrollView.ChildCount; i++)
			{
				// Each page is made exactly as tall as the container, so scrolling by one page
				// height shows one whole page.
				_mainDrinkContentScrollView.GetChildAt(i).LayoutParameters.Height = container.Height;
			}
			_mainDrinkContentScrollView.RequestLayout();
		
			// Deferred until after layout, so the gauge frame's height and the scroll offsets are
			// real values when they are used.
			view.Post(() =>
			{
				if (Settings.Current.Weight == 0 || CurrentSettingsPosition != SettingsPosition.Hidden)
				{
					SetSettingsPosition(SettingsPosition.Visible, animate: false);
				}
				else
				{
					SetAndAnimateWaterTo(Settings.Current.LitersDrunkToday);
				}
			});
			_drinkScrollView = view.FindViewById<ScrollView>(Resource.Id.drinkScrollView);
			_drinkScrollView.SetOnTouchListener(new MyEmptyTouchListener(this));
			// The content layout is built once in OnCreate and reused, so it is detached from the
			// previous scroll view before being added again.
			if(_mainDrinkContentScrollView.Parent != null)
			  ((ScrollView)_mainDrinkContentScrollView.Parent).RemoveViewAt(0);
			_drinkScrollView.AddView(_mainDrinkContentScrollView);
			return view;
		}

		/// <summary>
		/// Returning true consumes every touch, so the pages cannot be scrolled by hand. A touch
		/// while the keyboard is up only hides the keyboard.
		/// </summary>
		public class MyEmptyTouchListener : Activity, View.IOnTouchListener
		{
			DrinkView _drinkView;
			public MyEmptyTouchListener(DrinkView drinkView)
			{
				_drinkView = drinkView;
			}
			public bool OnTouch(View v, MotionEvent e)
			{
				if (_drinkView.CurrentSettingsPosition == SettingsPosition.VisibleWithKeyboard)
				{
					_drinkView.HideKeyboard();
				}
				return true; 
			}
		}

		private void SetSettingsPosition(SettingsPosition settingsPosition, bool animate)
		{
			var yOffset = 0;
			switch (settingsPosition)
			{
				case SettingsPosition.Hidden:
					yOffset = 0;
					_settingsButton.SetTitle(GetString(Resource.String.Settings));
					if (CurrentSettingsPosition == SettingsPosition.VisibleWithKeyboard)
					{
						HideKeyboard();
					}
					break;
				case SettingsPosition.Visible:
				case SettingsPosition.VisibleWithKeyboard:
					yOffset = _mainDrinkContentScrollView.GetChildAt(0).LayoutParameters.Height;
					_settingsButton.SetTitle(GetString(Resource.String.OrganiseDay));
					break;
			}
			if (animate)
			{
				var animation = ObjectAnimator.OfInt(_drinkScrollView, "ScrollY", yOffset);
				animation.SetDuration(500);
				animation.Start();
			}
			else
			{
				// Duration 0 jumps straight to the offset through the same animator path.
				var animation = ObjectAnimator.OfInt(_drinkScrollView, "ScrollY", yOffset);
				animation.SetDuration(0);
				animation.Start();
			}

			// Set last, so the Hidden case can still see whether the keyboard was open.
			CurrentSettingsPosition = settingsPosition;
		}

		public enum SettingsPosition
		{
			Hidden,
			Visible,
			VisibleWithKeyboard
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
		{
			base.OnCreateOptionsMenu(menu, menuInflater);

			menuInflater.Inflate(Resource.Menu.Drink, menu);
			if (_settingsButton != null) 
			{
				// When the menu is recreated, the new item takes over the old item's title and
				// enabled state before the reference is replaced.
				menu.GetItem (0).SetTitle (_settingsButton.TitleFormatted).SetEnabled (_settingsButton.IsEnabled);
			}
			_settingsButton = menu.GetItem (0);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (CurrentSettingsPosition != SettingsPosition.Hidden)
			{
				Settings.Current.Weight = int.Parse(_weightEditText.Text);
				SetSettingsPosition(SettingsPosition.Hidden, true);
				SetAndAnimateWaterTo(Settings.Current.LitersDrunkToday);
			}
			else
			{
				SetSettingsPosition(SettingsPosition.Visible, animate: true);
			}
			           
			return base.OnOptionsItemSelected(item);
		}

		private void HideKeyboard()
		{
			var inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			inputManager.HideSoftInputFromWindow(_weightEditText.WindowToken, 0); //hide keyboard
			CurrentSettingsPosition = SettingsPosition.Visible;
		}

		private void SetAndAnimateWaterTo(float amount)
		{
			_amounTextView.Text = LitersToDrinkDaily.ToString("N1");
			// Clamped to the range 0 to the target. With a target of 2.8 and a total of 2.6,
			// adding 0.5 gives 3.1, which is stored as 2.8.
			Settings.Current.LitersDrunkToday = Math.Min(Math.Max(amount, 0), LitersToDrinkDaily);
			// The gauge height is proportional to the total: a 560 px frame at 1.4 of 2.8 liters
			// gives 280 px.
			var newHeight = (_waterLayout.Height * Settings.Current.LitersDrunkToday) / LitersToDrinkDaily;
			var resizeAnimation = new ResizeAnimation(_amountLayout, _amountLayout.Height, newHeight, 500);
			View.StartAnimation(resizeAnimation);
		}

		public override void OnPause()
		{
			if (CurrentSettingsPosition == SettingsPosition.VisibleWithKeyboard)
			{
				HideKeyboard();
			}
			base.OnPause();
		}
	}
}
