using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Helpers;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder
{
    /// <summary>
    /// A row with one line of text (ItemBasicListCard); a tap on it reports the row.
    /// </summary>
    public class BasicListviewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; set; }

        public BasicListviewHolder(View itemView, Action<ViewHolderEventArgs> clickListener) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.title);

            itemView.Click += (sender, e) => clickListener(new ViewHolderEventArgs { View = itemView, Position = AdapterPosition });
        }
    }
}
