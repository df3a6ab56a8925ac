/*
 * Searches for scan results by a typed barcode or UPC and keeps a per-user list of the last ten
 * distinct search terms. Search hides the keyboard, then queries the server when online, after
 * refreshing the user role and container properties. Offline, it searches the locally saved
 * barcodes instead. A search that completes without an exception is added to the recent list even
 * when it finds nothing. A non-empty result list is serialized to JSON and handed to
 * ScanResultsHistoryActivity as a barcode-search caller. The recent list is stored in shared
 * preferences, and SaveRecentSearch edits the adapter's SearchHistory in place before notifying
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Preference;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.SydneyAndroid.Adapters.Scan;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using Newtonsoft.Json;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Scan
{
    /// <summary>
    /// Manual search by a container barcode or a product's UPC, with the user's recent search terms.
    /// </summary>
    [Activity(
               Label = "Barcode Search",
               Theme = "@style/CustomActionBarTheme",
               ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
               )]
    public class BarcodeSearchActivity : BaseActivity
    {
        /// <summary>
        /// Upper bound on stored terms; SaveRecentSearch trims anything past it.
        /// </summary>
        const int MaxRecentSearches = 10;

        EditText SearchTerm { get; set; }
        View SearchHistoryContainer { get; set; }
        ListView RecentSearchHistory { get; set; }
        RecentSearchAdapter RecentSearchAdapter { get; set; }

        /// <summary>
        /// Adding the CUID keeps the recent-search histories of different users apart.
        /// </summary>
        string RecentSearchKey => "RecentBarcodeSearch_" + CUID;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.BarcodeSearch);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            SupportActionBar.Title = "Barcode Search";

            SearchTerm = FindViewById<EditText>(Resource.Id.searchTerm);
            SearchHistoryContainer = FindViewById<View>(Resource.Id.searchHistoryContainer);
            RecentSearchHistory = FindViewById<ListView>(Resource.Id.recentSearchHistory);

            SearchTerm.EditorAction += (sender, e) =>
            {
                // Only the Search and Done IME actions run a search; other actions stay unhandled.
                e.Handled = false;
                if (e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Done)
                {
                    e.Handled = true;
                    Search(SearchTerm.Text);
                }
            };

            RecentSearchAdapter = new RecentSearchAdapter(this, GetRecentSearches());
            RecentSearchHistory.Adapter = RecentSearchAdapter;
            RecentSearchHistory.ItemClick += (sender, e) =>
            {
                // Tapping a recent term fills the field and searches it at once, which also moves
                // it to the top of the list.
                var term = RecentSearchAdapter[e.Position];
                SearchTerm.Text = term;
                Search(term);
            };
            ShowRecentSearches();

            App.EventRepository.SaveEventAsync(new EventTracker
            {
                datetime = DateTime.UtcNow,
                Online = CheckNetworkConnectivity(),
                PageId = (int)EventTracker.MobilePageId.Manualbarcodesearch,
                TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.PageView
            });
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        async void Search(string term)
        {
            // Null or whitespace-only input returns silently, with no toast.
            term = term?.Trim();
            if (string.IsNullOrEmpty(term))
                return;

            var imm = (InputMethodManager)GetSystemService(InputMethodService);
            imm?.HideSoftInputFromWindow(SearchTerm.WindowToken, HideSoftInputFlags.NotAlways);

            try
            {
                ShowProgressbar(true, "", "Searching...");

                List<ScanResult> results;
                if (CheckNetworkConnectivity())
                {
                    // Online, the user role and container properties are refreshed before the
                    // server search. Offline skips both and reads only barcodes saved for this
                    // CUID.
                    await UpdateUserRole();
                    await GetContainerProps();
                    results = await App.BarcodeManager.ManualBarcodesSearch(term);
                }
                else
                {
                    results = await App.DocumentsRepository.SearchSavedBarcodes(CUID, term);
                }

                // The term is saved before the empty-result check, so terms that find nothing are
                // still remembered.
                SaveRecentSearch(term);

                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = CheckNetworkConnectivity(),
                    PageId = (int)EventTracker.MobilePageId.Manualbarcodesearch,
                    TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.ManualBarcodeSearch
                });

                ShowProgressbar(false, "", "Searching...");

                if (results == null || results.Count == 0)
                {
                    Toast.MakeText(this, "No results found for " + term + ".", ToastLength.Long).Show();
                    return;
                }

                var intent = new Intent(this, typeof(ScanResultsHistoryActivity));
                // Results travel as JSON in the intent; ScanResultsHistoryActivity reads
                // ScanResults, ActivityCaller and Searchterm from it.
                intent.PutExtra("ScanResults", JsonConvert.SerializeObject(results));
                intent.PutExtra("ActivityCaller", (int)ScanResultsHistoryActivity.Caller.BarcodeSearch);
                intent.PutExtra("IsMultiScan", true);
                intent.PutExtra("Searchterm", term);
                StartActivity(intent);
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Searching...");
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Searching...");
                Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Long).Show();
            }
        }

        #region Recent searches

        List<string> GetRecentSearches()
        {
            var saved = PreferenceManager.GetDefaultSharedPreferences(this).GetString(RecentSearchKey, null);
            // A missing or empty preference yields a new empty list; otherwise the stored JSON is
            // read as a list of strings.
            return string.IsNullOrEmpty(saved) ? new List<string>() : JsonConvert.DeserializeObject<List<string>>(saved);
        }

        void SaveRecentSearch(string term)
        {
            var terms = RecentSearchAdapter.SearchHistory;
            // Matching terms are removed ignoring case, then the new term goes to the front.
            // Searching "abc" with ["ABC", "x"] gives ["abc", "x"]: one entry, with the new
            // casing.
            terms.RemoveAll(x => string.Equals(x, term, StringComparison.OrdinalIgnoreCase));
            terms.Insert(0, term);
            // With eleven terms after the insert, RemoveRange(10, 1) drops the oldest and ten
            // remain.
            if (terms.Count > MaxRecentSearches)
                terms.RemoveRange(MaxRecentSearches, terms.Count - MaxRecentSearches);

            // The whole list is written back as JSON under the per-user key.
            PreferenceManager.GetDefaultSharedPreferences(this).Edit().PutString(RecentSearchKey, JsonConvert.SerializeObject(terms)).Commit();
            RecentSearchAdapter.NotifyDataSetChanged();
            ShowRecentSearches();
        }

        void ShowRecentSearches()
        {
            // The history section is hidden whenever there are no terms, including on first use.
            SearchHistoryContainer.Visibility = RecentSearchAdapter.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        #endregion
    }
}
