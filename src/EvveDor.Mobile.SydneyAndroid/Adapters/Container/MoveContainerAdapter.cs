/*
 * Lists the user's locations as an indented tree with one radio button per row, for choosing where
 * a container is moved. The row matching SelectedLocationID, which starts as the current location,
 * is shown checked and disabled so it cannot be chosen again. Tapping an enabled radio reports the
 * position to the owning activity and makes that location the selected one. It then refreshes the
 * list so the checked and disabled states follow the new selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Inventory.Container;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Container
{
    public class MoveContainerAdapter : BaseAdapter<string>
    {
        private MoveContainerActivity Owner { get; set; }
        private int SelectedLocationID { get; set; }
        private int SelectedRadioPosition { get; set; }
        private RadioButton SelectedRadioButton { get; set; }
        private List<LocationTree> UserLocations { get; set; }
        /// <summary>
        /// Remembers the click handler attached to each radio view, so a recycled row can drop its
        /// old handler before a new one is added.
        /// </summary>
        private Dictionary<RadioButton, EventHandler> RadioHandlers { get; } = new Dictionary<RadioButton, EventHandler>();

        public MoveContainerAdapter(List<LocationTree> locations, MoveContainerActivity owner, int currentLocationId)
        {
            Owner = owner;
            UserLocations = locations;
            SelectedLocationID = currentLocationId;
        }
        
        /// <summary>
        /// A null location list shows as an empty list.
        /// </summary>
        public override int Count => UserLocations?.Count ?? 0;

        public override Java.Lang.Object GetItem(int position)
        {
            return UserLocations != null ? UserLocations.ElementAt(position).LocationName : "";
        }
            
        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position] => UserLocations.ElementAt(position).LocationName;

        public override View GetView(int position, View convertView, ViewGroup parent) {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.list_item_cell_move_container, parent, false);
            }
			   
            TextView locationName = convertView.FindViewById<TextView>(Resource.Id.location_name);
            RadioButton locationRadio = convertView.FindViewById<RadioButton>(Resource.Id.location_select);

            locationName.Text = UserLocations.ElementAt(position).LocationName;

            // Only the selected location's radio is checked, and it is disabled so tapping it does
            // nothing.
            locationRadio.Checked = (UserLocations.ElementAt(position).LocationId == SelectedLocationID) ? true : false;
            locationRadio.Enabled = (UserLocations.ElementAt(position).LocationId == SelectedLocationID) ? false : true;
			    
            ViewGroup.MarginLayoutParams layoutParams = (ViewGroup.MarginLayoutParams)locationName.LayoutParameters;
            locationName.SetTypeface(locationName.Typeface, TypefaceStyle.Normal);
            // Level 1 rows are bold; deeper rows are indented by 40 + level * 20 - 20 pixels, so
            // level 2 gives 60 and level 3 gives 80.
            if (UserLocations.ElementAt(position).LocationLevel == 1)
            {
                locationName.SetTypeface(null, TypefaceStyle.Bold);
            }
            else
            {
                
                layoutParams.LeftMargin = (40 + ((UserLocations.ElementAt(position).LocationLevel * 20)) - 20);
                locationName.Left = layoutParams.LeftMargin;
                locationName.SetTypeface(null, TypefaceStyle.Normal);
            }
            
			EventHandler previousHandler;
			// Without removing the old handler, a recycled radio would fire for every position it
			// had shown.
			if (RadioHandlers.TryGetValue(locationRadio, out previousHandler))
			{
				locationRadio.Click -= previousHandler;
			}
			// The handler captures this row's position, so it must be replaced each time the view
			// is rebound.
			EventHandler handler = (object sender, EventArgs e) => {
                // Ignores clicks on the disabled radio of the selected location.
                if (locationRadio.Enabled)
				{
                    Owner.OnListItemClick(position);
                    SelectedLocationID = UserLocations.ElementAt(position).LocationId;
					
                    /* if the radio has changed, clear the selection */
                    if ((position != SelectedRadioPosition) && (SelectedRadioButton != null))
                    {
                        SelectedRadioButton.Checked = false;
                    }
				
                    SelectedRadioPosition = position;
                    SelectedRadioButton = convertView.FindViewById<RadioButton>(Resource.Id.location_select);
                    // Rebinding every row moves the checked and disabled state to the newly
                    // selected location.
                    NotifyDataSetChanged();
				}
			}; 
			
			if ((SelectedRadioButton != null) && (locationRadio != SelectedRadioButton))
			{
				SelectedRadioButton = locationRadio;
			}
			
			RadioHandlers[locationRadio] = handler;
			locationRadio.Click += handler;

			return convertView;
		}
    }
}
