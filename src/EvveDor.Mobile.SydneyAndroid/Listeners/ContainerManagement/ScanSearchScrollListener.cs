/*
 * Watches a RecyclerView of scan results and, whenever it can no longer scroll down, resets its
 * bottom margin so the last rows are not hidden. The margin depends on whether the adapter's
 * activity is showing its action toolbar. The layout change is posted to that activity's UI
 * thread.
 */
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Adapters.Scan;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using System;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace EvveDor.Mobile.SydneyAndroid.Listeners.ContainerManagement
{
    public class ScanSearchScrollListener : OnScrollListener
    {
        private ScanResultsHistoryAdapter ScanResultsHistoryAdapter { get; set; }

        public ScanSearchScrollListener(ScanResultsHistoryAdapter adapter)
        {
            ScanResultsHistoryAdapter = adapter;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            // CanScrollVertically(1) is false while the list sits at its bottom edge, so every
            // scroll callback that ends there reapplies the margin.
            if (!recyclerView.CanScrollVertically(1)) // 1 for down
                OnScrolledToBottom(recyclerView);
        }

        private void OnScrolledToBottom(RecyclerView recyclerView)
        {
            // A null or empty result list leaves the margin unchanged.
            if (ScanResultsHistoryAdapter.ScanResult != null && ScanResultsHistoryAdapter.ScanResult.Count > 0)
            {
                try
                {
                    ScanResultsHistoryAdapter.MyContext.RunOnUiThread(() =>
                    {
                        // For example, a visible toolbar gives a margin of 150, and a hidden or
                        // gone one gives 0.
                        int bottomMargin = ScanResultsHistoryAdapter.MyContext.ActionToolbar.Visibility == Android.Views.ViewStates.Visible ? 150 : 0;
                        // The cast requires the RecyclerView's parent to be a RelativeLayout.
                        Android.Widget.RelativeLayout.LayoutParams layoutParams = (Android.Widget.RelativeLayout.LayoutParams)recyclerView.LayoutParameters;
                        layoutParams.BottomMargin = bottomMargin;
                        // Assigning the parameters back makes the view apply the new margin.
                        recyclerView.LayoutParameters = layoutParams;
                    });
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
