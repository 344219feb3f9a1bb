/*
 * A subscription paygate fragment. OnCreate connects a PurchaseManager for the annual and monthly
 * product ids, and when their SKU details arrive it writes the store prices into the two plan
 * cards on the UI thread. It then checks existing "subs" purchases so an already subscribed user
 * is routed on without buying again. The two plan cards act as one radio pair, and a terms
 * checkbox gates the start-trial button. A muted looping background video has a mute toggle, and a
 * list of unlock items is shown. A completed purchase writes subscription flags to Settings, logs
 * analytics, and then either opens login in a custom tab or goes home. _isYearSelected is the
 * shared state behind the plan highlight, the SKU that is bought and the saved plan type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Browser.CustomTabs;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Core.View;
using AndroidX.ViewPager.Widget;
using CommonServiceLocator;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Activities;
using GalmeDor.Droid.InAppPurchase;
using GalmeDor.Droid.UI;
using GalmeDor.Models;
using GalmeDor.Services;
using GalmeDor.ViewModels;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Facebook.AppEvents;

namespace GalmeDor.Droid.Views
{
    /// <summary>
    /// Implements IOnPreparedListener so the VideoView hands its MediaPlayer back through
    /// OnPrepared; the volume toggle then controls that player.
    /// </summary>
    public class PaygateView : FragmentBase, MediaPlayer.IOnPreparedListener
    {
        ViewPager _vpMainPager;
        View _annualContainer;
        View _monthlyContainer;
        SlideAdapter _slideAdapter;

        RadioButton annualRadioButton;
        RadioButton monthlyRadioButton;

        LinearLayout annualSubcribeItemLayout;
        LinearLayout monthlySubcribeItemLayout;

        Button startTrial;
        Button noThanks;

        CheckBox acceptTermsAndConditions;
        TextView termsAndConditionLink;

        LinearLayout monthlyBestPlanTag;

        VideoView onBoardingVideoView;
        MediaPlayer mediaPlayer;

        /// <summary>
        /// Recomputed from the two radio buttons whenever the terms checkbox is tapped.
        /// </summary>
        bool subcriptionOption;
        bool firstTime;

        public override string DefaultPageTitle => "";
        public override string Key => "home";
        public override string SelectedTabKey => "home";

        /// <summary>
        /// Resolved from the container on each access. The fill methods read the header and context
        /// template strings from it.
        /// </summary>
        IOnboardingContent OnboardingContent => GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IGalmeDorService>().OnboardingContent;
        IAuthenticationService AuthenticationService => GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IAuthenticationService>();

        PaygateViewModel ViewModel { get; set; }

        //BILLING
        public static PaygateView NewInstance()
        {
            // Gives the fragment an empty arguments Bundle.
            var frag = new PaygateView
            {
                Arguments = new Bundle()
            };
            return frag;
        }

        /// <summary>
        /// Display prices for the two cards. OnCreate seeds them with fixed values, and the SKU
        /// callback replaces them with the store's formatted price. SubscribeUser also sends them
        /// as the analytics value.
        /// </summary>
        string annualPrice;
        string monthlyPrice;

        /// <summary>
        /// These stay null until the details callback sees a matching Sku string. They are what the
        /// start-trial button hands to CanPurchase.
        /// </summary>
        SkuDetails _annualSku;
        SkuDetails _monthlySku;

        /// <summary>
        /// True when the annual plan is chosen. It is set by the card taps, preselected in
        /// OnCreateView, and overwritten from an existing purchase in the details callback.
        /// </summary>
        bool _isYearSelected;
        PurchaseManager _purchaseManager;
        CustomTabsActivityManager customTabs;

        public override void OnCreate(Bundle savedInstanceState)
        {
            //Important to re-call
            base.OnCreate(savedInstanceState);


            //Enable Option Menu
            HasOptionsMenu = true;

            ViewModel = ServiceLocator.Current.GetInstance<PaygateViewModel>();

            _purchaseManager = new PurchaseManager();
            // The ids passed here must equal the strings the details callback compares against, or
            // neither card nor SKU field is ever filled.
            _purchaseManager.StartConnection(new List<string>

        {
            "annual1",
            "monthly1"
        });

            _purchaseManager.OnSkuDetailsListFetched += skuList =>
            {
                try
                {
                    // A null list only sets HasShownErrorNotification and returns, which also
                    // skips the existing-purchase check below.
                    if (skuList == null)
                    {
                        Settings.HasShownErrorNotification = true;
                        return;
                    }

                    if (skuList != null && skuList.Any())
                    {
                        foreach (var item in skuList)
                        {
                            // Matching is by exact Sku string, and any other SKU is ignored. The
                            // SKU field is stored on the callback's thread, but the price and card
                            // text are posted to the UI thread. If Activity is null (fragment
                            // detached), only that UI update is skipped.
                            if (!string.IsNullOrEmpty(item.Sku) && string.Equals(item.Sku, "annual1"))
                            {
                                _annualSku = item;
                                Activity?.RunOnUiThread(() =>
                                {
                                    annualPrice = item.Price;
                                    FillYearlyPurchase(item.Price);
                                });
                            }
                            else if (!string.IsNullOrEmpty(item.Sku) && string.Equals(item.Sku, "monthly1"))
                            {
                                _monthlySku = item;
                                Activity?.RunOnUiThread(() =>
                                {
                                    monthlyPrice = item.Price;
                                    FillMonthlyPurchase(item.Price);
                                });
                            }
                        }
                    }

                    //Check purchases
                    var purchases = _purchaseManager.GetQueryPurchases("subs");

                    var purchase = purchases?.PurchasesList?.FirstOrDefault();
                    if (purchase != null)
                    {
                        _isYearSelected = purchase.Skus?.Contains("annual1") ?? false;
                        InitialiseSubscribedUser();
                    }
                }
                catch (Exception e)
                {
                    // Any exception in the callback is logged by message only and does not reach
                    // the billing client.
                    Logger.Log(e.Message);
                }
            };

            // SubscribeUser touches Context and navigation, so it is posted to the UI thread.
            _purchaseManager.OnPurchaseProduct += () =>
            {
                //Assert your UI at this point.
                Activity?.RunOnUiThread(() =>
                {
                    SubscribeUser();
                });
            };

            _purchaseManager.OnPurchaseProductError += (code, sku) =>
            {
            };

            _purchaseManager.OnUserCanceled += () =>
            {
            };

            // Fallback prices shown until the store details arrive; OnViewCreated fills the cards
            // with whatever these hold at that moment.
            annualPrice = "£24.99";
            monthlyPrice = "£4.49";
            //END

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = Initialise(inflater, container, Resource.Layout.fragment_paygate);
            // BuildIntent reads this manager's Session, so the intent can only be built after this
            // view has been created.
            customTabs = new CustomTabsActivityManager(MainActivity.Instance);


            BindElements(view);
            AssignUnlockSubscriptionItems(view);
            termsAndConditionLink.PaintFlags = Android.Graphics.PaintFlags.UnderlineText;
            // Only the alpha is dimmed here. Enabled changes only through EnableStartTrialButton.
            startTrial.Alpha = 0.5f;
            monthlyBestPlanTag.Visibility = ViewStates.Gone;

            // The annual plan is preselected by setting the radio, the flag and the highlight
            // together, the same three things each card tap sets.
            annualRadioButton.Checked = true;
            _isYearSelected = true;
            annualSubcribeItemLayout.SetBackgroundResource(Resource.Color.primary);

            SetupVideoView(view);


            ImageView volumeButton = view.FindViewById<ImageView>(Resource.Id.volume_button);
            // The icon starts as icon_unmute, matching the zero volume set in OnPrepared and
            // isMute starting true in SetupVolume.
            volumeButton.SetImageResource(Resource.Drawable.icon_unmute);

            return view;
        }

        //BILLING
        public override void OnDestroy()
        {
            base.OnDestroy();

            // Disconnect is wrapped so that any exception during teardown is swallowed.
            if (_purchaseManager != null)
            {
                try
                {
                    _purchaseManager.Disconnect();
                }
                catch
                {
                }
            }
        }
        //END
        public override void OnResume()
        {
            base.OnResume();

            // Restarts playback when the fragment returns to the foreground.
            if (onBoardingVideoView != null)
            {
                onBoardingVideoView.Start();
            }
        }

        private void FillYearlyPurchase(string price)
        {
            // The offer text is fixed and replaces {yearlyOffer}, and the price replaces
            // {yearlyPrice}. For example, with a header "{yearlyPrice} a year" and price "£24.99"
            // the title becomes "£24.99 a year". The description gets a trailing "*". The save,
            // price and original-price slots are passed empty, so those text views show nothing.
            var promo = "3 months";
            var title = OnboardingContent.YearlyHeader.Replace("{yearlyPrice}", price);
            var description = OnboardingContent.YearlyContext.Replace("{yearlyOffer}", promo);
            SetValues(_annualContainer, title, GetContextWithAestrix(description), "", "", "");
        }

        private string GetContextWithAestrix(string context)
        {
            return context + "*";
        }

        private void FillMonthlyPurchase(string price)
        {
            var promo = "3 months";
            var title = OnboardingContent.MonthlyHeader.Replace("{monthlyPrice}", price);
            var context = OnboardingContent.MonthlyContext.Replace("{monthlyOffer}", promo);
            SetValues(_monthlyContainer, title, GetContextWithAestrix(context), "", "", "");
        }

        /// <summary>
        /// Fills both cards with the current prices (fallback or fetched) and wires the click
        /// handlers. This relies on BindElements having run in OnCreateView. Everything shares one
        /// try block, so an exception stops the remaining steps and is only logged.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            try
            {
                SetupVideoView(view);

                FillYearlyPurchase(annualPrice);
                FillMonthlyPurchase(monthlyPrice);

               
                SetClickEvents();

                // The screen view is sent only on a fresh creation.
                if (savedInstanceState == null)
                {
                    AnalyticsHelper.SendView(ViewModel.GetScreenName());
                }

                // On the first run this sends a "first open" event with the short UTC date and two
                // install events. It then clears FirstRun so later openings skip this block.
                if (Settings.FirstRun)
                {
                    AnalyticsHelper.SendEventOnboarding("first open", DateTime.UtcNow.ToShortDateString(), ViewModel.GetScreenName());

                    //Logging via facebook
                    var logger = AppEventsLogger.NewLogger(Context);
                    logger.LogEvent("Android installs");
                    logger.LogEvent("All app installs");
                    Settings.FirstRun = false;

                }
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
            }
        }

        private void BindElements(View view)
        {


            _annualContainer = view.FindViewById(Resource.Id.annual_container);
            _monthlyContainer = view.FindViewById(Resource.Id.monthly_container);

            // Both cards come from the same item layout, so each radio button, item background and
            // tag is found inside its own container using shared ids.
            annualRadioButton = _annualContainer.FindViewById<RadioButton>(Resource.Id.subscribe_plan);
            monthlyRadioButton = _monthlyContainer.FindViewById<RadioButton>(Resource.Id.subscribe_plan);

            annualSubcribeItemLayout = _annualContainer.FindViewById<LinearLayout>(Resource.Id.subscribe_item);
            monthlySubcribeItemLayout = _monthlyContainer.FindViewById<LinearLayout>(Resource.Id.subscribe_item);

            startTrial = view.FindViewById<Button>(Resource.Id.startTrial);
            acceptTermsAndConditions = view.FindViewById<CheckBox>(Resource.Id.acceptTermsAndConditions);
            noThanks = view.FindViewById<Button>(Resource.Id.noThanks);
            termsAndConditionLink = view.FindViewById<TextView>(Resource.Id.termsAndCondition);

            monthlyBestPlanTag = _monthlyContainer.FindViewById<LinearLayout>(Resource.Id.bestPlanTag);
        }

        private void SetClickEvents()
        {
            // The radio buttons themselves ignore taps, so the selection changes only through the
            // container handlers. This keeps the radio state, the backgrounds and _isYearSelected
            // in step.
            annualRadioButton.Clickable = false;
            monthlyRadioButton.Clickable = false;
            subcriptionOption = annualRadioButton.Checked || monthlyRadioButton.Checked;

            acceptTermsAndConditions.Click += (s, e) =>
            {
                subcriptionOption = annualRadioButton.Checked || monthlyRadioButton.Checked;
                var isTermsAgreed = acceptTermsAndConditions.Checked;
                EnableStartTrialButton(isTermsAgreed, subcriptionOption);
            };

            _annualContainer.Click += (s, e) =>
            {
                annualRadioButton.Checked = true;
                monthlyRadioButton.Checked = false;
                // A plan was just chosen, so only the terms checkbox decides whether start-trial
                // is enabled.
                EnableStartTrialButton(acceptTermsAndConditions.Checked, true);
                annualSubcribeItemLayout.SetBackgroundResource(Resource.Color.primary);
                monthlySubcribeItemLayout.SetBackgroundResource(Resource.Color.backgroundMFG);
                _isYearSelected = true;
            };

            _monthlyContainer.Click += (s, e) =>
            {
                annualRadioButton.Checked = false;
                monthlyRadioButton.Checked = true;
                EnableStartTrialButton(acceptTermsAndConditions.Checked, true);
                annualSubcribeItemLayout.SetBackgroundResource(Resource.Color.backgroundMFG);
                monthlySubcribeItemLayout.SetBackgroundResource(Resource.Color.primary);
                _isYearSelected = false;
            };

            noThanks.Click += (s, e) =>
            {
                ShowNoThanksPage();
                AnalyticsHelper.SendEventOnboarding("Button click", noThanks.Text, ViewModel.GetScreenName());
            };

            termsAndConditionLink.Click += (s, e) =>
            {
                ShowTermsAndConditon();
            };


            // Buys the SKU matching _isYearSelected. The click event is sent whatever the purchase
            // outcome, and the result comes back through the PurchaseManager events wired in
            // OnCreate.
            startTrial.Click += (s, e) =>
            {
                if (_isYearSelected)
                {
                    _purchaseManager.CanPurchase(_annualSku, null);
                }
                else
                {
                    _purchaseManager.CanPurchase(_monthlySku, null);
                }

                AnalyticsHelper.SendEventOnboarding("Button click", startTrial.Text, ViewModel.GetScreenName());
            };
        }

        private float GetVideoProportion()
        {
            // Fixed height-to-width ratio used to size the video against the screen.
            return 1.7f;
        }

        public void OnPrepared(MediaPlayer mp)
        {
            // The video loops muted. The player is kept so the volume toggle can act on it; until
            // this runs, mediaPlayer is null and toggle taps are ignored.
            mp.Looping = true;
            mp.SetVolume(0f, 0f);
            mediaPlayer = mp;
        }

        //Video View Setup
        private void SetupVideoView(View view)
        {
            try
            {
                onBoardingVideoView = view.FindViewById<VideoView>(Resource.Id.paygateVideo);

                // Builds an android.resource URI from the package name and the raw resource id of
                // the onboarding video.
                string uriPath = "android.resource://" + AppInfo.PackageName + "/" + Resource.Raw.evledex_syberel_onboarding;

                onBoardingVideoView.SetVideoPath(uriPath);
                onBoardingVideoView.SetOnPreparedListener(this);

                float proportion = GetVideoProportion();

                int screenWidth = Resources.DisplayMetrics.WidthPixels;
                double screenHeight = Resources.DisplayMetrics.HeightPixels;

                float videoScreenProportion = (float)screenHeight / screenWidth;
                ViewGroup.LayoutParams videoViewParams = onBoardingVideoView.LayoutParameters;

                // The video is sized to cover the screen. For a 1080x2340 screen the ratio is
                // about 2.17, which exceeds 1.7, so the height is 2340 and the width is
                // (int)(2340/1.7) = 1376, wider than the screen. For a 1080x1620 screen the ratio
                // is 1.5, so the width is 1080 and the height is (int)(1080*1.7) = 1836.
                if (proportion < videoScreenProportion)
                {
                    // set height to match parent
                    videoViewParams.Height = (int)screenHeight;
                    videoViewParams.Width = (int)((float)screenHeight / proportion);
                }
                else
                {
                    // otherwise, works by default
                    videoViewParams.Width = screenWidth;
                    videoViewParams.Height = (int)(screenWidth * proportion);
                }

                onBoardingVideoView.LayoutParameters = videoViewParams;

                onBoardingVideoView.Start();
                SetupVolume(view);

            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
            }
        }

        private void SetupVolume(View view)
        {
            ImageView volumeButton = view.FindViewById<ImageView>(Resource.Id.volume_button);
            FrameLayout volumeController = view.FindViewById<FrameLayout>(Resource.Id.volume_button_container);
            // isMute is captured by this handler's closure and starts true to match the muted
            // start.
            bool isMute = true;

            volumeController.Click += (s, e) =>
            {
                if (mediaPlayer == null)
                {
                    return;
                }

                //Change isMute flag

                isMute = !isMute;


                // Once unmuted, the button shows icon_mute and the volume is full; muting again
                // restores icon_unmute and zero volume.
                if (!isMute)
                {
                    volumeButton.SetImageResource(Resource.Drawable.icon_mute);
                    mediaPlayer.SetVolume(1f, 1f);
                }
                else
                {
                    volumeButton.SetImageResource(Resource.Drawable.icon_unmute);
                    mediaPlayer.SetVolume(0f, 0f);
                }
            };

        }

        private void EnableStartTrialButton(bool termsAndConditions, bool subscriptionPlan)
        {
            // Both the terms agreement and a chosen plan are needed; otherwise the button is
            // dimmed to 0.5 and disabled.
            if (termsAndConditions && subscriptionPlan)
            {
                startTrial.Alpha = 1;
                startTrial.Enabled = true;
            }
            else
            {
                startTrial.Alpha = 0.5f;
                startTrial.Enabled = false;
            }
        }

        // Pager
        private void SetupViewPager()
        {
            _vpMainPager.OffscreenPageLimit = 3;
            _vpMainPager.PageMargin = 30;

            if (_slideAdapter == null)
            {
                _slideAdapter = new SlideAdapter(Context, new List<Tuple<string, string, string>>
                {
                    new Tuple<string, string, string>("Great cooking just got better with Recipe Box Premium", "Ad free", "Get all of the premium features including an ad-free browsing experience"),
                    new Tuple<string, string, string>("Great cooking just got better with Recipe Box Premium", "Personalise recipes", "Easily add your own notes to all Recipe Box recipes for future reference"),
                    new Tuple<string, string, string>("Great cooking just got better with Recipe Box Premium", "Exclusive content", "Access premium content including exclusive how-to videos and articles")
                   
                });
                _vpMainPager.Adapter = _slideAdapter;
                
            }
        }

        /// <summary>
        /// Does nothing for a null container. It sets title, description and price, and shows the
        /// original price struck through. Any exception, such as a missing text view, is swallowed.
        /// </summary>
        private void SetValues(View container, string title, string description, string save, string price, string originalPrice)
        {
            if (container == null)
            {
                return;
            }

            try
            {
                var tvTitle = container.FindViewById<TextView>(Resource.Id.subs_title);
                var tvContent = container.FindViewById<TextView>(Resource.Id.subs_description);
                var tvPrice = container.FindViewById<TextView>(Resource.Id.subs_price);
                var tvOriginalPrice = container.FindViewById<TextView>(Resource.Id.original_price);

                tvOriginalPrice.PaintFlags = PaintFlags.StrikeThruText;

                tvTitle.Text = title;
                tvContent.Text = description;
                tvPrice.Text = price;

                // Strike Through
                tvOriginalPrice.Text = originalPrice;

            }
            catch
            {
            }
        }

        private void ShowNoThanksPage()
        {
            NavigationHelper.NavigateNoThanksPage();
        }

        private void ShowTermsAndConditon()
        {
            // The link click event is sent before the browser opens.
            AnalyticsHelper.SendEventOnboarding("Link click", "Terms and condtions", ViewModel.GetScreenName());
            NavigationHelper.OpenBrowser("https://www.recipe-site.example/app-terms-conditions", true);
        }

        //BILLING
        private async void SubscribeUser()
        {
            // Marks a new subscriber. IsFirstTimeSubscriber becomes true, unlike
            // InitialiseSubscribedUser, and DataWarehouseInfoSent is reset so that info is sent
            // again.
            Settings.IsYearlyPlan = _isYearSelected;
            Settings.IsSubscribed = true;
            Settings.IsFirstTimeSubscriber = true;
            Settings.DataWarehouseInfoSent = false;

            //Log event
            string price;

            var logger = AppEventsLogger.NewLogger(Context);
            logger.LogEvent("All new subscriptions / free trials");

            // The analytics value is the display price string, so it is the store's formatted
            // price if details arrived, otherwise the fallback.
            if (_isYearSelected)
            {
                price = annualPrice; //NOTE: Price changes per region
                AnalyticsHelper.SendEventOnboarding("annual", price, ViewModel.GetScreenName());

                logger.LogEvent("New annual subscriptions");
            }
            else
            {
                price = monthlyPrice;
                AnalyticsHelper.SendEventOnboarding("monthly", price, ViewModel.GetScreenName());

                logger.LogEvent("New monthly subscriptions");
            }


            var result = await AuthenticationService.IsLoggedIn();
            // Users who are not logged in go to login in a custom tab; logged-in users leave
            // onboarding for home.
            if (!result)
            {
                var intent = BuildIntent();
                Login(intent);
            }
            else
            {
                MainActivity.Instance.NavigateFromOnBoardingToHome();
            }
        }

        private async void InitialiseSubscribedUser()
        {
            // Follows the same path as SubscribeUser for a user who already holds a purchase, but
            // marks them as not a first-time subscriber and sends no analytics events.
            Settings.IsYearlyPlan = _isYearSelected;
            Settings.IsSubscribed = true;
            Settings.IsFirstTimeSubscriber = false;
            Settings.DataWarehouseInfoSent = false;

            var result = await AuthenticationService.IsLoggedIn();
            if (!result)
            {
                var intent = BuildIntent();
                Login(intent);
            }
            else
            {
                MainActivity.Instance.NavigateFromOnBoardingToHome();
            }
        }
        //END

        private CustomTabsIntent BuildIntent()
        {
            // Needs the customTabs session from OnCreateView and an attached Activity for the
            // close icon and the enter and exit slide animations.
            return new CustomTabsIntent.Builder(customTabs.Session)
                .SetToolbarColor((int)Color.Argb(255, 20, 96,96))
                .SetShowTitle(true)
                .SetCloseButtonIcon(BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.close_pink))
                .SetStartAnimations(Activity, Resource.Animation.slide_in_right, Resource.Animation.slide_out_left)
                .SetExitAnimations(Activity, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right)
                .Build();
        }

        private void Login(CustomTabsIntent intent)
        {
            // Records Onboarding as the login method before the login page opens.
            Settings.LoginMethod = Settings.LoginMethodType.Onboarding;

            // Uses a separate manager from customTabs to launch the login request URL from
            // AuthenticationService, then binds its service.
            var customTab = new CustomTabsActivityManager(MainActivity.Instance);
            customTab.LaunchUrl(AuthenticationService.CreateLoginRequest(), intent);
            customTab.BindService(null);
        }

        private void AssignUnlockSubscriptionItems(View view)
        {
            // Each string in UIConstants.Instance.UnlockSubscription becomes its own inflated item
            // row with that text, added to the container in array order.
            var inflater = (LayoutInflater)Context.GetSystemService("layout_inflater");
            var layoutForSubscribeItems = view.FindViewById<LinearLayout>(Resource.Id.layoutForSubscribeItems);
            var subscribeItems = new List<View>();
            var items = UIConstants.Instance?.UnlockSubscription.ToArray();

            for (var i = 0; i < items.Length; i++)
            {
                var subscriptionLayout = inflater.Inflate(Resource.Layout.subscription_item_layout, null);
                subscriptionLayout.FindViewById<TextView>(Resource.Id.content).Text = items[i];
                subscribeItems.Add(subscriptionLayout);
            }

            foreach (var item in subscribeItems)
            {
                layoutForSubscribeItems.AddView(item);
            }
        }
    }
}
