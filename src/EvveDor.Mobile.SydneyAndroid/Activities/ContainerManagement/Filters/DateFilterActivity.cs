/*
 * Edits one of three from/to string pairs on App.SearchFilterHelperFactory, chosen by the
 * "ActivityDateType" intent extra. Three matching switches map that type to the screen title, the
 * stored values and the fields to write, and each switch falls back to the start date. Tapping a
 * field opens a DatePickerDialog. Save accepts only two parseable dates with to not earlier than
 * from, while Clear writes null to both, so each pair is always set or cleared as a whole.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Factories.Helpers.Containers;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Filters
{
    /// <summary>
    /// A from/to date range for one of the date filters of the container search (start, end or
    /// expiration date). Save keeps the range, Clear removes it.
    /// </summary>
    [Activity(Label = "Date", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class DateFilterActivity : BaseActivity
    {
        /// <summary>
        /// The int extra is cast to this enum; every switch below treats anything other than
        /// EndDate or ExpirationDate as StartDate.
        /// </summary>
        public enum ActivityDateType
        {
            StartDate,
            EndDate,
            ExpirationDate
        }

        ActivityDateType DateType { get; set; }
        EditText FromDate { get; set; }
        EditText ToDate { get; set; }
        Button SaveButton { get; set; }
        Button ClearButton { get; set; }

        #region Initialize

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ContainerSearchDateFilter);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                // A missing extra gives StartDate.
                DateType = (ActivityDateType)Intent.GetIntExtra("ActivityDateType", (int)ActivityDateType.StartDate);
                // The title reuses the factory's filter-title constant, the same constant
                // GetFilterValue uses to name the row.
                SupportActionBar.Title = GetTitleText();

                FromDate = FindViewById<EditText>(Resource.Id.selectFromDate);
                ToDate = FindViewById<EditText>(Resource.Id.selectToDate);
                SaveButton = FindViewById<Button>(Resource.Id.save);
                ClearButton = FindViewById<Button>(Resource.Id.removeBtn);

                // A pair that was never set or was cleared is null and shows as empty text.
                FromDate.Text = GetSelectedFrom() ?? "";
                ToDate.Text = GetSelectedTo() ?? "";

                FromDate.Click += delegate { ShowDatePicker(FromDate); };
                ToDate.Click += delegate { ShowDatePicker(ToDate); };
                SaveButton.Click += delegate { SaveRange(); };
                ClearButton.Click += delegate { ClearRange(); };
            }
            catch (Exception) { }
        }

        private string GetTitleText()
        {
            switch (DateType)
            {
                case ActivityDateType.EndDate:
                    return SearchFilterHelperFactory.EndDate;
                case ActivityDateType.ExpirationDate:
                    return SearchFilterHelperFactory.ExpirationDate;
                default:
                    return SearchFilterHelperFactory.StartDate;
            }
        }

        #endregion

        #region Dates

        /// <summary>
        /// Opens on the field's current date, or today when the text does not parse. Android's
        /// picker counts months from 0, so 15 March is passed as (year, 2, 15); the chosen date is
        /// written back as a culture-dependent short date string.
        /// </summary>
        private void ShowDatePicker(EditText field)
        {
            DateTime date = DateTime.TryParse(field.Text, out DateTime current) ? current : DateTime.Today;
            DatePickerDialog dialog = new DatePickerDialog(this, (sender, e) =>
            {
                field.Text = e.Date.ToShortDateString();
            }, date.Year, date.Month - 1, date.Day);
            dialog.Show();
        }

        private void SaveRange()
        {
            // Empty text fails TryParse, so both fields must be filled.
            if (!DateTime.TryParse(FromDate.Text, out DateTime from) || !DateTime.TryParse(ToDate.Text, out DateTime to))
            {
                Toast.MakeText(this, "Please select both a from and a to date.", ToastLength.Short).Show();
                return;
            }

            // Equal dates pass, so a one-day range is allowed.
            if (to < from)
            {
                Toast.MakeText(this, "The to date must be the same as or later than the from date.", ToastLength.Short).Show();
                return;
            }

            // Stored as short date strings, without a time part, in the same form ShowDatePicker
            // and DateTime.TryParse use when the screen is reopened.
            SetSelected(from.ToShortDateString(), to.ToShortDateString());
            Finish();
        }

        private void ClearRange()
        {
            // Nulls count as unset for CountSelectedFilters and DateRange, both of which test with
            // IsNullOrEmpty.
            SetSelected(null, null);
            Finish();
        }

        /// <summary>
        /// Reads the from value of the pair chosen by DateType.
        /// </summary>
        private string GetSelectedFrom()
        {
            SearchFilterHelperFactory filters = App.SearchFilterHelperFactory;
            switch (DateType)
            {
                case ActivityDateType.EndDate:
                    return filters.SelectedFromEndDate;
                case ActivityDateType.ExpirationDate:
                    return filters.SelectedFromExpirationDate;
                default:
                    return filters.SelectedFromStartDate;
            }
        }

        /// <summary>
        /// Reads the to value of the pair chosen by DateType.
        /// </summary>
        private string GetSelectedTo()
        {
            SearchFilterHelperFactory filters = App.SearchFilterHelperFactory;
            switch (DateType)
            {
                case ActivityDateType.EndDate:
                    return filters.SelectedToEndDate;
                case ActivityDateType.ExpirationDate:
                    return filters.SelectedToExpirationDate;
                default:
                    return filters.SelectedToStartDate;
            }
        }

        /// <summary>
        /// Writes both ends together, so the pair is never left half updated.
        /// </summary>
        private void SetSelected(string from, string to)
        {
            SearchFilterHelperFactory filters = App.SearchFilterHelperFactory;
            switch (DateType)
            {
                case ActivityDateType.EndDate:
                    filters.SelectedFromEndDate = from;
                    filters.SelectedToEndDate = to;
                    break;
                case ActivityDateType.ExpirationDate:
                    filters.SelectedFromExpirationDate = from;
                    filters.SelectedToExpirationDate = to;
                    break;
                default:
                    filters.SelectedFromStartDate = from;
                    filters.SelectedToStartDate = to;
                    break;
            }
        }

        #endregion

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up leaves without saving; the stored range is changed only by Save or Clear.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
