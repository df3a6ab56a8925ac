/*
 * Gives a RecyclerView a 120-unit bottom margin once the user scrolls to the end of a list whose
 * adapter has rows. The adapter is read only for its row count.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer;
using System;

namespace EvveDor.Mobile.SydneyAndroid.Listeners.Lables.GhsContainer
{
    public class DataFieldRecyclerViewListener : RecyclerView.OnScrollListener
    {
        private SelectDataFieldsAdapter SelectDataFieldsAdapter { get; set; }

        public DataFieldRecyclerViewListener(SelectDataFieldsAdapter adapter) : base()
        {
            SelectDataFieldsAdapter = adapter;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            // CanScrollVertically(1) is false when no content lies below, so this runs on every
            // scroll event at the bottom, not just once.
            if (!recyclerView.CanScrollVertically(1))
            {
                OnScrolledToBottom(recyclerView);
            }
        }

        void OnScrolledToBottom(RecyclerView recyclerView)
        {
            if (SelectDataFieldsAdapter.Rows.Count > 0)
            {
                try
                {
                    // The cast assumes the list sits in a RelativeLayout. Any exception here is
                    // caught, and the margin stays as it was.
                    RelativeLayout.LayoutParams recyclerViewParam = (RelativeLayout.LayoutParams)recyclerView.LayoutParameters;
                    recyclerViewParam.BottomMargin = 120;
                    recyclerView.LayoutParameters = recyclerViewParam;
                }
                catch (System.Exception) { }
            }
        }
    }
}
