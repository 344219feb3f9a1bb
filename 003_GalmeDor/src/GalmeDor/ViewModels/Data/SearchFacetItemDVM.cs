using GalaSoft.MvvmLight;
using GalmeDor.Contracts.Models;

namespace GalmeDor.ViewModels.Data
{
    // One selectable value of a search facet.
    public class SearchFacetItemDVM : ViewModelBase
    {
        private bool _isSelected;

        /// <summary>
        /// Neither argument may be null: Name, Value, Count and DeselectOtherItems dereference
        /// them.
        /// </summary>
        public SearchFacetItemDVM(SearchFacetDVM parent, IFacetItem item)
        {
            Facet = parent;
            Item = item;
        }

        public SearchFacetDVM Facet { get; }

        // The facet item to search with when this one is selected.
        public IFacetItem Item { get; }

        public string Name => Item.Name;
        public string Value => Item.Value;
        public string Count => Item.Count;

        public bool IsSelected
        {
            get => _isSelected;
            // Changing it alone leaves the facet's other items as they are.
            set => Set(() => IsSelected, ref _isSelected, value);
        }

        public void DeselectOtherItems() => Facet.DeselectOtherItems(this);
    }
}
