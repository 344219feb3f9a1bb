using Android.App;
using Android.Widget;
using Android.Views;
using Google.Android.Material.Snackbar;

namespace GalmeDor.Droid.Helpers
{
	public class Messaging
	{
		public static void ShowToast (string message, Icon iconType)
		{
			Toast.MakeText (Application.Context, message, ToastLength.Short).Show();
		}

		/// <summary>
		/// Any exception from creating or showing the snackbar is swallowed, so a failed snackbar
		/// never reaches the caller.
		/// </summary>
		public static void ShowSnackbar (View view, string message)
		{
			try {
				Snackbar.Make (view, message, Snackbar.LengthLong).Show ();
			}
			catch { }
		}

		/// <summary>
		/// Gets the illustration for the Snackbar based on its icon type.
		/// </summary>
		/// <returns>The illustration URL.</returns>
		/// <param name="iconType">Icon type.</param>
		private static string GetIconUrl(Icon iconType)
		{
			// Icon types without a case below fall through and return an empty name.
			var iconUrl = "";
			switch (iconType)
			{
				case Icon.Email:
				iconUrl = "ic_toast_email.png";
				break;
				case Icon.Success:
				iconUrl = "ic_toast_success.png";
				break;
			}

			return iconUrl;
		}

		public enum Icon {
			Success,
			Email
		}
	}
}
