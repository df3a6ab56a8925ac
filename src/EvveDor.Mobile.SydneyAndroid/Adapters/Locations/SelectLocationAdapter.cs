/*
 * Lists locations as indented rows, one per level of nesting, in one of two modes chosen per row
 * in GetView. Radio mode selects a single location. Each click replaces the helper's location-ID
 * set with that location and its ancestors. Checkbox mode selects many: checking a location also
 * checks its ancestors, and unchecking it clears its descendants. The IDs are kept in step with
 * Owner.AddDocumentHelper as this happens. The selected flags live on the shared location objects
 * in UserLocations. For the container callers, tapping an assigned row hands that location back
 * through a static property and closes the activity.
 */
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.Locations;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Widget.AdapterView;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Locations
{
    public class SelectLocationAdapter : BaseAdapter<string>
    {
        SelectLocationsActivity Owner { get; set; }
        /// <summary>
        /// Set by the radio click handler, and used by IsLocationSelected unless the owner supplies
        /// its own SelectedLocation.
        /// </summary>
        public int SelectedLocationID { get; set; }
        int SelectedRadioPosition { get; set; }
        RadioButton SelectedRadioButton { get; set; }
        /// <summary>
        /// Remembers the handler attached to each recycled radio button, so GetView can detach it
        /// before attaching one for the row now bound; otherwise one button would fire handlers for
        /// several earlier rows.
        /// </summary>
        Dictionary<RadioButton, EventHandler> RadioClickHandlers { get; } = new Dictionary<RadioButton, EventHandler>();

        /// <summary>
        /// Accumulator filled by GetParents, which appends without clearing, so it is reset before
        /// each use.
        /// </summary>
        List<EvveDor.Mobile.Models.Locations> parents = new List<EvveDor.Mobile.Models.Locations>();

        public  List<EvveDor.Mobile.Models.Locations> UserLocations { get; set; }


        public SelectLocationAdapter(SelectLocationsActivity owner, ICollection<EvveDor.Mobile.Models.Locations> userLocations)
        {
            this.Owner = owner;
            // ToList builds a new list holding the same location objects, so flag changes made
            // here are visible through the caller's references.
            UserLocations = userLocations.ToList();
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
        
        /// <summary>
        /// Sets the flag on every location, assigned or not, without touching the helper's IDs.
        /// </summary>
        public void SelectAll(bool selected)
        {
            UserLocations.ForEach(x => x.selected = selected);
        }
        public int GetTotal()
        {
            return UserLocations.Count;
        }

        public int GetAssignedTotal()
        {
            return UserLocations.FindAll(x => x.assigned == true).Count;
        }

        public List<EvveDor.Mobile.Models.Locations> GetSelected()
        {
            return UserLocations.FindAll(x => x.selected == true);
        }


        public List<EvveDor.Mobile.Models.Locations> GetAssignedSelected()
        {
            return UserLocations.FindAll(x => x.selected == true && x.assigned == true);
        }

        public bool HasUnAssignedLocation()
        {
            return UserLocations.Any(x => x.assigned == false);
        }


        public List<EvveDor.Mobile.Models.Locations> GetDeselected()
        {
            return UserLocations.FindAll(x => x.selected == false);
        }

        /// <summary>
        /// Toggles. If any location is unselected, all are selected; otherwise all are cleared.
        /// Example: 3 of 5 selected gives 3 &lt; 5, so isChecked is true and all become selected; 5
        /// of 5 gives false and all are cleared.
        /// </summary>
        public void SelectAll()
        {
            bool isChecked = GetSelected().Count < GetTotal();
            SelectAll(isChecked);
           
            // The displayed count uses only assigned selections, while every selected ID, assigned
            // or not, goes to the helper.
            var assignedSelectedLocationIds = GetAssignedSelected().Select(x => x.id).ToList();
            var assignedLocationIds = GetSelected().Select(x => x.id).ToList();

            // The button text is read here, before Owner.UpdateSelectAll runs below.
            Owner.AddDocumentHelper.AddRemoveLocationIds(isChecked, assignedLocationIds, Owner.SelectAllBtn.Text == "Deselect All");
            Owner.UpdateSelectAll();
            Owner.UpdateSelectedCount(assignedSelectedLocationIds.Count());
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Walks down parent_id links recursively, clearing each descendant and reporting its ID to
        /// the helper. The walk ends at locations with no children, and a non-positive id stops
        /// recursion below that child.
        /// </summary>
        private void DeSelectChildren(bool isChecked, EvveDor.Mobile.Models.Locations location)
        {
            foreach (var childLocation in UserLocations.Where(x => x.parent_id == location.id).ToList())
            {
                childLocation.selected = false;
                Owner.AddDocumentHelper.AddRemoveLocationId(isChecked, childLocation.id);

                if (childLocation.id > 0)
                {
                    DeSelectChildren(isChecked, childLocation);
                }
            }
        }

        /// <summary>
        /// Climbs parent_id links, marking each ancestor selected. It stops when the parent is not
        /// in UserLocations, or when that parent has parent_id 0 or less or level 1 or less.
        /// Example: starting at level 3, it selects the level 2 parent, then the level 1 root, and
        /// stops there.
        /// </summary>
        private void SelectParent(bool isChecked, EvveDor.Mobile.Models.Locations location)
        {
            var parentLocation = UserLocations.Where(x => x.id == location.parent_id)?.FirstOrDefault();
            if (parentLocation != null)
            {
                parentLocation.selected = true;
                Owner.AddDocumentHelper.AddRemoveLocationId(isChecked, parentLocation.id);

                if (parentLocation.parent_id > 0 && parentLocation.level > 1)
                {
                    SelectParent(isChecked, parentLocation);
                }
            }
        }

        /// <summary>
        /// Performs the same climb as SelectParent but only collects ancestors into the shared
        /// parents field and returns it. Callers must clear or seed that list first.
        /// </summary>
        private List<EvveDor.Mobile.Models.Locations> GetParents(EvveDor.Mobile.Models.Locations location)
        {
            var parentLocation = UserLocations.Where(x => x.id == location.parent_id)?.FirstOrDefault();
            if (parentLocation != null)
            {
                parents.Add(parentLocation);

                if (parentLocation.parent_id > 0 && parentLocation.level > 1)
                {
                    GetParents(parentLocation);
                }
            }
        
            return parents;
        }

        /// <summary>
        /// Checking a location above level 1 also checks its ancestors. Checking a root affects
        /// only itself, and unchecking cascades down to all descendants.
        /// </summary>
        public void OnCheckBoxChecked(bool isChecked, EvveDor.Mobile.Models.Locations location)
        {
            location.selected = isChecked;
            Owner.AddDocumentHelper.AddRemoveLocationId(isChecked, location.id);
            if (location.selected && location.level > 1)
            {
                SelectParent(isChecked, location);
            }
            else if (!location.selected)
            {
                DeSelectChildren(isChecked, location);
            }

            var assignedLocationIds = GetSelected().Select(x => x.id).ToList();
            var assignedSelectedLocationIds = GetAssignedSelected().Select(x => x.id).ToList();
            Owner.UpdateSelectedCount(assignedSelectedLocationIds.Count());
            Owner.UpdateSelectAll();
            NotifyDataSetChanged();
        }

        public void OnRadioChecked(bool isChecked, EvveDor.Mobile.Models.Locations location)
        {
            // Expects at most one selected location; SingleOrDefault throws if more than one is
            // selected.
            var prevSelected = UserLocations.Where(x => x.selected == true)?.SingleOrDefault();
            if (prevSelected != null)
            {
                prevSelected.selected = false;
            }

            location.selected = isChecked;
            var selectedCount = GetSelected().Count();

            var assignedLocationIds = GetAssignedSelected().Select(x => x.id).ToList();

            // The helper's set is replaced instead of edited, so only the new location's chain
            // remains.
            Owner.AddDocumentHelper.SelectedLocationIds = new HashSet<int>();
            parents = new List<EvveDor.Mobile.Models.Locations>();
            // Seeding parents with the location itself makes the ID list contain it plus all its
            // ancestors. Example: picking a level 3 location sends its own ID, its parent's and
            // its grandparent's.
            parents.Add(location);
            var parentIds = GetParents(location).Select(x => x.id).ToList();
            Owner.AddDocumentHelper.AddRemoveLocationIds(isChecked,  parentIds, false);


            // Computed after only the clicked location was left selected, so this count is 0 or 1.
            Owner.UpdateSelectedCount(assignedLocationIds.Count());
        }

        /// <summary>
        /// Turns the stored ancestor path into a display form, e.g. "A|B" becomes "A&gt;B"; an
        /// empty or null path gives an empty string.
        /// </summary>
        private string GetAncestorName(EvveDor.Mobile.Models.Locations item)
        {
            if (!string.IsNullOrEmpty(item.location_ancestors))
            {
                return item.location_ancestors.Replace("|", ">");
            }
            return string.Empty;
        }

        /// <summary>
        /// Acts only for the three container callers and ignores taps on unassigned locations.
        /// </summary>
        public void OnListItemClick(object sender, ItemClickEventArgs e)
        {
            if (Owner.ActivityCaller == SelectLocationsActivity.Caller.ContainerSearchFilter ||
                Owner.ActivityCaller == SelectLocationsActivity.Caller.ModifyContainer ||
                Owner.ActivityCaller == SelectLocationsActivity.Caller.MoveContainer)
            {
                EvveDor.Mobile.Models.Locations location = UserLocations.ElementAt(e.Position)??null;
                if (location != null && location.assigned)
                {
                    location.ancestor_names = GetAncestorName(location);
                    switch (Owner.ActivityCaller)
                    {
                        case SelectLocationsActivity.Caller.MoveContainer:
                            ContainerMoveActivity.SelectedLocation = location;
                            break;
                        case SelectLocationsActivity.Caller.ModifyContainer:
                            ModifyContainerActivity.SelectedLocation = location;
                            break;
                        case SelectLocationsActivity.Caller.ContainerSearchFilter:
                            App.SearchFilterHelperFactory.SelectedLocation = location;
                            Activities.ContainerManagement.Filters.ContainerSearchFilterActivity.UpdateLocation = true;
                            break;
                    }
                    Owner.Finish();
                }
            }
        }

        /// <summary>
        /// For container callers with an owner-supplied SelectedLocation, compares against that;
        /// otherwise compares against SelectedLocationID from the last radio click.
        /// </summary>
        private bool IsLocationSelected(EvveDor.Mobile.Models.Locations location)
        {
            if(Owner.ActivityCaller == SelectLocationsActivity.Caller.ModifyContainer || 
                Owner.ActivityCaller == SelectLocationsActivity.Caller.ContainerSearchFilter ||
                Owner.ActivityCaller == SelectLocationsActivity.Caller.MoveContainer)
            {
                if (Owner.SelectedLocation != null)
                {
                    return (location.id == Owner.SelectedLocation.id);
                }
            }
            return (location.id == SelectedLocationID);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
           
            var location = UserLocations.ElementAt(position);

            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.row_location, parent, false);
            }

            if (convertView != null)
            {
                // Radio mode covers viewers, the container callers, and ProductSummary or
                // EvveDorSearch under site-specific approval; all other cases use checkboxes.
                if (Owner.CurrentUser.IsViewer ||
                   Owner.ActivityCaller == SelectLocationsActivity.Caller.ModifyContainer ||
                   Owner.ActivityCaller == SelectLocationsActivity.Caller.ContainerSearchFilter ||
                   Owner.ActivityCaller == SelectLocationsActivity.Caller.MoveContainer ||
                   (Owner.SubjectToSiteSpecificApproval && (
                       Owner.ActivityCaller == SelectLocationsActivity.Caller.ProductSummary ||
                       Owner.ActivityCaller == SelectLocationsActivity.Caller.EvveDorSearch)))
                {
                    //Used for Mylocation single selection
                    var locationRadio = convertView.FindViewById<RadioButton>(Resource.Id.rdoLocation);
                    locationRadio.Checked = IsLocationSelected(location);
                    locationRadio.Enabled = location.assigned;
                    // Invisible rather than Gone, so unassigned rows keep the same indentation as
                    // the others.
                    locationRadio.Visibility = !location.assigned? ViewStates.Invisible: ViewStates.Visible;
                    if (RadioClickHandlers.TryGetValue(locationRadio, out var oldHandler))
                    {
                        locationRadio.Click -= oldHandler;
                    }

                    // Captures this binding's location, position and row view. That is why the
                    // previous handler is removed above before a recycled button is reused.
                    EventHandler handler = (sender, e) =>
                    {

                        SelectedLocationID = location.id;
                        OnRadioChecked(locationRadio.Checked, location);

                        // Unchecks the button from the last click when a different position is
                        // chosen.
                        if (position != SelectedRadioPosition && SelectedRadioButton != null)
                        {
                            SelectedRadioButton.Checked = false;
                        }
                        SelectedRadioPosition = position;
                        SelectedRadioButton = convertView.FindViewById<RadioButton>(Resource.Id.rdoLocation);
                        // Rebinding every row recomputes each radio's checked state from
                        // IsLocationSelected.
                        NotifyDataSetChanged();

                    };
                    RadioClickHandlers[locationRadio] = handler;
                    locationRadio.Click += handler;
                    if (SelectedRadioButton != null && locationRadio != SelectedRadioButton)
                    {
                        SelectedRadioButton = locationRadio;
                    }
                }
                else
                {
                    //Used for Multiple selection
                    //Used for Mylocation Multiselection
                    convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.row_multiple_location, parent, false);
                    // A fresh row is inflated each time in this mode, so the click handler below
                    // goes onto a new checkbox and no earlier handler needs removing.
                    var locationChkBox = convertView.FindViewById<CheckBox>(Resource.Id.chkLocation);
                    locationChkBox.Checked = location.selected;
                    locationChkBox.Enabled = location.assigned;
                    // Unassigned rows keep a disabled, invisible checkbox.
                    locationChkBox.Visibility = (!location.assigned || Owner.ActivityCaller == SelectLocationsActivity.Caller.ModifyContainer
                                               || Owner.ActivityCaller == SelectLocationsActivity.Caller.ContainerSearchFilter 
                                               || Owner.ActivityCaller == SelectLocationsActivity.Caller.MoveContainer)? ViewStates.Invisible:ViewStates.Visible;
                    locationChkBox.Click += (sender, e) =>
                    {
                        // Checked already holds the toggled value when Click fires.
                        OnCheckBoxChecked(locationChkBox.Checked, location);
                    };

                }
                    

                TextView name = convertView.FindViewById<TextView>(Resource.Id.txtProductlocationname);
                name.Text = string.IsNullOrEmpty(location.name) ? string.Empty : location.name;

                ViewGroup.MarginLayoutParams lp = (ViewGroup.MarginLayoutParams)name.LayoutParameters;
                //Root location
                name.SetTypeface(name.Typeface, Android.Graphics.TypefaceStyle.Normal);
                // Indents 20 pixels per level below the root: level 2 gives 20, level 3 gives 40.
                lp.LeftMargin = location.level * 20 - 20 ;
                name.Left = lp.LeftMargin;

                // Roots get zero margin and bold text; every deeper level resets to normal, since
                // recycled views may carry bold from a previous root row.
                if (location.level == 1)
                {
                    lp.LeftMargin = 0;
                    name.Left = lp.LeftMargin;
                    name.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                }
                else
                {
                    name.SetTypeface(null, Android.Graphics.TypefaceStyle.Normal);
                }

            }
            return convertView;
        }

    }
}
