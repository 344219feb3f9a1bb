/*
 * Shows one user recipe collection. CollectionId from the arguments is handed to
 * UserCollectionViewModel, the data is loaded, and a header plus a grid of recipes with full-width
 * advert slots is bound into a RecyclerView. While the view exists, the fragment listens to
 * GalmeDorViewModel.PropertyChanged, subscribing in OnViewCreated and removing the handler in
 * OnDestroyView. When IsDialogBusy changes after loading, it shows or hides a loading overlay; on
 * false it reloads and rebuilds the grid. Each recipe gets a popup menu with share, add to another
 * collection and remove. The maintenance config enables or disables the last two, and each action
 * logs exceptions instead of throwing them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.Driod.Helpers;
using GalmeDor.Services;
using GalmeDor.ViewModels;
using GalmeDor.ViewModels.Data;
using Fragment = AndroidX.Fragment.App.Fragment;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;
using JetBrains.Annotations;
using Xamarin.Essentials;

namespace GalmeDor.Droid.Views
{
    public class UserCollection : FragmentBase, IContextMenuPageForRecipeInUserCollection
    {
        public const string COLLECTION_ID_ARGUMENT = "id";
        /// <summary>
        /// The grid has a header row at adapter position 0. Click positions are shifted by one, and
        /// the span lookup is told the header exists.
        /// </summary>
        private readonly bool AddHeaderViewToRecycler = true;
        /// <summary>
        /// Set in OnViewCreated from the view model's screen name and used for the initial
        /// analytics view.
        /// </summary>
        private string _analyticsScreenName;

        public override string DefaultPageTitle => "";

        public override string Key => "usercollection";

        public override string SelectedTabKey => "galmedor";

        /// <summary>
        /// 0 when the arguments lack the key, because Bundle.GetInt returns 0 for a missing key.
        /// </summary>
        public int CollectionId { get; set; }

        private UserCollectionViewModel ViewModel { get; set; }

        /// <summary>
        /// Resolved on every access, so each popup reads the current flags.
        /// </summary>
        IMaintenanceConfig MaintenanceConfig => SimpleIoc.Default.GetInstance<IGalmeDorService>().MaintenanceConfig;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;
            ViewModel = ServiceLocator.Current.GetInstance<UserCollectionViewModel>();

            var args = Arguments;
            if (args != null)
                CollectionId = args.GetInt(COLLECTION_ID_ARGUMENT);
            UserDialogsHelper.Instance.Bind(ViewModel);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.FragmentUserCollection, container, false);
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var backToHomePageButton = view.FindViewById<TextView>(Resource.Id.CallBackToHomeUserCollectionTextView);
            // Wired before the await, so the button works while data is still loading.
            backToHomePageButton.Click += (_, _) => { NavigationHelper.NavigateHomePage(); };

            // The collection id is handed over and data loaded only on first creation. When the
            // fragment is recreated with saved state, the view model's current data is used.
            if (savedInstanceState == null)
            {
                ViewModel.CollectionClientId = CollectionId;
                await ViewModel.LoadData(IsBackNavigation);
            }

            // Returning here also skips the PropertyChanged subscription. The -= in OnDestroyView
            // is then a no-op, because removing a handler that was never added does nothing in C#.
            if (!CheckFragmentSafe())
                return;

            if (ViewModel.UserCollection != null)
            {
                SetToolbarTitle(ViewModel.UserCollection.Name);
                PopulateCollectionDetails(view, ViewModel.UserCollection);
                if (ViewModel.UserCollection.WebsiteUrl != null)
                    ShareLinkReadyUpdateMenu();
            }

            // Removed in OnDestroyView, so IsDialogBusy changes no longer reload for this fragment
            // once its view is gone.
            ServiceLocator.Current.GetInstance<GalmeDorViewModel>().PropertyChanged += MGF_PropertyChanged;
            _analyticsScreenName = ViewModel.GetScreenName();
            // The analytics view with its custom dimensions is sent only on first creation, not
            // after a recreation with saved state.
            if (savedInstanceState == null)
                AnalyticsHelper.SendViewWithCustomDimension(_analyticsScreenName,
                    (6, "recipes"),
                    (4, "collection"),
                    (5, "hub"));
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ServiceLocator.Current.GetInstance<GalmeDorViewModel>().PropertyChanged -= MGF_PropertyChanged;
        }

        public override void ShareMenuItemSelected()
        {
            if (ViewModel.UserCollection?.WebsiteUrl != null)
                Sharing.ShowShareSheet(this, ViewModel.UserCollection, ViewModel.GetScreenName());
        }

        /// <summary>
        /// Acts only on IsDialogBusy changes and only after the view model has loaded. Busy shows a
        /// loading overlay. Not busy hides it, reloads with true, and rebuilds the grid. Because
        /// the handler is async void, an exception from the reload is not caught here. If View is
        /// null by then, PopulateCollectionDetails returns without work.
        /// </summary>
        private async void MGF_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var galmeDor = ServiceLocator.Current.GetInstance<GalmeDorViewModel>();
            if (e.PropertyName == nameof(galmeDor.IsDialogBusy))
                if (ViewModel.IsLoaded)
                {
                    if (galmeDor.IsDialogBusy)
                    {
                        Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Please wait...");
                    }
                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        await ViewModel.LoadData(true);
                        // Check collection update, refresh UI center block if need
                        if (ViewModel.UserCollection != null)
                            PopulateCollectionDetails(View, ViewModel.UserCollection);
                    }
                }
        }

        private void PopulateCollectionDetails(View view, [NotNull] IUserCollection collection)
        {
            if (view == null)
                return;
            // A new header is inflated on each call, so repeated calls replace the previous one.
            var headerView = Inflater?.Inflate(Resource.Layout.HeaderViewUserCollection, null);
            var headerImage = headerView.FindViewById<ImageView>(Resource.Id.RecipeImageUserCollection);
            UIHelper.LoadImage(headerImage, collection.ImageUrl, 400);
            var headerName = headerView.FindViewById<TextView>(Resource.Id.CollectionNameUserCollection);
            if (headerName != null)
                headerName.Text = collection.Name;

            var headerTotalRecipe = headerView.FindViewById<TextView>(Resource.Id.TotalRecipeUserCollection);
            if (headerTotalRecipe != null)
            {
                // For example, 3 gives "3 Recipes", 1 gives "1 Recipe" and 0 gives "No recipes".
                var totalRecipe = collection.Recipes.Count;
                if (totalRecipe > 1)
                    headerTotalRecipe.Text = totalRecipe + " Recipes";
                else if (totalRecipe == 1)
                    headerTotalRecipe.Text = totalRecipe + " Recipe";
                else
                    headerTotalRecipe.Text = "No recipes";
            }

            var centerBlockLoader = view.FindViewById<LinearLayout>(Resource.Id.UserCollectionCenterBlockLoader);
            if (centerBlockLoader != null)
                centerBlockLoader.Visibility = ViewStates.Gone;
            var blueLine = view.FindViewById<LinearLayout>(Resource.Id.UserCollectionBlueLine);
            if (blueLine != null)
                blueLine.Visibility = ViewStates.Visible;

            // define recyclerview and gridLayout
            var rvRecipe = view.FindViewById<RecyclerView>(Resource.Id.recipeListUserCollection);
            var isTablet = DeviceHelper.DeviceWidth > 480;
            var isSmallTablet = DeviceHelper.DeviceWidth > 480 &&
                                DeviceHelper.DeviceWidth <= 620;
            // A width of 480 or less gives 2 columns. Widths from 481 to 620 give 3 in portrait
            // and 5 in landscape, and wider screens give 4 in portrait and 5 in landscape. For
            // example, a width of 600 in portrait gives 3.
            var spanCount = isTablet ? DeviceHelper.IsPortrait ? 4 : 5 : 2;
            if (isSmallTablet)
                spanCount = DeviceHelper.IsPortrait ? 3 : 5;
            // Advert spacing and start position are chosen by the same 480 threshold as the tablet
            // check.
            var frequency = isTablet ? ViewModel.ADVERT_COLL_FREQUENCY_TABLET :
                ViewModel.ADVERT_COLL_FREQUENCY_MOBILE;
            var startIndex = isTablet ? ViewModel.ADVERT_COLL_STARTINDEX_TABLET :
                ViewModel.ADVERT_COLL_STARTINDEX_MOBILE;

            // update overall start index and frequency
            startIndex *= spanCount;
            // Row counts are turned into item positions. For example, with spanCount 2, a
            // frequency of 3 rows becomes 3*2+1 = 7, where the +1 counts the advert item itself. A
            // start index of 2 rows becomes 4.
            frequency = frequency * spanCount + 1;
            // The same position list goes to the span lookup and to the binder, so the full-width
            // layout slots and the advert cells line up.
            var fullSpanPositionList = ViewModel.UpdateCollectionAdSlots(frequency, startIndex);

            var layoutManager = new GridLayoutManager(Activity, spanCount, LinearLayoutManager.Vertical, false);
            layoutManager.SetSpanSizeLookup(new AdvertSpanSizeLookup(fullSpanPositionList, spanCount,
                AddHeaderViewToRecycler));
            rvRecipe.SetLayoutManager(layoutManager);

            var bindingHelper = new BindingHelper();
            if (DeviceHelper.DeviceWidth > 480)
                bindingHelper.LeftMarginOffsetDp = 10;
            bindingHelper.BindCompactListCollectionWithAds(ViewModel.RecipeCollectionsItems, rvRecipe,
                Resource.Layout.CellCompactListItemUserCollectionDoubleWithAdsView, fullSpanPositionList,
                OnCollectionRecipeItemClick, headerView);
            // Runs after binding, so the empty state reflects the RecipeCollectionsItems now
            // bound.
            ShowMessageNoContent(view);
        }

        public static UserCollection NewInstance()
        {
            return new UserCollection {Arguments = new Bundle()};
        }

        private void ShowMessageNoContent(View view)
        {
            var listNoItems = view.FindViewById<LinearLayout>(Resource.Id.noRecipeViewUserCollection);
            var contentMainView = view.FindViewById<LinearLayout>(Resource.Id.MainContentUserCollection);
            listNoItems.Visibility =
                ViewModel.RecipeCollectionsItems.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            contentMainView.Visibility =
                ViewModel.RecipeCollectionsItems.Count >= 1 ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnCollectionRecipeItemClick(object sender, int index)
        {
            // The header occupies adapter position 0. For example, tapping position 5 gives index
            // 4.
            if (AddHeaderViewToRecycler) index = index - 1;
            if (index < ViewModel.RecipeCollectionsItems.Count)
                NavigationHelper.NavigateRecipeDetails(ViewModel.RecipeCollectionsItems[index]);
        }

        public void ShowContextMenuForRecipeInUserCollection(IRecipeSummary recipe, UserCollectionDVM collection,
            View achorView)
        {
            var popup = new PopupMenu(Activity, achorView);
            // The order values stay consecutive. With a website URL the items are share 1, add 2
            // and remove 3; without one they are add 1 and remove 2.
            var index = 1;
            if (recipe?.WebsiteUrl != null)
            {
                popup.Menu.Add(Menu.None, Dialogs.CONTEXT_MENU_SHARE_RECIPE, index, Resource.String.RecipeSharing_ShareBtn);
                index++;
            }

            var addToCollection = popup.Menu.Add(Menu.None, Dialogs.CONTEXT_MENU_ADD_TO_COLLECTION, index, Resource.String.RecipeDetails_AddRecipeToCollectionBtn);
            index++;
            var delete = popup.Menu.Add(Menu.None, Dialogs.CONTEXT_MENU_REMOVE_RECIPE, index, Resource.String.RecipeCollection_RemoveRecipeBtn);

            // When the maintenance flags are set, these items still appear but are disabled.
            addToCollection.SetEnabled(!MaintenanceConfig.DisableAddRecipeToAnotherCollectionValue);
            delete.SetEnabled(!MaintenanceConfig.DisableRemoveRecipeValue);

            // The popup is dismissed before the chosen action runs. The action is picked by
            // comparing the item id with the Dialogs constants, and any other id does nothing.
            popup.MenuItemClick += (s, e) =>
            {
                popup.Dismiss();
                if (e.Item.ItemId == Dialogs.CONTEXT_MENU_ADD_TO_COLLECTION)
                    ShowAddToCollectionDialog(recipe);
                else if (e.Item.ItemId == Dialogs.CONTEXT_MENU_REMOVE_RECIPE)
                    RemoveRecipeDialog(recipe);
                else if (e.Item.ItemId == Dialogs.CONTEXT_MENU_SHARE_RECIPE) ShareRecipeDialog(recipe);
            };

            popup.Show();
        }

        /// <summary>
        /// Because the method is async void, the try/catch is what keeps a failing dialog from
        /// escaping. The exception is logged instead.
        /// </summary>
        private async void ShowAddToCollectionDialog(IRecipeSummary recipe)
        {
            try
            {
                await Dialogs.ShowAddToCollectionDialog(Activity, recipe, false);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void RemoveRecipeDialog(IRecipeSummary toDelete)
        {
            try
            {
                // The current UserCollection is wrapped in a new UserCollectionDVM on each call.
                Dialogs.ShowRemoveRecipeFromCollectionDialog(Activity, new UserCollectionDVM(ViewModel.UserCollection),
                    toDelete);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void ShareRecipeDialog(IRecipeSummary recipe)
        {
            try
            {
                Sharing.ShowShareSheet(this, recipe, ViewModel.GetScreenName());
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
    }
}
