/*
 * Shows the global sort options from ApplicationStart.SearchSortHelperManager.SortItems as
 * radio-button rows. Each bind sets the button's Checked from the item's Selected flag and stores
 * the row position in the button's Tag. A click passes the item to the activity's SetSelection,
 * unchecks the previously clicked button, remembers the new one and rebinds the list.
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
    public class ContainerSortAdapter : BaseAdapter<string>
    {
        ContainerSortActivity Owner { get; set; }
        /// <summary>
        /// Position of the last clicked row, starting at 0 until a click happens.
        /// </summary>
        int SelectedRadioPosition { get; set; }
        RadioButton SelectedRadioButton { get; set; }

        public ContainerSortAdapter(ContainerSortActivity owner)
        {
            this.Owner = owner;
        }


        public override int Count
        {
            // A null list shows no rows.
            get { return ApplicationStart.SearchSortHelperManager.SortItems == null ? 0 : ApplicationStart.SearchSortHelperManager.SortItems.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return ApplicationStart.SearchSortHelperManager.SortItems.ElementAt(position).Id;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            get { return ApplicationStart.SearchSortHelperManager.SortItems.ElementAt(position).Text; }
        }

        /// <summary>
        /// Recycles row views, so all per-row state is rewritten on every bind.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(this.Owner).Inflate(Resource.Layout.cellcontainersearchfiltercheckbox, parent, false);
            }

            var textView = convertView.FindViewById<TextView>(Resource.Id.title_text);
            var radioButton = convertView.FindViewById<RadioButton>(Resource.Id.radioButton);

            //Bind the data to our text and radio button fields        
            var sortitem = ApplicationStart.SearchSortHelperManager.SortItems.ElementAt(position);
            textView.Text = String.IsNullOrEmpty(sortitem.Text) ? String.Empty : sortitem.Text;
            radioButton.Checked = sortitem.Selected;
            // Updated on every bind so the click handler, attached only once per view, reads the
            // position the view currently shows.
            radioButton.Tag = position;

            // The view's Tag marks that the handler is already attached, so a recycled view does
            // not get a second one.
            if (convertView.Tag == null)
            {
                convertView.Tag = radioButton;
                radioButton.Click += (a, b) =>
                {
                    var clickedPosition = (int)radioButton.Tag;
                    var clickedItem = ApplicationStart.SearchSortHelperManager.SortItems.ElementAt(clickedPosition);
                    // The item goes to the activity first, and the buttons are adjusted
                    // afterwards.
                    Owner.SetSelection(clickedItem);

                    // Only a click on a different row unchecks the earlier button; clicking the
                    // same row again leaves it checked.
                    if (clickedPosition != SelectedRadioPosition && SelectedRadioButton != null)
                    {
                        SelectedRadioButton.Checked = false;
                    }

                    SelectedRadioPosition = clickedPosition;
                    SelectedRadioButton = radioButton;

                    // Rebinds all visible rows so each Checked state follows its item's Selected
                    // flag again.
                    NotifyDataSetChanged();
                };
            }


            if (SelectedRadioButton != null)
            {
                if(radioButton != SelectedRadioButton)
                        SelectedRadioButton = radioButton;
            }
            
            return convertView;


        }

    }
}
