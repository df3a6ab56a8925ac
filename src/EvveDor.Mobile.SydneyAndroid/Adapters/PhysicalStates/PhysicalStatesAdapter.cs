/*
 * Lists the physical states held by ApplicationStart.PhysicalStatesHelperManager with one checkbox
 * per row and reports each change to the owning activity. GetView stores the row position as a tag
 * on the checkbox and registers the adapter itself as the listener. OnCheckedChanged then reads
 * that tag to find the item, sets its selected flag and passes it to Owner.SetSelection.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using Java.Lang;
using EvveDor.Mobile.SydneyAndroid.Activities.PhysicalStates;
using String = Java.Lang.String;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.PhysicalStates
{
    public class PhysicalStatesAdapter : BaseAdapter<string>, CompoundButton.IOnCheckedChangeListener
    {
        private PhysicalStatesActivity Owner { get; set; }

        public PhysicalStatesAdapter(PhysicalStatesActivity owner)
        {
            Owner = owner;
        }
        public override int Count
        {
            get
            {
                // A null list counts as empty, so the list view shows no rows.
                if (ApplicationStart.PhysicalStatesHelperManager.PhysicalStatesItems == null)
                    return 0;

                return ApplicationStart.PhysicalStatesHelperManager.PhysicalStatesItems.Count;
            }

        }

        public override Java.Lang.Object GetItem(int position)
        {
            return ApplicationStart.PhysicalStatesHelperManager.PhysicalStatesItems.ElementAtOrDefault(position).name;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            //returns item correspondent to the received ( selected ) position
            get { return ApplicationStart.PhysicalStatesHelperManager.PhysicalStatesItems.ElementAtOrDefault(position).name; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
                convertView = LayoutInflater.FromContext(Owner)
                    .Inflate(Resource.Layout.PhysicalList, parent, false);

            TextView txtPhysicalName = convertView.FindViewById<TextView>(Resource.Id.txtName);
            CheckBox chkBoxPhysical = convertView.FindViewById<CheckBox>(Resource.Id.chkBoxPhysical);

            var physicalState = ApplicationStart.PhysicalStatesHelperManager.PhysicalStatesItems.ElementAtOrDefault(position);           
            if (physicalState != null)
            {
                txtPhysicalName.Text = physicalState?.name ?? "";
                
                // The tag is written before Checked, so if a listener from an earlier bind fires
                // during that assignment, it resolves to this row's item and receives the value
                // the item already holds.
                chkBoxPhysical.SetTag(Resource.Id.chkBoxPhysical, position);
                chkBoxPhysical.Checked = physicalState.selected;
                chkBoxPhysical.SetOnCheckedChangeListener(this);

            }
            return convertView;
        }

        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            // The tag set in GetView gives the item position, for example 2 for the third row.
            var selectedPosition = System.Convert.ToInt32(buttonView.GetTag(Resource.Id.chkBoxPhysical));
            var item = ApplicationStart.PhysicalStatesHelperManager.PhysicalStatesItems.ElementAtOrDefault(selectedPosition);
            item.selected = isChecked;
            Owner.SetSelection(item);
        }
    }
}
