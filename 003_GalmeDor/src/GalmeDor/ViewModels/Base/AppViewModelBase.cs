using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using GalaSoft.MvvmLight;
using GalmeDor.Contracts.Models;
using GalmeDor.Models;
using GalmeDor.Models.Collections;
using GalmeDor.Utility;

namespace GalmeDor.ViewModels.Base
{
    // Base of the screens' view models: busy/loaded state, loading and clearing data, error messages
    // and the inline advert slots of list screens.
    public abstract class AppViewModelBase : ViewModelBase
    {
        private bool _isBusy;
        private bool _isLoaded;

        public bool IsBusy
        {
            get => _isBusy;
            set => Set(() => IsBusy, ref _isBusy, value);
        }

        public bool IsLoaded
        {
            get => _isLoaded;
            set => Set(() => IsLoaded, ref _isLoaded, value);
        }

        public virtual Task LoadData(bool isBackNavigation = false) => Task.CompletedTask;

        public virtual void ClearData()
        {
        }

        // The name the screen is reported under in analytics.
        public abstract string GetScreenName();

        public void ShowErrorMessage(string message) => UserDialogs.Instance.ShowErrorMessage(message);

        public void HideLoadingDialog() => UserDialogs.Instance.HideLoading();

        // Puts an advert placeholder (made by placeholderFactory) before the item at startIndex and then every
        // `frequency` positions (the placeholder included), at most maxInlineAds of them, after removing the
        // placeholders of an earlier call. Returns the positions of the placeholders.
        protected List<int> UpdateInlineAdSlotsInternal<T>(int frequency, int startIndex, int maxInlineAds,
            ExtendedObservableCollection<T> items, Func<T> placeholderFactory, string adUnitId,
            Dictionary<string, string[]> targeting, List<AdvertSize> otherSizesMobile, List<AdvertSize> otherSizesTablet) where T : class
        {
            var slots = new List<int>();
            if (items == null)
                return slots;

            // Walks backwards so that RemoveAt does not shift items still to be checked.
            for (var i = items.Count - 1; i >= 0; i--)
            {
                if (GetAdvert(items[i]) != null)
                    items.RemoveAt(i);
            }

            // Earlier placeholders are removed even when none are added, so a maxInlineAds of 0
            // only clears adverts.
            if (maxInlineAds <= 0 || frequency <= 0 || placeholderFactory == null)
                return slots;

            // items.Count is re-read as placeholders are inserted. Example: 20 items, startIndex 4
            // and frequency 6 give slots 4, 10, 16 and 22, with five items between placeholders. A
            // negative startIndex starts at 0.
            for (var index = Math.Max(0, startIndex); index < items.Count && slots.Count < maxInlineAds; index += frequency)
            {
                var placeholder = placeholderFactory();
                // Position is the placeholder's index after insertion.
                var advert = new Advert { AdUnitId = adUnitId, Targeting = targeting, Position = index };
                if (otherSizesMobile != null)
                    advert.OtherSizesMobile = otherSizesMobile;
                if (otherSizesTablet != null)
                    advert.OtherSizesTablet = otherSizesTablet;

                if (placeholder is ICompactListItem listItem)
                    listItem.InlineAdvert = advert;
                else if (placeholder is IAdvertPlaceholder advertPlaceholder)
                    advertPlaceholder.InlineAdvert = advert;
                else
                    break;

                items.Insert(index, placeholder);
                slots.Add(index);
            }

            return slots;
        }

        // The height of each advert placeholder in the list, in order: its rendered height, or defaultHeight.
        protected List<int> GetAdvertHeightsInternal<T>(ExtendedObservableCollection<T> items, int defaultHeight) where T : class
        {
            // Empty when items is null. Heights are in list order, matching the slot order
            // returned by UpdateInlineAdSlotsInternal.
            return items?.Select(GetAdvert).Where(a => a != null).Select(a => a.RenderedAdvertHeight ?? defaultHeight).ToList()
                ?? new List<int>();
        }

        private static IAdvert GetAdvert(object item)
        {
            // An ICompactListItem without an advert falls back to the IAdvertPlaceholder check.
            return (item as ICompactListItem)?.InlineAdvert ?? (item as IAdvertPlaceholder)?.InlineAdvert;
        }
    }
}
