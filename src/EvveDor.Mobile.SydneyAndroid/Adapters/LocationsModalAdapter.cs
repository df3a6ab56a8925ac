/*
 * Builds a single-choice list of the user's locations for a filter dialog. Rows are indented by
 * level, level-1 rows are bold, and unassigned locations are shown disabled. Each bind attaches a
 * new click handler that captures that bind's position. The dictionary of handlers lets a reused
 * radio button swap its old handler for the new one instead of collecting several. A click passes
 * the position to the filter adapter, records the selected id and asks the list to redraw, which
 * checks the matching button again.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    public class LocationsModalAdapter : BaseAdapter<string>
    {
        public EbinderFilterAdapter EbinderFilterAdaptor { get; set; }
        EbinderCardsFragment Owner { get; set; }      
        int SelectedLocationID { get; set; }
        int SelectedRadioPosition { get; set; }
        RadioButton SelectedRadioButton { get; set; }
        ICollection<EvveDor.Mobile.Models.Locations> UserLocations { get; set; }
        /// <summary>
        /// Maps each radio button instance to the handler attached to it most recently, so that
        /// handler can be removed on the next bind.
        /// </summary>
        Dictionary<RadioButton, EventHandler> RadioClickHandlers { get; } = new Dictionary<RadioButton, EventHandler>();

        public LocationsModalAdapter(EbinderCardsFragment owner, ICollection<EvveDor.Mobile.Models.Locations> locations, int selectedLocationID, EbinderFilterAdapter ebinderFilterAdaptor)
        {
            Owner = owner;
            SelectedLocationID = selectedLocationID;
            UserLocations = locations;
            EbinderFilterAdaptor = ebinderFilterAdaptor;
        }

        public override int Count => UserLocations.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return UserLocations.ElementAt(position).name;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position] => UserLocations.ElementAt(position).name;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner.Activity).Inflate(Resource.Layout.list_item_location_row_radio_button, parent, false);
            }

            var locationName = convertView.FindViewById<TextView>(Resource.Id.location_name_listview);
            var radioButton = convertView.FindViewById<RadioButton>(Resource.Id.list_item_radio);

            locationName.Text = UserLocations.ElementAt(position).name;
            radioButton.Checked = UserLocations.ElementAt(position).id == SelectedLocationID;
            // A location whose `assigned` is false gets a disabled radio button and label. A
            // disabled button does not deliver click events.
            radioButton.Enabled = UserLocations.ElementAt(position).assigned;
            locationName.Enabled = UserLocations.ElementAt(position).assigned;
            ViewGroup.MarginLayoutParams locationLayout = (ViewGroup.MarginLayoutParams)locationName.LayoutParameters;
            // The row is reset to normal weight first, because a reused view may still be bold.
            locationName.SetTypeface(locationName.Typeface, TypefaceStyle.Normal);

            // The margin is level×20 − 20: level 2 gives 20, and level 3 gives 40. Level 1 is set
            // to 0 explicitly below and made bold.
            locationLayout.LeftMargin = (UserLocations.ElementAt(position).level * 20) - 20;
            locationName.Left = locationLayout.LeftMargin;

            if (UserLocations.ElementAt(position).level == 1)
            {

                locationLayout.LeftMargin = 0;
                locationName.Left = locationLayout.LeftMargin;
                locationName.SetTypeface(null, TypefaceStyle.Bold);
            }
            else
            {
                locationName.SetTypeface(null, TypefaceStyle.Normal);
            }

            // Removing the previous handler means one tap runs exactly one handler, and that
            // handler carries this bind's position.
            if (RadioClickHandlers.TryGetValue(radioButton, out var oldHandler))
            {
                radioButton.Click -= oldHandler;
            }

            EventHandler handler = (a, b) =>
            {
                // `position` is the value captured at this bind. It stays correct because the
                // handler is replaced every time the view is rebound.
                EbinderFilterAdaptor.OnLocationListItemClick(position);
                SelectedLocationID = UserLocations.ElementAt(position).id;
              
                if (position != SelectedRadioPosition && SelectedRadioButton != null)
                {
                    SelectedRadioButton.Checked = false;
                }

                SelectedRadioPosition = position;
                SelectedRadioButton = convertView.FindViewById<RadioButton>(Resource.Id.filter_rb);
                // The redraw reruns GetView, which sets each button's checked state from the new
                // SelectedLocationID.
                this.NotifyDataSetChanged();
            };
            RadioClickHandlers[radioButton] = handler;
            radioButton.Click += handler;
           
            // Once a button has been remembered, each bind replaces it with the button just bound.
            if (SelectedRadioButton != null)
            {
                if (radioButton != SelectedRadioButton)
                {
                    SelectedRadioButton = radioButton;
                }
            }

            return convertView;
        }
    }
}
