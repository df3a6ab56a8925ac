/*
 * Shows the product groups held in the shared GroupsItems collection as rows, each with a title
 * and a checkbox, and writes checkbox changes back into that collection. GetView stores each row's
 * position as a tag on its checkbox. When the box changes, OnCheckedChanged reads that tag, sets
 * the matching item's selected flag and hands the item to the owning activity.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Groups;
using Xamarin.Essentials;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Groups
{
    public class ProductGroupsAdapter : BaseAdapter<string>, CompoundButton.IOnCheckedChangeListener
    {
        ProductGroupsActivity Owner { get; set; }

        public ProductGroupsAdapter(ProductGroupsActivity owner)
        {
            this.Owner = owner;
        }

        /// <summary>
        /// Returns 0 while GroupsItems is null, so the list shows no rows until the collection
        /// exists.
        /// </summary>
        public override int Count => ApplicationStart.ProductGroupsHelperManager.GroupsItems == null? 0 : ApplicationStart.ProductGroupsHelperManager.GroupsItems.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the item's id, while the indexer below returns its description.
            return ApplicationStart.ProductGroupsHelperManager.GroupsItems.ElementAt(position).id;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position] => ApplicationStart.ProductGroupsHelperManager.GroupsItems.ElementAt(position).description;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.row_product_group, parent, false);
            }

            var title = convertView.FindViewById<TextView>(Resource.Id.categoryName);
            var checkBoxGroup = convertView.FindViewById<CheckBox>(Resource.Id.checkBoxGroup);

            var item = ApplicationStart.ProductGroupsHelperManager.GroupsItems.ElementAt(position);

            title.Text = string.IsNullOrEmpty(item.description) ? string.Empty : item.description;
            // The position tag is how OnCheckedChanged finds the item, because a recycled row
            // keeps its checkbox but is bound to a new position.
            checkBoxGroup.SetTag(Resource.Id.checkBoxGroup, position);
            checkBoxGroup.Checked = item.selected; 
            checkBoxGroup.SetOnCheckedChangeListener(this);
          
            return convertView;
        }

        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            // Unpacks the position boxed by SetTag in GetView.
            var position = Convert.ToInt32(buttonView.GetTag(Resource.Id.checkBoxGroup));
            var value = ApplicationStart.ProductGroupsHelperManager.GroupsItems.ElementAt(position);
            value.selected = isChecked;

            Owner.SetSelection(value);
        }
    }
}
