/*
 * Runs the container list screen. It loads containers after refreshing the user's role and
 * checking access, binds them to a recycler adapter, and switches the screen between browse mode
 * and checkbox selection mode. The static flags SearchTerm, DoSearch, FromFilters, RequireRefresh
 * and RefreshCheckboxes carry requests to OnStart, which then reruns a search or rebuilds the
 * list. Swipes and selections open bottom sheets or a delete dialog, and these call back into
 * UpdateStatus and DeleteContainer. Those two act on the checked rows in checkbox mode and on a
 * single container otherwise. A network monitor, registered in OnStart and removed in OnStop,
 * shows the connection bar and adjusts the list's bottom margin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Factories.Helpers.Containers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Filters;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Helpers.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Listeners.ContainerManagement;
using Xamarin.Essentials;
using static EvveDor.Mobile.SydneyAndroid.Activities.BaseActivity;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using ContainerPermission = EvveDor.Mobile.Permissions.Indexing.Container;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement
{
    public class ContainerManagementFragment : BaseSearchFragment
    {
        /// <summary>
        /// Options menu saved by OnCreateOptionsMenu. ToggleRecylerViewholder reads it to show or
        /// hide the done, scan and checkbox items, so it must be set before that method runs.
        /// </summary>
        private IMenu actionBarMenu;
        private Button selectAllBtn;
        private Button FiltersBtn;
        private Button resetBtn;
        /// <summary>
        /// Swipe callback created together with the adapter in BindRecyclerAdapter. DispatchTouch
        /// reads its swipe direction, swiped row position and row rectangle, so it stays null until
        /// the first bind.
        /// </summary>
        private RecyclerItemTouchHelperBase itemTouchHelperCallback;
        /// <summary>
        /// Permission snapshot rebuilt after each role refresh in GetContainers and Search.
        /// UpdateStatus, DeleteContainer and SetCreateNewBtn each build their own local copy
        /// instead.
        /// </summary>
        private ContainerPermission containerPermission;
        public ContainerManagementAdapter ContainerManagementAdapter { get; set; }
        /// <summary>
        /// Current result list. GetContainers and Search replace it, and it is handed to the
        /// adapter on each bind or reload. A null fetch result leaves the previous list in place.
        /// </summary>
        List<Container> Containers { get; set; } = new List<Container>();
        /// <summary>
        /// Container passed to ShowDeleteWarning. DeleteContainer uses it only when the list is not
        /// in checkbox mode.
        /// </summary>
        Container SwipedContainer { get; set; }
        /// <summary>
        /// The static search state outlives any one fragment instance. Search copies SearchTerm
        /// into the search bar and the search parameters, and ResetTable clears it to an empty
        /// string.
        /// </summary>
        public static string SearchTerm { get; set; }
        /// <summary>
        /// Read and then cleared by OnStart. HideShowResetButton uses it to decide whether the
        /// reset button shows.
        /// </summary>
        public static bool DoSearch { get; set; }
        /// <summary>
        /// When set, OnStart runs a search even if SearchTerm is empty. It is cleared only when
        /// that search branch is taken.
        /// </summary>
        public static bool FromFilters { get; set; }
        /// <summary>
        /// When RequireRefresh is handled in OnStart, this flag being set means the list is rebound
        /// without fetching data again. OnStart then clears it.
        /// </summary>
        public static bool RefreshCheckboxes { get; set; }
        /// <summary>
        /// Checked once in OnStart. It leaves checkbox mode and clears itself before any search
        /// runs.
        /// </summary>
        public static bool RequireRefresh { get; set; }

        #region Initialize

        /// <summary>
        /// Parameterless constructor that leaves MyContext unset. Only the other constructor
        /// assigns it.
        /// </summary>
        public ContainerManagementFragment()
        {

        }

        /// <summary>
        /// Used by NewInstance so the fragment holds the hosting drawer activity as MyContext.
        /// </summary>
        public ContainerManagementFragment(NavigationDrawerActivity context)
        {
            MyContext = context;
        }

        /// <summary>
        /// Finds the toolbar and buttons in the inflated layout, sets their starting text, and
        /// wires every click handler. It must run before anything that touches selectAllBtn,
        /// resetBtn, FiltersBtn or the bottom toolbar items.
        /// </summary>
        private void GetViewElement(View containerView)
        {
            InitViewProperties(containerView);
            ActionToolbar = containerView.FindViewById<Toolbar>(Resource.Id.actionToolbar);
            selectAllBtn = containerView.FindViewById<Button>(Resource.Id.select_all_btn);
            FiltersBtn = containerView.FindViewById<Button>(Resource.Id.filters_btn);
            resetBtn = containerView.FindViewById<Button>(Resource.Id.reset_btn);
            // Add Menu to Action Bar

            ActionToolbar.InflateMenu(Resource.Menu.container_management_bottom_padded_nav_menu);

            // Set background color
            ActionToolbar.SetBackgroundColor(EvveDor.Mobile.Resources.Color.BackgroundColor);

            // Custom buttons
            BottomToolbarItemOne = ActionToolbar.FindViewById<Button>(Resource.Id.container_management_bottom_toolbar_item_1);
            // Item one opens collections. Item two's text works as a mode flag: it is set to
            // "Create New", "Actions" or empty elsewhere, and its click handler branches on that
            // text.
            BottomToolbarItemTwo = ActionToolbar.FindViewById<Button>(Resource.Id.container_management_bottom_toolbar_item_2);
            BottomToolbarItemOne.Text = "Collections";
            BottomToolbarItemTwo.Text = "";

            // The search bar is made non-focusable in OnCreateView, so a tap opens the separate
            // search activity instead of typing inline.
            SearchBar.Click += delegate { OpenSearchContainers(); };

            selectAllBtn.Click += delegate { AdapterSelectAll(); };

            resetBtn.Click += delegate { ResetTable(); };

            // Opens the filter screen tagged with this caller and logs the click. Any exception in
            // the handler is swallowed, so a failed start does nothing visible.
            FiltersBtn.Click += delegate
            {
                try
                {
                    Intent containerSearchFilterActivity = new Intent(MyContext, typeof(ContainerSearchFilterActivity));
                    containerSearchFilterActivity.PutExtra("ActivityCaller", (int)ContainerSearchFilterActivity.Caller.ContainerManagement);
                    StartActivity(containerSearchFilterActivity);

                    App.EventRepository.SaveEventAsync(new EventTracker
                    {
                        datetime = DateTime.UtcNow,
                        Online = MyContext.CheckNetworkConnectivity(),
                        PageId = (int)TrackingPage.Containers_Container_Management,
                        TrackingEventId = (int)TrackingEvent.Containers_ContainerManagement_FiltersClick
                    });
                }
                catch (Exception) { }
            };

            // With the text "Actions" (checkbox mode), opens the more-actions sheet for the
            // checked rows. With any other text, it opens the create-container screen.
            BottomToolbarItemTwo.Click += delegate
            {
                if (BottomToolbarItemTwo.Text == "Actions")
                {
                    List<Container> collection = ContainerManagementAdapter.GetSelected();
                    // The final flag is true only when exactly one row is checked. A null
                    // selection gives false through the null-conditional count.
                    MoreBottomSheetFragment.NewInstance(MyContext, MoreBottomSheetFragment.Caller.ContainerManagement, null, collection?.Count == 1 ? true : false).Show(((FragmentActivity)MyContext).SupportFragmentManager, "1");
                }
                else
                {
                    Intent modifyContainerActivity = new Intent(MyContext, typeof(ModifyContainerActivity));
                    modifyContainerActivity.PutExtra("ModifyType", (int)ModifyContainerActivity.ModifyType.Create);
                    modifyContainerActivity.PutExtra("ActivityCaller", (int)ModifyContainerActivity.Caller.ContainerManagement);
                    // These static fields on the target activity are cleared before it starts, so
                    // the create form carries no document or location left from an earlier visit.
                    ModifyContainerActivity.SelectedDocument = null;
                    ModifyContainerActivity.SelectedLocation = null;
                    StartActivity(modifyContainerActivity);

                    App.EventRepository.SaveEventAsync(new EventTracker
                    {
                        datetime = DateTime.UtcNow,
                        Online = MyContext.CheckNetworkConnectivity(),
                        PageId = (int)TrackingPage.Containers_Container_Management,
                        TrackingEventId = (int)TrackingEvent.Containers_ContainerManagement_CreateNewContainerOrderClick
                    });
                }

            };

            // Opens the collections activity and logs the click. Failures are swallowed just like
            // the filters handler.
            BottomToolbarItemOne.Click += delegate
            {
                try
                {
                    Intent collectionsActivity = new Intent(MyContext, typeof(CollectionsActivity));
                    StartActivity(collectionsActivity);

                    App.EventRepository.SaveEventAsync(new EventTracker
                    {
                        datetime = DateTime.UtcNow,
                        Online = MyContext.CheckNetworkConnectivity(),
                        PageId = (int)TrackingPage.Containers_Container_Management,
                        TrackingEventId = (int)TrackingEvent.Containers_ContainerManagement_CollectionsClick
                    });
                }
                catch (Exception) { }
            };

        }

        /// <summary>
        /// Shows "Create New" only if the cached role grants container modification. Otherwise the
        /// button text is empty. The role is not refreshed here.
        /// </summary>
        private void SetCreateNewBtn()
        {
            ContainerPermission containerPermission = new ContainerPermission(MyContext.CurrentUser.UserRole.permissions);

            BottomToolbarItemTwo.Text = containerPermission.CanModifyContainer ? "Create New" : "";
        }

        /// <summary>
        /// Unchecks every row through the adapter and resets the toggle label. ToggleToolbarItems
        /// calls it when leaving checkbox mode.
        /// </summary>
        private void CancelSelection()
        {
            ContainerManagementAdapter.SelectAll(false);
            selectAllBtn.Text = "Select All";
        }

        /// <summary>
        /// In browse mode, it shows the toolbar and collections button, restores the create button
        /// and clears the selection. In checkbox mode, it hides collections, relabels item two as
        /// "Actions" and shows the toolbar only while at least one row is checked. For example, a
        /// selectedCount of 0 hides it and 2 shows it.
        /// </summary>
        private void ToggleToolbarItems(bool showCheckboxes, int selectedCount)
        {
            if (!showCheckboxes)
            {
                ActionToolbar.Visibility = ViewStates.Visible;
                BottomToolbarItemOne.Visibility = ViewStates.Visible;
                SetCreateNewBtn();
                CancelSelection();
            }
            else
            {
                BottomToolbarItemOne.Visibility = ViewStates.Gone;
                BottomToolbarItemTwo.Text = "Actions";
                ActionToolbar.Visibility = selectedCount == 0 ? ViewStates.Gone : ViewStates.Visible;

                // In checkbox mode, any bottom margin on the list is removed.
                // ResetRecyclerViewMargin puts a margin back when the connection bar appears.
                if (RecyclerView != null)
                {
                    RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)RecyclerView.LayoutParameters;
                    if (layoutParams.BottomMargin > 0)
                    {
                        layoutParams.BottomMargin = 0;
                        this.RecyclerView.LayoutParameters = layoutParams;
                    }
                }
            }
        }

        /// <summary>
        /// Launched from the search bar click. Results return through the static SearchTerm and
        /// DoSearch flags, which OnStart reads.
        /// </summary>
        private void OpenSearchContainers()
        {
            var searchContainers = new Intent(MyContext, typeof(SearchContainersActivity));
            StartActivity(searchContainers);
        }

        /// <summary>
        /// Inflates the layout, wires the views and starts the first data load. The placeholder
        /// View is returned if anything throws before inflation replaces it.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View parent = new View(MyContext);
            try
            {
                parent = inflater.Inflate(Resource.Layout.container_management_fragment, container, false);
                GetViewElement(parent);
                SetConnectionToolbarText();
                BindSearchbar("Search Containers");
                // The progress bar is hidden first, and InitRecyclerView then shows it again for
                // the load.
                MyContext.ShowProgressbar(false, "", "Loading...");
                // Browse mode with getData true, so containers are fetched before the adapter is
                // bound. This is async void, so OnCreateView returns before the data arrives.
                InitRecyclerView(false, true);

                // Ignore keyboard popping from search widget
                // HIDE SOFT INPUT
                ((EditText)SearchBar).ShowSoftInputOnFocus = false;
                // Together with ShowSoftInputOnFocus, these settings keep the keyboard from
                // opening. The bar then acts only as a button for the search activity.
                SearchBar.Focusable = false;
                SearchBar.FocusableInTouchMode = false;

                // Log event
                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = MyContext.CheckNetworkConnectivity(),
                    PageId = (int)TrackingPage.Containers_Container_Management,
                    TrackingEventId = (int)TrackingEvent.Containers_ContainerManagementSearchClick
                });
            }
            catch (Exception) { }
            // If inflation succeeded but a later step threw, the inflated view is still returned,
            // with the remaining setup skipped.
            return parent;
        }

        /// <summary>
        /// Posts to the UI thread because callers may resume after an await. In checkbox mode it
        /// shows the selected count, for example "3 Selected", and updates the toolbars. Otherwise
        /// it shows the total, for example 1 gives "1 Container" and 4 gives "4 Containers".
        /// </summary>
        public void UpdateResultCount(bool showCheckboxes, int selectedCount)
        {
            MyContext.RunOnUiThread(() =>
            {
                if (showCheckboxes)
                {
                    SearchResultCount.Text = $"{selectedCount} Selected";
                    ToggleToolbarItems(showCheckboxes, selectedCount);
                }
                else
                {
                    SetCreateNewBtn();
                    string object_type = TotalResultCount == 1 ? "Container" : "Containers";
                    SearchResultCount.Text = $"{TotalResultCount} {object_type}";
                }
            });
        }

        /// <summary>
        /// The reset button shows only while DoSearch is set. OnStart calls this before clearing
        /// the flag, so a returning search leaves the button visible.
        /// </summary>
        private void HideShowResetButton()
        {
            resetBtn.Visibility = DoSearch ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The label reads "Deselect All" when every row is checked. For example, 5 of 5 gives
        /// "Deselect All" and 4 of 5 gives "Select All". With an empty list, 0 equals 0, so it also
        /// reads "Deselect All".
        /// </summary>
        public void UpdateSelectAll()
        {
            selectAllBtn.Text = ContainerManagementAdapter.GetTotal() == ContainerManagementAdapter.GetSelected().Count ? "Deselect All" : "Select All";
        }

        /// <summary>
        /// Row checkbox callback passed to the adapter. It flips the selected flag of the container
        /// at the tapped position, then refreshes the count label, the toggle label and the rows.
        /// </summary>
        public void OnCheckBoxChecked(ViewHolderEventArgs args)
        {
            try
            {
                Container rowSelected = ContainerManagementAdapter.Containers[args.Position];
                if (rowSelected != null)
                {
                    rowSelected.selected = !rowSelected.selected;
                }
                UpdateResultCount(ContainerManagementAdapter.LoadCheckboxView, ContainerManagementAdapter.GetSelected().Count);
                UpdateSelectAll();
                ContainerManagementAdapter.Reload();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Selects all rows when fewer than all are checked, and otherwise clears them. For
        /// example, 3 of 5 checked selects all 5, and 5 of 5 clears to 0. The count is re-read
        /// after the change so the label matches.
        /// </summary>
        public void AdapterSelectAll()
        {
            bool selectAll = ContainerManagementAdapter.GetSelected().Count < ContainerManagementAdapter.GetTotal();
            ContainerManagementAdapter.SelectAll(selectAll);
            int selected = ContainerManagementAdapter.GetSelected().Count;
            UpdateSelectAll();
            UpdateResultCount(ContainerManagementAdapter.LoadCheckboxView, selected);
            ContainerManagementAdapter.Reload();
        }

        /// <summary>
        /// Fetches the full container list when online. The user role is refreshed first, and the
        /// fetch stops with a toast if access is denied. That early return also skips the final
        /// count update, while offline and error paths still reach it.
        /// </summary>
        private async Task GetContainers()
        {
            if (MyContext.CheckNetworkConnectivity())
            {
                try
                {
                    await MyContext.UpdateUserRole();
                    containerPermission = new ContainerPermission(MyContext.CurrentUser.UserRole.permissions);

                    if (!containerPermission.Access)
                    { 
                        Toast.MakeText(MyContext, "You do not have access to this feature. Please contact your administrator for assistance.", ToastLength.Short).Show();
                        return;
                    }

                    ICollection<Container> containers = await ApplicationStart.ContainerManager.GetContainers();

                    // A null result keeps the previous Containers and TotalResultCount instead of
                    // clearing them.
                    if (containers != null)
                    {
                        Containers = containers.ToList();
                        TotalResultCount = Containers.Count;
                    }

                    // Container properties are loaded only once, while the barcode manager has no
                    // statuses cached.
                    if (App.BarcodeManager.ContainerStatuses == null)
                    {
                        await App.BarcodeManager.GetContainerProperties();
                    }
                }
                catch (WebException ex)
                {
                    ExceptionHandler exceptionHandler = new ExceptionHandler();
                    exceptionHandler.HandleException(MyContext, ex, null);
                }
                catch (Exception) { }
            }
            else
            {
                Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
            }
            // Always reports browse-mode counts, even if the list is in checkbox mode.
            UpdateResultCount(false, 0);
        }

        /// <summary>
        /// Clears the search term and all filters, then reloads the full list. It is async void
        /// from a click handler, so only WebException is caught here to hide the progress bar.
        /// GetContainers catches its own errors.
        /// </summary>
        private async void ResetTable()
        {
            if (MyContext.CheckNetworkConnectivity())
            {
                try
                {
                    MyContext.ShowProgressbar(true, "", "Loading...");
                    SearchTerm = "";
                    SearchBar.Text = SearchTerm;
                    // DoSearch is not changed here, so the button hides unless the flag was set
                    // again after OnStart last cleared it.
                    HideShowResetButton();

                    App.SearchFilterHelperFactory.ClearFilters();
                    // Must follow ClearFilters so the button drops its "(n)" suffix.
                    UpdateAppliedFilterCount();

                    await GetContainers();

                    // The adapter keeps its current checkbox mode. It is created only if the first
                    // load never bound it.
                    if (ContainerManagementAdapter != null)
                    {
                        ContainerManagementAdapter.ReloadData(Containers, ContainerManagementAdapter.LoadCheckboxView);
                    }
                    else
                    {
                        BindRecyclerAdapter(false);
                    }

                    UpdateResultCount(false, 0);

                    MyContext.ShowProgressbar(false, "", "Loading...");
                }
                catch (WebException ex)
                {
                    MyContext.ShowProgressbar(false, "", "Loading...");
                    ExceptionHandler exceptionHandler = new ExceptionHandler();
                    exceptionHandler.HandleException(MyContext, ex, null);
                }
            }
            else
            {
                Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// For example, 2 active filters give "Filters (2)" and 0 gives "Filters".
        /// </summary>
        private void UpdateAppliedFilterCount()
        {
            string buttonText = App.SearchFilterHelperFactory.FilterCount > 0 ? $"Filters ({App.SearchFilterHelperFactory.FilterCount.ToString()})" : "Filters";
            FiltersBtn.Text = buttonText;
        }

        /// <summary>
        /// Runs the search stored in SearchTerm and the shared filter helper, then replaces the
        /// list with the results. The keyboard is closed and the role and access are rechecked
        /// first. The search event is logged even when offline.
        /// </summary>
        public async Task Search()
        {

            try
            {
                if (MyContext.CheckNetworkConnectivity())
                {
                    // Close soft input properly
                    SearchBar.ClearFocus();
                    InputMethodManager inputMethodManager = (InputMethodManager)MyContext.GetSystemService(Context.InputMethodService);
                    inputMethodManager.HideSoftInputFromWindow(SearchBar.WindowToken, HideSoftInputFlags.NotAlways);

                    MyContext.ShowProgressbar(true, "", "Searching...");
                    SearchBar.Text = SearchTerm;
                    // The search parameters must be set before the role check and the request,
                    // because SearchContainers reads them from the shared factory.
                    App.SearchFilterHelperFactory.InitSearchParams((int)ContainerSearchFilterHelper.Caller.SearchAll, SearchTerm);

                    await MyContext.UpdateUserRole();
                    containerPermission = new ContainerPermission(MyContext.CurrentUser.UserRole.permissions);
                    if (!containerPermission.Access)
                    {
                        MyContext.ShowProgressbar(false, "", "Searching...");
                        Toast.MakeText(MyContext, "You do not have access to this feature. Please contact your administrator for assistance.", ToastLength.Short).Show();
                        return;
                    }

                    ContainerSearchResult results = await ApplicationStart.ContainerManager.SearchContainers(App.SearchFilterHelperFactory.SearchParam);
                    // A null result or a null list becomes an empty list, so the adapter is never
                    // given null.
                    Containers = results != null && results.containers != null ? results.containers.ToList() : new List<Container>();
                    // The count label uses the result's reported total instead of the length of
                    // the returned list.
                    TotalResultCount = results != null ? results.total_result_count : 0;
                    UpdateResultCount(false, 0);

                    if (ContainerManagementAdapter != null)
                    {
                        ContainerManagementAdapter.ReloadData(Containers, ContainerManagementAdapter.LoadCheckboxView);
                    }
                    else
                    {
                        BindRecyclerAdapter(false);
                    }
                }
                else
                {
                    Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
                }
                // Runs on both the online and offline paths. The early return for denied access
                // hides the bar on its own.
                MyContext.ShowProgressbar(false, "", "Loading...");
                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = MyContext.CheckNetworkConnectivity(),
                    PageId = (int)TrackingPage.Containers_Container_Management,
                    TrackingEventId = (int)TrackingEvent.Containers_ContainerManagement_Search
                });
            }
            catch (WebException ex)
            {
                MyContext.ShowProgressbar(false, "", "Loading...");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(MyContext, ex, null);
            }
            catch (Exception)
            {
                MyContext.ShowProgressbar(false, "", "Loading...");
            }
        }

        /// <summary>
        /// The first call builds the adapter, layout manager, scroll listener and swipe helper and
        /// attaches them to the RecyclerView. Later calls only reload data with the given checkbox
        /// mode, so those listeners are attached just once.
        /// </summary>
        private void BindRecyclerAdapter(bool showCheckboxes)
        {
            if (ContainerManagementAdapter == null)
            {
                ContainerManagementAdapter = new ContainerManagementAdapter(MyContext, Containers, showCheckboxes, OnCheckBoxChecked, ContainerManagementAdapter.Caller.ContainerManagement);
                RecyclerViewLayoutManager = new MyLinearLayoutManager(Activity, this, MyLinearLayoutManager.Caller.ContainerManagement);
                RecyclerView.HasFixedSize = true;
                RecyclerView.SetLayoutManager(RecyclerViewLayoutManager);
                RecyclerView.AddOnScrollListener(new ContainersScrollListener(ContainerManagementAdapter, ContainersScrollListener.Caller.ContainerManagement));
                RecyclerView.SetAdapter(ContainerManagementAdapter);
                MyContext.ShowProgressbar(false, "", "Loading...");

                // Swipe functionality 
                itemTouchHelperCallback = new RecyclerItemTouchHelperBase(ContainerManagementAdapter);
                var itemTouchHelper = new ItemTouchHelper(itemTouchHelperCallback);
                itemTouchHelper.AttachToRecyclerView(RecyclerView);
            }
            else
            {
                MyContext.ShowProgressbar(false, "", "Loading...");
                ContainerManagementAdapter.ReloadData(Containers, showCheckboxes);
            }
        }

        /// <summary>
        /// Routes a touch to the buttons revealed under a swiped row. Screen coordinates are made
        /// relative to the RecyclerView. For example, the list at (0, 300) and a touch at (120,
        /// 500) give (120, 200). A left swipe maps to the more-actions sheet and a right swipe to
        /// the status sheet. A touch outside the buttons is passed to ClickOutsideButtons.
        /// </summary>
        public void DispatchTouch(MotionEvent e)
        {
            try
            {
                if (ContainerManagementAdapter != null && ContainerManagementAdapter.Containers != null && ContainerManagementAdapter.Containers.Count > 0)
                {
                    int[] array = new int[2];
                    RecyclerView.GetLocationOnScreen(array);
                    // The container is looked up from the callback's swiped position before the
                    // direction is checked. An index error here is swallowed by the catch.
                    var container = ContainerManagementAdapter.Containers[itemTouchHelperCallback.SelectedAdapterPosition];
                    if (itemTouchHelperCallback.SwipedDirection == ItemTouchHelper.Left)
                    {
                        ContainerCardTouchHelper.TouchMoreEvent(e.Action, e.GetX() - array[0], e.GetY() - array[1], itemTouchHelperCallback.ItemRect, () =>
                        {
                            MoreBottomSheetFragment.NewInstance(MyContext, MoreBottomSheetFragment.Caller.ContainerManagement, container, true).Show(((FragmentActivity)MyContext).SupportFragmentManager, "1");
                            App.EventRepository.SaveEventAsync(new EventTracker
                            {
                                datetime = DateTime.UtcNow,
                                Online = MyContext.CheckNetworkConnectivity(),
                                PageId = (int)TrackingPage.Containers_Container_Management,
                                TrackingEventId = (int)TrackingEvent.Containers_ContainerManagement_SwipeRightTapMoreActions
                            });
                        }, () => { itemTouchHelperCallback.ClickOutsideButtons(); }
                        );
                    }
                    else if (itemTouchHelperCallback.SwipedDirection == ItemTouchHelper.Right)
                    {
                        ContainerCardTouchHelper.TouchChangeStatusEvent(e.Action, e.GetX() - array[0], e.GetY() - array[1], itemTouchHelperCallback.ItemRect, () =>
                        {
                            ChangeStatusSheetFragment.NewInstance(MyContext, ChangeStatusSheetFragment.Caller.ContainerManagement, container).Show(((FragmentActivity)MyContext).SupportFragmentManager, "1");
                            App.EventRepository.SaveEventAsync(new EventTracker
                            {
                                datetime = DateTime.UtcNow,
                                Online = MyContext.CheckNetworkConnectivity(),
                                PageId = (int)TrackingPage.Containers_Container_Management,
                                TrackingEventId = (int)TrackingEvent.Containers_ContainerManagement_SwipeLeftTapChangeStatus
                            });
                        }, () => { itemTouchHelperCallback.ClickOutsideButtons(); }
                        );
                    }
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Shows progress, optionally fetches, then binds. BindRecyclerAdapter hides the progress
        /// bar. It does nothing when the RecyclerView is missing, which leaves the bar shown.
        /// </summary>
        private async void InitRecyclerView(bool showCheckboxes, bool getData)
        {
            if (RecyclerView != null)
            {
                MyContext.ShowProgressbar(true, "", "Loading...");

                if (getData)
                    await GetContainers();

                BindRecyclerAdapter(showCheckboxes);
            }
        }

        #endregion

        #region Menu

        /// <summary>
        /// Sets the title, starts network monitoring (undone in OnStop), then handles any pending
        /// refresh before any pending search. Everything is in one try, so a failure only hides the
        /// progress bar.
        /// </summary>
        public override async void OnStart()
        {
            try
            {
                base.OnStart();
                if(MyContext.SupportActionBar.Title != "Containers")
                {
                    MyContext.SupportActionBar.Title = "Containers";
                }

                MyContext.RegisterNetworkMonitor(OnNetworkStatusChanged);

                if (RequireRefresh)
                {
                    RequireRefresh = false;
                    MyContext.ShowProgressbar(true, "", "Loading...");
                    // Always returns to browse mode. getData is the inverse of RefreshCheckboxes,
                    // so a set flag rebinds the current list without a new fetch.
                    ToggleRecylerViewholder(false, !RefreshCheckboxes);
                    RefreshCheckboxes = false;
                    MyContext.ShowProgressbar(false, "", "Loading...");
                }

                if (DoSearch)
                {
                    HideShowResetButton();
                    DoSearch = false;
                    UpdateAppliedFilterCount(); 

                    // Reduces to FromFilters or a non-empty SearchTerm. For example, returning
                    // from filters with an empty term still searches, while returning from search
                    // with an empty term only updates the buttons.
                    if (FromFilters || !FromFilters && !string.IsNullOrEmpty(SearchTerm))
                    {
                        FromFilters = false;
                        await Search();
                    }
                }
            }
            catch (Exception) { MyContext.ShowProgressbar(false, "", "Loading..."); }
        }
        /// <summary>
        /// Keeps the menu for ToggleRecylerViewholder. The done item starts hidden because the
        /// screen opens in browse mode.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.action_menu, menu);
            actionBarMenu = menu;
            menu.FindItem(Resource.Id.actionbar_done).SetVisible(false);
            base.OnCreateOptionsMenu(menu, inflater);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Resource.Id.actionbar_scan:
                        {
                            // On API 23 and above, camera permission is checked first. If Camera
                            // is then listed in permissionsToRequest, a request is made with code
                            // 101 and this screen is recorded as the caller. Otherwise scanning
                            // starts at once.
                            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                            {
                                MyContext.CheckCameraPermission(true);
                            }

                            if (MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.Camera))
                            {
                                MyContext.PermissionRequestCaller = StoragePermissionRequest.ContainerManagement;
                                MyContext.waitingForPermission = PlatformChecks.RequestPermissions(MyContext,
                                    MyContext.permissionsToRequest.ToArray(), 101);
                            }
                            else
                            {
                                MyContext.StartScan();
                                App.EventRepository.SaveEventAsync(new EventTracker
                                {
                                    datetime = DateTime.UtcNow,
                                    Online = MyContext.CheckNetworkConnectivity(),
                                    PageId = (int)TrackingPage.Containers_Container_Management,
                                    TrackingEventId = (int)TrackingEvent.Containers_ContainerManagementScanClick
                                });
                            }
                            break;
                        }
                    // Enters checkbox mode without refetching. Done leaves it the same way.
                    case Resource.Id.actionbar_check_boxes:
                        {
                            ToggleRecylerViewholder(true, false);
                            break;
                        }
                    case Resource.Id.actionbar_done:
                        {
                            ToggleRecylerViewholder(false, false);
                            // Log event
                            App.EventRepository.SaveEventAsync(new EventTracker
                            {
                                datetime = DateTime.UtcNow,
                                Online = MyContext.CheckNetworkConnectivity(),
                                PageId = (int)TrackingPage.Containers_Container_Management,
                                TrackingEventId = (int)TrackingEvent.Containers_ContainerManagement_DoneClick
                            });
                            break;
                        }
                }
            }
            catch (Exception) { }
            // The base handler runs for every item, including ones handled above.
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Switches the action bar items, the select-all button, the toolbars and the count label
        /// between browse and checkbox modes, then rebinds the list. It needs actionBarMenu and
        /// selectAllBtn already set. A getData of true refetches before binding.
        /// </summary>
        internal void ToggleRecylerViewholder(bool showCheckboxes, bool getData)
        {
            actionBarMenu.FindItem(Resource.Id.actionbar_done).SetVisible(showCheckboxes);
            actionBarMenu.FindItem(Resource.Id.actionbar_scan).SetVisible(!showCheckboxes);
            actionBarMenu.FindItem(Resource.Id.actionbar_check_boxes).SetVisible(!showCheckboxes);
            selectAllBtn.Visibility = showCheckboxes ? ViewStates.Visible : ViewStates.Gone;
            ToggleToolbarItems(showCheckboxes, 0);
            UpdateResultCount(showCheckboxes, 0);
            InitRecyclerView(showCheckboxes, getData);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without this, Android does not call OnCreateOptionsMenu for this fragment.
            base.HasOptionsMenu = true;
        }


        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // The stop-scan item from the shared menu never shows on this screen.
            menu.FindItem(Resource.Id.actionbar_camera_stop_scan).SetVisible(false);
        }

        protected override void HandleEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Marking the action unhandled leaves the default editor behaviour in place.
            e.Handled = false;
        }

        /// <summary>
        /// Hides the base factory. Each new instance gets a fresh SearchFilterHelperFactory, so
        /// filters from an earlier container screen do not carry over.
        /// </summary>
        public new static Fragment NewInstance(NavigationDrawerActivity context)
        {
            var containerManagementFragment = new ContainerManagementFragment(context);
            App.SearchFilterHelperFactory = new SearchFilterHelperFactory();
            return containerManagementFragment;
        }

        /// <summary>
        /// Offline with the offline notice not dismissed: shows the connection bar and adds the
        /// list margin. Online with the notice dismissed: shows the bar again, with
        /// HideConnectionToolbar as the handler that hides it later. Other combinations change
        /// nothing.
        /// </summary>
        private void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            if (!MyContext.CheckNetworkConnectivity() && !MyContext.offlineDialogClosed)
            {
                MyContext.ShowConnectionToolbar(MyContext, ConnectionToolbar, ConnectionText, true, null);
                ResetRecyclerViewMargin();
            }
            
            if (MyContext.CheckNetworkConnectivity() && MyContext.offlineDialogClosed)
            {
                MyContext.ShowConnectionToolbar(MyContext, ConnectionToolbar, ConnectionText, false, HideConnectionToolbar);
            }
        }

        /// <summary>
        /// Paired with the registration in OnStart, so the handler is attached only while the
        /// fragment is started.
        /// </summary>
        public override void OnStop()
        {
            try
            {
                base.OnStop();
                MyContext.UnRegisterNetworkMonitor(OnNetworkStatusChanged);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// True when at least one checked row has the given status. A null or empty selection gives
        /// false.
        /// </summary>
        public bool SelectedContainersHaveStatus(ContainerStatus status)
        {

            bool result = false;
            List<Container> containers = ContainerManagementAdapter.GetSelected();

            if(containers != null)
            {
                return containers.Any(container => container.status == (int)status);
            }

            return result;
        }

        /// <summary>
        /// Changes a status after refreshing the role and requiring modify permission. In checkbox
        /// mode the container argument is ignored and the checked rows are used: exactly one goes
        /// through the single-item call, and any other count, including zero, goes through the list
        /// call. In browse mode the given container is used.
        /// </summary>
        public async void UpdateStatus(Container container, ContainerStatus containerStatus)
        {
            try
            {
                if (MyContext.CheckNetworkConnectivity())
                {
                    MyContext.ShowProgressbar(true, "", "Updating");

                    await MyContext.UpdateUserRole();
                    ContainerPermission containerPermission = new ContainerPermission(MyContext.CurrentUser.UserRole.permissions);

                    if (!containerPermission.CanModifyContainer)
                    {
                        MyContext.ShowProgressbar(false, "", "Updating");
                        Toast.MakeText(MyContext, $"You do not have access to this feature.  Please contact your administrator for assistance.", ToastLength.Short).Show();
                        return;
                    }

                    if (ContainerManagementAdapter.LoadCheckboxView)
                    {
                        List<Container> collectionRequests = ContainerManagementAdapter.GetSelected();

                        if (collectionRequests != null)
                        {
                            if(collectionRequests.Count == 1)
                            {
                                await MyContext.UpdateContainerStatus(collectionRequests.ElementAt(0), null, containerStatus);
                            }
                            else
                            {
                                await MyContext.UpdateContainerStatus(null, collectionRequests, containerStatus);
                            }
                        }
                    }
                    else if (container != null)
                    {
                        await MyContext.UpdateContainerStatus(container, null, containerStatus);
                    }
                }
                else
                {
                    Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
                }
            }
            catch (WebException ex)
            {
                MyContext.ShowProgressbar(false, "", "Saving");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(MyContext, ex, null);
            }
            catch (Exception)
            {
                MyContext.ShowProgressbar(false, "", "Saving");
            }
        }

        /// <summary>
        /// Stores the container for DeleteContainer and shows the shared dialog helper with a
        /// reference back to this fragment. The helper keeps that reference through
        /// App.DialogFragmentHelper.
        /// </summary>
        public void ShowDeleteWarning(Container container)
        {
            SwipedContainer = container;
            App.DialogFragmentHelper = new DialogFragmentHelper(MyContext);
            App.DialogFragmentHelper.DialogID = 44;
            App.DialogFragmentHelper.ContainerManagementFragment = this;
            App.DialogFragmentHelper.Show(((FragmentActivity)MyContext).SupportFragmentManager, null);
        }

        /// <summary>
        /// Dialog click handler that deletes after refreshing the role and requiring modify
        /// permission. In checkbox mode it deletes the checked rows, and otherwise SwipedContainer.
        /// Each container's record is deleted before its image. For example, 3 checked rows send
        /// one batch of 3 ids and the toast "3 containers deleted."
        /// </summary>
        public async void DeleteContainer(object sender, global::Android.Content.DialogClickEventArgs e)
        {
            try
            {
                if (MyContext.CheckNetworkConnectivity())
                {
                    MyContext.ShowProgressbar(true, "", "Deleting");

                    await MyContext.UpdateUserRole();
                    ContainerPermission containerPermission = new ContainerPermission(MyContext.CurrentUser.UserRole.permissions);

                    if (!containerPermission.CanModifyContainer)
                    {
                        MyContext.ShowProgressbar(false, "", "Deleting");
                        Toast.MakeText(MyContext, $"You do not have access to this feature.  Please contact your administrator for assistance.", ToastLength.Short).Show();
                        return;
                    }


                    if (ContainerManagementAdapter.LoadCheckboxView)
                    {
                        List<Container> containers = ContainerManagementAdapter.GetSelected();

                        if (containers != null)
                        {
                            
                            if(containers.Count == 1)
                            {
                                await ApplicationStart.ContainerManager.DeleteContainer(containers.ElementAt(0).id);
                                await ApplicationStart.ContainerManager.DeleteContainerImage(containers.ElementAt(0).id);
                                Toast.MakeText(MyContext, $"Container deleted.", ToastLength.Short).Show();
                            }
                            else
                            {
                                List<int> containerIds = containers.Select(x => x.id).ToList();
                                await ApplicationStart.ContainerManager.DeleteContainers(containerIds);
                                await ApplicationStart.ContainerManager.DeleteContainersImage(containerIds);
                                Toast.MakeText(MyContext, $"{containers.Count.ToString()} containers deleted.", ToastLength.Short).Show();
                            }
                        }
                    }
                    else if (SwipedContainer != null)
                    {
                        await ApplicationStart.ContainerManager.DeleteContainer(SwipedContainer.id);
                        await ApplicationStart.ContainerManager.DeleteContainerImage(SwipedContainer.id);
                        Toast.MakeText(MyContext, $"Container deleted.", ToastLength.Short).Show();
                    }

                    // Runs after any delete, even when nothing was deleted. It leaves checkbox
                    // mode and refetches so removed rows disappear.
                    ToggleRecylerViewholder(false, true);
                }
                else
                {
                    Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
                }
            }
            catch (WebException ex)
            {
                MyContext.ShowProgressbar(false, "", "Deleting");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(MyContext, ex, null);
            }
            catch (Exception)
            {
                MyContext.ShowProgressbar(false, "", "Deleting");
            }
        }

        /// <summary>
        /// Its signature matches a System.Timers elapsed handler, which runs off the UI thread, so
        /// the work is posted to the UI thread. It hides the bar, stops and disposes the activity's
        /// timer, then restores the list margin.
        /// </summary>
        private void HideConnectionToolbar(object source, System.Timers.ElapsedEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
                MyContext.timer.Stop();
                MyContext.timer.Dispose();
                ResetRecyclerViewMargin();
            });
        }

        /// <summary>
        /// The margin is in pixels: 150 while the connection bar is visible, 0 otherwise.
        /// ToggleToolbarItems may zero it again when entering checkbox mode.
        /// </summary>
        private void ResetRecyclerViewMargin()
        {
            Activity.RunOnUiThread(() =>
            {
                var toolBarIsVisible = ConnectionToolbar.Visibility == ViewStates.Visible ? true : false;
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)RecyclerView.LayoutParameters;
                layoutParams.BottomMargin = toolBarIsVisible ? 150 : 0;
                this.RecyclerView.LayoutParameters = layoutParams;
            });
        }

        #endregion
    }
}
