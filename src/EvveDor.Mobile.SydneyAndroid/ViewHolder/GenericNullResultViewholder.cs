/*
 * Wraps a row view for RecyclerView without looking up children or attaching click handlers.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder
{
    public class GenericNullResultViewholder : RecyclerView.ViewHolder
    {
        public GenericNullResultViewholder(View itemView) : base(itemView)
        {
        }
    }
}
