/*
 * Lets RecyclerView rows be reordered by long-press drag, up or down, and reports each step to the
 * adapter through OnItemMove. Swipe directions are declared in the movement flags, but
 * IsItemViewSwipeEnabled turns swiping off, so OnSwiped is left empty.
 */
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.Helpers.Labels.GhsContainer
{
    public class MyRecyclerViewTouchHelper : ItemTouchHelper.Callback
    {
        private Interfaces.RecyclerViewTouchHelper TouchAdapter { get; set; }

        public MyRecyclerViewTouchHelper(Interfaces.RecyclerViewTouchHelper adapter)
        {
            TouchAdapter = adapter;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            const int dragFlags = (ItemTouchHelper.Up | ItemTouchHelper.Down);
            const int swipeFlags = (ItemTouchHelper.Start | ItemTouchHelper.End);
            return MakeMovementFlags(dragFlags, swipeFlags);
        }

        #region properties...
        public override bool IsLongPressDragEnabled => true;
        public override bool IsItemViewSwipeEnabled => false;
        #endregion

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // Rows of different view types never swap places; returning false tells
            // ItemTouchHelper that this move did not happen.
            if (viewHolder.ItemViewType != target.ItemViewType)
            {
                return false;
            }
            // This is called for each hop as the dragged row passes a neighbour, using the adapter
            // positions at that moment, so the adapter must move its data item to keep pace.
            TouchAdapter.OnItemMove(viewHolder.AdapterPosition, target.AdapterPosition);
            return true;
        }

        #region Not Being Used
        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
        }
        #endregion
    }
}
