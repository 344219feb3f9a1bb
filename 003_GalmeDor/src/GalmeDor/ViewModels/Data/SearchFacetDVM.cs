using System;
using System.Linq;
using GalmeDor.Contracts.Models;
using GalmeDor.Models.Collections;

namespace GalmeDor.ViewModels.Data
{
    /// <summary>
    /// View model for search facets.
    /// </summary>
    public class SearchFacetDVM : GalaSoft.MvvmLight.ViewModelBase
    {
        private bool _isExpanded;
        private ExtendedObservableCollection<SearchFacetItemDVM> _items;

        /// <summary>
        /// Event fired when a search facet has state changed.
        /// </summary>
        public event EventHandler FacetsChanged;

        /// <summary>
        /// The id of the facet.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The name of the facet.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The number of recipes in the search result.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// The currently selected value of the facet.
        /// </summary>
        public string SelectedValue => SelectedItem?.Value;

        /// <summary>
        /// Get or set the flag that represents if the facet is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            // Set raises PropertyChanged only when the value actually differs.
            set => Set(() => IsExpanded, ref _isExpanded, value);
        }

        /// <summary>
        /// Gets the selected facet item.
        /// </summary>
        public SearchFacetItemDVM SelectedItem => Items.FirstOrDefault(i => i.IsSelected);

        /// <summary>
        /// Gets a flag that indicates if an item is selected.
        /// </summary>
        public bool HasSelectedItem => Items.FirstOrDefault(i => i.IsSelected) != null;

        /// <summary>
        /// A list with all the facet items.
        /// </summary>
        public ExtendedObservableCollection<SearchFacetItemDVM> Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        /// <summary>
        /// Initialize the view model.
        /// </summary>
        /// <param name="facet">The facet to wrap.</param>
        public SearchFacetDVM(IFacet facet)
        {
            Id = facet.Id;
            Name = facet.Name;

            //
            // Get the items.
            //
            var items = new ExtendedObservableCollection<SearchFacetItemDVM>();

            foreach (var item in facet.Items)
            {
                items.Add(new SearchFacetItemDVM(this, item));
            }
            // The list is filled first and assigned once, so Set raises a single Items change
            // instead of one collection notification per added item.
            Items = items;
        }

        /// <summary>
        /// Deselecet all other facet items.
        /// </summary>
        /// <param name="item">The item to keep selected.</param>
        public void DeselectOtherItems(SearchFacetItemDVM item)
        {
            foreach (var i in Items)
            {
                // Items are matched by Value, not by reference, so any item sharing the kept
                // item's Value also stays selected. The kept item itself is left unchanged, and a
                // null item throws here.
                if (i.Value != item.Value)
                {
                    i.IsSelected = false;
                }
            }
            // HasSelectedItem is computed from Items and has no setter, so bindings only learn of
            // the change through this explicit notification.
            RaisePropertyChanged(() => HasSelectedItem);
            RaiseFacetsChanged();
        }

        private void RaiseFacetsChanged()
        {
            // With no subscribers nothing is raised.
            FacetsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
