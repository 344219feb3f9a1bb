/*
 * A fragment with two buttons: one navigates to the onboarding page and the other opens an
 * external web page in the browser. Each tap also sends an onboarding analytics event under the
 * "Rescue" screen name, and the screen view itself is reported once when the fragment is first
 * created.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.ViewModels;
using GalaSoft.MvvmLight.Ioc;

namespace GalmeDor.Droid.Views
{
    public class NoThanksView : FragmentBase
    {
        public override string DefaultPageTitle => "";
        public override string Key => "noThanks";
        public override string SelectedTabKey => "";

        public static AppShellViewModel AppShell => SimpleIoc.Default.GetInstance<AppShellViewModel>();

        Button btnGoBack;
        Button btnContinue;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }


        /// <summary>
        /// Factory that gives the fragment an empty arguments Bundle, so later code can add to
        /// Arguments without a null check.
        /// </summary>
        public static NoThanksView NewInstance()
        {
            return new NoThanksView
            {
                Arguments = new Bundle()
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view
            // itself. Wiring runs in a fixed order: SetClickEvents needs the fields that
            // BindElements fills.
            var view = inflater.Inflate(Resource.Layout.no_thanks_page, container, false);
            BindElements(view);
            SetClickEvents();
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // savedInstanceState is null only on a fresh creation, so a restore such as a rotation
            // does not report the "Rescue" view a second time.
            if (savedInstanceState == null)
            {
                AnalyticsHelper.SendView("Rescue");
            }
        }

        private void BindElements(View view)
        {
            // The go-back field is bound to the allRight id and the continue field to lostCase.
            // The click handlers depend on this pairing.
            btnGoBack = view.FindViewById<Button>(Resource.Id.allRight);
            btnContinue = view.FindViewById<Button>(Resource.Id.lostCase);
        }

        private void SetClickEvents()
        {
            // Navigation runs first, then the analytics event. The event label is the button's
            // current text, so changing that text changes the reported label.
            btnGoBack.Click += (s, e) =>
            {
                ShowOnBoardingPage();
                AnalyticsHelper.SendEventOnboarding("Button click", btnGoBack.Text, "Rescue");
            };
            btnContinue.Click += (s, e) =>
            {
                ShowEVLEDEXAppWebsite();
                AnalyticsHelper.SendEventOnboarding("Button click", btnContinue.Text, "Rescue");
            };
        }

        public void ShowOnBoardingPage()
        {
            NavigationHelper.NavigateOnBoardingPage();
        }

        public void ShowEVLEDEXAppWebsite()
        {
            NavigationHelper.OpenBrowser("https://www.recipe-site.example/", true);
        }
    }
}
