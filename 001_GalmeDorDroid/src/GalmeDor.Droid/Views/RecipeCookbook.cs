/*
 * Shows a cookbook's recipes in pages of PAGE_SIZE and adds the next page each time "Show more" is
 * tapped. The caller puts the cookbook id under COOKBOOK_ID_ARGUMENT, and OnCreate reads it.
 * LoadNextPage is the only place that advances Page and fills CookbookName, TotalResults and
 * Recipes. OnViewCreated reads those fields to draw the header. All four are fragment fields, so a
 * rebuilt view shows what was already loaded instead of starting over.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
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
    // A cookbook: its recipes, a page at a time ("Show more").
    public class RecipeCookbook : FragmentBase
    {
        public const string COOKBOOK_ID_ARGUMENT = "id";
        private const int PAGE_SIZE = 30;

        public override string DefaultPageTitle => "";
        public override string Key => "recipecookbook";
        public override string SelectedTabKey => "galmedor";

        private ICookbookService CookbookService { get; set; }
        private int CookbookId { get; set; }
        private int Page { get; set; }
        private int TotalResults { get; set; }
        private string CookbookName { get; set; }
        private ObservableCollection<IRecipeSummary> Recipes { get; } = new ObservableCollection<IRecipeSummary>();

        public static RecipeCookbook NewInstance()
        {
            return new RecipeCookbook { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            CookbookService = ServiceLocator.Current.GetInstance<ICookbookService>();
            if (Arguments != null)
                CookbookId = Arguments.GetInt(COOKBOOK_ID_ARGUMENT);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_recipe_cookbook);
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var list = view.FindViewById<RecyclerView>(Resource.Id.cookbook_recipes_list);
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            BindingHelper.NewInstance.BindCompactListCollection(Recipes, list,
                Resource.Layout.view_cell_search_recipe, OnRecipeItemClick);

            // The button belongs to the new view, so the handler is attached on each view
            // creation. Each tap asks for page Page + 1.
            ShowMoreButton.Click += async (s, e) => await LoadNextPage();

            // Page 0 means nothing has loaded yet. On coming back, Page is above 0, so no request
            // is made.
            if (Page == 0)
                await LoadNextPage();

            // If Page is still 0 here, the first load failed and has already shown its error, so
            // the header is left blank.
            if (!CheckFragmentSafe() || Page == 0)
                return;

            SetToolbarTitle(CookbookName);
            view.FindViewById<TextView>(Resource.Id.cookbook_name).Text = CookbookName;
            view.FindViewById<TextView>(Resource.Id.cookbook_recipe_count).Text =
                TotalResults == 1 ? "1 Recipe" : TotalResults + " Recipes";
            UpdateShowMoreButton();

            if (savedInstanceState == null)
                AnalyticsHelper.SendView("Cookbook: " + CookbookName);
        }

        // Adds the next page of recipes.
        private async Task LoadNextPage()
        {
            GalmeDor.Models.CookbookCollection cookbook = null;
            try
            {
                UserDialogs.Instance.ShowLoading("Loading...");
                // Pages count from 1: with Page at 2, this asks for page 3, which holds the
                // recipes after the first 60.
                cookbook = await CookbookService.GetCookbook(CookbookId, Page + 1, PAGE_SIZE) as GalmeDor.Models.CookbookCollection;
                if (cookbook != null)
                    await ServiceLocator.Current.GetInstance<IGalmeDorService>().SetIsSaved(cookbook.Recipes);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                cookbook = null;
            }
            UserDialogs.Instance.HideLoading();

            // This check also runs before the error, so no dialog appears for a page the user has
            // already left.
            if (!CheckFragmentSafe())
                return;

            if (cookbook == null)
            {
                UserDialogs.Instance.ShowError("Could not load this cookbook, please try again");
                return;
            }

            // Page moves on only after a good response, so after a failed tap the next tap asks
            // for the same page again.
            Page++;
            CookbookName = cookbook.Name;
            TotalResults = cookbook.TotalResults;
            foreach (var recipe in cookbook.Recipes)
                Recipes.Add(recipe);
            UpdateShowMoreButton();
        }

        private void UpdateShowMoreButton()
        {
            // With TotalResults at 75, the button shows at 30 and 60 recipes and hides once the
            // third page brings the count to 75.
            ShowMoreButton.Visibility = Recipes.Count < TotalResults ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnRecipeItemClick(object sender, int index)
        {
            if (index < Recipes.Count)
                NavigationHelper.NavigateRecipeDetails(Recipes[index]);
        }

        /// <summary>
        /// The button is looked up from the current View on each use, so it refers to the button of
        /// the view now on screen.
        /// </summary>
        private Button ShowMoreButton => View.FindViewById<Button>(Resource.Id.cookbook_show_more_button);
    }
}
