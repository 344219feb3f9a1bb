/*
 * Moves the app between screens by asking MainActivity.Instance to show fragments, passing
 * arguments in an Android Bundle. View models and the auth service come from the MvvmLight
 * SimpleIoc container each time they are read, and the connectivity flag comes from
 * AppShellViewModel. Several routes do nothing while disconnected or when given an invalid id, and
 * they do not report this. Complex objects are serialized to JSON strings before being put into a
 * Bundle. The file also starts outside activities for the browser, email and the store rating
 * page.
 */
using System;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Droid.Activities;
using GalmeDor.Droid.Views;
using GalmeDor.ViewModels;
using GalmeDor.ViewModels.Base;
using Android.OS;
using Android.Content;
using Android.Net;
using GalmeDor.Services;
using static GalmeDor.Droid.Views.GalmeDorPage;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Models.Collections;
using GalmeDor.Contracts.NewModels.JWPlayer;
using Newtonsoft.Json;
using Uri = Android.Net.Uri;

namespace GalmeDor.Driod.Helpers
{
    public class NavigationHelper
    {
        /// <summary>
        /// Each of these properties asks the container on every access rather than keeping its own
        /// reference.
        /// </summary>
        public static IAuthenticationService AuthService => SimpleIoc.Default.GetInstance<IAuthenticationService>();

        public static HomeViewModel HomeViewModel => SimpleIoc.Default.GetInstance<HomeViewModel>();
        public static GalmeDorViewModel GalmeDorViewModel => SimpleIoc.Default.GetInstance<GalmeDorViewModel>();
        public static LoginViewModel LoginViewModel => SimpleIoc.Default.GetInstance<LoginViewModel>();
        public static AppShellViewModel AppShellViewModel => SimpleIoc.Default.GetInstance<AppShellViewModel>();

        public static bool IsDisconnected => AppShellViewModel.IsDisconnected;

        /// <summary>
        /// Clears the home data and collections before the shell is rebuilt, so the new shell does
        /// not show data from the previous state.
        /// </summary>
        public static void InitAppShell(bool showWelcome)
        {
            // Clear the home page data so it's rebuilt when user logs in
            HomeViewModel.ClearData();
            GalmeDorViewModel.ClearCollections();
            MainActivity.Instance.InitAppShell(string.Empty, showWelcome);
        }
        
        /// <summary>
        /// Same clearing as InitAppShell, but it returns to the landing page instead of the shell.
        /// </summary>
        public static void Logout() 
        {
            // Clear the home page data so it's rebuilt when user logs out
            HomeViewModel.ClearData();
            GalmeDorViewModel.ClearCollections();
            MainActivity.Instance.InitLandingPage(true);
        }

        /// <summary>
        /// A null summary is ignored; otherwise its id and flags go to the overload below.
        /// </summary>
        public static void NavigateRecipeDetails(IRecipeSummary recipe)
        {
            if(recipe == null)
                return;

            NavigateRecipeDetails(recipe.Id, recipe.IsSaved, recipe.IsMemberRecipe);
        }

        /// <summary>
        /// Saved recipes open even when offline. Unsaved ones need a connection and a positive id.
        /// Example: id 0 and not saved does nothing; id 42 and saved opens while disconnected.
        /// </summary>
        public static void NavigateRecipeDetails(int recipeId, bool isSaved, bool isMemberRecipe)
        {
            if (isSaved || (!IsDisconnected && recipeId > 0))
            {
                var bundle = NameIdValueArgument("id", recipeId);
                bundle.PutBoolean("issaved", isSaved);
                bundle.PutBoolean("ismemberrecipe", isMemberRecipe);
                MainActivity.Instance.ShowFragment(RecipeDetails.NewInstance(), bundle);
            }
        }

        /// <summary>
        /// The category, collection, cookbook and all-categories routes do nothing while
        /// disconnected.
        /// </summary>
        public static void NavigateRecipeCategory(int categoryId)
        {
            if (!IsDisconnected)
            {
                var bundle = NameIdValueArgument("id", categoryId);
                MainActivity.Instance.ShowFragment(RecipeCategory.NewInstance(), bundle);
            }
        }

        public static void NavigateRecipeCollection(int collectionId)
        {
            if (!IsDisconnected)
            {
                var bundle = NameIdValueArgument("id", collectionId);
                MainActivity.Instance.ShowFragment(RecipeCollection.NewInstance(), bundle);
            }
        }

        public static void NavigateRecipeCookbook(int cookbookId)
        {
            if (!IsDisconnected)
            {
                var bundle = NameIdValueArgument("id", cookbookId);
                MainActivity.Instance.ShowFragment(RecipeCookbook.NewInstance(), bundle);
            }
        }

        /// <summary>
        /// A null id does nothing. This route does not check connectivity.
        /// </summary>
        public static void NavigateUserCollection(int? collectionId)
        {
            if (collectionId.HasValue)
            {
                var bundle = NameIdValueArgument("id", collectionId.Value);
                MainActivity.Instance.ShowFragment(UserCollection.NewInstance(), bundle);
            }
        }

        public static void NavigateHomePage()
        {
            MainActivity.Instance.ShowFragment(Home.NewInstance());
        }

        public static void NavigateOnBoardingPage()
        {
            MainActivity.Instance.ShowFragment(PaygateView.NewInstance());
        }

        public static void NavigateNoThanksPage()
        {
            MainActivity.Instance.ShowFragment(NoThanksView.NewInstance());
        }
        
        /// <summary>
        /// Hides the bottom toolbar before showing the welcome page.
        /// </summary>
        public static void NavigateToWelcomeOnBoardPage()
        {
            MainActivity.Instance.HideBottomToolBar();

            MainActivity.Instance.ShowFragment(WelcomeOnboard.NewInstance());
        }
        public static void NaviageToManageSubscription()
        {
            MainActivity.Instance.ShowFragment(ManageSubscriptionView.NewInstance());
        }

        public static void NavigateToCancellationReason()
        {
            MainActivity.Instance.ShowFragment(CancellationReasonView.NewInstance());
        }

        public static void NavigateToEditSubscriptionPage()
        {
            MainActivity.Instance.ShowFragment(EditSubscriptionView.NewInstance());
        }

        public static void NavigateToCancellationPage()
        {
            MainActivity.Instance.ShowFragment(CancellationView.NewInstance());
        }

        /// <summary>
        /// AutoLogin is set before InitLandingPage runs, so that call can already read the new
        /// value.
        /// </summary>
        public static void NavigateLandingPage(bool autoLogin = false)
        {
            MainActivity.Instance.HideBottomToolBar();
            MainActivity.Instance.AutoLogin = autoLogin;

            MainActivity.Instance.InitLandingPage(true);
        }

        public static void NavigateLoginPage()
        {
            MainActivity.Instance.ShowFragment(Login.NewInstance());
        }
        
        public static void NavigateForgotPasswordPage()
        {
            MainActivity.Instance.ShowFragment(ForgotPassword.NewInstance());
        }

        public static void NavigateRegisterPage()
        {
            MainActivity.Instance.ShowFragment(Register.NewInstance());
        }

        public static void NavigateAccountCreatedPage()
        {
            MainActivity.Instance.ShowFragment(AccountCreatedPage.NewInstance());
        }

        public static void NavigateAllCategoriesPage()
        {
            if (!IsDisconnected)
            {
                MainActivity.Instance.ShowFragment(AllCategories.NewInstance());
            }
        }

        public static void NavigateAdminLoggingPage()
        {
            MainActivity.Instance.ShowFragment(AdminLogging.NewInstance());
        }

        /// <summary>
        /// The tab enum is stored as its integer value under "tab".
        /// </summary>
        public static void NavigateGalmeDorPage(TabIndex tabSelected)
        {
            var bundle = NameIdValueArgument("tab", (int) tabSelected);
            MainActivity.Instance.ShowFragment(GalmeDorPage.NewInstance(), bundle);
        }

        public static void NavigateSearchPage()
        {
            MainActivity.Instance.ShowFragment(Search.NewInstance());
        }

        /// <summary>
        /// A null or empty keyword, or being offline, does nothing.
        /// </summary>
        public static void NavigateSearchResultsPage(string searchKeyword)
        {
            if (!string.IsNullOrEmpty(searchKeyword) && !IsDisconnected)
            {
                var bundle = SearchKeyworkArgument("keyword", searchKeyword);
                MainActivity.Instance.ShowFragment(SearchResults.NewInstance(), bundle);
            }
        }

        /// <summary>
        /// The whole recipe detail is serialized to JSON and passed as a string under "details". It
        /// must be deserialized on the receiving side.
        /// </summary>
        public static void NavigateReactionsPage(IRecipeDetail recipeDetail)
        {
            var bundle = SearchKeyworkArgument("details", JsonConvert.SerializeObject(recipeDetail));
            MainActivity.Instance.ShowFragment(RecipeReactions.NewInstance(), bundle);
        }

        public static void NavigatePaygate()
        {
            MainActivity.Instance.HideBottomToolBar();
            MainActivity.Instance.ShowFragment(PaygateView.NewInstance());
        }

        /// <summary>
        /// The playlists, a single playlist and a single media item go in as JSON strings under
        /// "Playlists", "Playlist" and "Media".
        /// </summary>
        public static void Navigate(ExtendedObservableCollection<IPlaylist> playlists)
        {
            var bundle = SearchKeyworkArgument("Playlists", JsonConvert.SerializeObject(playlists));
            MainActivity.Instance.ShowFragment(VideosView.NewInstance(), bundle);
        }

        public static void Navigate(IPlaylist playlist)
        {
            var bundle = SearchKeyworkArgument("Playlist", JsonConvert.SerializeObject(playlist));
            MainActivity.Instance.ShowFragment(PlaylistView.NewInstance(), bundle);
        }

        public static void Navigate(IMedia media)
        {
            var bundle = SearchKeyworkArgument("Media", JsonConvert.SerializeObject(media));
            MainActivity.Instance.ShowFragment(JwPlayerView.NewInstance(), bundle);
        }
        /// <summary>
        /// Wraps one integer in a new Bundle under the given key.
        /// </summary>
        private static Bundle NameIdValueArgument(string name, int value)
        {
            var bundle = new Bundle();
            bundle.PutInt(name, value);
            return bundle;
        }

        /// <summary>
        /// Despite its name, this wraps any string value in a Bundle, including the JSON payloads
        /// above.
        /// </summary>
        private static Bundle SearchKeyworkArgument(string name, string value)
        {
            var bundle = new Bundle();
            bundle.PutString(name, value);
            return bundle;
        }

         /// <summary>
         /// Opens the address with an ACTION_VIEW intent. With forceChooser, the intent is wrapped
         /// in a chooser so the user picks the app every time. Any failure, such as a parse error
         /// or no app to handle the address, is logged instead of thrown.
         /// </summary>
         public static void OpenBrowser(string address, bool forceChooser = false)
        {
            try
            {
                var uri = Uri.Parse(address);
                var intent = new Intent(Intent.ActionView, uri);
                if (forceChooser)
                {
                    MainActivity.Instance.StartActivity(Intent.CreateChooser(intent, "Please choose Browser"));
                }
                else
                {
                    MainActivity.Instance.StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// ExtraEmail must be a string array, even for one recipient. The message/rfc822 type
        /// limits the apps offered to ones that handle email.
        /// </summary>
        public static void SendEmail(string address, string subject)
        {
            try
            {
                var intent = new Intent(Intent.ActionSend);
                intent.PutExtra(Intent.ExtraEmail, new string[] { address });
                intent.PutExtra(Intent.ExtraSubject, subject);
                intent.SetType("message/rfc822");
                MainActivity.Instance.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Opens the store page through the market scheme. NoHistory keeps the store activity out
        /// of the back stack, and NewDocument with MultipleTask opens it as its own task.
        /// </summary>
        public static void RateTheApp()
        {
            var uri = Uri.Parse("market://details?id=uk.co.evledex.syberel2&reviewId=0");
            var intent = new Intent(
                Intent.ActionView,
                uri);
            intent.AddFlags(ActivityFlags.NoHistory);
            intent.AddFlags(ActivityFlags.NewDocument);
            intent.AddFlags(ActivityFlags.MultipleTask);
            try
            {
                // The flag is set before launching, so it is already true if the market launch
                // fails and the web fallback runs.
                Settings.AppRated = true;
                MainActivity.Instance.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                var webUri = Uri.Parse("http://play.google.com/store/apps/details?id=uk.co.evledex.syberel2&reviewId=0");
                var webIntent = new Intent(Intent.ActionView,
                    webUri);
                MainActivity.Instance.StartActivity(webIntent);
            }
        }
    }
}
