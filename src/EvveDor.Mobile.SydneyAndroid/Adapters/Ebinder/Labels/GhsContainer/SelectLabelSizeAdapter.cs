/*
 * A ListView adapter that shows label size options as rows, each with a radio button. A row's
 * radio is checked when its Id equals BaseLabelActivity.SelectedSize.Id. Clicking a radio sends
 * its position to the owning fragment's OnSizeListItemClick and unchecks the previously clicked
 * radio. It then rebinds every row so the check marks follow SelectedSize.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer
{
    public class SelectLabelSizeAdapter : BaseAdapter<string>
    {
        private SelectLabelSizeFragment Owner { get; set; }
        private IList<LabelSizeItem> Rows { get; set;}

        private RadioButton SelectedRadioButton { get; set; }
        private int SelectedRadioPosition { get; set; }

        public SelectLabelSizeAdapter(SelectLabelSizeFragment owner, IList<LabelSizeItem> rows)
        {
            Owner = owner;
            Rows = rows;
        }

        public override int Count => Rows.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            // GetItem and the indexer both return the option's AveryStandardText.
            return Rows.ElementAt(position).AveryStandardText;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position] => Rows.ElementAt(position).AveryStandardText;  // The indexer.

        public override View GetView(int position,
          View convertView, ViewGroup parent)
        {
            var isNewView = convertView == null;
            if (convertView == null)
            { // No view to re-use, create new
                convertView = LayoutInflater.FromContext(Owner.GhsContainerContext)
                    .Inflate(Resource.Layout.label_size_list_item, parent, false);
            }

            var item = Rows.ElementAt(position);
            var convertViewText = convertView.FindViewById<TextView>(Resource.Id.txtAveryStandardText);
            var convertViewData = convertView.FindViewById<TextView>(Resource.Id.txtSizeInformation);
            var radio = convertView.FindViewById<RadioButton>(Resource.Id.raStandardSize);

            // The check state comes from the static SelectedSize rather than the radio's own
            // state, so a recycled row shows the correct check.
            radio.Checked = item.Id == BaseLabelActivity.SelectedSize.Id;

            // Attempts to reference a view in the inflated view: 
            convertViewText.Text = item.AveryStandardText + ", " + item.SizeText;

            convertViewData.Text = item.GhsPictogramText + ", " + item.DataFieldText + ", " + item.SizePerSheetText;

            // The position is stored on every bind, so a reused view's tag always names the row it
            // currently shows.
            radio.Tag = position;
            // The handler is attached only when the view is first inflated, which keeps a recycled
            // view from being subscribed again. It reads Tag to get the row currently bound.
            if (isNewView)
            radio.Click += (object sender, System.EventArgs e) =>
            {
                var clickedPosition = (int)radio.Tag;
                Owner.OnSizeListItemClick(clickedPosition);

                if (clickedPosition != SelectedRadioPosition)
                {
                    if(SelectedRadioButton != null)
                    SelectedRadioButton.Checked = false;
                }
                SelectedRadioPosition = clickedPosition;
                
                SelectedRadioButton = radio;
                // Rebinding reapplies the check from BaseLabelActivity.SelectedSize on every
                // visible row.
                NotifyDataSetChanged();
            };
            if (SelectedRadioButton != null)
                if (radio != SelectedRadioButton)
                    SelectedRadioButton = radio;

            return convertView;
        }
    }
}
