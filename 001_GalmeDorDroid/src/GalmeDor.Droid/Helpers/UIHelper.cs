/*
 * Collects view utilities that rely on MainActivity.Instance for context or system services. They
 * show and hide the soft keyboard, load images through Glide, tint touched links, draw entry
 * validation states, select tabs, fade views and convert between pixels and dp.
 * UpdateControlValidation maps a view-model field to a state and passes it to
 * SetTextFieldValidationState, which picks both the background and the icon.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;
using GalmeDor.Droid.Activities;
using GalmeDor.ViewModels.Data;
using System;
using System.Threading.Tasks;

namespace GalmeDor.Droid.Helpers
{
	public static class UIHelper
	{
		public static void HideKeyboard(View view = null)
		{
			var activity = MainActivity.Instance;
			// With neither an explicit view nor a focused view there is no window token, so
			// nothing happens. An explicit view's token takes precedence over the focused view's
			// token.
			if (activity.CurrentFocus != null || view != null)
			{
				InputMethodManager inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
				if (inputMethodManager.IsAcceptingText)
				{
					var token = view != null ? view.WindowToken : activity.CurrentFocus.WindowToken;

					inputMethodManager.HideSoftInputFromWindow(token, 0);
				}
			}
		}

		public static void ShowKeyboard(View pView = null)
		{
			pView?.RequestFocus();
			InputMethodManager inputMethodManager = MainActivity.Instance.GetSystemService(Context.InputMethodService) as InputMethodManager;
			if (pView != null)
				inputMethodManager.ShowSoftInput(pView, ShowFlags.Forced);
			inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
		}

		public static void LoadImage(this ImageView imageView, string url, int downsampleHeight = 200)
		{
			// The current page fragment is fetched before the null checks, so
			// MainActivity.Instance must already be set.
			Fragment parent = MainActivity.Instance.GetCurrentPageFragment();

			if (string.IsNullOrEmpty(url) || imageView == null)
			{
				return;
			}

			var islocalfile = url.StartsWith("/");

			try
			{
				// Memory caching is skipped, and loading and failure show the same placeholder.
				// Any exception while building or starting the load is swallowed.
				var options = new RequestOptions()
						.CenterCrop()
						.SkipMemoryCache(true)
						.DontAnimate()
						.Placeholder(Resource.Drawable.placeholder_970x400)
						.Error(Resource.Drawable.placeholder_970x400);

				if (islocalfile)
				{
					Glide.With(parent).Load(url).Apply(options).Into(imageView);
				}
				else
				{
					// A resize query is appended unless the URL already contains "resize"
					// anywhere. For example, "img/a.jpg" becomes "img/a.jpg?resize=500" and
					// "img/a.jpg?w=1" becomes "img/a.jpg?w=1&resize=500". Paths starting with "/"
					// are loaded unchanged.
					if (!url.Contains("resize"))
						url = url + (!url.Contains("?") ? "?" : "&") + "resize=500";

					Glide.With(parent).Load(url).Apply(options).Into(imageView);

				}
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Sets one color on press and another on release, and marks only Down and Up as handled.
		/// It hides the keyboard on every event. It returns true only for Up, so callers can treat
		/// that event as the tap.
		/// </summary>
		public static bool TouchLinkStyle(TextView textView, View.TouchEventArgs e)
		{
			var processed = false;

			if (e.Event.Action == MotionEventActions.Down)
			{
				processed = true;
				textView.SetTextColor(Color.ParseColor("#6AADCC"));
			}
			else if (e.Event.Action == MotionEventActions.Up)
			{
				processed = true;
				textView.SetTextColor(Color.ParseColor("#246D8F"));
			}

			e.Handled = processed;
			HideKeyboard();
			return e.Event.Action == MotionEventActions.Up;
		}

		public static void UpdateControlValidation(EditText textfield, ImageView iconfield, EntryFieldDVM field, TextFieldType fieldType)
		{
			var state = TextFieldState.Clear;

			if (textfield != null)
			{

				// An error outranks a completed validation. With no error and no validation run,
				// the state stays Clear.
				if (field.HasError)
					state = TextFieldState.Error;
				else if (field.HasValidationRun)
					state = TextFieldState.Valid;

				SetTextFieldValidationState(textfield, iconfield, fieldType, state);
			}
		}

		public static void SetTextFieldValidationState(EditText textfield, ImageView iconfield, TextFieldType fieldType, TextFieldState state = TextFieldState.Clear)
		{
			var activity = MainActivity.Instance;

			var drawable = Resource.Drawable.field_normal;
			var iconImgAssetCode = 0;

			if (state == TextFieldState.Error)
			{
				drawable = Resource.Drawable.field_error;

			}
			else if (state == TextFieldState.Valid)
			{
				drawable = Resource.Drawable.field_valid;
			}

			// Each of the three field types has a default, an error and a valid icon. Any other
			// type leaves the icon code at 0.
			switch (fieldType)
			{
				case TextFieldType.Email:
					iconImgAssetCode = Resource.Drawable.icon_email_grey_default;
					if (state == TextFieldState.Error)
					{
						iconImgAssetCode = Resource.Drawable.icon_email_error;
					}
					else if (state == TextFieldState.Valid)
					{
						iconImgAssetCode = Resource.Drawable.icon_email_valid;
					}
					break;
				case TextFieldType.Password:
					iconImgAssetCode = Resource.Drawable.icon_lock_grey_default;
					if (state == TextFieldState.Error)
					{
						iconImgAssetCode = Resource.Drawable.icon_lock_error;
					}
					else if (state == TextFieldState.Valid)
					{
						iconImgAssetCode = Resource.Drawable.icon_lock_valid;
					}
					break;
				case TextFieldType.Code:
					iconImgAssetCode = Resource.Drawable.icon_code;

					if (state == TextFieldState.Error)
					{
						iconImgAssetCode = Resource.Drawable.icon_code_error;
					}
					else if (state == TextFieldState.Valid)
					{
						iconImgAssetCode = Resource.Drawable.icon_code_valid;
					}
					break;
			}

			textfield.Background = ContextCompat.GetDrawable(activity.BaseContext, drawable);

			if (iconfield != null)
				iconfield.SetImageResource(iconImgAssetCode);
		}

		public static void SetTabSelectedState(this RadioButton tab, bool selected)
		{
			if (tab != null)
			{
				tab.Checked = selected;
				tab.SetTextColor(selected ? Color.ParseColor("#146060") : Color.ParseColor("#5B9090"));
			}
		}

		public static void FadeIn(View view)
		{
			var _TRANSITION_TIME_IN_MS = 550;
			var AnimationFadeIn = new AlphaAnimation(0.0f, 1.0f)
			{
				Duration = _TRANSITION_TIME_IN_MS,
				FillAfter = true
			};
			view.StartAnimation(AnimationFadeIn);
		}

		public static async Task FadeOut(View view)
		{
			var _TRANSITION_TIME_IN_MS = 550;
			var AnimationFadeOut = new AlphaAnimation(1.0f, 0.0f)
			{
				Duration = _TRANSITION_TIME_IN_MS,
				FillAfter = true
			};
			view.StartAnimation(AnimationFadeOut);

			// Waiting as long as the animation lasts means callers resume only after the fade.
			// FillAfter keeps the view fully transparent afterwards.
			await Task.Delay(_TRANSITION_TIME_IN_MS);
		}

		public static double ToDp(Context context, double px)
		{
			var metrics = context.Resources.DisplayMetrics;
			// The scale factor is DensityDpi divided by the 160 dpi baseline. At 480 dpi the
			// factor is 3, so 300 px becomes 100 dp here, and ToPx turns 100 dp back into 300 px.
			return Math.Round(px / ((float)metrics.DensityDpi / 160f));
		}

		public static double ToPx(Context context, double dp)
		{
			var metrics = context.Resources.DisplayMetrics;
			return Math.Round(dp * ((float)metrics.DensityDpi / 160f));
		}
	}
}
