/*
 * Drives a product document search screen. OnCreateView inflates the layout, and GetViewElement
 * wires up the search bar, the category popup, the clear button and the add-to-ebinder toolbar.
 * Search then builds SearchParameters from the bar text, the chosen category, the narrow filters
 * and the stored sort choice, and fetches one page through the search manager. On the first
 * results it creates the card fragment; after that it refreshes that fragment's adapter. Selection
 * counts come back through UpdateSelectedCount, which shows or hides the add toolbar, and
 * AddSelectedDocuments either opens location selection or adds the documents directly. Static
 * flags let other screens request a search for a given term, or a refresh when the user returns.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Interfaces.EvveDorSearch;
using EvveDor.Mobile.Managers.EvveDorSearch;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.EvveDorSearch;
using EvveDor.Mobile.Models.EvveDorSearch.Helpers;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.EvveDorSearch;
using EvveDor.Mobile.Settings;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.WebServices;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Timers;
using Android.Graphics;
using Timer = System.Timers.Timer;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;
using static Android.Widget.TextView;
using SearchParameters = EvveDor.Mobile.Models.EvveDorSearch.SearchParameters;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch
{
    /// <summary>
    /// The text watcher is used only to reveal the clear button. The Search keyboard action itself
    /// is handled through the EditorAction event in HandleEditorAction.
    /// </summary>
    public class EvveDorSearchFragment : BaseFragment, ITextWatcher, TextView.IOnEditorActionListener
    {
        #region Constructor
        /// <summary>
        /// MyContext is not assigned here, yet every lifecycle method below reads it, so a usable
        /// instance comes from the activity constructor or NewInstance.
        /// </summary>
        public EvveDorSearchFragment()
        {

        }

        /// <summary>
        /// The activity is the source of network state, progress display, the current user, the API
        /// credentials and the selected category for all methods below.
        /// </summary>
        public EvveDorSearchFragment(NavigationDrawerActivity context)
        {
            this.MyContext = context;
        }
        #endregion

        #region Properties
        public Toolbar AddToEbinderToolbar { get; set; }

        public Button AddToEbinderButton { get; set; }

        public AddDocumentHelper AddDocumentHelper { get; set; }

        RelativeLayout CategoryLayout { get; set; }

        PopupMenu CategoriesMenu { get; set; }

        ImageButton ClearSearchText { get; set; }

        /// <summary>
        /// Set in AddSelectedDocuments before AddDocumentToEbinder reads it, so the direct-add path
        /// depends on that earlier fetch.
        /// </summary>
        Settings.Settings.AddDocumentDestination DocumentDestination { get; set; }

        /// <summary>
        /// Looked up by Type in HasFilter, GetSelectedFilter and RemoveFilter, and handed to each
        /// new SearchParameters in InitSearchParams.
        /// </summary>
        public List<NarrowFilters> NarrowFilters { get; set; } = new List<NarrowFilters>();

        /// <summary>
        /// Static, so it is shared across instances. It is only read when FromEbinderNullResult is
        /// true.
        /// </summary>
        public static string EbinderSearchTerm { get; set; }

        /// <summary>
        /// Checked in OnActivityCreated to run an immediate search, and cleared there once that
        /// search has finished.
        /// </summary>
        public static bool FromEbinderNullResult { get; set; } = false;

        public ProgressBar LoadingDocument { get; set; }

        public RecyclerView EvveDorSearchrRecyclerView { get; set; }

        public EvveDorSearchCardFragment EvveDorSearchCardFragment { get; set; }

        public View EvveDorSearchView { get; set; }

        public SearchParameters SearchParam { get; set; } = new SearchParameters();

        LinearLayout RightToKnowLayout { get; set; }

        /// <summary>
        /// Static flag read and cleared in OnStart to resync the list's added and selected state.
        /// </summary>
        public static bool RequireRefresh { get; set; } = false;

        TextView SelectedCategoryText { get; set; }

        public SearchParameters.SortField SortFieldId { get; set; } = SearchParameters.SortField.ProductNameAsc;

        public bool SortFieldSelected { get; set; } = false;

        Toolbar SearchToolbar { get; set; }

        public TextView SearchResultCount { get; set; }

        public EditText SearchBar { get; set; }

        public Settings.Settings.AddDocumentsOptions AddDocumentsOption { get; set; }

        /// <summary>
        /// Holds the total from the last successful search so UpdateSelectedCount can redraw the
        /// label without refetching.
        /// </summary>
        public int TotalResultCount { get; set; }
        #endregion

        #region Functions
        /// <summary>
        /// Only ever shows the clear button. Hiding it again is left to the clear button's own
        /// click handler, so empty text does not hide it here.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            if (!string.IsNullOrEmpty(s.ToString()))
                ClearSearchText.Visibility = ViewStates.Visible;
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {

        }

        /// <summary>
        /// Selecting a category only records it on the activity. The next Search picks it up
        /// through InitSearchParams; nothing is searched at this point.
        /// </summary>
        void DisplayCategoryMenu()
        {
            //Disable, to stop multi menu load upon click
            CategoryLayout.Enabled = false;

            // A previous popup is dismissed and disposed so only one category menu exists at a
            // time.
            if (CategoriesMenu != null)
            {
                CategoriesMenu.Dismiss();
                CategoriesMenu.Dispose();
            }
            // The popup is anchored to the category area and aligned to its start edge.
            CategoriesMenu = new PopupMenu(MyContext, CategoryLayout, (int)GravityFlags.Start);
            CategoriesMenu.Inflate(Resource.Menu.categories);

            CategoriesMenu.MenuItemClick += (sender, e) =>
            {
                // Item ids not matched here leave both the label and the activity's CategoryID
                // unchanged.
                switch (e.Item.ItemId)
                {
                    case Resource.Id.action_all_categories:
                        SelectedCategoryText.Text = "All Categories";
                        MyContext.CategoryID = SearchParameters.SearchCategoryID.AllCategories;
                        break;
                    case Resource.Id.action_product_name:
                        SelectedCategoryText.Text = "Product Name";
                        MyContext.CategoryID = SearchParameters.SearchCategoryID.ProductName;
                        break;
                    case Resource.Id.action_product_code:
                        SelectedCategoryText.Text = "Product Code";
                        MyContext.CategoryID = SearchParameters.SearchCategoryID.ProductCode;
                        break;
                    case Resource.Id.action_manufacturer:
                        SelectedCategoryText.Text = "Manufacturer";
                        MyContext.CategoryID = SearchParameters.SearchCategoryID.Manufacturer;
                        break;
                    case Resource.Id.action_cas:
                        SelectedCategoryText.Text = "Product CAS #";
                        MyContext.CategoryID = SearchParameters.SearchCategoryID.Cas;
                        break;
                }
            };

            CategoriesMenu.Show();
            // Show does not wait for a choice, so the layout is re-enabled as soon as the popup is
            // on screen.
            CategoryLayout.Enabled = true;
        }

        /// <summary>
        /// Must run before anything else touches the view fields. Each toolbar menu is inflated
        /// before items inside it are looked up, for example the add button after add_ebinder_menu.
        /// </summary>
        void GetViewElement(View evvedorSearchView)
        {
            EvveDorSearchrRecyclerView = evvedorSearchView.FindViewById<RecyclerView>(Resource.Id.evvedorSearch);
            SearchToolbar = evvedorSearchView.FindViewById<Toolbar>(Resource.Id.SearchToolbar);
            SearchToolbar.InflateMenu(Resource.Menu.search_toolbar_menu);
            SearchToolbar.SetBackgroundColor((Android.Graphics.Color)EvveDor.Mobile.Resources.Color.ToolbarColor);
            SearchResultCount = evvedorSearchView.FindViewById<TextView>(Resource.Id.searchResultCount);
            LoadingDocument = evvedorSearchView.FindViewById<ProgressBar>(Resource.Id.loadingResult);
            ConnectionToolbar = evvedorSearchView.FindViewById<Toolbar>(Resource.Id.connectionToolbar1);
            LoadingDocument.Visibility = ViewStates.Gone;

            SearchBar = SearchToolbar.FindViewById<EditText>(Resource.Id.searchViewEdittext);
            CategoryLayout = SearchToolbar.FindViewById<RelativeLayout>(Resource.Id.categoryLayout);
            ConnectionToolbar.InflateMenu(Resource.Menu.free_trial_menu);
            ConnectionText = ConnectionToolbar.FindViewById<TextView>(Resource.Id.connectionToolbarText);
            ClearSearchText = evvedorSearchView.FindViewById<ImageButton>(Resource.Id.clearSearchText);
            RightToKnowLayout = (LinearLayout)evvedorSearchView.FindViewById(Resource.Id.rightToKnowLayout);
            SelectedCategoryText = SearchToolbar.FindViewById<TextView>(Resource.Id.categoryText);
            AddToEbinderToolbar = evvedorSearchView.FindViewById<Toolbar>(Resource.Id.addEbinder);
            AddToEbinderToolbar.InflateMenu(Resource.Menu.add_ebinder_menu);
            AddToEbinderToolbar.SetBackgroundColor(Android.Graphics.Color.White);
            // The add toolbar starts hidden and only appears once UpdateSelectedCount reports at
            // least one selection.
            HideShowAddToEbinder(true);
            AddToEbinderButton = AddToEbinderToolbar.FindViewById<Button>(Resource.Id.addEbinder_add);

            CategoryLayout.Visibility = ViewStates.Visible;

            // Handlers attach to the freshly inflated views, so each new view gets its own set.
            CategoryLayout.Click += (a, b) =>
            {
                DisplayCategoryMenu();
            };


            AddToEbinderButton.Click += (a, b) =>
            {
                //Add document
                AddSelectedDocuments();
            };
        }

        /// <summary>
        /// The user must be online. The method refreshes the user role, fetches the document
        /// destination, then asks the helper for a workflow from the user's permissions and viewer
        /// flag. OpenLocation hands the selection to the location screen; any other scenario adds
        /// directly. AddDocumentToEbinder is not awaited, so the event log line can run before the
        /// add completes.
        /// </summary>
        async void AddSelectedDocuments()
        {
            if (!this.MyContext.CheckNetworkConnectivity())
            {
                Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            try
            {
                MyContext.ShowProgressbar(true);
                await MyContext.UpdateUserRole();

                this.DocumentDestination = await new SettingsService().GetDocumentDestination(MyContext.APIID, MyContext.APIKEY);

                //Add DocumentWorkFlowScenario
                AddDocumentHelper.WorkFlowScenario WorkFlowScenario = await AddDocumentHelper.EvvedorSearchScenario(MyContext.CurrentUser.UserRole.permissions, MyContext.CurrentUser.IsViewer);

                // The progress bar is hidden before branching; AddDocumentToEbinder shows its own
                // while it works.
                MyContext.ShowProgressbar(false);
                if (WorkFlowScenario == AddDocumentHelper.WorkFlowScenario.OpenLocation)
                {
                    //Open Location screen
                    var intent = new Intent(MyContext, typeof(EvveDor.Mobile.SydneyAndroid.Activities.Locations.SelectLocationsActivity));
                    // The selected id set travels as a JSON string extra to the location screen.
                    intent.PutExtra("SelectedDocumentIds", JsonConvert.SerializeObject(AddDocumentHelper.SelectedDocumentIds));
                    //caller == 2 = msdson search
                    intent.PutExtra("ActivityCaller", 2);
                    MyContext.StartActivity(intent);
                }
                else
                {
                    AddDocumentToEbinder();
                }

                // Not awaited, so a logging failure does not hold up this method.
                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = MyContext.CheckNetworkConnectivity(), PageId = 28, TrackingEventId = 33 });
            }
            catch (WebException e)
            {
                MyContext.ShowProgressbar(false);
                ExceptionHandler ex = new ExceptionHandler();
                ex.HandleException(MyContext, e);
            }
            catch (Exception ex)
            {
                MyContext.ShowProgressbar(false);
            }
        }

        /// <summary>
        /// Adds with an empty location list and Search as the source, using the destination fetched
        /// by AddSelectedDocuments. It then refreshes the adapter's added state and recounts
        /// selections.
        /// </summary>
        async void AddDocumentToEbinder()
        {
            try
            {
                MyContext.ShowProgressbar(true);
                await MyContext.UpdateUserRole();
                AddToEbinderParameters spec = new AddToEbinderParameters();
                spec.location_Ids = new List<int>();
                spec.source_id = DocumentSourceID.Search;
                await AddDocumentHelper.AddDocumentToEbinder(spec, this.DocumentDestination);
                this.HideShowAddToEbinder(true);
                await EvveDorSearchCardFragment.EvveDorSearchAdapter.UpdateAddedDocuments();
                MyContext.ShowProgressbar(false);
                // Example: with 3 ids the toast reads "Added 3 documents."; with 1 it reads "Added
                // 1 document.".
                string message = $"{(AddDocumentHelper.SelectedDocumentIds.Count > 1 ? " documents." : " document.")}";
                // Recounted from the adapter's items rather than from SelectedDocumentIds, so the
                // label matches what the list marks as selected after the refresh.
                var SelectedCount = this.EvveDorSearchCardFragment.EvveDorSearchAdapter.EvveDorSearchResult.Where(x => x.selected).Count();
                this.UpdateSelectedCount(SelectedCount);
                Toast.MakeText(MyContext, $"Added {AddDocumentHelper.SelectedDocumentIds.Count}{message}", ToastLength.Short).Show();
                // Cleared only after the toast, because the toast reads the count of this set.
                AddDocumentHelper.SelectedDocumentIds = new HashSet<int>();
            }
            catch (WebException e)
            {
                MyContext.ShowProgressbar(false);
                ExceptionHandler ex = new ExceptionHandler();
                ex.HandleException(MyContext, e);
            }
            catch (Exception ex)
            {
                MyContext.ShowProgressbar(false);
            }
        }

        /// <summary>
        /// Returns the ID of the first filter with this Type as an int, or -1 when none exists.
        /// Convert.ToInt32 throws if that ID cannot be converted.
        /// </summary>
        public int GetSelectedFilter(string type)
        {
            return HasFilter(type) ? Convert.ToInt32(NarrowFilters.Find(x => x.Type == type).ID) : -1;
        }

        /// <summary>
        /// Leaving Handled false lets other editor actions keep their default behaviour; only the
        /// Search action starts a search, always from page 1.
        /// </summary>
        async void HandleEditorAction(object sender, EditorActionEventArgs e)
        {
            e.Handled = false;

            if (e.ActionId == Android.Views.InputMethods.ImeAction.Search)
            {
                await this.Search(1);
            }
        }

        /// <summary>
        /// Serves as a timer's elapsed handler, so the view changes are posted to the UI thread.
        /// The timer is stopped and disposed so the toolbar is hidden once, and the list margin is
        /// then recomputed for the hidden toolbar.
        /// </summary>
        void HideConnectionToolbar(object source, ElapsedEventArgs e)
        {
            this.Activity.RunOnUiThread(() =>
            {
                //Hide connection toolbar
                ConnectionToolbar.Visibility = ViewStates.Gone;
                //Stop timer
                MyContext.timer.Stop();
                MyContext.timer.Dispose();
                //ResetRecyclerViewMargin
                ReSetRecyclerViewMargin();
            });
        }

        /// <summary>
        /// The selected part of the label is always 0 here. Example: count 42 gives "42 Products (0
        /// Selected)".
        /// </summary>
        void HideShowResultCount(bool hide, int count)
        {
            SearchResultCount.Visibility = hide ? ViewStates.Gone : ViewStates.Visible;
            SearchResultCount.Text = count.ToString() + " Products " + "(" + (0).ToString() + " Selected)";
        }

        /// <summary>
        /// Example: TotalResultCount 42 and selectedCount 3 give "42 Products (3 Selected)" and
        /// show the add toolbar; a selectedCount of 0 hides it.
        /// </summary>
        public void UpdateSelectedCount(int selectedCount)
        {
            this.Activity.RunOnUiThread(() =>
            {
                SearchResultCount.Text = TotalResultCount.ToString() + " Products " + "(" + selectedCount.ToString() + " Selected)";
            });
            HideShowAddToEbinder(selectedCount == 0);
        }

        /// <summary>
        /// Posting to the UI thread lets callers on any thread use this method.
        /// </summary>
        void HideShowAddToEbinder(bool hide)
        {
            this.Activity.RunOnUiThread(() =>
            {
                AddToEbinderToolbar.Visibility = hide ? ViewStates.Gone : ViewStates.Visible;
            });
        }

        public bool HasFilter(string type)
        {
            return NarrowFilters.Exists(x => x.Type == type);
        }

        /// <summary>
        /// A new SearchParameters object is built on every call, so no earlier page's state carries
        /// over. Page size is fixed at 25, and the sort field comes from the activity's stored sort
        /// choice through GetSelectedSortField90.
        /// </summary>
        public void InitSearchParams(int pageNumber)
        {
            SearchParam = new SearchParameters();
            SearchParam.PageNumber = pageNumber;
            SearchParam.PageSize = 25;
            // OnActivityCreated clears FromEbinderNullResult only after its search completes, so
            // that search uses the passed-in term.
            SearchParam.SearchTerm = FromEbinderNullResult ? EbinderSearchTerm : SearchBar.Text;
            SearchParam.ManualSearch = false;
            // The viewer flag comes from the role type, not from CurrentUser.IsViewer, which
            // Search checks separately.
            SearchParam.IsRealViewer = MyContext.CurrentUser.UserRole.type == Role.RoleType.Viewer;
            SearchParam.NarrowFilters = NarrowFilters;
            SearchParam.SortFieldID = SearchParam.GetSelectedSortField90(MyContext.GetEvveDorSearchSortBy());
            SearchParam.CategoryID = MyContext.CategoryID;
        }

        public static Fragment NewInstance(NavigationDrawerActivity context)
        {
            var fragment = new EvveDorSearchFragment(context);
            return fragment;
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
           
        }

        /// <summary>
        /// HasOptionsMenu must be true for OnPrepareOptionsMenu below to be called.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // Hides the activity's ebinder_search item while this screen is shown.
            menu.FindItem(Resource.Id.ebinder_search).SetVisible(false).SetVisible(false);
        }

        /// <summary>
        /// Returns true for every action, marking it consumed.
        /// </summary>
        public bool OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
        {
            return true;
        }

        /// <summary>
        /// Offline with the offline dialog not closed shows the offline toolbar and makes room for
        /// it. Online with the dialog closed shows the online state and passes
        /// HideConnectionToolbar as the timer handler that later removes it. Any other combination
        /// changes nothing.
        /// </summary>
        void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            if (this.MyContext.CheckNetworkConnectivity() == false && this.MyContext.offlineDialogClosed == false)
            {
                MyContext.ShowConnectionToolbar(MyContext, ConnectionToolbar, this.ConnectionText, true);
                ReSetRecyclerViewMargin();
            }
            if (this.MyContext.CheckNetworkConnectivity() && MyContext.offlineDialogClosed)
            {
                MyContext.ShowConnectionToolbar(MyContext, ConnectionToolbar, ConnectionText, false, new ElapsedEventHandler(HideConnectionToolbar));
            }

        }

        /// <summary>
        /// Registers the network monitor that OnStop removes. When another screen has set
        /// RequireRefresh, it resyncs added documents and the selection count from the card
        /// fragment's adapter.
        /// </summary>
        public override async void OnStart()
        {
            try
            {
                base.OnStart();
                if (MyContext.SupportActionBar.Title != "EvveDor Search")
                {
                    MyContext.SupportActionBar.Title = "EvveDor Search";
                }
                MyContext.RegisterNetworkMonitor(new EventHandler(OnNetworkStatusChanged));

                if (RequireRefresh)
                {
                    MyContext.ShowProgressbar(true);
                    // Both static flags are cleared before the await, so another start during the
                    // refresh does not repeat it.
                    RequireRefresh = false;
                    ProductSummaryActivity.requiresRefresh = false;
                    await EvveDorSearchCardFragment.EvveDorSearchAdapter.UpdateAddedDocuments();
                    var SelectedCount = this.EvveDorSearchCardFragment.EvveDorSearchAdapter.EvveDorSearchResult.Where(x => x.selected).Count();
                    this.UpdateSelectedCount(SelectedCount);
                    AddDocumentHelper.SelectedDocumentIds = new HashSet<int>();
                    MyContext.ShowProgressbar(false);
                }
            }
            catch (Exception e)
            {
                MyContext.ShowProgressbar(false);
            }
        }

        /// <summary>
        /// A new delegate for the same method and instance compares equal to the one registered in
        /// OnStart, which lets a removal by value match it.
        /// </summary>
        public override void OnStop()
        {
            try
            {
                base.OnStop();
                MyContext.UnRegisterNetworkMonitor(new EventHandler(OnNetworkStatusChanged));
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// A plain View is assigned first so a non-null view is returned even if inflation throws.
        /// GetViewElement has to run before the other configuration here. AddDocumentHelper is
        /// created at the end and must exist before Search or AddSelectedDocuments run.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EvveDorSearchView = new View(MyContext);

            try
            {
                this.EvveDorSearchView = inflater.Inflate(Resource.Layout.EvveDorSearchView, container, false);
                GetViewElement(this.EvveDorSearchView);
                HideShowResultCount(true, 0);

                var vis = this.MyContext.CheckNetworkConnectivity() ? ViewStates.Gone : ViewStates.Visible;
                ConnectionToolbar.Visibility = vis;

                // The text is only changed when offline; otherwise the layout's own toolbar text
                // stays.
                if (ConnectionToolbar.Visibility == ViewStates.Visible && !MyContext.CheckNetworkConnectivity())
                {
                    ConnectionText.Text = "Connection Offline";
                }
                
                SearchBar.Hint = "Search EvveDor";
                // Limits search input to 255 characters.
                SearchBar.SetFilters(new IInputFilter[]
                {
                    new InputFilterLengthFilter(255)
                });
                SearchBar.SetOnEditorActionListener(this);
                SearchBar.EditorAction += HandleEditorAction;
                App.SetColorFilter(SearchBar);
                SearchBar.ClearFocus();
                SearchBar.SetHintTextColor((Android.Graphics.Color)EvveDor.Mobile.Resources.Color.SearchHintColor);

                ClearSearchText.Visibility = ViewStates.Invisible;
                SearchBar.AddTextChangedListener(this);
                ClearSearchText.Click += (a, b) =>
                {
                    // Setting empty text does not trigger the clear button in AfterTextChanged, so
                    // the explicit Invisible below stays in effect.
                    SearchBar.Text = "";
                    ClearSearchText.Visibility = ViewStates.Invisible;
                };

                this.AddDocumentHelper = new AddDocumentHelper(MyContext.APIID, MyContext.APIKEY, MyContext.CurrentUser);
                MyContext.ShowProgressbar(false);
                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = MyContext.CheckNetworkConnectivity(), PageId = 28, TrackingEventId = 27 });
            }
            catch (Exception e)
            {
            }
            return EvveDorSearchView;
        }

        /// <summary>
        /// Runs after OnCreateView, so SearchBar already exists when the requested term is placed
        /// in it and searched from page 1.
        /// </summary>
        public override async void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            try
            {
                if (FromEbinderNullResult)
                {
                    SearchBar.Text = EbinderSearchTerm;
                    await this.Search(1);
                    FromEbinderNullResult = false;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Find returns the first match, so each call removes at most one filter of that type.
        /// </summary>
        public void RemoveFilter(string type)
        {
            NarrowFilters temp = NarrowFilters.Find(x => x.Type == type);
            NarrowFilters.Remove(temp);
        }

        /// <summary>
        /// Reserves 150 pixels at the bottom of the list while the connection toolbar is visible,
        /// and none once it is gone. Reassigning LayoutParameters makes the view lay out again with
        /// the new margin.
        /// </summary>
        void ReSetRecyclerViewMargin()
        {
            this.Activity.RunOnUiThread(() =>
            {
                bool hide = ConnectionToolbar.Visibility == ViewStates.Visible;
                RelativeLayout.LayoutParams layoutParameters = (RelativeLayout.LayoutParams)EvveDorSearchrRecyclerView.LayoutParameters;
                //VERY IMPORTANT
                layoutParameters.BottomMargin = hide ? 150 : 0;
                EvveDorSearchrRecyclerView.LayoutParameters = layoutParameters;
            });
        }

        /// <summary>
        /// The keyboard is dismissed first. When offline, the method shows a toast and returns
        /// without logging an event. It then hides the add toolbar, refreshes the role and checks
        /// search permission. A user without access gets a toast, but the event is still logged.
        /// </summary>
        public async Task Search(int pageNumber)
        {
            EvveDorSearchResult data = new EvveDorSearchResult();
            try
            {
                //Dismiss android soft keyboard
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(SearchBar.WindowToken, HideSoftInputFlags.NotAlways);

                if (!this.MyContext.CheckNetworkConnectivity())
                {
                    Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
                    return;
                }

                this.HideShowAddToEbinder(true);
                await MyContext.UpdateUserRole();
                if (new EvveDorSearchPermission(UserPermissions.CurrentUser.UserRole.permissions).Access() == false)
                {
                    Toast.MakeText(MyContext, "You do not have access to this feature. Please contact your administrator for assistance.", ToastLength.Short).Show();
                }
                else
                {
                    SearchBar.ClearFocus();
                    InitSearchParams(pageNumber);

                    MyContext.ShowProgressbar(true);
                    try
                    {
                        // The add-documents option is fetched only for viewer users.
                        if (MyContext.CurrentUser.IsViewer)
                            this.AddDocumentsOption = await new SettingsService().GetAddDocumentOption(MyContext.APIID, MyContext.APIKEY);

                        data = await ApplicationStart.EvveDorSearchManager.GetDocuments(SearchParam);
                        MyContext.ShowProgressbar(false);
                    }
                    catch (WebException e)
                    {
                        MyContext.ShowProgressbar(false);
                        ExceptionHandler ex = new ExceptionHandler();
                        ex.HandleException(MyContext, e);
                    }

                    // Every successful result resets the label to zero selected and clears the
                    // helper's selected ids, because the new list has no selections.
                    if (data != null && data.Documents != null)
                    {
                        TotalResultCount = data.TotalResultCount;
                        HideShowResultCount(false, TotalResultCount);
                        AddDocumentHelper.SelectedDocumentIds = new HashSet<int>();

                        Activity.RunOnUiThread(() =>
                        {
                            // A visible RightToKnowLayout marks the first search. In that case the
                            // placeholder is swapped for the list and the card fragment is created
                            // with the first page of documents.
                            if (RightToKnowLayout.Visibility == Android.Views.ViewStates.Visible)
                            {
                                RightToKnowLayout.Visibility = ViewStates.Gone;
                                EvveDorSearchrRecyclerView.Visibility = ViewStates.Visible;
                                FragmentTransaction cardFragment = MyContext.SupportFragmentManager.BeginTransaction();
                                this.EvveDorSearchCardFragment = new EvveDorSearchCardFragment(MyContext, EvveDorSearchrRecyclerView, this, data.Documents.ToList<Document>());
                                cardFragment.Add(Resource.Id.evvedorSearch, this.EvveDorSearchCardFragment);
                                cardFragment.Commit();
                            }
                            else
                            {
                                // Every caller shown passes page 1, so the scroll listener's next
                                // page for this list is set to 2 before the adapter receives the
                                // new first page.
                                Listeners.RecyclerViewScrollListener.PageNumber[Listeners.RecyclerViewScrollListener.ListenerCaller.EvveDorSearch] = 2;
                                this.EvveDorSearchCardFragment.EvveDorSearchFilterAdapter.RefreshDocument(data.Documents);
                            }
                        });
                    }
                }

                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = MyContext.CheckNetworkConnectivity(), PageId = 28, TrackingEventId = 27 });
            }
            catch (Exception e)
            {
                MyContext.ShowProgressbar(false);
            }
        }
        #endregion
    }
}
