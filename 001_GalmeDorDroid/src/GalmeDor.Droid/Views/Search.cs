/*
 * Search tab: takes a keyword from the keyboard's search or Enter key, or from the search button,
 * then clears the field and opens the results page.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;

namespace GalmeDor.Droid.Views
{
    // The search tab: a keyword field that opens the search results.
    public class Search : FragmentBase
    {
        protected override string Channel => "search";
        public override string DefaultPageTitle => "Search";
        public override string Key => "search";
        public override string SelectedTabKey => "search";

        public static Search NewInstance()
        {
            return new Search { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_search);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var searchField = view.FindViewById<EditText>(Resource.Id.search_field);
            searchField.EditorAction += (s, e) =>
            {
                // Other editor actions are marked unhandled so the system deals with them as
                // usual.
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Search || e.Event?.KeyCode == Keycode.Enter)
                    SearchFor(searchField);
                else
                    e.Handled = false;
            };
            view.FindViewById<Button>(Resource.Id.search_button).Click += (s, e) => SearchFor(searchField);

            // This sends an analytics view with the "search" channel, skipped when the view is
            // restored from saved state.
            if (savedInstanceState == null)
                AnalyticsHelper.SendViewWithChannel("Search", Channel);
        }

        private void SearchFor(EditText searchField)
        {
            var keyword = searchField.Text?.Trim();
            // Whitespace-only input trims to empty and starts no search: "  " does nothing, while
            // " pasta " searches for "pasta".
            if (string.IsNullOrEmpty(keyword))
                return;

            UIHelper.HideKeyboard(null);
            // The field is emptied before navigating, so it is blank when the user comes back.
            searchField.Text = "";
            NavigationHelper.NavigateSearchResultsPage(keyword);
        }
    }
}
