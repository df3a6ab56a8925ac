/*
 * Offers a search box for the container list, prefilled with ContainerManagementFragment's static
 * SearchTerm. The list under the box shows the user's recent terms while the box is empty, and
 * server suggestions while text is typed and the device is online. Both kinds of list go through
 * the same adapter's RefreshData. Submitting with the keyboard's Search or Done key calls Search,
 * which hides the keyboard, stores a non-empty term for this user (CUID), hands the term and the
 * DoSearch flag to the fragment and finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Repositories.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement
{
    /// <summary>
    /// Search screen of the container list: the search bar with the user's recent searches under it
    /// (suggestions from the server while typing). Searching stores the term, hands it to the
    /// container list and goes back to it.
    /// </summary>
    [Activity(Label = "Search Containers", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SearchContainersActivity : BaseActivity
    {
        public EditText SearchBar { get; set; }
        ImageButton ClearSearchText { get; set; }
        RecyclerView SearchHistoryRecycler { get; set; }
        ContainerSearchAdapter ContainerSearchAdapter { get; set; }
        RecentContainerSearchRepository RecentContainerSearchRepository { get; set; }

        #region Initialize

        /// <summary>
        /// async void: the awaited load finishes after Android's OnCreate has returned, and its
        /// failures are swallowed by the catch below.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.SearchContainers);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                SearchBar = FindViewById<EditText>(Resource.Id.searchBar);
                ClearSearchText = FindViewById<ImageButton>(Resource.Id.clearSearchText);
                SearchHistoryRecycler = FindViewById<RecyclerView>(Resource.Id.recentSearchHistory);

                // The text is set before AfterTextChanged is attached, so the prefill does not
                // fetch suggestions.
                SearchBar.Text = ContainerManagementFragment.SearchTerm ?? "";
                SearchBar.EditorAction += HandleEditorAction;
                SearchBar.AfterTextChanged += HandleAfterTextChanged;

                // The clear button may be absent from the layout; clearing the text fires
                // AfterTextChanged, which reloads the recent searches.
                if (ClearSearchText != null)
                {
                    ClearSearchText.Click += delegate { SearchBar.Text = ""; };
                }

                RecentContainerSearchRepository = new RecentContainerSearchRepository();

                // Starts empty until LoadRecentSearches fills it.
                ContainerSearchAdapter = new ContainerSearchAdapter(this, new List<string>());
                SearchHistoryRecycler.SetLayoutManager(new LinearLayoutManager(this));
                SearchHistoryRecycler.SetAdapter(ContainerSearchAdapter);

                await LoadRecentSearches();
            }
            catch (Exception) { }
        }

        #endregion

        #region Search

        /// <summary>
        /// A null result gives an empty list; empty terms are dropped and the order is reversed, so
        /// terms stored as [a, b, c] show as [c, b, a].
        /// </summary>
        private async Task LoadRecentSearches()
        {
            var recent = await RecentContainerSearchRepository.GetAllSearchTerm(CUID);
            List<string> terms = recent == null
                ? new List<string>()
                : recent.Select(x => x.SearchTerm).Where(x => !string.IsNullOrEmpty(x)).Reverse().ToList();
            ContainerSearchAdapter.RefreshData(terms);
        }

        /// <summary>
        /// Duplicate suggestion texts are removed while first-seen order is kept. WebException is
        /// passed to ExceptionHandler, and any other error rises to HandleAfterTextChanged, which
        /// swallows it.
        /// </summary>
        private async Task LoadSuggestions(string term)
        {
            try
            {
                ICollection<ContainerSearchSuggestion> suggestions = await ApplicationStart.ContainerManager.GetSuggestions(term);

                // The user may have typed on while the server answered.
                if (SearchBar.Text != term)
                {
                    return;
                }

                List<string> items = suggestions == null
                    ? new List<string>()
                    : suggestions.Select(x => x.text).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();
                ContainerSearchAdapter.RefreshData(items);
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
        }

        /// <summary>
        /// The trimmed text decides which list to load, but the untrimmed text is passed on,
        /// because LoadSuggestions compares its term with SearchBar.Text exactly. When offline with
        /// text entered, the list is left as it was.
        /// </summary>
        private async void HandleAfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            try
            {
                string term = SearchBar.Text?.Trim();

                if (string.IsNullOrEmpty(term))
                {
                    await LoadRecentSearches();
                }
                else if (CheckNetworkConnectivity())
                {
                    await LoadSuggestions(SearchBar.Text);
                }
            }
            catch (Exception) { }
        }

        private void HandleEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Other editor actions stay unhandled, so the default keyboard behaviour applies.
            e.Handled = false;

            if (e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Done)
            {
                e.Handled = true;
                Search();
            }
        }

        /// <summary>
        /// Stores the term among the recent searches, asks the container list to search for it and goes back to the list.
        /// </summary>
        public async void Search()
        {
            try
            {
                // A null Text becomes "".
                string term = SearchBar.Text?.Trim() ?? "";

                InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                inputMethodManager?.HideSoftInputFromWindow(SearchBar.WindowToken, HideSoftInputFlags.NotAlways);

                // An empty term is not stored, but it is still handed on below, replacing the
                // fragment's previous term with "".
                if (!string.IsNullOrEmpty(term))
                {
                    await RecentContainerSearchRepository.InsertSearchTerm(term, CUID);
                }

                // The fragment reads these statics after this screen finishes; no search runs
                // here.
                ContainerManagementFragment.SearchTerm = term;
                ContainerManagementFragment.DoSearch = true;
                Finish();
            }
            catch (Exception) { }
        }

        #endregion

        #region Menu

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up leaves without changing the fragment's term or flag.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        #endregion
    }
}
