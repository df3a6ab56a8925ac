/*
 * Holds the views of the search-filter row: an add-filter button and three filter entries
 * (revision date, regulatory format, sort by), each with a layout, a text for the selected value
 * and a remove button. The constructor looks the views up once and turns each button click into a
 * call of a parameterless callback from the creator. The holder keeps no filter state of its own,
 * so showing, hiding and filling the entries is left to whatever binds it.
 */
using System;
using Android.Content;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.EvveDorSearch
{
    public class EvveDorSearchFilterViewHolder : RecyclerView.ViewHolder
    {
        // declare views
        public RelativeLayout RevisionDateFilterLayout { get; set; }
        public RelativeLayout RegFormatFilterLayout { get; set; }
        public RelativeLayout SortByFilterLayout { get; set; }
        public ImageButton RemoveRevisionDateFilter { get; set; }
        public ImageButton RemoveSortByFilter { get; set; }
        public ImageButton RemoveRegFormatFilter { get; set; }
        public Button SelectFilter { get; set; }
        public TextView SelectedRevisionDate { get; set; }
        public TextView SelectedRegFormat { get; set; }
        public TextView SelectedSortBy { get; set; }

        /// <summary>
        /// The remove callbacks pair with the buttons by parameter name, not by parameter order:
        /// revisionDate, regFormat, sortBy. Each is invoked without a null check, so a null
        /// callback makes the matching click throw a NullReferenceException.
        /// </summary>
        public EvveDorSearchFilterViewHolder(View itemView, Action listener, Action revisionDate, Action regFormat, Action sortBy) : base(itemView)
        {
            SelectFilter = itemView.FindViewById<Button>(Resource.Id.AddFilterButton);

            RevisionDateFilterLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.evvedorSearch_revision_date_layout);
            SortByFilterLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.evvedorSearch_sortby_layout);
            RegFormatFilterLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.evvedorSearch_regulatory_layout);

            RemoveRegFormatFilter = itemView.FindViewById<ImageButton>(Resource.Id.evvedorSearch_regulatory_remove_button);
            RemoveRevisionDateFilter = itemView.FindViewById<ImageButton>(Resource.Id.evvedorSearch_revision_date_remove_button);
            RemoveSortByFilter = itemView.FindViewById<ImageButton>(Resource.Id.evvedorSearch_sort_by_remove_button);

            SelectedRegFormat = itemView.FindViewById<TextView>(Resource.Id.evvedorSearch_regulatory_text);
            SelectedRevisionDate = itemView.FindViewById<TextView>(Resource.Id.evvedorSearch_revision_date_textview);
            SelectedSortBy = itemView.FindViewById<TextView>(Resource.Id.evvedorSearch_sort_by_text);

            SelectFilter.Click += (sender, e) => listener();
            RemoveRegFormatFilter.Click += (sender, e) => regFormat();
            RemoveRevisionDateFilter.Click += (sender, e) => revisionDate();
            RemoveSortByFilter.Click += (sender, e) => sortBy();
        }
    }
}
