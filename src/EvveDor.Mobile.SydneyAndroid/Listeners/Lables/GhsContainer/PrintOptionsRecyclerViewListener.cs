/*
 * Watches the print-options list as it scrolls. When the list can no longer scroll down and the
 * adapter has rows, the list's bottom margin is set to 200 pixels.
 */
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer;
using System;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace EvveDor.Mobile.SydneyAndroid.Listeners.Lables.GhsContainer
{
    public class PrintOptionsRecyclerViewListener : OnScrollListener
    {
        private PrintOptionsAdapter PrintOptionsAdapter { get; set; }

        public PrintOptionsRecyclerViewListener(PrintOptionsAdapter adapter)
        {
            PrintOptionsAdapter = adapter;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            // This is checked on every scroll callback, so the margin is set again each time a
            // scroll event arrives at the bottom.
            if (!recyclerView.CanScrollVertically(1)) // 1 for down
                OnScrolledToBottom(recyclerView);
        }

        private void OnScrolledToBottom(RecyclerView recyclerView)
        {
            if (PrintOptionsAdapter.Rows > 0)
            {
                try
                {
                    // The cast succeeds only when the list sits in a RelativeLayout; otherwise the
                    // exception is caught and the layout stays unchanged.
                    Android.Widget.RelativeLayout.LayoutParams layoutParams = (Android.Widget.RelativeLayout.LayoutParams)recyclerView.LayoutParameters;
                    layoutParams.BottomMargin = 200;
                    recyclerView.LayoutParameters = layoutParams;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
