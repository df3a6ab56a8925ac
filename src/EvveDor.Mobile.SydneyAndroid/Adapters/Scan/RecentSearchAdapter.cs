/*
 * Shows a list of recent search strings as Android list rows. Each row is inflated from the
 * recent_search layout and shows one entry of SearchHistory, which is also the source for Count,
 * the indexer and GetItem. The row's item id is its position.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.Scan;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Scan
{
    public class RecentSearchAdapter : BaseAdapter<string>

    {


        BarcodeSearchActivity Owner { get; set; }

        public List<string> SearchHistory { get; set; }

        public RecentSearchAdapter(BarcodeSearchActivity owner, List<string> searchHistory)
        {
            Owner = owner;
            SearchHistory = searchHistory;
        }

        public override int Count
        {
            get { return SearchHistory.Count; }

        }

        /// <summary>
        /// The string is converted implicitly to a Java object so the Java-side list API can hold
        /// it.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return SearchHistory[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            get { return SearchHistory[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup container)
        {


            // The list view passes a recycled row here when it has one. A new row is inflated
            // against the container for layout parameters but is not attached, because the list
            // view attaches it itself.
            if (convertView == null) // no view to re-use, create new
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.recent_search, container, false);
            // The text is set on every call so a recycled row never keeps the previous entry's
            // keyword.
            convertView.FindViewById<TextView>(Resource.Id.search_keyword).Text = SearchHistory[position];
            return convertView;
        }
    }
}
