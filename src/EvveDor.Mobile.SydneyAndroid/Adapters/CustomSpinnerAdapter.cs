/*
 * Feeds a spinner its rows from a list of SpinnerItems. Each row uses the platform's simple
 * spinner item layout, with the item's Name as its text and its ID kept in the text view's tag.
 */
#region USING DIRECTIVES
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using EvveDor.Mobile.SydneyAndroid.Models;
#endregion

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    public class CustomSpinnerAdapter : BaseAdapter
    {
        private Activity MyContext { get; set; }
        public List<SpinnerItems> SpinnerItem { get; set; }

        public CustomSpinnerAdapter(Activity context, List<SpinnerItems> spinnerItem)
        {
            this.MyContext = context;
            this.SpinnerItem = spinnerItem;
        }

        public override int Count
        {
            get { return SpinnerItem.Count; }
        }

        /// <summary>
        /// Returns the position itself, boxed as a Java object, rather than the SpinnerItems at
        /// that position; GetItemAtPosition returns the actual item.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            SpinnerItems item = SpinnerItem[position];
            // Reuses the recycled row when the spinner supplies one. Otherwise it inflates a new
            // row without attaching it to parent, because the spinner adds the returned view
            // itself.
            View view = convertView ?? MyContext.LayoutInflater.Inflate(Android.Resource.Layout.SimpleSpinnerItem, parent, false);
            TextView textView = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            // Putting the ID in the tag lets code that holds only the row view read back the
            // selected item's ID.
            textView.Tag = item.ID;
            textView.Text = item.Name;

            return view;
        }

        public SpinnerItems GetItemAtPosition(int position)
        {
            return SpinnerItem[position];
        }
    }
}
