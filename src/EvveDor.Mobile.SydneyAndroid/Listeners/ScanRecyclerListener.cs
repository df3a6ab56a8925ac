/*
 * Watches scrolling of the scan history list and keeps the activity's header text showing the date
 * of the top fully visible scan, or "Today". OnScrolled sorts each scroll event by position and
 * direction. UpdateHeader finds the scan behind the top row in the adapter's ScanResult list, and
 * UpdateHeaderText writes the result into the activity's header view. Work is skipped in
 * multi-scan mode or when there are no results, and lookup or parsing errors are swallowed so
 * scrolling does not throw.
 */
using System;
using System.Linq;

using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using EvveDor.Mobile.SydneyAndroid.Adapters.Scan;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.Scan;

namespace EvveDor.Mobile.SydneyAndroid.Listeners
{
    public class ScanRecyclerListener : RecyclerView.OnScrollListener
    {
        #region properties
        /// <summary>
        /// The activity whose ScanResultHeaderText view gets updated.
        /// </summary>
        private ScanHistoryActivity MyContext { get; set; }
        private ScanHistoryAdapter ScanHistoryAdapter { get; set; }
        #endregion

        #region constructor window
        public ScanRecyclerListener(ScanHistoryActivity context, ScanHistoryAdapter scanHistoryAdapter)
        {
            MyContext = context;
            ScanHistoryAdapter = scanHistoryAdapter;
        }
        #endregion

        #region public
        private RecyclerView.ViewHolder GetSectionViewHolder(RecyclerView recyclerView)
        {
            // Assumes the list uses a LinearLayoutManager; any other layout manager makes this
            // cast throw, and UpdateHeader's catch absorbs that.
            int pos = ((LinearLayoutManager)recyclerView.GetLayoutManager()).FindFirstCompletelyVisibleItemPosition();
            return recyclerView.FindViewHolderForAdapterPosition(pos);
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            // The checks run in this order. A list at its top takes the top branch, which does
            // nothing, even when it also cannot scroll down. Direction is only consulted away from
            // both ends.
            if (!recyclerView.CanScrollVertically(-1))
                OnScrolledToTop();
            else if (!recyclerView.CanScrollVertically(1))
                OnScrolledToBottom(recyclerView);
            else if (dy < 0)
                OnScrolledUp(recyclerView);
            else if (dy > 0)
                OnScrolledDown(recyclerView);
        }

        void OnScrolledToBottom(RecyclerView recyclerView)
        {
            if (!ScanHistoryAdapter.IsMultiScan && ScanHistoryAdapter.ScanResult.Count > 0)
            {
                try
                {
                    if (recyclerView != null)
                    {
                        // Looks at the last adapter position; only a section row there gets its
                        // parameters updated.
                        var viewHolder = recyclerView.FindViewHolderForAdapterPosition(ScanHistoryAdapter.ItemCount - 1);
                        if (viewHolder != null && viewHolder is SectionViewHolder viewHolderCasted)
                        {
                            ScanHistoryAdapter.UpdateSectionParams(true, viewHolderCasted);
                        }
                    }
                }
                catch (Exception exc)
                {

                }
            }
        }

        public void OnScrolledUp(RecyclerView recyclerView)
        {
            UpdateHeader(recyclerView);
        }

        public void OnScrolledDown(RecyclerView recyclerView)
        {
            UpdateHeader(recyclerView);
        }

        public void OnScrolledToTop()
        {
        }

        void UpdateHeader(RecyclerView recyclerView)
        {
            try
            {
                if (!ScanHistoryAdapter.IsMultiScan && ScanHistoryAdapter.ScanResult.Count > 0)
                {
                    var viewHolder = GetSectionViewHolder(recyclerView);

                    if (viewHolder != null)
                    {
                        if (viewHolder is ProductScanViewHolder productScanViewHolder)
                        {
                            // Product rows carry their document ID as a tag on the Name view and
                            // are matched to ScanResult by ID.
                            var documentId = Convert.ToInt32(productScanViewHolder.Name.GetTag(Resource.Id.documentID));

                            var item = ScanHistoryAdapter.ScanResult.FirstOrDefault(x => x.ID == documentId);
                            if (item != null)
                            {
                                UpdateHeaderText(item.Date.ToShortDateString());
                            }
                        }
                        else if (viewHolder is ContainerScanViewHolder containerScanViewHolder)
                        {
                            // Container rows keep the value in the position tag on the Status view
                            // and are matched against DocumentId instead.
                            var documentId = Convert.ToInt32(containerScanViewHolder.Status.GetTag(Resource.Id.position));
                            var item = ScanHistoryAdapter.ScanResult.FirstOrDefault(x => x.DocumentId == documentId);
                            if (item != null)
                            {
                                UpdateHeaderText(item.Date.ToShortDateString());
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {

            }
        }


        void UpdateHeaderText(string date)
        {
            try
            {
                // The short date string is parsed back with the current culture and compared to
                // today's date. A scan dated today shows "Today"; any other date shows the short
                // date string unchanged.
                MyContext.ScanResultHeaderText.Text = Convert.ToDateTime(date) == DateTime.Today ? "Today" : date;
            }
            catch (Exception exc)
            {

            }
        }
        #endregion
    }
}
