/*
 * Puts the same gap, in pixels given to the constructor, on all four sides of every item in a
 * RecyclerView.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.Helpers.Labels.GhsContainer
{
    public class PrintOptionsItemDecoration : RecyclerView.ItemDecoration
    {
        private int Spacing { get; set; }

        public PrintOptionsItemDecoration(int spacing)
        {
            Spacing = spacing;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            // Every side gets Spacing, so two neighbouring items end up 2 × Spacing apart; for
            // example, 8 gives a 16 px gap.
            outRect.Set(Spacing, Spacing, Spacing, Spacing);
        }
    }
}
