/*
 * Shows scan results handed over as JSON in the intent and lets the user select containers among
 * them, then delete them or change their status. The ActivityCaller extra sets the title, whether
 * the product summary action is offered, which event type is recorded and which caller the actions
 * sheet sees. Selection state lives in ScanResultsHistoryAdapter. After each change, the
 * select-all label and the action toolbar are recomputed from it through UpdateSelectAll and
 * HideShowActionToolbar. After a delete or a status update, and on every resume except the first,
 * ReloadList reloads the adapter and takes its ScanResult back into multiScanResult.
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
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.SydneyAndroid.Adapters.Scan;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners.ContainerManagement;
using Newtonsoft.Json;
using ZXing;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Scan
{
    /// <summary>
    /// Results of a scan (single, multi, manual search, a product's containers) or the scan history,
    /// in date sections; containers can be selected and acted on.
    /// </summary>
    [Activity(
               Label = "Scan Results",
               Theme = "@style/CustomActionBarTheme",
               ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
               )]
    public class ScanResultsHistoryActivity : BaseActivity
    {
        /// <summary>
        /// Sent as the int ActivityCaller extra; a missing extra means ScanHistory.
        /// </summary>
        public enum Caller
        {
            ScanHistory,
            MultiScan,
            SingleScan,
            BarcodeSearch,
            ProductSummary
        }

        #region Properties

        public Caller ActivityCaller { get; set; }
        /// <summary>
        /// Replaced by the adapter's list after each reload, so later it reflects the reloaded rows
        /// rather than the original intent data.
        /// </summary>
        public List<ScanResult> multiScanResult { get; set; } = new List<ScanResult>();
        public bool displayProductSummaryAction { get; set; }
        public string Searchterm { get; set; }
        /// <summary>
        /// Null when the Barcodes extra is absent or empty.
        /// </summary>
        public Dictionary<string, BarcodeFormat> Barcodes { get; set; }
        public int DocumentId { get; set; }

        public View ActionToolbar { get; set; }
        public Button HeaderButton { get; set; }
        public ScanResultsHistoryAdapter ScanResultsHistoryAdapter { get; set; }

        RecyclerView ScanHistoryRecycler { get; set; }
        Button ActionsButton { get; set; }
        /// <summary>
        /// False until the first OnResume, so the resume that follows OnCreate does not reload the
        /// list.
        /// </summary>
        bool returning;

        #endregion

        #region Lifecycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ScanhistoryView);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", (int)Caller.ScanHistory);
            Searchterm = Intent.GetStringExtra("Searchterm");
            DocumentId = Intent.GetIntExtra("documentid", 0);

            var results = Intent.GetStringExtra("ScanResults");
            multiScanResult = string.IsNullOrEmpty(results) ? new List<ScanResult>() : JsonConvert.DeserializeObject<List<ScanResult>>(results);

            var barcodes = Intent.GetStringExtra("Barcodes");
            Barcodes = string.IsNullOrEmpty(barcodes) ? null : JsonConvert.DeserializeObject<Dictionary<string, BarcodeFormat>>(barcodes);

            // Only the ProductSummary caller hides the product summary action.
            displayProductSummaryAction = ActivityCaller != Caller.ProductSummary;
            SupportActionBar.Title = ActivityCaller == Caller.ScanHistory ? "Scan History" : "Scan Results";

            HeaderButton = FindViewById<Button>(Resource.Id.selectAll);
            HeaderButton.Text = "Select All";
            // Select All is offered only when at least one result is a container row.
            HeaderButton.Visibility = multiScanResult.Any(x => x.CellType == ScanResult.ScanCellType.Container) ? ViewStates.Visible : ViewStates.Gone;
            HeaderButton.Click += delegate { ScanResultsHistoryAdapter.SelectAll(); };

            ActionToolbar = FindViewById<View>(Resource.Id.actionToolbar);
            // The toolbar starts hidden; HideShowActionToolbar shows it only while at least one
            // container is selected.
            ActionToolbar.Visibility = ViewStates.Gone;
            ActionsButton = FindViewById<Button>(Resource.Id.buttonActionToolbar);
            ActionsButton.Click += delegate { ShowActions(); };

            ScanResultsHistoryAdapter = new ScanResultsHistoryAdapter(this, multiScanResult);
            ScanHistoryRecycler = FindViewById<RecyclerView>(Resource.Id.scanHistoryRecycler);
            ScanHistoryRecycler.SetLayoutManager(new LinearLayoutManager(this));
            ScanHistoryRecycler.SetAdapter(ScanResultsHistoryAdapter);
            ScanHistoryRecycler.AddOnScrollListener(new ScanSearchScrollListener(ScanResultsHistoryAdapter));

            // The page id is always ScanHistory. Only the event type differs: ScanHistory for that
            // caller, PageView for every other caller.
            App.EventRepository.SaveEventAsync(new EventTracker
            {
                datetime = DateTime.UtcNow,
                Online = CheckNetworkConnectivity(),
                PageId = (int)EventTracker.MobilePageId.ScanHistory,
                TrackingEventId = (int)(ActivityCaller == Caller.ScanHistory ? EventTracker.MobileUsageTrackingEventID.ScanHistory : EventTracker.MobileUsageTrackingEventID.PageView)
            });
        }

        protected override async void OnResume()
        {
            base.OnResume();

            // back from a container screen, a move or a status change: the rows may have changed
            if (returning)
                await ReloadList();

            returning = true;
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

        #endregion

        #region Selection

        public void SelectAllSection(int section)
        {
            // Works as a toggle: if any container in the section is unselected, the whole section
            // is selected, otherwise all are cleared. With 2 of 3 selected, 2 < 3, so all three
            // become selected; with 3 of 3, all are cleared.
            var select = ScanResultsHistoryAdapter.GetSelectedSection(section).Count < ScanResultsHistoryAdapter.GetSectionTotal(section);
            ScanResultsHistoryAdapter.SelectAllSection(select, section);
            UpdateSelectAll();
            HideShowActionToolbar();
        }

        public void UpdateSelectAll()
        {
            // Reads "Deselect All" only when every container is selected and there is at least
            // one. Without the second test, zero containers would give 0 == 0 and read as all
            // selected.
            HeaderButton.Text = ScanResultsHistoryAdapter.GetSelectedContainers().Count == ScanResultsHistoryAdapter.GetTotalContainers()
                && ScanResultsHistoryAdapter.GetTotalContainers() > 0 ? "Deselect All" : "Select All";
        }

        public void HideShowActionToolbar()
        {
            var selectedCount = ScanResultsHistoryAdapter.GetSelectedContainers().Count;
            ActionToolbar.Visibility = selectedCount > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        public void CancelSelection()
        {
            ScanResultsHistoryAdapter.SelectAllContainers(false);
            HeaderButton.Text = "Select All";
            // Select All visibility is recomputed from the current container count, which a reload
            // can change.
            HeaderButton.Visibility = ScanResultsHistoryAdapter.GetTotalContainers() > 0 ? ViewStates.Visible : ViewStates.Gone;
            HideShowActionToolbar();
        }

        public bool SelectedContainersHaveStatus(ContainerStatus status)
        {
            // Compares the enum name with each selected container's Status string, ignoring case;
            // true if any one matches.
            return ScanResultsHistoryAdapter.GetSelectedContainers().Any(x => string.Equals(x.Status, status.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        void ShowActions()
        {
            var selected = ScanResultsHistoryAdapter.GetSelectedContainers();
            // With nothing selected, the sheet is not opened.
            if (selected.Count == 0)
                return;

            var caller = ActivityCaller == Caller.BarcodeSearch ? MoreBottomSheetFragment.Caller.BarcodeSearch : MoreBottomSheetFragment.Caller.ScanResultHistory;
            // The sheet is told the caller and whether exactly one container is selected.
            MoreBottomSheetFragment.NewInstance(this, caller, null, selected.Count == 1).Show(SupportFragmentManager, "1");
        }

        #endregion

        #region Actions

        async Task ReloadList()
        {
            await ScanResultsHistoryAdapter.ReloadData(true);
            multiScanResult = ScanResultsHistoryAdapter.ScanResult;
            UpdateSelectAll();
        }

        public void ShowDeleteWarning()
        {
            // The dialog receives this activity; DeleteContainer has the signature of a dialog
            // click handler.
            var dialog = new DialogFragmentHelper(this) { DialogID = 44, ScanResultsHistoryActivity = this };
            dialog.Show(SupportFragmentManager, null);
        }

        public async void DeleteContainer(object sender, DialogClickEventArgs e)
        {
            try
            {
                // Offline, deletion is refused before the progress dialog opens.
                if (!CheckNetworkConnectivity())
                {
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                    return;
                }

                ShowProgressbar(true, "", "Deleting");

                // The permission check runs after the progress dialog shows. Without permission,
                // nothing is deleted.
                if (!await CheckModifyContainerPermission())
                {
                    ShowProgressbar(false, "", "Deleting");
                    Toast.MakeText(this, "You do not have access to this feature.  Please contact your administrator for assistance.", ToastLength.Short).Show();
                    return;
                }

                var selected = ScanResultsHistoryAdapter.GetSelectedContainers();
                // A single selection uses the single-item calls and several use the batch calls.
                // Each path deletes the containers first, then their images.
                if (selected.Count == 1)
                {
                    await ApplicationStart.ContainerManager.DeleteContainer(selected[0].ID);
                    await ApplicationStart.ContainerManager.DeleteContainerImage(selected[0].ID);
                    Toast.MakeText(this, "Container deleted.", ToastLength.Short).Show();
                }
                else if (selected.Count > 1)
                {
                    var containerIds = selected.Select(x => x.ID).ToList();
                    await ApplicationStart.ContainerManager.DeleteContainers(containerIds);
                    await ApplicationStart.ContainerManager.DeleteContainersImage(containerIds);
                    Toast.MakeText(this, $"{selected.Count} containers deleted.", ToastLength.Short).Show();
                }

                // deleted containers leave the local scan history too
                await ApplicationStart.ScanHistoryManager.DeleteItemsAsync(CUID, null, selected);

                ShowProgressbar(false, "", "Deleting");
                // Reloading after the deletes drops the removed rows and recomputes the Select All
                // label.
                await ReloadList();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Deleting");
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
                // Any other exception only closes the progress dialog, with no message.
                ShowProgressbar(false, "", "Deleting");
            }
        }

        public async void UpdateStatus(ContainerStatus status)
        {
            try
            {
                // Each selected row is mapped to a Container carrying its ids, barcode, location
                // and dates for UpdateContainerStatus.
                var containers = ScanResultsHistoryAdapter.GetSelectedContainers().Select(x => new Container
                {
                    id = x.ID,
                    document_id = x.DocumentId,
                    barcode = x.Barcode,
                    location_name = x.Location,
                    start_date = x.ContainerStartDate,
                    move_date = x.ContainerMoveDate
                }).ToList();

                // With no selection, it returns before any progress dialog or request.
                if (containers.Count == 0)
                    return;

                ShowProgressbar(true, "", "Updating");
                await UpdateContainerStatus(null, containers, status);
                ShowProgressbar(false, "", "Updating");
                // The reload picks up the new statuses and refreshes the Select All label.
                await ReloadList();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Updating");
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Updating");
            }
        }

        #endregion
    }
}
