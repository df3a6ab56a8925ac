/*
 * Watches the GHS pictogram selection RecyclerView and, once it cannot scroll further down, sets a
 * fixed bottom margin of 120 when the adapter has rows. The margin does not depend on any toolbar,
 * and it is set directly on the thread that delivers the scroll callback.
 */
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer;
using System;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace EvveDor.Mobile.SydneyAndroid.Listeners.Lables.GhsContainer
{
    public class SelectGhsPictogramsListener : OnScrollListener
    {
        private SelectGhsPictogramsAdapter SelectGhsPictogramsAdapter { get; set; }

        public SelectGhsPictogramsListener(SelectGhsPictogramsAdapter adapter)
        {
            SelectGhsPictogramsAdapter = adapter;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            // This runs on each scroll callback that leaves the list at its bottom edge.
            if (!recyclerView.CanScrollVertically(1)) // 1 for down
                OnScrolledToBottom(recyclerView);
        }

        private void OnScrolledToBottom(RecyclerView recyclerView)
        {
            // Rows must not be null here, because this check sits outside the try block; an empty
            // list leaves the margin as it was.
            if (SelectGhsPictogramsAdapter.Rows.indexing_data.Count > 0)
            {
                try
                {
                    // If the parent does not use RelativeLayout parameters, the cast throws, the
                    // exception is swallowed, and the margin stays unchanged.
                    Android.Widget.RelativeLayout.LayoutParams layoutParams = (Android.Widget.RelativeLayout.LayoutParams)recyclerView.LayoutParameters;
                    layoutParams.BottomMargin = 120;
                    recyclerView.LayoutParameters = layoutParams;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
