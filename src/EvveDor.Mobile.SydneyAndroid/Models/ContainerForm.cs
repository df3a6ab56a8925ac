/*
 * Gathers the views of the add or edit container screen into one object and wires their behaviour.
 * InitLayout finds each view on the given AddEditContainerActivity and inflates the toolbar menu.
 * It fills the start, expiration and end date buttons, using today or the stored values in
 * ContainerData depending on the activity's ContainerModifyType. It then attaches click handlers:
 * date pickers whose callbacks write the picked date back into the button text, Cancel to finish
 * the activity, Save to await the activity's Save, and a dialog for adding a container type. The
 * dates therefore live only as short date strings on the buttons until something reads them back.
 */
using Android.App;
using Android.Widget;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using static EvveDor.Mobile.Managers.Containers.Container;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Inventory.Container;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using System;

namespace EvveDor.Mobile.SydneyAndroid.Models
{
    /// <summary>
    /// Each property holds a view found by InitLayout, so the properties stay null until InitLayout
    /// has run against an activity whose layout contains those ids.
    /// </summary>
    public class ContainerForm
    {
        public Button AddNewContainerType { get; set; }
        public EditText Barcode { get; set; }
        public EditText ContainerName { get; set; }
        public EditText ContainerCount { get; set; }
        public EditText ContainerSize { get; set; }
        public EditText ContainerID { get; set; }
        public EditText CreatedBy { get; set; }
        public TextView ContainerLocation { get; set; }
        public RelativeLayout ContainerLocationLayout { get; set; }
        public TextView CustomFieldLabel { get; set; }
        public TextView ContainerCustomField1Label { get; set; }
        public TextView ContainerCustomField2Label { get; set; }
        public EditText CustomField { get; set; }
        public EditText ContainerOwnerFirstName { get; set; }
        public EditText ContainerOwnerLastName { get; set; }
        public EditText CustomFieldOne { get; set; }
        public EditText CustomFieldTwo { get; set; }
        public TextView Cancel { get; set; }
        public Spinner ContainerType { get; set; }
        public TextView EndDateLabel { get; set; }
        public CheckBox ExcludeRegualtoryFormat { get; set; }
        public Button ExpirationDate { get; set; }
        public Button EndDate { get; set; }
        public CheckBox Gas { get; set; }
        public CheckBox Liquid { get; set; }
        public CheckBox Mixture { get; set; }
        public LinearLayout NineOFieldsLayout { get; set; }
        public CheckBox Pure { get; set; }
        public CheckBox PhysicalStatesCheckboxes { get; set; }
        public Spinner Pressure { get; set; }
        public LinearLayout PhysicalStatesLayout { get; set; }
        public CheckBox Solid { get; set; }
        public TextView Save { get; set; }
        public EditText SpecificGravity { get; set; }
        public Spinner Status { get; set; }
        public Button StartDate { get; set; }
        public CheckBox StorageLocationConfidential { get; set; }
        public Spinner Temperature { get; set; }
        public TextView TypeField { get; set; }
        public CheckBox TradeSecret { get; set; }
        public Toolbar Toolbar { get; set; }
        public TextView UomField { get; set; }
        public Spinner UnitofMeasure { get; set; }
        public EditText VaporDensity { get; set; }
        public EditText WeightInPounds { get; set; }
        /// <summary>
        /// FindViewById returns null when an id is absent from the activity's current content view,
        /// so this must run after the activity sets its layout, and before any code reads these
        /// properties.
        /// </summary>
        public void InitLayout(AddEditContainerActivity context)
        {
            Toolbar = context.FindViewById<Toolbar>(Resource.Id.AddEditContainerToolbar);
            ContainerName = context.FindViewById<EditText>(Resource.Id.ContainerName);
            ContainerCount = context.FindViewById<EditText>(Resource.Id.ContainerCount);
            ContainerSize = context.FindViewById<EditText>(Resource.Id.Size);
            Barcode = context.FindViewById<EditText>(Resource.Id.Barcode);
            CustomFieldLabel = context.FindViewById<TextView>(Resource.Id.CustomFieldLabel);
            CustomField = context.FindViewById<EditText>(Resource.Id.CustomField);
            WeightInPounds = context.FindViewById<EditText>(Resource.Id.WeightInPounds);
            SpecificGravity = context.FindViewById<EditText>(Resource.Id.SpecificGravity);
            VaporDensity = context.FindViewById<EditText>(Resource.Id.VaporDensity);
            TradeSecret = context.FindViewById<CheckBox>(Resource.Id.TradeSecret);
            StorageLocationConfidential = context.FindViewById<CheckBox>(Resource.Id.StorageLocationConfidential);
            ExcludeRegualtoryFormat = context.FindViewById<CheckBox>(Resource.Id.ExcludeRegulatoryFormat);
            ContainerType = context.FindViewById<Spinner>(Resource.Id.ContainerType);
            UnitofMeasure = context.FindViewById<Spinner>(Resource.Id.UnitsOfMeasure);
            Status = context.FindViewById<Spinner>(Resource.Id.Status);
            Pressure = context.FindViewById<Spinner>(Resource.Id.Pressure);
            Temperature = context.FindViewById<Spinner>(Resource.Id.Temperature);
            TypeField = context.FindViewById<TextView>(Resource.Id.ContainerTypeLabel);
            UomField = context.FindViewById<TextView>(Resource.Id.UnitOfMesureLabel);
            EndDateLabel = context.FindViewById<TextView>(Resource.Id.EndDateLabel);
            Gas = context.FindViewById<CheckBox>(Resource.Id.Gas);
            Liquid = context.FindViewById<CheckBox>(Resource.Id.Liquid);
            Solid = context.FindViewById<CheckBox>(Resource.Id.Solid);
            Pure = context.FindViewById<CheckBox>(Resource.Id.Pure);
            Mixture = context.FindViewById<CheckBox>(Resource.Id.Mixture);
            AddNewContainerType = context.FindViewById<Button>(Resource.Id.AddNewContainerType);
            NineOFieldsLayout = context.FindViewById<LinearLayout>(Resource.Id.container_nine_fields_layout);
            ContainerOwnerFirstName = context.FindViewById<EditText>(Resource.Id.ContainerOwnerFirstName);
            ContainerOwnerLastName = context.FindViewById<EditText>(Resource.Id.ContainerOwnerLastName);
            CustomFieldOne = context.FindViewById<EditText>(Resource.Id.CustomField1);
            CustomFieldTwo = context.FindViewById<EditText>(Resource.Id.CustomField2);
            ContainerCustomField1Label = context.FindViewById<TextView>(Resource.Id.ContainerCustomField1Label);
            ContainerCustomField2Label = context.FindViewById<TextView>(Resource.Id.ContainerCustomField2Label);
            ContainerLocation = context.FindViewById<TextView>(Resource.Id.ContainerLocation);
            ContainerLocationLayout = context.FindViewById<RelativeLayout>(Resource.Id.container_location_layout);

            // The menu must be inflated before Save and Cancel are looked up, because those two
            // views come from the menu and are searched for on the toolbar rather than on the
            // activity.
            Toolbar.InflateMenu(Resource.Menu.AddContainerModifyContainer);
            Toolbar.SetBackgroundResource(Resource.Drawable.header_cell);
            Save = Toolbar.FindViewById<TextView>(Resource.Id.AddContainerModifyContainerToolbarSave);
            Cancel = Toolbar.FindViewById<TextView>(Resource.Id.AddEditContainerToolbarCancel);
            StartDate = context.FindViewById<Button>(Resource.Id.StartDate);
            ExpirationDate = context.FindViewById<Button>(Resource.Id.ExpirationDate);
            EndDate = context.FindViewById<Button>(Resource.Id.EndDate);

            // Start date defaults to today for Add; for any other mode it shows the stored
            // start_date, falling back to today when that is null.
            string date = DateTime.Today.ToShortDateString();
            if (context.ContainerModifyType != AddEditContainerActivity.AddModifyTypes.Add)
            {
                date = ContainerData.start_date != null ? ((DateTime)ContainerData.start_date).ToShortDateString() : DateTime.Today.ToShortDateString();
            }
            StartDate.Text = date;
            StartDate.Click += delegate
            {
                // DatePickerDialog takes a zero-based month, so the current month is reduced by
                // one, for example March (3) is passed as 2. The dialog always opens on today, not
                // on the date currently shown on the button.
                var pickerDateDailog = new DatePickerDialog(context, StartDateSet, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);
                pickerDateDailog.Show();
            };

            // Unlike the start and end dates, the expiration date starts empty for Add and stays
            // empty when the stored expiration_date is null, so a blank button text means no
            // expiration date was chosen.
            string expirationDate = string.Empty;
            if (context.ContainerModifyType != AddEditContainerActivity.AddModifyTypes.Add)
            {
                expirationDate = ContainerData.expiration_date != null ? ((DateTime)ContainerData.expiration_date).ToShortDateString() : string.Empty;
            }
            ExpirationDate.Text = expirationDate;
            ExpirationDate.Click += delegate
            {
                var pickerDateDailog = new DatePickerDialog(context, ExpirationDateSet, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);
                pickerDateDailog.Show();
            };

            // End date follows the same rule as the start date: today for Add, otherwise the
            // stored end_date or today when that is null.
            string endDate = DateTime.Today.ToShortDateString();
            if (context.ContainerModifyType != AddEditContainerActivity.AddModifyTypes.Add)
            {
                endDate = ContainerData.end_date != null ? ((DateTime)ContainerData.end_date).ToShortDateString() : DateTime.Today.ToShortDateString();
            }
            EndDate.Text = endDate;
            EndDate.Click += delegate
            {
                var pickerDateDailog = new DatePickerDialog(context, EndDateSet, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);
                pickerDateDailog.Show();
            };

            // Cancel finishes the activity straight away, with no prompt and no save.
            Cancel.Click += delegate
            {
                context.Finish();
            };

            // The button for adding a new container type is shown only in Add mode; for every
            // other mode it is removed from the layout with Gone, so it takes no space.
            if (context.ContainerModifyType != AddEditContainerActivity.AddModifyTypes.Add)
            {
                AddNewContainerType.Visibility = Android.Views.ViewStates.Gone;
            }

            // Opens the helper dialog with a reference to this activity. The activity reference
            // passed in lets the dialog act on the screen that opened it.
            AddNewContainerType.Click += delegate
            {
                new DialogFragmentHelper(context) { DialogID = 30, AddEditContainerActivity = context }.Show(context.SupportFragmentManager, null);
            };

            // Saving is delegated entirely to the activity; this form only forwards the click and
            // awaits the result.
            Save.Click += async delegate
            {
                await context.Save();
            };

            // The generic custom field and its label are always hidden once setup finishes,
            // whatever the mode; the two numbered custom fields are left as the layout defines
            // them.
            CustomFieldLabel.Visibility = Android.Views.ViewStates.Gone;
            CustomField.Visibility = Android.Views.ViewStates.Gone;
        }

        /// <summary>
        /// Each of the three date handlers overwrites its button text with the picked date in the
        /// current culture's short date format. Code that reads the date back from the text must
        /// parse it with that same culture.
        /// </summary>
        private void EndDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            EndDate.Text = e.Date.ToShortDateString();
        }

        private void ExpirationDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            ExpirationDate.Text = e.Date.ToShortDateString();
        }

        private void StartDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            StartDate.Text = e.Date.ToShortDateString();
        }
    }
}
