/*
 * Shows a dialog for adding or editing one inventory data record: amount remaining, weight in
 * pounds and usage date. The NewInstance overloads create it. The edit overload also carries the
 * existing record, its position in the list and whether it is current. OnCreateView wires the
 * fields so that a change to the amount recomputes the weight through WeightInPoundsHelper unless
 * custom weight mode is on, a button toggles that mode, and each field validates as it changes.
 * Save validates all three fields, builds a new record, raises OnSaveClick with the edit flag and
 * position, then dismisses. A usage date must not match that of another record in
 * InventoryDataRecords.
 */
using System;
using System.Collections.Generic;

using AndroidX.Fragment.App;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.App;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using Google.Android.Material.TextField;
using static Android.Views.View;
using ContainerLibrary = EvveDor.Mobile.Models.Containers;
using Android.Text;
using Java.Util;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement
{
    public class AddEditInventoryDataDialogFragment : DialogFragment
    {
        /// <summary>
        /// Subscribers receive the finished record. With no subscriber, SaveClick does nothing and
        /// the dialog stays open.
        /// </summary>
        public EventHandler<InventoryDataAddEditCompleteArgs> OnSaveClick;
        private readonly bool IsEdit;
        private readonly int Position;
        private readonly string UnitOfMeasureType;
        private readonly decimal ConversionValue;
        private readonly DateTime StartDate;
        private readonly decimal SpecificGravity;
        private readonly decimal VaporDensity;
        private readonly bool IsCurrent;
        /// <summary>
        /// The record being edited, or null when adding. IsUniqueUsageDate compares against it by
        /// reference so that an edited record never clashes with its own date.
        /// </summary>
        private readonly InventoryDataRecord InventoryDataRecord;
        private readonly IList<ContainerLibrary.InventoryDataRecord> InventoryDataRecords;
        private Button CancelButton;
        private Button SaveButton;
        private Button ChangeWipButton;
        private EditText AmountRemainingEditText;
        private TextInputLayout AmountRemainingLayout;
        private EditText UsageDateEditText;
        private TextInputLayout UsageDateLayout;
        private EditText WeightInPoundsEditText;
        private TextInputLayout WeightInPoundsLayout;
        /// <summary>
        /// True when the user types the weight instead of having it computed from the amount.
        /// ChangeWipButton toggles it, and in edit mode it starts from the record's flag.
        /// </summary>
        private bool CustomCalculation;

        public AddEditInventoryDataDialogFragment() { }
        public AddEditInventoryDataDialogFragment(IList<ContainerLibrary.InventoryDataRecord> inventoryDataRecords, DateTime startDate, decimal vaporDensity, decimal specificGravity, string uomType, decimal conversionValue)
        {
            InventoryDataRecords = inventoryDataRecords;
            StartDate = startDate;
            UnitOfMeasureType = uomType;
            SpecificGravity = specificGravity;
            VaporDensity = vaporDensity;
            ConversionValue = conversionValue;
            IsEdit = false;
            CustomCalculation = false;
        }
        /// <summary>
        /// Edit mode takes the existing record, its index and whether it is current. The
        /// custom-weight mode starts from the record's is_weight_custom value.
        /// </summary>
        public AddEditInventoryDataDialogFragment(IList<ContainerLibrary.InventoryDataRecord> inventoryDataRecords, InventoryDataRecord inventoryDataRecord, DateTime startDate, decimal vaporDensity, decimal specificGravity, string uomType, decimal conversionValue, int position, bool isCurrent)
        {
            InventoryDataRecords = inventoryDataRecords;
            InventoryDataRecord = inventoryDataRecord;
            StartDate = startDate;
            UnitOfMeasureType = uomType;
            SpecificGravity = specificGravity;
            VaporDensity = vaporDensity;
            Position = position;
            ConversionValue = conversionValue;
            IsEdit = true;
            CustomCalculation = inventoryDataRecord.is_weight_custom;
            IsCurrent = isCurrent;
        }

        public static AddEditInventoryDataDialogFragment NewInstance(IList<ContainerLibrary.InventoryDataRecord> inventoryDataRecords, DateTime startDate, decimal vaporDensity, decimal specificGravity, string uomType, decimal conversionValue)
        {
            return new AddEditInventoryDataDialogFragment(inventoryDataRecords, startDate, vaporDensity, specificGravity, uomType, conversionValue);
        }
        public static AddEditInventoryDataDialogFragment NewInstance(IList<ContainerLibrary.InventoryDataRecord> inventoryDataRecords, InventoryDataRecord inventoryDataRecord, int position, DateTime startDate, decimal vaporDensity, decimal specificGravity, string uomType, decimal conversionValue, bool isCurrent)
        {
            return new AddEditInventoryDataDialogFragment(inventoryDataRecords, inventoryDataRecord, startDate, vaporDensity, specificGravity, uomType, conversionValue, position, isCurrent);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.AddEditInventoryDataDialogFragment, container);
            AmountRemainingEditText = view.FindViewById<EditText>(Resource.Id.amount_remaining_edittext);
            AmountRemainingLayout = view.FindViewById<TextInputLayout>(Resource.Id.amount_remaining_layout);
            WeightInPoundsEditText = view.FindViewById<EditText>(Resource.Id.weight_in_pounds_edittext);
            WeightInPoundsLayout = view.FindViewById<TextInputLayout>(Resource.Id.weight_in_pounds_layout);
            // The weight field can be edited only in custom mode. Otherwise it shows the computed
            // value.
            WeightInPoundsEditText.Enabled = CustomCalculation;
            UsageDateEditText = view.FindViewById<EditText>(Resource.Id.usage_date_edittext);
            UsageDateLayout = view.FindViewById<TextInputLayout>(Resource.Id.usage_date_layout);
            CancelButton = view.FindViewById<Button>(Resource.Id.cancel_button);
            SaveButton = view.FindViewById<Button>(Resource.Id.save_button);
            ChangeWipButton = view.FindViewById<Button>(Resource.Id.change_wip_button);
            ChangeWipButton.Text = GetWeightInPoundsButtonText(CustomCalculation);
            if (IsEdit)
            {
                // Position 0 is labelled as the initial record. Its amount and date are locked, so
                // only the weight can change, and only in custom mode.
                if (this.Position == 0)
                {
                    WeightInPoundsEditText.Hint = $"{view.Resources.GetString(Resource.String.weight_in_pounds_prompt)} (Initial)";
                    AmountRemainingEditText.Enabled = false;
                    UsageDateEditText.Enabled = false;
                }
                else if (IsCurrent)
                {
                    WeightInPoundsEditText.Hint = $"{view.Resources.GetString(Resource.String.weight_in_pounds_prompt)} (Current)";
                }
            }
            // These fields are filled before the TextChanged handlers below are attached, so the
            // initial values neither trigger validation nor recompute the weight. The formats keep
            // up to nine decimals for the amount and two for the weight; for example, 12.50m shows
            // as "12.5".
            AmountRemainingEditText.Text = IsEdit ? InventoryDataRecord.amount_remaining.ToString("0.#########") : "";
            WeightInPoundsEditText.Text = IsEdit ? InventoryDataRecord.weight_in_pounds.ToString("0.##") : "";
            UsageDateEditText.Text = IsEdit ? InventoryDataRecord.usage_date.ToShortDateString() : "";
            AmountRemainingEditText.TextChanged += (sender, e) =>
            {
                // Recomputes only when the amount passes validation and the weight is
                // system-calculated. A null result from the helper becomes 0, shown as "0".
                // Setting the weight text fires its own TextChanged handler, which revalidates the
                // weight.
                if (ValidateAmountRemaining() && !CustomCalculation)
                {
                    try
                    {
                        // For example, an amount text of "3.25" is converted to 3.25m and passed
                        // with the unit type, conversion value, specific gravity and vapor
                        // density, and the result is shown rounded to at most two decimals.
                        WeightInPoundsEditText.Text = WeightInPoundsHelper.CalculateWeightInPounds(Convert.ToDecimal(AmountRemainingEditText.Text), UnitOfMeasureType, ConversionValue, SpecificGravity, VaporDensity).GetValueOrDefault().ToString("0.##");
                    }
                    catch (FormatException)
                    {
                        // Amount text that cannot be parsed clears the weight instead of letting
                        // the exception leave the handler.
                        WeightInPoundsEditText.Text = "";
                    }
                    
                }
            };
            WeightInPoundsEditText.TextChanged += (sender, e) =>
            {
                ValidateWeightInPounds();
            };
            ChangeWipButton.Click += (sender, e) =>
            {
                CustomCalculation = !CustomCalculation;
                ChangeWipButton.Text = GetWeightInPoundsButtonText(CustomCalculation);

                // Switching to custom mode resets the weight to "0" and unlocks the field.
                // Switching back locks the field and recomputes the weight from the current
                // amount, clearing it if the amount cannot be parsed.
                if (CustomCalculation)
                {
                    WeightInPoundsEditText.Text = "0";
                    WeightInPoundsEditText.Enabled = CustomCalculation;
                }
                else
                {
                    WeightInPoundsEditText.Enabled = CustomCalculation;
                    try
                    {
                        WeightInPoundsEditText.Text = WeightInPoundsHelper.CalculateWeightInPounds(Convert.ToDecimal(AmountRemainingEditText.Text), UnitOfMeasureType, ConversionValue, SpecificGravity, VaporDensity).GetValueOrDefault().ToString("0.##");
                    }
                    catch (FormatException)
                    {
                        WeightInPoundsEditText.Text = "";
                    }
                }
            };
            UsageDateEditText.Click += (sender, e) =>
            {
                // The picker opens on the date already in the field, or on today when the field is
                // empty.
                var date = DateTime.Now;

                if (!string.IsNullOrEmpty(UsageDateEditText.Text))
                {
                    date = Convert.ToDateTime(UsageDateEditText.Text);
                }

                // Android's DatePickerDialog and Java's GregorianCalendar use zero-based months,
                // hence Month - 1; March (3) is passed as 2.
                DatePickerDialog dlg = new DatePickerDialog(Context, UsageDateSet, date.Year, date.Month - 1, date.Day);
                GregorianCalendar maxDate = new GregorianCalendar(DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                // Limiting the picker to today means a future usage date cannot be picked.
                dlg.DatePicker.MaxDate = maxDate.TimeInMillis;
                dlg.Show();
            };
            UsageDateEditText.TextChanged += (sender, e) =>
            {
                ValidateUsageDate();
            };
            SaveButton.Click += (sender, e) =>
            {
                SaveClick();
            };
            CancelButton.Click += (sender, e) =>
            {
                this.Dismiss();
            };

            return view;
        }
        private string GetWeightInPoundsButtonText(bool isCustom)
        {
            return this.Context.Resources.GetString(isCustom ? Resource.String.use_system_calculation : Resource.String.use_custom_calculation);
        }
        /// <summary>
        /// Builds a new record from the field values rather than changing the edited one. It passes
        /// IsEdit and Position so the subscriber can tell whether to replace the item at that index
        /// or add a new one, and it dismisses only after the handler returns.
        /// </summary>
        private void SaveClick()
        {
            if (this.OnSaveClick != null)
            {
                if (Validate())
                {
                    // The usage date falls back to the current time when the field is empty,
                    // although Validate has already rejected an empty date.
                    InventoryDataAddEditCompleteArgs e = new InventoryDataAddEditCompleteArgs(new ContainerLibrary.InventoryDataRecord
                    {
                        amount_remaining = EditTextHelper.GetEditTextDecimal(AmountRemainingEditText),
                        weight_in_pounds = EditTextHelper.GetEditTextDecimal(WeightInPoundsEditText),
                        is_weight_custom = CustomCalculation,
                        usage_date = !string.IsNullOrEmpty(UsageDateEditText.Text) ? Convert.ToDateTime(UsageDateEditText.Text) : DateTime.Now
                    }, IsEdit, Position);
                    this.OnSaveClick(this, e);
                    this.Dismiss();
                }
            }
        }
        /// <summary>
        /// Returns false if another record in the list has exactly the same DateTime.
        /// DateTime.Equals compares ticks, so a date parsed from a short date string (midnight)
        /// matches only records stored at midnight of that day. In add mode InventoryDataRecord is
        /// null, so every record in the list is compared.
        /// </summary>
        private bool IsUniqueUsageDate(DateTime dateTime)
        {
            //Check to see if the selected date is already used by another Inventory Record.
            foreach (ContainerLibrary.InventoryDataRecord record in InventoryDataRecords)
            {
                if (!object.ReferenceEquals(InventoryDataRecord, record) && DateTime.Equals(dateTime, record.usage_date))
                {
                    return false;
                }
            }
            return true;
        }
        private bool ValidateAmountRemaining()
        {
            // Flags the field when it is empty or when the helper returns true for the trimmed
            // text with 8 as the place count.
            if (string.IsNullOrEmpty(AmountRemainingEditText.Text) || Miscellaneous.ValidateDecimalPlaces(AmountRemainingEditText.Text.Trim(), 8))
            {
                AmountRemainingLayout.Error = "Please enter a number with up to eight decimal places.";
                AmountRemainingLayout.ErrorEnabled = true;
                return false;
            }
            AmountRemainingLayout.ErrorEnabled = false;
            return true;
        }
        private bool ValidateUsageDate()
        {
            // An empty date is rejected first, so Convert.ToDateTime below only ever receives
            // non-empty text.
            if (string.IsNullOrEmpty(UsageDateEditText.Text))
            {
                UsageDateLayout.ErrorEnabled = true;
                UsageDateLayout.Error = "This field is required.";
                return false;
            }
            else if (!IsUniqueUsageDate(Convert.ToDateTime(UsageDateEditText.Text)))
            {
                UsageDateLayout.ErrorEnabled = true;
                UsageDateLayout.Error = "There is an existing record for this date, select a different date.";
                return false;
            }
            else
            {
                UsageDateLayout.ErrorEnabled = false;
            }
            return true;
        }
        private bool ValidateWeightInPounds()
        {
            // Same pattern as the amount check, with 2 as the place count.
            if (string.IsNullOrEmpty(WeightInPoundsEditText.Text) || Miscellaneous.ValidateDecimalPlaces(WeightInPoundsEditText.Text.Trim(), 2))
            {
                WeightInPoundsLayout.ErrorEnabled = true;
                WeightInPoundsLayout.Error = "Please enter a number with up to two decimal places.";
                return false;
            }
            WeightInPoundsLayout.ErrorEnabled = false;
            return true;
        }
        private bool Validate()
        {
            // Each validator is called before the &&, so all three run and show their errors even
            // after an earlier one fails. The result is true only if all three pass.
            bool allValidated = ValidateUsageDate();
            allValidated = ValidateAmountRemaining() && allValidated;
            allValidated = ValidateWeightInPounds() && allValidated;

            return allValidated;
        }
        /// <summary>
        /// The picker callback writes the short date, and the TextChanged handler then validates
        /// it, including the uniqueness check.
        /// </summary>
        private void UsageDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            UsageDateEditText.Text = e.Date.ToShortDateString();
        }
        /// <summary>
        /// Event data for OnSaveClick: the new record plus the edit flag and list position copied
        /// from the dialog. Position is 0 in add mode because the add constructor never sets it.
        /// </summary>
        public class InventoryDataAddEditCompleteArgs : EventArgs
        {
            private readonly InventoryDataRecord _inventoryDataRecord;
            private readonly bool _isEdit;
            private readonly int _position;
            public InventoryDataAddEditCompleteArgs(InventoryDataRecord inventoryDataRecord, bool isEdit, int position)
            {
                _inventoryDataRecord = inventoryDataRecord;
                _isEdit = isEdit;
                _position = position;
            }

            public InventoryDataRecord InventoryDataRecord
            {
                get
                {
                    return _inventoryDataRecord;
                }
            }
            public bool IsEdit
            {
                get
                {
                    return _isEdit;
                }
            }
            public int Position
            {
                get
                {
                    return _position;
                }
            }
        }
    }
}
