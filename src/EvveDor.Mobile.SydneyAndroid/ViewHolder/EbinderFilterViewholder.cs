/*
 * Binds the filter bar row of the eBinder list. It caches the filter layouts, their remove buttons
 * and the text views that show selected values. Taps are forwarded to parameterless callbacks: the
 * select button calls listener, and each remove button calls its own callback. The holder never
 * shows, hides or fills any view; whoever binds the row does that through the public properties.
 */
using System;

using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder
{
    public class EbinderFilterViewholder : RecyclerView.ViewHolder
    {
        // declare views
        public RelativeLayout ArchievedFilterLayout { get; set; }
        /// <summary>
        /// There are six filter kinds, each with a layout and a remove button. Only location,
        /// group, status and sort-by have a selected-value text view here; archived and offline do
        /// not.
        /// </summary>
        public RelativeLayout GroupFilterLayout { get; set; }
        public RelativeLayout LocationFilterLayout { get; set; }
        public RelativeLayout OfflineFilterLayout { get; set; }
        public RelativeLayout SortByFilterLayout { get; set; }
        public RelativeLayout StatusFilterLayout { get; set; }
        public ImageButton RemoveArchievedFilter { get; set; }
        public ImageButton RemoveGroupFilter { get; set; }
        public ImageButton RemoveLocationFilter { get; set; }
        public ImageButton RemoveOfflineFilter { get; set; }
        public ImageButton RemoveSortByFilter { get; set; }
        public ImageButton RemoveStatusFilter { get; set; }
        public Button SelectFilter { get; set; }
        public TextView SelectedGroupName { get; set; }
        public TextView SelectedLocationName { get; set; }
        public TextView SelectedLocationStatus { get; set; }
        public TextView SelectedSortBy { get; set; }

        /// <summary>
        /// All seven callbacks share the type Action and are matched by position, so swapping two
        /// arguments still compiles but wires the wrong button. Each one is called directly on a
        /// tap, so each must be non-null.
        /// </summary>
        public EbinderFilterViewholder(View itemView, Action listener, Action location, Action groups, Action status, Action archieved, Action offline, Action sortBy) : base(itemView)
        {
            SelectFilter = itemView.FindViewById<Button>(Resource.Id.selectFilters);

            LocationFilterLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.locationFilter);
            GroupFilterLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.groupsFilter);
            StatusFilterLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.StatusFilter);
            ArchievedFilterLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.achievedFilter);
            OfflineFilterLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.offlineFilter);
            SortByFilterLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.sortByFilter);

            RemoveLocationFilter = itemView.FindViewById<ImageButton>(Resource.Id.removeLocation);
            RemoveGroupFilter = itemView.FindViewById<ImageButton>(Resource.Id.removeGroup);
            RemoveStatusFilter = itemView.FindViewById<ImageButton>(Resource.Id.removeStatus);
            RemoveArchievedFilter = itemView.FindViewById<ImageButton>(Resource.Id.removeArchieved);
            RemoveOfflineFilter = itemView.FindViewById<ImageButton>(Resource.Id.removeOffline);
            RemoveSortByFilter = itemView.FindViewById<ImageButton>(Resource.Id.removeSortBy);

            SelectedLocationName = itemView.FindViewById<TextView>(Resource.Id.selectedLocationName);
            SelectedGroupName = itemView.FindViewById<TextView>(Resource.Id.selectedGroupName);
            SelectedLocationStatus = itemView.FindViewById<TextView>(Resource.Id.selectedStatus);
            SelectedSortBy = itemView.FindViewById<TextView>(Resource.Id.selectedSortBy);

            // The callbacks take no arguments, so the handler has to know from its own state which
            // filter a removal applies to.
            SelectFilter.Click += (sender, e) => listener();
            RemoveLocationFilter.Click += (sender, e) => location();
            RemoveGroupFilter.Click += (sender, e) => groups();
            RemoveStatusFilter.Click += (sender, e) => status();
            RemoveArchievedFilter.Click += (sender, e) => archieved();
            RemoveOfflineFilter.Click += (sender, e) => offline();
            RemoveSortByFilter.Click += (sender, e) => sortBy();
        }
    }
}
