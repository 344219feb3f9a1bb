/*
 * Settings fragment that shows an email-preferences message and a button that opens a web page.
 * OnCreate resolves the view model, clears its data and binds it to the dialog helper.
 * OnCreateView inflates the layout and keeps it in MainView, which OpenWebsiteButton searches on
 * each access. OnViewCreated then fills the message and wires the button. When the maintenance
 * config disables account settings, the message, button text and URL come from that config.
 * Otherwise the message comes from a string resource and the URL comes from the view model.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using GalmeDor.ViewModels;

namespace GalmeDor.Droid.Views.SettingsPanes
{
		public class SettingsEmailPreferencesPane : Fragment
		{
		public static SettingsEmailPreferencesPane NewInstance()
		{
				return new SettingsEmailPreferencesPane { Arguments = new Bundle() };
		}

        public View MainView { get; private set; }

        private EmailPreferencesViewModel ViewModel { get; set; }

        /// <summary>
        /// This is resolved from the container on every read, so each use sees the service's
        /// current config.
        /// </summary>
        IMaintenanceConfig MaintenanceConfig { get => SimpleIoc.Default.GetInstance<IGalmeDorService>().MaintenanceConfig; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            ViewModel = ServiceLocator.Current.GetInstance<EmailPreferencesViewModel>();
            
            ViewModel.ClearData();

            UserDialogsHelper.Instance.Bind(ViewModel);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            MainView = inflater.Inflate(Resource.Layout.SettingsEmailPreferencesPane, container, false);
            return MainView;
		}

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            var messageLabel = view.FindViewById<TextView>(Resource.Id.settings_email_preferences_more_info_text);
            if (MaintenanceConfig.DisableAccountSettingsValue == true)
            {
                messageLabel.Text = MaintenanceConfig.EmailPreferenceMessage;
                OpenWebsiteButton.Text = MaintenanceConfig.FindOutMoreBtnText;
                OpenWebsiteButton.Click += (s, e) => NavigationHelper.OpenBrowser(MaintenanceConfig.FindOutMoreUrl);
            }
            else
            {
                messageLabel.Text = GetString(Resource.String.settings_email_preferences_more_info_text);
				OpenWebsiteButton.Click += (s, e) => NavigationHelper.OpenBrowser(ViewModel.AccountSettingsUrl);
            }



			// A null bundle means the fragment was created fresh rather than restored, so the
			// screen view is reported once and not again after recreation.
			if (savedInstanceState == null)
				AnalyticsHelper.SendView(ViewModel.GetScreenName());
		}

		/// <summary>
		/// This is only valid after OnCreateView has set MainView, and each read repeats the view
		/// lookup.
		/// </summary>
		public Button OpenWebsiteButton => MainView.FindViewById<Button>(Resource.Id.settings_email_preferences_open_website_button);
		}
}
