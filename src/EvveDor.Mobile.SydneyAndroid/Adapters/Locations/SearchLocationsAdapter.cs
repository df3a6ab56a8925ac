/*
 * Shows location search results in a list and tracks which locations the user picks. GetView draws
 * each row with either a radio button, allowing one choice, or a checkbox, allowing many,
 * depending on the user and on which screen opened the owning activity. Checkbox and radio clicks
 * set the selected flag on the shared result objects, report the location id to the owner's
 * AddDocumentHelper and send the new selected count back to the owner. On the move, modify and
 * search filter screens a row click instead hands the chosen location to that screen through
 * static fields and closes the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models.Location;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Filters;
using EvveDor.Mobile.SydneyAndroid.Activities.Locations;
using Exception = System.Exception;
using String = Java.Lang.String;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Locations
{
    /// <summary>
    /// Items are the location names from SearchResult.results, and each row's position is also its
    /// item id.
    /// </summary>
    public class SearchLocationsAdapter : BaseAdapter<string>
    {
        private LocationSearchActivity Owner { get; set; }
        /// <summary>
        /// Id of the location whose radio button GetView draws as checked; the radio click handler
        /// sets it.
        /// </summary>
        public int SelectedLocationID { get; set; }
        /// <summary>
        /// Position and button of the last clicked radio, which the click handler uses to uncheck
        /// the previous choice.
        /// </summary>
        private int SelectedRadioPosition { get; set; }
        private RadioButton SelectedRadioButton { get; set; }
        /// <summary>
        /// Holds the handler currently attached to each radio button, so GetView can remove it
        /// before attaching a new one and a recycled row reacts only for the location it now shows.
        /// </summary>
        private readonly Dictionary<RadioButton, EventHandler> RadioClickHandlers = new Dictionary<RadioButton, EventHandler>();
        public LocationSearchResults SearchResult { get; set; } = new LocationSearchResults();

        public SearchLocationsAdapter(LocationSearchActivity owner, LocationSearchResults searchResult)
        {
            Owner = owner;
            SearchResult = searchResult;
        }
     
        public override int Count
        {
            get { return SearchResult.results.Count; }

        }

        public override Java.Lang.Object GetItem(int position)
        {
            return SearchResult.results.ElementAt(position).name;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            //returns item correspondent to the received ( selected ) position
            get { return SearchResult.results.ElementAt(position).name; }
        }

        /// <summary>
        /// ToList builds a new list that holds the same result objects, so setting the flag here
        /// changes the objects in SearchResult.results.
        /// </summary>
        public void SelectAll(bool selected)
        {
            SearchResult.results.ToList().ForEach(x => x.selected = selected);
        }

        public int GetTotal()
        {
            return SearchResult.results.Count;
        }

        public List<EvveDor.Mobile.Models.Locations> GetSelected()
        {
            return SearchResult.results.ToList().FindAll(x => x.selected);
        }

        public List<EvveDor.Mobile.Models.Locations> GetDeselected()
        {
            return SearchResult.results.ToList().FindAll(x => !x.selected);
        }

        /// <summary>
        /// Toggles the whole list: if fewer than all are selected, all become selected, otherwise
        /// all are cleared. With 3 of 5 selected, all 5 become selected; with 5 of 5, none remain.
        /// An empty list gives 0 &lt; 0, which is false, so it clears and reports 0.
        /// </summary>
        public void SelectAll()
        {
            var isSelectAll = (GetSelected().Count < GetTotal());

            SelectAll(isSelectAll);

            //Update selected count
            Owner.UpdateSelectedCount(GetSelected().Count());

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Checkbox path: marks the location, adds or removes its id through the owner's
        /// AddDocumentHelper, then recounts the selection and redraws the list.
        /// </summary>
        public void OnCheckBoxChecked(bool isChecked, EvveDor.Mobile.Models.Locations location)
        {
            location.selected = isChecked;
            Owner.AddDocumentHelper.AddRemoveLocationId(isChecked, location.id);

            var count = SearchResult.results.Where(x => x.selected).Count();
            //Update selected count
            Owner.UpdateSelectedCount(count);

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Radio path: keeps at most one location selected by clearing the current one before
        /// marking the new one. SingleOrDefault throws if more than one is selected, so this
        /// depends on that rule holding. It does not redraw; the click handler in GetView calls
        /// NotifyDataSetChanged afterwards.
        /// </summary>
        public void OnRadioChecked(bool isChecked, EvveDor.Mobile.Models.Locations location)
        {
            //Set all other Locations to deselected
            var selectedItem = SearchResult.results.Where(x => x.selected).SingleOrDefault();
            if (selectedItem != null)
                selectedItem.selected = false;

            location.selected = isChecked;

            Owner.AddDocumentHelper.AddRemoveLocationId(isChecked, location.id);
            var count = SearchResult.results.Where(x => x.selected).Count();

            //Update selected count
            Owner.UpdateSelectedCount(count);
        }

        /// <summary>
        /// Turns the pipe-separated ancestor path into a readable chain, so "A|B|C" becomes
        /// "A&gt;B&gt;C"; null or empty gives an empty string.
        /// </summary>
        private string GetAncestorName(EvveDor.Mobile.Models.Locations item)
        {
            if (!string.IsNullOrEmpty(item.location_ancestors))
            {
                return item.location_ancestors.Replace("|", ">");
            }
            else
                return string.Empty;
        }


        /// <summary>
        /// Row clicks act only on the move, modify and search filter screens, where GetView hides
        /// the selection controls, and only on assigned locations; any other click does nothing.
        /// </summary>
        public void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (Owner.ActivityCaller == LocationSearchActivity.Caller.ContainerSearchFilter || Owner.ActivityCaller == LocationSearchActivity.Caller.ModifyContainer || Owner.ActivityCaller == LocationSearchActivity.Caller.MoveContainer)
            {
                var location = SearchResult.results[e.Position];
                if (location != null && location.assigned)
                {
                    // The ancestor chain is stored on the object before it is handed over, so the
                    // receiving screen can show it.
                    location.ancestor_names = GetAncestorName(location);

                    switch (Owner.ActivityCaller)
                    {
                        case LocationSearchActivity.Caller.MoveContainer:
                            ContainerMoveActivity.SelectedLocation = location;
                            break;
                        case LocationSearchActivity.Caller.ModifyContainer:
                            ModifyContainerActivity.SelectedLocation = location;
                            break;
                        case LocationSearchActivity.Caller.ContainerSearchFilter:
                            App.SearchFilterHelperFactory.SelectedLocation = location;
                            ContainerSearchFilterActivity.UpdateLocation = true;
                            break;
                    }

                    // Marks the locations screen for refresh, then closes this activity so the
                    // caller resumes with the stored choice.
                    SelectLocationsActivity.RequireRefresh = true;
                    Owner.Finish();
                }
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var location = SearchResult.results.ElementAt(position);

            // A newly created row uses the radio layout; the checkbox branch below inflates its
            // own layout on every call.
            if (convertView == null)
                convertView = LayoutInflater.FromContext(Owner)
                    .Inflate(Resource.Layout.ListLocationsRadio, parent, false);

            if (convertView != null)
            {
                //Viewer or ActivityCaller is PS, MSDS 
                if (Owner.CurrentUser.IsViewer || (Owner.SubjectToSiteSpecificApproval && (Owner.ActivityCaller == LocationSearchActivity.Caller.ProductSummary || Owner.ActivityCaller == LocationSearchActivity.Caller.EvveDorSearch)))
                {
                    // Radio mode, used for viewers, or for the product summary and search screens
                    // under site-specific approval, lets only one location be chosen.
                    RadioButton locationRadio = convertView.FindViewById<RadioButton>(Resource.Id.radioLocation);

                    locationRadio.Checked = (location.id == SelectedLocationID);
                    locationRadio.Enabled = location.assigned;
                    // The control is hidden for unassigned locations and on the three screens
                    // where a row click picks the location.
                    locationRadio.Visibility = (!location.assigned || Owner.ActivityCaller == LocationSearchActivity.Caller.ModifyContainer || Owner.ActivityCaller == LocationSearchActivity.Caller.ContainerSearchFilter || Owner.ActivityCaller == LocationSearchActivity.Caller.MoveContainer) ? ViewStates.Gone : ViewStates.Visible;

                    EventHandler radioClickHandler;
                    // Removes the handler left from this view's previous position, so one click
                    // does not act on several locations.
                    if (RadioClickHandlers.TryGetValue(locationRadio, out radioClickHandler))
                        locationRadio.Click -= radioClickHandler;

                    // On click, updates the selection, remembers this location, unchecks the
                    // previously clicked radio if it sat at another position, then redraws so only
                    // the row matching SelectedLocationID shows checked.
                    radioClickHandler = (sender, e) =>
                    {
                        OnRadioChecked(locationRadio.Checked, location);

                        SelectedLocationID = location.id;
                        if (position != SelectedRadioPosition && SelectedRadioButton != null)
                        {
                            SelectedRadioButton.Checked = false;
                        }

                        SelectedRadioPosition = position;
                        SelectedRadioButton = convertView.FindViewById<RadioButton>(Resource.Id.txtLocationRadio);

                        NotifyDataSetChanged();
                    };
                    RadioClickHandlers[locationRadio] = radioClickHandler;
                    locationRadio.Click += radioClickHandler;

                    if (SelectedRadioButton != null && locationRadio != SelectedRadioButton)
                    {
                        SelectedRadioButton = locationRadio;
                    }
                }
                else
                {
                    // Checkbox mode allows several locations, and each checkbox mirrors its
                    // result's selected flag.
                    convertView = LayoutInflater.FromContext(Owner)
                    .Inflate(Resource.Layout.ListLocations, parent, false);

                    CheckBox locationChkBox = convertView.FindViewById<CheckBox>(Resource.Id.chkboxLocation);

                    locationChkBox.Checked = location.selected;
                    locationChkBox.Enabled = location.assigned;
                    locationChkBox.Visibility = (!location.assigned || Owner.ActivityCaller == LocationSearchActivity.Caller.ModifyContainer || Owner.ActivityCaller == LocationSearchActivity.Caller.ContainerSearchFilter || Owner.ActivityCaller == LocationSearchActivity.Caller.MoveContainer) ? ViewStates.Gone : ViewStates.Visible;

                    locationChkBox.Click += (object sender, EventArgs e) =>
                    {
                        OnCheckBoxChecked(locationChkBox.Checked, location);
                    };

                }

                var locationSubject = convertView.FindViewById<TextView>(Resource.Id.textSubject);
                var locationAncestorName = convertView.FindViewById<TextView>(Resource.Id.txtLocationAncestorName);

                locationSubject.Text = string.IsNullOrEmpty(location.name) ? string.Empty : location.name;
                locationSubject.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

                // The ancestor line is hidden for locations at level 1.
                locationAncestorName.Visibility = location.level == 1 ? ViewStates.Gone : ViewStates.Visible;

                locationAncestorName.Text = GetAncestorName(location);

              
            }

            return convertView;

        }
    }
}
