/*
 * Row holder for a scanned container in the scan-history lists, with one constructor for each host
 * activity. Tapping a row reads the container and document ids stored as tags on the barcode and
 * status views, then opens the container edit/view screen. Online, it first refreshes the user's
 * role and checks container permission; offline, it opens the screen only if the document is
 * already saved locally. The scan-history host also fetches the container through the barcode
 * manager and, in multi-scan, downloads the document PDF and saves the scan results. A progress
 * bar covers the tap, and web errors go to the shared exception handler.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Models;
using System;
using System.Net;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.Scan
{
    public class ContainerScanViewHolder : RecyclerView.ViewHolder
    {
        public TextView Barcode { get; set; }
        public TextView Count { get; set; }
        public TextView Id { get; set; }
        public CheckBox ItemChkbox { get; set; }
        public TextView Location { get; set; }
        public TextView Name { get; set; }
        public TextView Status { get; set; }

        /// <summary>
        /// Constructor for the scan-history activity; its overload of DisplayContainersScreen
        /// always sends the BarcodeSearch caller.
        /// </summary>
        public ContainerScanViewHolder(View itemView, ScanHistoryActivity context, bool displayProductSummary) : base(itemView)
        {
            Barcode = itemView.FindViewById<TextView>(Resource.Id.ContainerScanHistoryBarcode);
            Location = itemView.FindViewById<TextView>(Resource.Id.ContainerScanHistoryLocation);
            Name = itemView.FindViewById<TextView>(Resource.Id.ContainerScanHistoryName);
            Status = itemView.FindViewById<TextView>(Resource.Id.ContainerScanHistoryStatus);
            Count = itemView.FindViewById<TextView>(Resource.Id.ProductScanHistoryCount);

            itemView.Click += async delegate
            {
                context.ShowProgressbar(true, "", "Searching...");

                // Both tags are keyed by the views' own resource ids, so the binding code has to
                // set them under those keys for a tap to get the right ids.
                int containerId = Convert.ToInt32(Barcode.GetTag(Resource.Id.ContainerScanHistoryBarcode));
                int docId = Convert.ToInt32(Status.GetTag(Resource.Id.ContainerScanHistoryStatus));

                try
                {
                    // Looked up before the connectivity branch, but only the offline branch uses
                    // it, to decide whether the screen can open.
                    bool localDoc = await App.DocumentsRepository.GetDocumentAsync(context.CUID, docId) != null;
                    if (context.CheckNetworkConnectivity())
                    {
                        // The role is refreshed first so the permission check below uses current
                        // permissions.
                        await context.UpdateUserRole();
                        Container container = new Container(UserPermissions.CurrentUser.UserRole.permissions);
                        new PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);

                        if (container.Access)
                        {
                            // Properties are fetched only while not yet loaded, so later taps skip
                            // this call.
                            if (App.BarcodeManager.ContainerPressures == null)
                            {
                                // this is called so the scan screen knows if the modal for pressure should be displayed for scanned containers with pressure
                                await App.BarcodeManager.GetContainerProperties();
                            }

                            // A null result means no screen is opened and, in multi-scan, nothing
                            // is downloaded or saved.
                            var result = await App.BarcodeManager.GetContainer(containerId, context.isMultiScan);
                            if (result != null)
                            {
                                DisplayContainersScreen(context, docId, containerId, displayProductSummary);
                            }

                            // Only in multi-scan mode; the PDF download and the results save run
                            // after the container screen has been started.
                            if (context.isMultiScan && result != null)
                            {
                                await new PDF(context, docId).DownloadDocumentPDF(); // handle viewing offline scanned in case the barcode is already download and can be viewed offline
                                App.BarcodeManager.SaveScannedBarcodeResults();
                            }
                        }
                        else
                        {
                            // Viewers get a shorter message; other roles are also told to contact
                            // their administrator.
                            string NoPermission = context.CurrentUser.UserRole.type == EvveDor.Mobile.Models.Role.RoleType.Viewer ?
                                "You are not authorized to view information for containers." : "You are not authorized to view information about containers. Please contact your administrator for assistance.";
                            Toast.MakeText(context, NoPermission, ToastLength.Long).Show();
                        }

                    }
                    else
                    {
                        // Offline, the screen opens only when the document is in the local
                        // repository; otherwise a toast says the option is unavailable.
                        if (localDoc)
                        {
                            DisplayContainersScreen(context, docId, containerId, displayProductSummary);
                        }
                        else
                        {
                            Toast.MakeText(context, "This option is not available while you are offline.", ToastLength.Long).Show();
                        }

                    }
                }
                catch (WebException ex)
                {
                    // Web errors hide the progress bar and are passed, with the activity, to
                    // ExceptionHandler.
                    context.ShowProgressbar(false, "", "Searching...");
                    ExceptionHandler exception = new ExceptionHandler();
                    exception.HandleException(context, ex);
                }
                catch (System.Exception)
                {
                    // Any other failure shows a generic retry toast instead of escaping the async
                    // click handler.
                    Toast.MakeText(context, "Something went wrong. Please try again.", ToastLength.Long).Show();
                    context.ShowProgressbar(false, "", "Searching...");
                }

                // Runs after the try block on every path that completes, so the bar is hidden
                // after success, permission refusal and offline toasts too.
                context.ShowProgressbar(false, "", "Searching...");
            };
        }

        /// <summary>
        /// Constructor for the results-history activity. It also wires the row checkbox, handing
        /// the checkbox and the name view to the listener.
        /// </summary>
        public ContainerScanViewHolder(View itemView, ScanResultsHistoryActivity context, bool displayProductSummary, Action<CheckBox, TextView> checkBoxListerner) : base(itemView)
        {
            Barcode = itemView.FindViewById<TextView>(Resource.Id.ContainerScanHistoryBarcode);
            Location = itemView.FindViewById<TextView>(Resource.Id.ContainerScanHistoryLocation);
            Name = itemView.FindViewById<TextView>(Resource.Id.ContainerScanHistoryName);
            Status = itemView.FindViewById<TextView>(Resource.Id.ContainerScanHistoryStatus);
            Count = itemView.FindViewById<TextView>(Resource.Id.ProductScanHistoryCount);
            ItemChkbox = itemView.FindViewById<CheckBox>(Resource.Id.ContainerScanHistoryCheckBox);

            // The checkbox is optional; a layout without it simply gets no checkbox handler.
            if (ItemChkbox != null)
                ItemChkbox.Click += (sender, e) => checkBoxListerner(ItemChkbox, Name);

            itemView.Click += async delegate
            {
                context.ShowProgressbar(true, "", "Searching...");

                int containerId = Convert.ToInt32(Barcode.GetTag(Resource.Id.ContainerScanHistoryBarcode));
                int docId = Convert.ToInt32(Status.GetTag(Resource.Id.ContainerScanHistoryStatus));
                try
                {
                    bool localDoc = await App.DocumentsRepository.GetDocumentAsync(context.CUID, docId) != null;
                    if (context.CheckNetworkConnectivity())
                    {
                        await context.UpdateUserRole();
                        Container container = new Container(UserPermissions.CurrentUser.UserRole.permissions);

                        // Unlike the other constructor, no container fetch is made; once
                        // permission is granted, the screen opens directly.
                        if (container.Access)
                        {
                            if (App.BarcodeManager.ContainerPressures == null)
                            {
                                // this is called so the scan screen knows if the modal for pressure should be displayed for scanned containers with pressure
                                await App.BarcodeManager.GetContainerProperties();
                            }

                            DisplayContainersScreen(context, docId, containerId, displayProductSummary);
                        }
                        else
                        {
                            string NoPermission = context.CurrentUser.UserRole.type == EvveDor.Mobile.Models.Role.RoleType.Viewer ?
                                "You are not authorized to view information for containers." : "You are not authorized to view information about containers. Please contact your administrator for assistance.";
                            Toast.MakeText(context, NoPermission, ToastLength.Long).Show();
                        }

                    }
                    else
                    {
                        if (localDoc)
                        {
                            DisplayContainersScreen(context, docId, containerId, displayProductSummary);
                        }
                        else
                        {
                            Toast.MakeText(context, "This option is not available while you are offline.", ToastLength.Long).Show();
                        }

                    }
                }
                catch (WebException ex)
                {
                    context.ShowProgressbar(false, "", "Searching...");
                    ExceptionHandler exception = new ExceptionHandler();
                    exception.HandleException(context, ex);
                }
                catch (System.Exception)
                {
                    Toast.MakeText(context, "Something went wrong. Please try again.", ToastLength.Long).Show();
                    context.ShowProgressbar(false, "", "Searching...");
                }

                context.ShowProgressbar(false, "", "Searching...");
            };
        }

        private void DisplayContainersScreen(ScanHistoryActivity context, int docId, int containerId, bool displayProductSummary)
        {
            Intent containerIntent = new Intent(context, typeof(EditViewContainerActivity));
            containerIntent.PutExtra("SelectedContainerId", containerId);
            containerIntent.PutExtra("documentid", docId);
            EditViewContainerActivity.Caller caller = EditViewContainerActivity.Caller.BarcodeSearch;
            // The caller enum is sent as its int value.
            containerIntent.PutExtra("ActivityCaller", (int)caller);
            context.StartActivity(containerIntent);
        }

        /// <summary>
        /// Overload for the results-history host; the caller value sent to the container screen
        /// depends on how that activity was opened.
        /// </summary>
        private void DisplayContainersScreen(ScanResultsHistoryActivity context, int docId, int containerId, bool displayProductSummary)
        {
            Intent containerIntent = new Intent(context, typeof(EditViewContainerActivity));
            containerIntent.PutExtra("SelectedContainerId", containerId);
            containerIntent.PutExtra("documentid", docId);
            EditViewContainerActivity.Caller caller = GetCaller(context);
            containerIntent.PutExtra("ActivityCaller", (int)caller);
            context.StartActivity(containerIntent);
        }

        /// <summary>
        /// BarcodeSearch and MultiScan both map to BarcodeSearch; every other value, such as
        /// ScanHistory, maps to ScanHistory.
        /// </summary>
        private EditViewContainerActivity.Caller GetCaller(ScanResultsHistoryActivity context)
        {
            switch (context.ActivityCaller)
            {
                case ScanResultsHistoryActivity.Caller.BarcodeSearch:
                case ScanResultsHistoryActivity.Caller.MultiScan:
                    return EditViewContainerActivity.Caller.BarcodeSearch;
                default:
                    return EditViewContainerActivity.Caller.ScanHistory;
            }
        }
    }
}
