/*
 * Shows the container search's sort row and filter rows as one sectioned list, and then either
 * commits the picks or throws them away. The picker screens opened from the rows write straight
 * into the shared App.SearchFilterHelperFactory and ApplicationStart helper managers. For that
 * reason, every OnResume recounts the picked filters and rebuilds the rows from that shared state,
 * so a returning picker's choice appears at once. Apply clears SearchParam, asks the factory to
 * build the filter data and raises static flags on ContainerManagementFragment before finishing.
 * Cancel, the back key and the Up button all go through CancelSelectedFilters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Factories.Helpers.Containers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Helpers.Containers;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Filters;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Filters
{
    /// <summary>
    /// Sort and filters of the container search. Each row opens its picker (sort, product, location,
    /// product groups, status, dates); Apply turns the picks into search parameters and searches,
    /// Cancel (or back) drops the picks not applied yet.
    /// </summary>
    [Activity(Label = "Filters", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ContainerSearchFilterActivity : BaseActivity
    {
        /// <summary>
        /// Read from the int extra "ActivityCaller"; an intent without it gives None.
        /// </summary>
        public enum Caller
        {
            None,
            ContainerManagement
        }

        /// <summary>Set by the location pickers when a location was picked for the filter.</summary>
        public static bool UpdateLocation { get; set; }

        /// <summary>
        /// Set once in OnCreate; the int extra is cast as is, so a value outside the enum is kept
        /// unchanged.
        /// </summary>
        public Caller ActivityCaller { get; private set; }

        ListView FiltersList { get; set; }
        Button ApplyButton { get; set; }
        Button CancelButton { get; set; }
        ContainerSearchFiltersAdapter ContainerSearchFiltersAdapter { get; set; }
        ContainerSearchFiltersSectionAdapter ContainerSearchFiltersSectionAdapter { get; set; }

        #region Initialize

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Any failure while wiring the views is swallowed, so a missing view leaves the screen
            // partly set up instead of crashing it.
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ContainerFilters);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", (int)Caller.None);

                FiltersList = FindViewById<ListView>(Resource.Id.filtersList);
                ApplyButton = FindViewById<Button>(Resource.Id.save);
                CancelButton = FindViewById<Button>(Resource.Id.cancel);

                // Handlers are attached only here, in OnCreate, so they are not added again on
                // each resume.
                ApplyButton.Click += delegate { ApplyFilters(); };
                CancelButton.Click += delegate { CancelFilters(); };
            }
            catch (Exception) { }
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // The flag is cleared and the count is taken before the rows are rebuilt, so
                // FilterCount and the rows both reflect the factory's current picks.
                UpdateLocation = false;
                App.SearchFilterHelperFactory.FilterCount = CountSelectedFilters();
                BindFilters();
            }
            catch (Exception) { }
        }

        #endregion

        #region Rows

        /// <summary>
        /// Builds new adapters on every call; the section adapter wraps the row adapter together
        /// with the same rows and becomes the list's adapter.
        /// </summary>
        private void BindFilters()
        {
            Dictionary<FiltersCellData.Section, List<FiltersCellData>> rows = CreateRows();

            ContainerSearchFiltersAdapter = new ContainerSearchFiltersAdapter(this, rows);
            ContainerSearchFiltersSectionAdapter = new ContainerSearchFiltersSectionAdapter(this, ContainerSearchFiltersAdapter, rows);
            FiltersList.Adapter = ContainerSearchFiltersSectionAdapter;
        }

        /// <summary>
        /// Builds the Sort section with one row from GetSelectedSortItem, then the Filters section
        /// with one row per entry of FilterItems, in that order; a filter with nothing picked shows
        /// "".
        /// </summary>
        private Dictionary<FiltersCellData.Section, List<FiltersCellData>> CreateRows()
        {
            SearchFilterHelperFactory filters = App.SearchFilterHelperFactory;

            var rows = new Dictionary<FiltersCellData.Section, List<FiltersCellData>>();
            rows.Add(FiltersCellData.Section.Sort, new List<FiltersCellData>
            {
                new FiltersCellData(FiltersCellData.Section.Sort, filters.GetSelectedSortItem(), "")
            });

            var filterRows = new List<FiltersCellData>();
            foreach (SearchFilterItem item in filters.FilterItems)
            {
                switch (item.Title)
                {
                    case SearchFilterHelperFactory.Location:
                        // A location row carries the location name plus its ancestor path as a
                        // third value; when no location is picked, both are "".
                        filterRows.Add(new FiltersCellData(FiltersCellData.Section.Filters, item.Title,
                            filters.SelectedLocation?.name ?? "",
                            filters.SelectedLocation == null ? "" : GetLocationAncestors(filters.SelectedLocation)));
                        break;
                    default:
                        filterRows.Add(new FiltersCellData(FiltersCellData.Section.Filters, item.Title, GetFilterValue(item.Title)));
                        break;
                }
            }
            rows.Add(FiltersCellData.Section.Filters, filterRows);

            return rows;
        }

        /// <summary>
        /// Prefers ancestor_names; otherwise it turns location_ancestors "A | B | C" into "A &gt; B
        /// &gt; C", and gives "" when that is null too.
        /// </summary>
        private static string GetLocationAncestors(EvveDor.Mobile.Models.Locations location)
        {
            if (!string.IsNullOrEmpty(location.ancestor_names))
            {
                return location.ancestor_names;
            }
            return location.location_ancestors?.Replace(" | ", " > ") ?? "";
        }

        /// <summary>
        /// The value picked for a filter, applied or not yet applied.
        /// </summary>
        private static string GetFilterValue(string title)
        {
            // Product groups and statuses come from the ApplicationStart managers rather than the
            // factory; a null selection gives "", and two statuses "Active" and "Waste" give
            // "Active, Waste". Unlisted titles give "", and the location never reaches this
            // method.
            SearchFilterHelperFactory filters = App.SearchFilterHelperFactory;

            switch (title)
            {
                case SearchFilterHelperFactory.Product:
                    return filters.SelectedDocument?.product_name ?? "";
                case SearchFilterHelperFactory.ProductGroup:
                    var groups = ApplicationStart.ProductGroupsHelperManager.GetSelected();
                    return groups == null ? "" : string.Join(", ", groups.Select(x => x.description));
                case SearchFilterHelperFactory.Status:
                    var statuses = ApplicationStart.ContainerStatusHelperManager.GetSelected();
                    return statuses == null ? "" : string.Join(", ", statuses.Select(x => x.Text));
                case SearchFilterHelperFactory.StartDate:
                    return DateRange(filters.SelectedFromStartDate, filters.SelectedToStartDate);
                case SearchFilterHelperFactory.EndDate:
                    return DateRange(filters.SelectedFromEndDate, filters.SelectedToEndDate);
                case SearchFilterHelperFactory.ExpirationDate:
                    return DateRange(filters.SelectedFromExpirationDate, filters.SelectedToExpirationDate);
                default:
                    return "";
            }
        }

        /// <summary>
        /// Gives text only when both ends are set, for example "1/2/2024" and "1/9/2024" become
        /// "1/2/2024 - 1/9/2024"; a half range shows "".
        /// </summary>
        private static string DateRange(string from, string to)
        {
            return string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to) ? "" : from + " - " + to;
        }

        /// <summary>
        /// The number of filters picked (the sort is not a filter).
        /// </summary>
        private static int CountSelectedFilters()
        {
            // Adds at most one per filter kind, so the result ranges from 0 to 7; date filters are
            // counted by their from value, and an empty or null group or status selection does not
            // count.
            SearchFilterHelperFactory filters = App.SearchFilterHelperFactory;
            int count = 0;

            if (filters.SelectedDocument != null) count++;
            if (filters.SelectedLocation != null) count++;
            if (ApplicationStart.ProductGroupsHelperManager.GetSelected()?.Count > 0) count++;
            if (ApplicationStart.ContainerStatusHelperManager.GetSelected()?.Count > 0) count++;
            if (!string.IsNullOrEmpty(filters.SelectedFromStartDate)) count++;
            if (!string.IsNullOrEmpty(filters.SelectedFromEndDate)) count++;
            if (!string.IsNullOrEmpty(filters.SelectedFromExpirationDate)) count++;

            return count;
        }

        #endregion

        #region Apply / Cancel

        private void ApplyFilters()
        {
            // The fragment reads the two static flags after this screen finishes; this screen runs
            // no search itself.
            App.SearchFilterHelperFactory.SearchParam = null;
            App.SearchFilterHelperFactory.CreateFilterData();
            ContainerManagementFragment.DoSearch = true;
            ContainerManagementFragment.FromFilters = true;
            Finish();
        }

        private void CancelFilters()
        {
            App.SearchFilterHelperFactory.CancelSelectedFilters();
            Finish();
        }

        /// <summary>
        /// Skips the base behaviour so that leaving by the back key also drops the picks not yet
        /// applied.
        /// </summary>
        public override void OnBackPressed()
        {
            CancelFilters();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The Up arrow is handled like Cancel; any other menu item goes to the base class.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                CancelFilters();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        #endregion
    }
}
