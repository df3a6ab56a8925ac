/*
 * Shows the containers of one collection as cards, taken from a single server page of up to 1000.
 * It acts on them either through swipe buttons or, in check box mode, through the bottom Actions
 * toolbar. The collection comes from the intent as JSON, and LoadContainers replaces Containers
 * and reloads the shared adapter after every change. DispatchTouchEvent turns taps inside a swiped
 * card into the remove warning or the More sheet. Status update, delete and remove act on the
 * checked containers in check box mode, otherwise on the one recorded as swiped, and then reload.
 * The static RequireRefresh lets other screens ask for a reload on the next resume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Helpers.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Listeners.ContainerManagement;
using Newtonsoft.Json;
using Collection = EvveDor.Mobile.Models.Containers.Collections.Collection;
using Container = EvveDor.Mobile.Models.Containers.Container;
using ContainerPermission = EvveDor.Mobile.Permissions.Indexing.Container;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections
{
    /// <summary>
    /// The containers of one collection, as cards. Swiping a card left shows REMOVE (from the
    /// collection, dialog 46), right shows MORE (the More actions sheet); check boxes select several
    /// containers for the same actions.
    /// </summary>
    [Activity(Label = "Collection", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CollectionActivity : BaseActivity
    {
        /// <summary>
        /// Static, so another screen can set it; OnResume reloads and clears it.
        /// </summary>
        public static bool RequireRefresh { get; set; }

        public ContainerManagementAdapter ContainerManagementAdapter { get; set; }
        public Toolbar ActionToolbar { get; set; }

        Collection Collection { get; set; }
        /// <summary>
        /// Replaced as a whole on each load, and the adapter receives the new list through
        /// ReloadData.
        /// </summary>
        List<Container> Containers { get; set; } = new List<Container>();
        /// <summary>
        /// Recorded when a warning dialog opens, read by GetActionContainers outside check box
        /// mode, and cleared after a successful delete or remove.
        /// </summary>
        Container SwipedContainer { get; set; }
        RecyclerView ContainersRecycler { get; set; }
        TextView ResultCount { get; set; }
        Button SelectAllButton { get; set; }
        Button BottomToolbarItemTwo { get; set; }
        IMenu ActionBarMenu { get; set; }
        CollectionItemTouchHelper CollectionItemTouchHelper { get; set; }

        #region Initialize

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            // All setup is inside the try, so a failure part way leaves the screen half built with
            // no message.
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.Collection);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                Collection = JsonConvert.DeserializeObject<Collection>(Intent.GetStringExtra("SelectedCollection") ?? "");
                // A missing or unreadable extra leaves Collection null, and the title falls back
                // to "Collection".
                SupportActionBar.Title = Collection?.collection_name ?? "Collection";

                ContainersRecycler = FindViewById<RecyclerView>(Resource.Id.SearchRecyclerView);
                ResultCount = FindViewById<TextView>(Resource.Id.SearchResultCount);
                SelectAllButton = FindViewById<Button>(Resource.Id.select_all_btn);
                ActionToolbar = FindViewById<Toolbar>(Resource.Id.actionToolbar);

                ActionToolbar.InflateMenu(Resource.Menu.container_management_bottom_padded_nav_menu);
                // Only the second bottom toolbar item is used, relabelled "Actions".
                ActionToolbar.FindViewById<Button>(Resource.Id.container_management_bottom_toolbar_item_1).Visibility = ViewStates.Gone;
                BottomToolbarItemTwo = ActionToolbar.FindViewById<Button>(Resource.Id.container_management_bottom_toolbar_item_2);
                BottomToolbarItemTwo.Text = "Actions";
                BottomToolbarItemTwo.Click += delegate { ShowActionsForSelection(); };
                // The toolbar stays hidden until at least one container is checked (see
                // UpdateResultCount).
                ActionToolbar.Visibility = ViewStates.Gone;

                SelectAllButton.Visibility = ViewStates.Gone;
                SelectAllButton.Click += delegate { AdapterSelectAll(); };

                // The adapter starts without check boxes (false) and reports check box taps to
                // OnCheckBoxChecked.
                ContainerManagementAdapter = new ContainerManagementAdapter(this, Containers, false, OnCheckBoxChecked, ContainerManagementAdapter.Caller.Collection);
                ContainersRecycler.SetLayoutManager(new LinearLayoutManager(this));
                ContainersRecycler.AddOnScrollListener(new ContainersScrollListener(ContainerManagementAdapter, ContainersScrollListener.Caller.Collection));
                ContainersRecycler.SetAdapter(ContainerManagementAdapter);

                CollectionItemTouchHelper = new CollectionItemTouchHelper(ContainerManagementAdapter);
                // The touch helper's SwipedDirection, SelectedAdapterPosition and ItemRect are
                // read in DispatchTouchEvent.
                new ItemTouchHelper(CollectionItemTouchHelper).AttachToRecyclerView(ContainersRecycler);

                // Cleared before the first await, so the OnResume that follows OnCreate does not
                // start a second load.
                RequireRefresh = false;
                await LoadContainers();
            }
            catch (Exception) { }
        }

        protected override void OnResume()
        {
            base.OnResume();
            RequiresFresh();
        }

        /// <summary>
        /// Reloads the containers when another screen changed them (RequireRefresh).
        /// </summary>
        public async void RequiresFresh()
        {
            try
            {
                if (RequireRefresh)
                {
                    RequireRefresh = false;
                    await LoadContainers();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Offline, the toast is shown and the current list stays as it is.
        /// </summary>
        private async Task LoadContainers()
        {
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            try
            {
                ShowProgressbar(true, "", "Loading...");

                // Container statuses are fetched only while they are still null.
                if (App.BarcodeManager.ContainerStatuses == null)
                {
                    await App.BarcodeManager.GetContainerProperties();
                }

                // A single page of up to 1000 containers is requested, so any beyond the first
                // 1000 are not listed.
                SearchResults<Container> results = await ApplicationStart.CollectionManager.GetCollectionContainer(new ContainerSearchParameters
                {
                    EbinderCollectionID = Collection.ebinder_collection_id,
                    ContainerSearchFilters = new List<ContainerSearchParameters.ContainerSearchFilter>(),
                    PageNumber = 1,
                    PageSize = 1000,
                    SearchTerm = ""
                });

                Containers = results?.results?.ToList() ?? new List<Container>();
                // The current check box mode is kept across the reload.
                ContainerManagementAdapter.ReloadData(Containers, ContainerManagementAdapter.LoadCheckboxView);
                UpdateResultCount();
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            finally
            {
                // The progress bar is hidden even when a non-web exception passes up to the
                // caller.
                ShowProgressbar(false, "", "Loading...");
            }
        }

        #endregion

        #region Selection

        /// <summary>
        /// Check box mode shows "N Selected", shows the toolbar only when N &gt; 0, and offers
        /// "Deselect All" only when every container is checked. For example, 3 of 3 gives "Deselect
        /// All", while 2 of 3 or 0 of 0 gives "Select All". Otherwise it shows the container count,
        /// such as "1 Container" or "5 Containers".
        /// </summary>
        private void UpdateResultCount()
        {
            if (ContainerManagementAdapter.LoadCheckboxView)
            {
                int selected = ContainerManagementAdapter.GetSelected().Count;
                ResultCount.Text = $"{selected} Selected";
                ActionToolbar.Visibility = selected == 0 ? ViewStates.Gone : ViewStates.Visible;
                SelectAllButton.Text = selected > 0 && selected == ContainerManagementAdapter.GetTotal() ? "Deselect All" : "Select All";
            }
            else
            {
                ResultCount.Text = $"{Containers.Count} {(Containers.Count == 1 ? "Container" : "Containers")}";
                ActionToolbar.Visibility = ViewStates.Gone;
            }
        }

        public void OnCheckBoxChecked(ViewHolderEventArgs args)
        {
            // The container at the tapped position flips its selected flag; an out of range
            // position changes nothing, but the count and list still refresh.
            Container container = ContainerManagementAdapter.Containers.ElementAtOrDefault(args.Position);
            if (container != null)
            {
                container.selected = !container.selected;
            }
            UpdateResultCount();
            ContainerManagementAdapter.Reload();
        }

        private void AdapterSelectAll()
        {
            // Selects everything unless everything is already selected. With 2 of 5 checked all
            // become checked; with 5 of 5 all are cleared.
            bool selectAll = ContainerManagementAdapter.GetSelected().Count < ContainerManagementAdapter.GetTotal();
            ContainerManagementAdapter.SelectAll(selectAll);
            UpdateResultCount();
            ContainerManagementAdapter.Reload();
        }

        /// <summary>
        /// The Done and check box menu items swap visibility, and the selection is cleared both on
        /// entering and on leaving check box mode.
        /// </summary>
        private void ToggleCheckboxes(bool showCheckboxes)
        {
            ActionBarMenu?.FindItem(Resource.Id.actionbar_done)?.SetVisible(showCheckboxes);
            ActionBarMenu?.FindItem(Resource.Id.actionbar_check_boxes)?.SetVisible(!showCheckboxes);
            SelectAllButton.Visibility = showCheckboxes ? ViewStates.Visible : ViewStates.Gone;
            ContainerManagementAdapter.SelectAll(false);
            ContainerManagementAdapter.ReloadData(Containers, showCheckboxes);
            UpdateResultCount();
        }

        private void ShowActionsForSelection()
        {
            List<Container> selected = ContainerManagementAdapter.GetSelected();
            if (selected.Count == 0)
            {
                return;
            }
            // A single selection passes that container and true to the sheet; several pass null
            // and false.
            MoreBottomSheetFragment.NewInstance(this, MoreBottomSheetFragment.Caller.Collection, Collection,
                selected.Count == 1 ? selected[0] : null, selected.Count == 1).Show(SupportFragmentManager, "1");
        }

        public bool SelectedContainersHaveStatus(ContainerStatus status)
        {
            List<Container> containers = ContainerManagementAdapter.GetSelected();
            // True when any selected container has the status; false for an empty selection.
            return containers != null && containers.Any(container => container.status == (int)status);
        }

        #endregion

        #region Swipe bands

        /// <summary>
        /// Runs before normal touch handling for every event, but only acts while a card is swiped
        /// open. The base dispatch always runs afterwards, and exceptions here are swallowed.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            try
            {
                if (CollectionItemTouchHelper != null && Containers != null && Containers.Count > 0
                    && CollectionItemTouchHelper.SwipedDirection != (int)SwipeDirection.None)
                {
                    int[] location = new int[2];
                    ContainersRecycler.GetLocationOnScreen(location);
                    // The touch point is offset by the recycler's on-screen position so it can be
                    // compared with the swiped card's ItemRect.
                    float x = ev.GetX() - location[0];
                    float y = ev.GetY() - location[1];
                    // An invalid adapter position gives null, and then the touch is not handled
                    // here.
                    Container container = Containers.ElementAtOrDefault(CollectionItemTouchHelper.SelectedAdapterPosition);

                    if (container != null && CollectionItemTouchHelper.SwipedDirection == ItemTouchHelper.Left)
                    {
                        // A left swipe exposes REMOVE, which opens the remove warning; a touch
                        // outside the buttons calls ClickOutsideButtons.
                        ContainerCardTouchHelper.TouchMoreEvent(ev.Action, x, y, CollectionItemTouchHelper.ItemRect,
                            () => ShowRemoveFromCollectionWarning(container), () => CollectionItemTouchHelper.ClickOutsideButtons());
                    }
                    else if (container != null && CollectionItemTouchHelper.SwipedDirection == ItemTouchHelper.Right)
                    {
                        // A right swipe exposes MORE, which opens the More sheet for that single
                        // container.
                        ContainerCardTouchHelper.TouchChangeStatusEvent(ev.Action, x, y, CollectionItemTouchHelper.ItemRect,
                            () => MoreBottomSheetFragment.NewInstance(this, MoreBottomSheetFragment.Caller.Collection, Collection, container, true).Show(SupportFragmentManager, "1"),
                            () => CollectionItemTouchHelper.ClickOutsideButtons());
                    }
                }
            }
            catch (Exception) { }

            return base.DispatchTouchEvent(ev);
        }

        #endregion

        #region Status

        /// <summary>
        /// In check box mode the container argument is ignored: one checked container is updated
        /// alone, several are updated in one call, and none updates nothing. The list reloads in
        /// every case.
        /// </summary>
        public async void UpdateStatus(Container container, ContainerStatus containerStatus)
        {
            try
            {
                if (!CheckNetworkConnectivity())
                {
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                    return;
                }

                ShowProgressbar(true, "", "Updating");
                // On refusal, CanModifyContainer has already hidden the progress bar and shown the
                // toast.
                if (!await CanModifyContainer("Updating"))
                {
                    return;
                }

                if (ContainerManagementAdapter.LoadCheckboxView)
                {
                    List<Container> selected = ContainerManagementAdapter.GetSelected();
                    if (selected.Count == 1)
                    {
                        await UpdateContainerStatus(selected[0], null, containerStatus);
                    }
                    else if (selected.Count > 1)
                    {
                        await UpdateContainerStatus(null, selected, containerStatus);
                    }
                }
                else if (container != null)
                {
                    await UpdateContainerStatus(container, null, containerStatus);
                }

                // Cleared before reloading, so the next OnResume does not load the same data
                // again.
                RequireRefresh = false;
                await LoadContainers();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Updating");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Updating");
            }
        }

        private async Task<bool> CanModifyContainer(string progressMessage)
        {
            // The role is refreshed first, so the permission check uses current permissions.
            await UpdateUserRole();
            ContainerPermission permission = new ContainerPermission(CurrentUser.UserRole.permissions);

            if (!permission.CanModifyContainer)
            {
                ShowProgressbar(false, "", progressMessage);
                Toast.MakeText(this, "You do not have access to this feature.  Please contact your administrator for assistance.", ToastLength.Short).Show();
                return false;
            }
            return true;
        }

        #endregion

        #region Delete / remove

        /// <summary>
        /// Both warnings record the container and register this activity on the shared
        /// App.DialogFragmentHelper; dialog 44 is shown here and dialog 46 below. DeleteContainer
        /// and RemoveContainerFromCollection take dialog click arguments.
        /// </summary>
        public void ShowDeleteWarning(Container container)
        {
            SwipedContainer = container;
            App.DialogFragmentHelper = new DialogFragmentHelper(this);
            App.DialogFragmentHelper.DialogID = 44;
            App.DialogFragmentHelper.CollectionActivity = this;
            App.DialogFragmentHelper.Show(SupportFragmentManager, null);
        }

        public void ShowRemoveFromCollectionWarning(Container container)
        {
            SwipedContainer = container;
            App.DialogFragmentHelper = new DialogFragmentHelper(this);
            App.DialogFragmentHelper.DialogID = 46;
            App.DialogFragmentHelper.CollectionActivity = this;
            App.DialogFragmentHelper.Show(SupportFragmentManager, null);
        }

        /// <summary>
        /// The containers the action is for: the checked ones in check box mode, else the swiped one.
        /// </summary>
        private List<Container> GetActionContainers()
        {
            if (ContainerManagementAdapter.LoadCheckboxView)
            {
                return ContainerManagementAdapter.GetSelected();
            }
            return SwipedContainer == null ? new List<Container>() : new List<Container> { SwipedContainer };
        }

        public async void DeleteContainer(object sender, DialogClickEventArgs e)
        {
            try
            {
                if (!CheckNetworkConnectivity())
                {
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                    return;
                }

                ShowProgressbar(true, "", "Deleting");
                if (!await CanModifyContainer("Deleting"))
                {
                    return;
                }

                // One container is deleted with its image by single-id calls, several through the
                // batch calls, and an empty list deletes nothing but still reloads.
                List<Container> containers = GetActionContainers();
                if (containers.Count == 1)
                {
                    await ApplicationStart.ContainerManager.DeleteContainer(containers[0].id);
                    await ApplicationStart.ContainerManager.DeleteContainerImage(containers[0].id);
                    Toast.MakeText(this, "Container deleted.", ToastLength.Short).Show();
                }
                else if (containers.Count > 1)
                {
                    List<int> containerIds = containers.Select(x => x.id).ToList();
                    await ApplicationStart.ContainerManager.DeleteContainers(containerIds);
                    await ApplicationStart.ContainerManager.DeleteContainersImage(containerIds);
                    Toast.MakeText(this, $"{containers.Count} containers deleted.", ToastLength.Short).Show();
                }

                SwipedContainer = null;
                // Flagging ContainerManagementFragment lets that screen reload, since deleted
                // containers are gone everywhere.
                ContainerManagementFragment.RequireRefresh = true;
                await LoadContainers();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Deleting");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Deleting");
            }
        }

        public async void RemoveContainerFromCollection(object sender, DialogClickEventArgs e)
        {
            try
            {
                if (!CheckNetworkConnectivity())
                {
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                    return;
                }

                List<Container> containers = GetActionContainers();
                // With nothing to act on, it returns before the progress bar is shown.
                if (containers.Count == 0)
                {
                    return;
                }

                ShowProgressbar(true, "", "Removing");
                // All ids are sent in one call, whether one container is removed or many.
                await ApplicationStart.CollectionManager.RemoveCollectionContainer(Collection.ebinder_collection_id, containers.Select(x => x.id).ToList());
                Toast.MakeText(this, containers.Count == 1 ? "Container removed from collection." : $"{containers.Count} containers removed from collection.", ToastLength.Short).Show();

                SwipedContainer = null;
                await LoadContainers();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Removing");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Removing");
            }
        }

        #endregion

        #region Menu

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.action_menu, menu);
            ActionBarMenu = menu;
            // Done, scan and stop-scan are hidden, so the check box item is the one that enters
            // check box mode.
            menu.FindItem(Resource.Id.actionbar_done)?.SetVisible(false);
            menu.FindItem(Resource.Id.actionbar_scan)?.SetVisible(false);
            menu.FindItem(Resource.Id.actionbar_camera_stop_scan)?.SetVisible(false);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Up closes the screen; the other two items switch check box mode on or off.
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
                case Resource.Id.actionbar_check_boxes:
                    ToggleCheckboxes(true);
                    return true;
                case Resource.Id.actionbar_done:
                    ToggleCheckboxes(false);
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        #endregion
    }
}
