using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement
{
    /// <summary>
    /// The way a card was swiped (the ItemTouchHelper direction flags); None when no card is swiped.
    /// </summary>
    public enum SwipeDirection
    {
        None = 0,
        Left = ItemTouchHelper.Left,
        Right = ItemTouchHelper.Right
    }
}
