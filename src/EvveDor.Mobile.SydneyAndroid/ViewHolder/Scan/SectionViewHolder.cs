/*
 * Section header row for the scan-history lists, showing a date. The second constructor, used by
 * the results-history activity, adds a select-all button whose click hands the button to the
 * caller's callback.
 */
using System;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.Scan
{
    public class SectionViewHolder : RecyclerView.ViewHolder
    {
        public TextView Date { get; set; }

        public Button SelectAllBtn { get; set; }

        public LinearLayout SectionLayout { get; set; }

        public RelativeLayout RelativeSectionLayout { get; set; }

        public SectionViewHolder(View view) : base(view)
        {
            Date = view.FindViewById<TextView>(Resource.Id.ScanHistorySectionDate);
            SectionLayout = view.FindViewById<LinearLayout>(Resource.Id.ScanHistorySectionLayout);
        }

        /// <summary>
        /// The section root is looked up here as a RelativeLayout under the same id that the first
        /// constructor reads as a LinearLayout, so each constructor expects a layout where that id
        /// has the matching type.
        /// </summary>
        public SectionViewHolder(View view, ScanResultsHistoryActivity context, Action<Button> onSelectAllClick) : base(view)
        {
            Date = view.FindViewById<TextView>(Resource.Id.ScanHistorySectionDate);
            SelectAllBtn = view.FindViewById<Button>(Resource.Id.ScanHIstorySectionSelectAllBtn);
            RelativeSectionLayout = view.FindViewById<RelativeLayout>(Resource.Id.ScanHistorySectionLayout);

            SelectAllBtn.Click += (sender, e) => onSelectAllClick(SelectAllBtn);

            // Select-all is shown only if any multi-scan result is a container. This is evaluated
            // once, when the holder is created, not on each bind.
            var containialbe = context.multiScanResult.Any(x => x.CellType == ScanResult.ScanCellType.Container);
            SelectAllBtn.Visibility = containialbe ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
