/*
 * Feeds an ExpandableListView with search facets as groups and their options as radio-button
 * children, read straight from DataList by position. Group rows change colors and arrows with
 * expansion and show "1 selected" when the facet has a selection. A child click flips the item's
 * IsSelected and restyles it. After a 200 ms delay it then calls DeselectOtherItems on the item.
 * GetChild and GetGroup return null, and ids are plain positions.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using GalmeDor.ViewModels.Data;

namespace GalmeDor.Droid.UI
{
    public class SearchFacetExpandableDataAdapter : BaseExpandableListAdapter
    {
        private readonly Activity Context;

        /// <summary>
        /// Indexed by group position, with each group's Items indexed by child position. The
        /// adapter does not subscribe to changes in the collection itself.
        /// </summary>
        protected System.Collections.ObjectModel.ObservableCollection<SearchFacetDVM> DataList { get; set; }

        public SearchFacetExpandableDataAdapter(Activity newContext, System.Collections.ObjectModel.ObservableCollection<SearchFacetDVM> newList)
        {
            Context = newContext;
            DataList = newList;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            View view = convertView;
            SearchFacetDVM dataParent = DataList[groupPosition];

            // A recycled row from the list is reused; a new one is inflated only when none is
            // given.
            if (view == null)
            {
                view = Context.LayoutInflater.Inflate(Resource.Layout.SearchFacetGroup, null);
            }

            TextView tvName = view.FindViewById<TextView>(Resource.Id.tvFacetName);
            TextView tvSelectedItem = view.FindViewById<TextView>(Resource.Id.tvSelectedItem);
            RelativeLayout layout = view.FindViewById<RelativeLayout>(Resource.Id.rlayout);

            var ivArrowRight = view.FindViewById<ImageView>(Resource.Id.ivArrowRight);
            var ivArrowDown = view.FindViewById<ImageView>(Resource.Id.ivArrowDown);

            tvName.Text = dataParent.Name;
            // Expanded rows get white text on a teal background; collapsed rows get teal text on a
            // light background.
            tvName.SetTextColor(isExpanded ? Color.ParseColor("#FFFFFF") : Color.ParseColor("#146060"));
            tvSelectedItem.SetTextColor(isExpanded ? Color.ParseColor("#FFFFFF") : Color.ParseColor("#146060"));
            layout.SetBackgroundColor(isExpanded ? Color.ParseColor("#4D8988") : Color.ParseColor("#F1F7F8"));

            ivArrowRight.Visibility = isExpanded ? ViewStates.Gone : ViewStates.Visible;
            ivArrowDown.Visibility = isExpanded ? ViewStates.Visible : ViewStates.Gone;

            var tvSelected = view.FindViewById<TextView>(Resource.Id.tvSelectedItem);
            if (tvSelected != null)
            {
                // HasSelectedItem is a bool, so the count is 0 or 1. The label is hidden at 0, so
                // any visible text reads "1 selected".
                tvSelected.Text = string.Format("{0} selected", dataParent.HasSelectedItem ? 1 : 0);
                tvSelected.Visibility = dataParent.HasSelectedItem ? ViewStates.Visible : ViewStates.Gone;
            }

            return view;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            View view = convertView;

            // A fresh view is always inflated and convertView is ignored. The click handler below
            // therefore goes on a new radio each time and never piles up.
            view = Context.LayoutInflater.Inflate(Resource.Layout.SearchFacetItem, null);

            SearchFacetDVM dataParent = DataList[groupPosition];
            SearchFacetItemDVM item = dataParent.Items[childPosition];

            var radio = view.FindViewById<RadioButton>(Resource.Id.rdbItem);
            // Example: an item with Count 12 reads "Name  (12)". The count is dropped for an
            // unselected item when another item in the same facet is selected.
            radio.Text = item.Name + "  (" + item.Count + ")";
            radio.Checked = item.IsSelected;
            if (!radio.Checked && item.Facet.HasSelectedItem)
            {
                radio.Text = item.Name;
            }
            SetItemSelectedType(radio, item);
            // The flip and restyle happen at once. DeselectOtherItems runs only after the 200 ms
            // await.
            radio.Click += async (s, e) =>
              {
                  item.IsSelected = !item.IsSelected;
                  SetItemSelectedType(radio, item);
                  await System.Threading.Tasks.Task.Delay(200);
                  item.DeselectOtherItems();
              };
            return view;
        }

        /// <summary>
        /// Selected items are teal and bold; unselected items are dark grey and normal weight.
        /// </summary>
        private void SetItemSelectedType(RadioButton radio, SearchFacetItemDVM item)
        {
            radio.SetTextColor(item.IsSelected ? Color.ParseColor("#146060") : Color.ParseColor("#333333"));
            radio.SetTypeface(Typeface.SansSerif, item.IsSelected ? TypefaceStyle.Bold : TypefaceStyle.Normal);
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return DataList[groupPosition].Items.Count;
        }


        public override int GroupCount
        {
            get { return DataList.Count; }
        }

        /// <summary>
        /// Returns no object; rows are built from DataList directly, so callers of GetChild or
        /// GetGroup get null.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        /// <summary>
        /// The id is the child's position, so it names a slot in the list rather than a particular
        /// item.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override bool HasStableIds
        {
            get
            {
                return true;
            }
        }



    }

}
