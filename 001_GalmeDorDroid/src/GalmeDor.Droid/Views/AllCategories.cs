/*
 * Shows the categories of the container's CategoriesViewModel in a grid and navigates to a
 * category by its Id when it is tapped. The list is bound to ViewModel.Categories before LoadData
 * runs. The loading dialog follows the view model's IsBusy through UserDialogsHelper.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using CommonServiceLocator;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;
using GalmeDor.ViewModels;

namespace GalmeDor.Droid.Views
{
    // Every recipe category; a tap opens the category.
    public class AllCategories : FragmentBase
    {
        public override string DefaultPageTitle => "Categories";
        public override string Key => "allcategories";
        public override string SelectedTabKey => "home";

        private CategoriesViewModel ViewModel { get; set; }

        public static AllCategories NewInstance()
        {
            return new AllCategories { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel = ServiceLocator.Current.GetInstance<CategoriesViewModel>();
            // Ties the loading dialog to IsBusy. Binding again on a later OnCreate does not add a
            // second handler.
            UserDialogsHelper.Instance.Bind(ViewModel);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_all_categories);
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var list = view.FindViewById<RecyclerView>(Resource.Id.all_categories_list);
            // Four columns on tablet layouts, two otherwise.
            list.SetLayoutManager(new GridLayoutManager(Activity, DeviceHelper.IsTabletView ? 4 : 2));
            BindingHelper.NewInstance.BindCompactListCollection(ViewModel.Categories, list,
                Resource.Layout.CatCategoryCell, OnCategoryItemClick);

            // Data is loaded, and the view recorded, only on first creation. The screen name is
            // read after loading finishes.
            if (savedInstanceState == null)
            {
                // This is an async void lifecycle override, so Android does not wait for the load.
                // The method returns at this await.
                await ViewModel.LoadData(IsBackNavigation);
                AnalyticsHelper.SendView(ViewModel.GetScreenName());
            }
        }

        private void OnCategoryItemClick(object sender, int index)
        {
            // A reported index beyond the current collection is ignored rather than indexing past
            // the end.
            if (index < ViewModel.Categories.Count)
                NavigationHelper.NavigateRecipeCategory(ViewModel.Categories[index].Id);
        }
    }
}
