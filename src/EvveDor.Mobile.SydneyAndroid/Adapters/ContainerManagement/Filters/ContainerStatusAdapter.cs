/*
 * Shows the container status options from
 * ApplicationStart.ContainerStatusHelperManager.StatusItems as checkbox rows, where several can be
 * checked at once. The adapter itself listens to every checkbox. On a change it reads the row
 * position from the checkbox tag, sets that item's Selected, and passes the item to the activity's
 * SetSelection.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.OS;
using Android.App;
using EvveDor.Mobile.Models.Helpers.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using Android.Graphics;
using Newtonsoft.Json;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Filters;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Filters
{
    public class ContainerStatusAdapter : BaseAdapter<string>, CompoundButton.IOnCheckedChangeListener
    {
        ContainerStatusActivity Owner { get; set; }
     

        public ContainerStatusAdapter(ContainerStatusActivity owner)
        {
            this.Owner = owner;
        }

        public override int Count
        {
            // A null list shows no rows.
            get { return ApplicationStart.ContainerStatusHelperManager.StatusItems == null ? 0 : ApplicationStart.ContainerStatusHelperManager.StatusItems.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return ApplicationStart.ContainerStatusHelperManager.StatusItems.ElementAt(position).Id;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            get { return ApplicationStart.ContainerStatusHelperManager.StatusItems.ElementAt(position).Text; }
        }

        /// <summary>
        /// Recycles row views, so the text, tag and checked state are rewritten on every bind.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent) 
        {
            if (convertView == null) {
                convertView = LayoutInflater.FromContext (this.Owner).Inflate (Resource.Layout.cellcontainersearchfiltersingleselection, parent, false);
            }

            var textView = convertView.FindViewById<TextView>(Resource.Id.title_text);
            var checkBox = convertView.FindViewById<CheckBox>(Resource.Id.checkbox);

            //Bind the data to our text and checkbox fields        
            var filterItem = ApplicationStart.ContainerStatusHelperManager.StatusItems.ElementAt(position);
            textView.Text = String.IsNullOrEmpty(filterItem.Text) ? String.Empty : filterItem.Text;
           
            // Stores the position under the checkbox id key so OnCheckedChanged can find the item,
            // and rewrites it on each bind because views are recycled.
            checkBox.SetTag (Resource.Id.checkbox, position);
            // On a recycled view the listener is already attached, so a change here can fire
            // OnCheckedChanged; because the tag already holds the new position, that writes the
            // item's own Selected value back and calls SetSelection for it.
            checkBox.Checked = filterItem.Selected;
            checkBox.SetOnCheckedChangeListener (this);

            return convertView;
        }

        public void OnCheckedChanged (CompoundButton buttonView, bool isChecked)
        {
            int position = Convert.ToInt32 (buttonView.GetTag (Resource.Id.checkbox));

            var selectedItem = ApplicationStart.ContainerStatusHelperManager.StatusItems.ElementAt (position);
            // Selected is updated before SetSelection, so the activity receives the item in its
            // new state.
            selectedItem.Selected = isChecked;

            Owner.SetSelection(selectedItem);
        }
    }
}
