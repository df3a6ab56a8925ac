/*
 * Feeds a ListView of label rows for a document and turns a tapped row into a launch of
 * SelectedLabelActivity. GetView fills each recycled row from the GenerateLabelsItem at that
 * position, and shows the type and size fields only for user labels. OnListItemClick is meant as
 * the handler for the list's item-click event. It passes the row to DisplaySelectedContainer,
 * which checks connectivity, refreshes the user's role on the owner activity and then applies a
 * separate access check for each label type before starting the activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.Permissions.Document.Labels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels
{
    /// <summary>
    /// Items are exposed as strings: GetItem and the indexer both return the row's LabelName, and
    /// the item id is simply the position.
    /// </summary>
    public class GenerateLabelsAdapter : BaseAdapter<String>
    {
        GenerateLabelsActivity Owner { get; set; }
        IList<GenerateLabelsItem> Rows { get; set; }

        public GenerateLabelsAdapter(GenerateLabelsActivity owner, IList<GenerateLabelsItem> rows)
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
            return cell.LabelName;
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
                return cell.LabelName;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // A new row is inflated only when the list has no recycled view to reuse;
                // otherwise the old row's views are overwritten below.
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.generate_labels_row_cell, parent, false);
            }

            TextView type = convertView.FindViewById<TextView>(Resource.Id.cell_type);
            TextView size = convertView.FindViewById<TextView>(Resource.Id.cell_size);
            TextView errorMsg = convertView.FindViewById<TextView>(Resource.Id.cell_error_msg);
            TextView name = convertView.FindViewById<TextView>(Resource.Id.cell_name);

            var item = Rows.ElementAt(position);

            name.Text = string.IsNullOrEmpty(item.LabelName) ? "" : item.LabelName;
            errorMsg.Text = string.IsNullOrEmpty(item.LabelDescription) ? "" : item.LabelDescription;

            // Visibility is set in both branches because a recycled row may come from the other
            // label type; a user label row that follows a GHS container row would otherwise keep
            // its type and size fields hidden.
            switch (item.CellLabelType)
            {
                case LabelEnums.CellLabelType.UserLabel:
                    type.Visibility = ViewStates.Visible;
                    size.Visibility = ViewStates.Visible;
                    size.Text = string.IsNullOrEmpty(item.LabelSize) ? "" : item.LabelSize;
                    break;
                case LabelEnums.CellLabelType.GHSContainer:
                    type.Visibility = ViewStates.Gone;
                    size.Visibility = ViewStates.Gone;
                    break;
            }

            return convertView;
        }

        public void OnListItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            var item = Rows.ElementAt(e.Position);

            DisplaySelectedContainer(item);
        }

        /// <summary>
        /// Runs as async void from the click handler, so nothing awaits it; each path ends in
        /// either a started activity or a toast.
        /// </summary>
        async void DisplaySelectedContainer(GenerateLabelsItem item)
        {

            if (!Owner.CheckNetworkConnectivity())
            {
                Toast.MakeText(Owner, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            var intent = new Android.Content.Intent(Owner, typeof(SelectedLabelActivity));
            intent.PutExtra("documentid", Owner.DocumentId);
            intent.PutExtra("labelId", item.LabelId);
            // The enum is sent as its int value, so the receiving activity has to cast it back.
            intent.PutExtra("selectedCellType", (int)item.CellLabelType);
            // The role is refreshed before the switch so the permission checks below read the
            // current permissions rather than ones loaded earlier.
            await Owner.UpdateUserRole();
            switch (item.CellLabelType)
            {
                case LabelEnums.CellLabelType.UserLabel:

                    var permissions = new EvveDor.Mobile.Permissions.Document.Labels.Labels(Owner.CurrentUser.UserRole.permissions);
                    if (!permissions.Access())
                    {
                        Toast.MakeText(Owner, @"You do not have access to this feature. Please contact your administrator for assistance.", ToastLength.Long).Show();
                        return;
                    }

                    // User labels carry their full data to the next screen as JSON plus the size;
                    // GHS container rows send only the ids added above.
                    intent.PutExtra("UserLabels", JsonConvert.SerializeObject(item.UserLabel));
                    intent.PutExtra("LabelSize", item.LabelSize);
                    Owner.StartActivity(intent);
                    break;

                case LabelEnums.CellLabelType.GHSContainer:
                    if (await Owner.HasGhsContainerAccess())
                    {
                        Owner.StartActivity(intent);
                        return;
                    }                 

                    Toast.MakeText(Owner, @"You do not have access to GHS Container labels. Please contact your administrator for assistance.", ToastLength.Long).Show();
                    break;
            }
        }
    }
}
