using Android.Views;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.Scan;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Scan
{
    public partial class ScanHistoryAdapter
    {
        /// <summary>
        /// A section whose date the sticky header above the list already shows (the first one, the last one
        /// once scrolled to the bottom, or the single multi-scan section) hides its own date row.
        /// </summary>
        public void UpdateSectionParams(bool shownInHeader, SectionViewHolder sectionHolder)
        {
            var holder = sectionHolder ?? SectionHolder;
            if (holder?.SectionLayout == null)
                return;

            holder.SectionLayout.Visibility = shownInHeader ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
