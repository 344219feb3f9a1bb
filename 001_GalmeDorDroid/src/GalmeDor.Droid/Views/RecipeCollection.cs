/*
 * Shows one editorial recipe collection: its name, description, recipe count and recipes. The
 * caller puts the collection id under COLLECTION_ID_ARGUMENT in the bundle from NewInstance, and
 * OnCreate reads it. OnViewCreated binds the list and, if nothing is loaded yet, fetches the
 * collection, fetches summaries for its recipe ids and marks which are saved. It keeps the result
 * in _collection, so a rebuilt view reuses it. Tapping a row opens that recipe's details.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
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
    // An editorial recipe collection: its name, description and recipes.
    public class RecipeCollection : FragmentBase
    {
        public const string COLLECTION_ID_ARGUMENT = "id";

        public override string DefaultPageTitle => "";
        public override string Key => "recipecollection";
        public override string SelectedTabKey => "home";

        private IRecipeService RecipeService { get; set; }
        private int CollectionId { get; set; }
        private IRecipeCollection _collection;
        private ObservableCollection<IRecipeSummary> Recipes { get; } = new ObservableCollection<IRecipeSummary>();

        public static RecipeCollection NewInstance()
        {
            return new RecipeCollection { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RecipeService = ServiceLocator.Current.GetInstance<IRecipeService>();
            if (Arguments != null)
                CollectionId = Arguments.GetInt(COLLECTION_ID_ARGUMENT);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_recipe_collection);
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var list = view.FindViewById<RecyclerView>(Resource.Id.collection_recipes_list);
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            BindingHelper.NewInstance.BindCompactListCollection(Recipes, list,
                Resource.Layout.view_cell_search_recipe, OnRecipeItemClick);

            if (_collection == null)
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Loading...");
                    // There are three awaited steps, and _collection is set only after all of them
                    // succeed. A failure at any step leaves it null, so the next view creation
                    // starts again from the beginning.
                    var collection = await RecipeService.GetCollection(CollectionId);
                    if (collection != null)
                    {
                        // The collection lists its recipes by id only.
                        var ids = collection.Recipes.Select(r => r.Id.ToString()).ToArray();
                        // The ids go as strings, so recipes 12 and 40 are requested as "12" and
                        // "40".
                        var recipes = await RecipeService.GetRecipes(ids);
                        // This runs before the recipes are stored, so whatever SetIsSaved sets on
                        // them is in place when the list is filled.
                        await ServiceLocator.Current.GetInstance<IGalmeDorService>().SetIsSaved(recipes);
                        collection.Recipes = recipes;
                        _collection = collection;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
                UserDialogs.Instance.HideLoading();
            }

            if (!CheckFragmentSafe())
                return;

            if (_collection == null)
            {
                UserDialogs.Instance.ShowError("Could not load this collection, please try again");
                return;
            }

            SetToolbarTitle(_collection.Name);
            view.FindViewById<TextView>(Resource.Id.collection_name).Text = _collection.Name;
            view.FindViewById<TextView>(Resource.Id.collection_description).Text = _collection.Description;
            // This counts the recipes actually fetched: 1 reads "1 Recipe", 0 reads "0 Recipes"
            // and 12 reads "12 Recipes".
            view.FindViewById<TextView>(Resource.Id.collection_recipe_count).Text =
                _collection.Recipes.Count == 1 ? "1 Recipe" : _collection.Recipes.Count + " Recipes";
            // Recipes outlives the view, so it is emptied before refilling; otherwise rows would
            // be duplicated on return.
            Recipes.Clear();
            foreach (var recipe in _collection.Recipes)
                Recipes.Add(recipe);

            if (savedInstanceState == null)
                AnalyticsHelper.SendView("Collection: " + _collection.Name);
        }

        private void OnRecipeItemClick(object sender, int index)
        {
            // Rows beyond the current list are ignored, and the tapped summary itself is passed
            // on, not only its id.
            if (index < Recipes.Count)
                NavigationHelper.NavigateRecipeDetails(Recipes[index]);
        }
    }
}
