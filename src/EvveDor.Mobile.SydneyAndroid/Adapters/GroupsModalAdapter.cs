/*
 * Builds the rows of a single-choice group picker for a cards fragment. Each row shows a text
 * label and a radio button. GetView fills the label with the group's description and checks the
 * button whose group id matches the stored selected id. A click passes the row position to the
 * filter adapter, records the new id, unchecks the button remembered from the last click and asks
 * the list to redraw. The selected id, position and button are shared between GetView and every
 * click handler.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    public class GroupsModalAdapter : BaseAdapter<string>
    {
        public EbinderFilterAdapter EbinderFilterAdaptor { get; set; }
        /// <summary>
        /// Rows are read by index with ElementAt, so row order is the collection's enumeration
        /// order.
        /// </summary>
        ICollection<EvveDor.Mobile.Models.Groups> Groups { get; set; }
        EbinderCardsFragment Owner { get; set; }
        /// <summary>
        /// Only the group with this id shows a checked button. It starts from the constructor
        /// argument and changes on each click.
        /// </summary>
        int SelectedGroupID { get; set; }
        int SelectedRadioPosition { get; set; }
        RadioButton SelectedRadioButton { get; set; }

        public GroupsModalAdapter(EbinderCardsFragment owner, ICollection<EvveDor.Mobile.Models.Groups> groups, int selectedGroupId, EbinderFilterAdapter adapter)
        {
            Owner = owner;
            Groups = groups;
            SelectedGroupID = selectedGroupId;
            EbinderFilterAdaptor = adapter;
        }

        public override int Count => Groups.Count();

        public override Java.Lang.Object GetItem(int position)
        {
            return Groups.ElementAt(position).description;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position] => Groups.ElementAt(position).description;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner.Activity).Inflate(Resource.Layout.list_item_row_radio_button, parent, false);
            }
            var documentName = convertView.FindViewById<TextView>(Resource.Id.listviewmodal_textview);
            var radioButton = convertView.FindViewById<RadioButton>(Resource.Id.filter_rb);

            documentName.Text = Groups.ElementAt(position).description;
            // The checked state is recomputed on every bind, so a reused button never keeps the
            // state of the row it showed before.
            radioButton.Checked = Groups.ElementAt(position).id == SelectedGroupID;

            // A button's Tag is null only before its first bind, so each inflated view gets
            // exactly one click handler. The Tag is then rewritten with the current position. For
            // example, a view first bound at position 0 and later reused for position 7 has Tag 7,
            // so a click reports 7.
            bool isNewRow = radioButton.Tag == null;
            radioButton.Tag = position;
            if (isNewRow)
            radioButton.Click += (a, b) =>
            {
                int clickedPosition = (int)radioButton.Tag;
                // The filter adapter is told about the click before the local selected id is
                // updated.
                EbinderFilterAdaptor.OnGroupListItemClick(clickedPosition);
                SelectedGroupID = Groups.ElementAt(clickedPosition).id;
            
                if (clickedPosition != SelectedRadioPosition && SelectedRadioButton != null)
                {
                    SelectedRadioButton.Checked = false;
                }

                SelectedRadioPosition = clickedPosition;
                SelectedRadioButton = convertView.FindViewById<RadioButton>(Resource.Id.filter_rb);
                // The redraw runs GetView again for the visible rows, which sets the checked state
                // from the new SelectedGroupID.
                this.NotifyDataSetChanged();
            };
            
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
