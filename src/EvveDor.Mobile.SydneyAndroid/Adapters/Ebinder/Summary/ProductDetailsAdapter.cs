/*
 * Shows a product's details as a ListView of title and value pairs for ProductDetailsActivity.
 * Each CellDataItem becomes one row, whose title and value text views are filled in GetView,
 * reusing recycled rows when the list provides them. Items are exposed as strings through their
 * titles, and the item id is the position.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary;
using EvveDor.Mobile.SydneyAndroid.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Summary
{
    public class ProductDetailsAdapter : BaseAdapter<String>
    {
        ProductDetailsActivity Owner { get; set; }
        IList<CellDataItem> Rows { get; set; }

        public ProductDetailsAdapter(ProductDetailsActivity owner, IList<CellDataItem> rows)
        {
            Owner = owner;
            Rows = rows;
        }

        public override int Count
        {
            get
            {
                return Rows.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            var cell = Rows.ElementAt(position);
            return cell.Title;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override String this[int position]
        {
            get
            {
                var cell = Rows.ElementAt(position);
                return cell.Title;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {     

            if (convertView == null)
            {
                // Inflation happens only when no recycled row is passed in.
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.ebinder_details_row_cell, parent, false);
            }

            // Null or empty titles and values become empty text, so a recycled row never keeps
            // text from the item it showed before.
            var item = Rows[position];

            TextView cellTitle = convertView.FindViewById<TextView>(Resource.Id.cell_title);
            TextView cellValue = convertView.FindViewById<TextView>(Resource.Id.cell_value);

            cellTitle.Text = string.IsNullOrEmpty(item.Title) ? string.Empty : item.Title;
            cellValue.Text = string.IsNullOrEmpty(item.Value) ? string.Empty : item.Value;

            return convertView;
        }
    }
}
