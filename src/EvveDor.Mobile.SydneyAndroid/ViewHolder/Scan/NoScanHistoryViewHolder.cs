/*
 * Empty-history placeholder row; the constructor looks up no views, so Text1 and Text2 stay null
 * unless set elsewhere.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.Scan
{
    public class NoScanHistoryViewHolder : RecyclerView.ViewHolder
    {
        public TextView Text1 { get; set; }
        public TextView Text2 { get; set; }

        public NoScanHistoryViewHolder(View itemView) : base(itemView)
        { }
    }
}
