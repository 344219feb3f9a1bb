/*
 * Shows one recipe category with its name, description and a list of its collections. The caller
 * fills the bundle from NewInstance with the id under CATEGORY_ID_ARGUMENT, and OnCreate reads it
 * and gets the recipe service. OnViewCreated binds the list, loads the category once, then fills
 * the header and the list. The loaded category is kept in _category, so a view rebuilt on coming
 * back reuses it without a second request. Tapping a row opens that collection by its id.
 */
using System;
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CommonServiceLocator;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;

namespace GalmeDor.Droid.Views
{
    // A recipe category: its description and the collections it holds.
    public class RecipeCategory : FragmentBase
    {
        public const string CATEGORY_ID_ARGUMENT = "id";

        public override string DefaultPageTitle => "";
        public override string Key => "recipecategory";
        public override string SelectedTabKey => "home";

        private IRecipeService RecipeService { get; set; }
        private int CategoryId { get; set; }
        private GalmeDor.Models.RecipeCategory _category;
        private ObservableCollection<IRecipeCollection> Collections { get; } = new ObservableCollection<IRecipeCollection>();

        public static RecipeCategory NewInstance()
        {
            return new RecipeCategory { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RecipeService = ServiceLocator.Current.GetInstance<IRecipeService>();
            // Bundle.GetInt gives 0 when the key is absent, and GetCategory then receives that 0.
            if (Arguments != null)
                CategoryId = Arguments.GetInt(CATEGORY_ID_ARGUMENT);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_recipe_category);
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var list = view.FindViewById<RecyclerView>(Resource.Id.category_collections_list);
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            // Collections lives as long as the fragment, so each new view binds the same
            // collection and shows whatever it already holds.
            BindingHelper.NewInstance.BindCompactListCollection(Collections, list,
                Resource.Layout.view_cell_search_recipe_collection, OnCollectionItemClick);

            // The category's model (GalmeDor.Models.RecipeCategory) carries its description and collections.
            if (_category == null)
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Loading...");
                    // The as cast leaves _category null if the service returns some other category
                    // type, which ends in the same error message as a failed request.
                    _category = await RecipeService.GetCategory(CategoryId) as GalmeDor.Models.RecipeCategory;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
                // This sits outside the try so the loading dialog closes after a failure as well.
                UserDialogs.Instance.HideLoading();
            }

            // The await may finish after the user has left the page, so this stops before touching
            // a view that is gone.
            if (!CheckFragmentSafe())
                return;

            if (_category == null)
            {
                UserDialogs.Instance.ShowError("Could not load this category, please try again");
                return;
            }

            SetToolbarTitle(_category.Name);
            view.FindViewById<TextView>(Resource.Id.category_name).Text = _category.Name;
            view.FindViewById<TextView>(Resource.Id.category_description).Text = _category.Description;
            // The list is cleared first because it survives view rebuilds; without this, returning
            // to the page would list every collection twice.
            Collections.Clear();
            foreach (var collection in _category.Collections ?? new System.Collections.Generic.List<IRecipeCollection>())
                Collections.Add(collection);

            if (savedInstanceState == null)
                AnalyticsHelper.SendView("Category: " + _category.Name);
        }

        private void OnCollectionItemClick(object sender, int index)
        {
            // Clicks at an index past the current list are ignored.
            if (index < Collections.Count)
                NavigationHelper.NavigateRecipeCollection(Collections[index].Id);
        }
    }
}
