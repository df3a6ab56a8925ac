namespace EvveDor.Mobile.SydneyAndroid.Interfaces
{
    /// <summary>
    /// Receives the moves of a long-press drag (MyRecyclerViewTouchHelper).
    /// </summary>
    public interface RecyclerViewTouchHelper
    {
        void OnItemMove(int fromPosition, int toPosition);
    }
}
