/*
 * Turns ZXing barcode results into lookups and screens, either one barcode at a time or by
 * collecting many barcodes for a batch search. ProcessScanResult is the entry point. With no
 * network it uses ProcessOfflineScan, which searches locally saved containers and documents. With
 * a network it refreshes the user role and uses ProcessOnlineScan, which goes through
 * App.BarcodeManager. Single-scan matches are read back from the static Container and Document
 * result fields after those calls return, and DisplayScanResult routes them to a detail screen or
 * the results screen. In continuous mode, barcodes build up in scannedBarcodes until
 * ProcessMultiScan searches them together, and each scan records a tracking event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Text;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Managers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Document;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using EvveDor.Mobile.SydneyAndroid.Models;
using Xamarin.Essentials;
using ZXing;
using ZXing.Mobile;
using Plugin.Media;
using Plugin.Media.Abstractions;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Android;
using AndroidX.AppCompat.Widget;
using EvveDor.Mobile.Managers.Documents;
using EvveDor.Mobile.Managers.Containers;
using Container = EvveDor.Mobile.Managers.Containers.Container;
using Document = EvveDor.Mobile.Managers.Documents.Document;

namespace EvveDor.Mobile.SydneyAndroid.Helpers.Scanner
{
    public class ScanHelper
    {
        public enum Caller
        {
            Ebinder,
            ContainerManagement
        }

        #region Private Fields

        /// <summary>
        /// Set while an offline single lookup runs; ProcessScanResult drops further offline results
        /// until it is cleared, and both exception handlers clear it.
        /// </summary>
        private bool processingSingleScan;

        // multiscan
        private Dictionary<string, BarcodeFormat> scannedBarcodes = new Dictionary<string, BarcodeFormat>();
        /// <summary>
        /// Copy of scannedBarcodes.Count, shown as "N Scanned" in ScanCount.
        /// </summary>
        private int count;
        /// <summary>
        /// Results of the latest batch search; OpenScanResult shows these, and a single offline
        /// scan resets the list to empty.
        /// </summary>
        private List<ScanResult> multiScanResult = new List<ScanResult>();

        #endregion

        #region Properties

        private Caller HelperCaller { get; set; }
        private BaseActivity MyContext { get; set; }
        public TextView ScanCount { get; set; }
        /// <summary>
        /// Read whenever ZxingActivity.ScanContinuously is true, and ScanCount is written in
        /// continuous mode, so both must be assigned before continuous scanning starts.
        /// </summary>
        public SwitchCompat ScanMode { get; set; }
        private MobileBarcodeScanner Scanner { get; set; }


        #endregion

        #region Constructors
        /// <summary>
        /// Starts with an empty batch and a count of zero.
        /// </summary>
        public ScanHelper(BaseActivity context, MobileBarcodeScanner codeScanner, Caller caller)
        {
            MyContext = context;
            HelperCaller = caller;
            Scanner = codeScanner;

            count = 0;
            scannedBarcodes = new Dictionary<string, BarcodeFormat>();
        }
        #endregion
        
        #region Public Methods

        /// <summary>
        /// This method is async void, so callers cannot await it; the search screen opens only
        /// after GetContainerProps finishes.
        /// </summary>
        public async void OpenBarcodeSearch()
        {
            await MyContext.GetContainerProps();

            Intent intent = new Intent(MyContext, typeof(BarcodeSearchActivity));
            MyContext.StartActivity(intent);
        }

        public async void OpenScanHistory()
        {
            MyContext.ShowProgressbar(true, "", "Loading...");
            try
            {
                await MyContext.GetContainerProps();

                List<ScanResult> results = new List<ScanResult>();

                // History is read for the current MyContext.CUID, and the progress bar is hidden
                // only after the history screen has been asked to open.
                results = await ApplicationStart.ScanHistoryManager.GetHistory(MyContext.CUID);
                MyContext.OpenScanHistoryScreen(results, ScanResultsHistoryActivity.Caller.ScanHistory, false, false);
                MyContext.ShowProgressbar(false, "", "Loading...");
            }
            catch (Exception)
            {
                // A failure in either awaited call ends up here; the toast is posted to the UI
                // thread and the progress bar is hidden.
                MyContext.RunOnUiThread(() =>
                {
                    Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Long).Show();
                });
                MyContext.ShowProgressbar(false, "", "Loading...");
            }
        }
        /// <summary>
        /// Opens the results screen only when the batch search found something, and passes along
        /// the scanned barcodes with their formats; otherwise it shows a no-results toast.
        /// </summary>
        private void OpenScanResult(Dictionary<string, BarcodeFormat> barcodes)
        {
            if (multiScanResult.Count > 0)
            {
                MyContext.OpenScanHistoryScreen(multiScanResult, ScanResultsHistoryActivity.Caller.MultiScan, true, false, null, barcodes);
            }
            else
            {
                MyContext.RunOnUiThread(() =>
                {
                    Toast.MakeText(MyContext, "Your search returned no results. Please try your search again.", ToastLength.Long).Show();
                });
            }
        }

        /// <summary>
        /// Searches every collected barcode at once. The search runs offline against saved data, or
        /// online after refreshing the user role and container properties. scannedBarcodes is not
        /// emptied here.
        /// </summary>
        public async Task ProcessMultiScan()
        {
            MyContext.ShowProgressbar(true, "", "Searching...");

            try
            {
                // Cancelling the scanner first stops the camera scan, so no more barcodes are
                // added while the search runs.
                Scanner.Cancel();

                if (MyContext.CheckNetworkConnectivity() == false)
                {
                    // Without a network, the saved barcodes are matched against local data for
                    // this CUID.
                    multiScanResult = await App.DocumentsRepository.ScanSavedBarcodes(MyContext.CUID, scannedBarcodes);
                }
                else
                {
                    await MyContext.UpdateUserRole();
                    await MyContext.GetContainerProps();
                    multiScanResult = await App.BarcodeManager.ProcessMultiScan(scannedBarcodes);
                }
                
                OpenScanResult(scannedBarcodes);
            }
            catch (WebException webEx)
            {
                MyContext.ShowProgressbar(false, "", "");

                ExceptionHandler exceptionHandler = new ExceptionHandler();
                // Network errors go to ExceptionHandler instead of the generic toast.
                exceptionHandler.HandleException(MyContext, webEx);
            }
            catch (Exception)
            {
                // If multiScanResult is non-empty when a failure happens, the results screen still
                // opens, and the error toast is shown as well.
                if (multiScanResult.Count > 0)
                {
                    OpenScanResult(scannedBarcodes);
                }

                MyContext.RunOnUiThread(() =>
                {
                    Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Long).Show();
                });

                MyContext.ShowProgressbar(false, "", "");
            }

            // This also runs after either catch block, so the progress bar ends hidden however the
            // method finishes, unless a catch block throws.
            MyContext.ShowProgressbar(false, "", "");
        }

        /// <summary>
        /// If a single document matched, this downloads its PDF when online and opens the product
        /// summary. If several matched, it downloads each PDF when online and opens the results
        /// list. If neither field holds a match, nothing happens.
        /// </summary>
        private async void DisplayDocumentDetails(BarcodeFormat format, string barcode)
        {
            if (Document.DocumentData != null)
            {
                if (MyContext.CheckNetworkConnectivity())
                {
                    // Offline, the download is skipped and the screen opens anyway.
                    await new PDF(MyContext, Document.DocumentData.document_id).DownloadDocumentPDF();
                }

                Intent intent = new Intent(MyContext, typeof(ProductSummaryActivity));
                intent.PutExtra("IsScannedDocument", true);
                intent.PutExtra("documentID", Document.DocumentData.document_id);
                MyContext.StartActivity(intent);
            }
            else if (Document.Documents != null && Document.Documents.Count > 0)
            {
                if (MyContext.CheckNetworkConnectivity())
                {
                    foreach (var doc in Document.Documents)
                    {
                        await new PDF(MyContext, doc.DocumentId).DownloadDocumentPDF();
                    }
                }

                // A one-entry dictionary maps the scanned text to its format, so the results
                // screen knows which single code produced the list.
                var newScan = new Dictionary<string, BarcodeFormat>() { { barcode, format } };
                MyContext.OpenScanHistoryScreen(Document.Documents, ScanResultsHistoryActivity.Caller.SingleScan, true, false, null, newScan);
            }
        }

        /// <summary>
        /// Reads Container.ContainerData without a null check, so it relies on
        /// DisplayContainerDetails having already checked that field.
        /// </summary>
        private void OpenContainerDetails()
        {
            Intent intent = new Intent(MyContext, typeof(EditViewContainerActivity));
            intent.PutExtra("SelectedContainerId", Container.ContainerData.id);
            intent.PutExtra("documentid", Container.ContainerData.document_id);
            intent.PutExtra("ActivityCaller", (int)EditViewContainerActivity.Caller.ContainerLookup);
            MyContext.StartActivity(intent);
        }

        /// <summary>
        /// Works like DisplayDocumentDetails: a single container goes to the edit/view screen, and
        /// several go to the results list, with PDFs fetched only when online.
        /// </summary>
        private async void DisplayContainerDetails(BarcodeFormat format, string barcode)
        {
            if (Container.ContainerData != null)
            {
                if (MyContext.CheckNetworkConnectivity())
                {
                    await new PDF(MyContext, Container.ContainerData.document_id).DownloadDocumentPDF();
                }

                OpenContainerDetails();
            }
            else if (Container.Containers != null && Container.Containers.Count > 0)
            {
                if (MyContext.CheckNetworkConnectivity())
                {
                    foreach (var container in Container.Containers)
                    {
                        await new PDF(MyContext, container.DocumentId).DownloadDocumentPDF();
                    }
                }
                var newScan = new Dictionary<string, BarcodeFormat>() { { barcode, format } };
                MyContext.OpenScanHistoryScreen(Container.Containers, ScanResultsHistoryActivity.Caller.SingleScan, true, false,null,newScan);
            }
        }

        private void DisplayScanResult(BarcodeFormat format, string barcode)
        {
            // The activity is flagged for refresh even when the format matches neither list and
            // nothing is displayed.
            MyContext.RequiresRefresh = true;

            // Document formats are tested first, so a format that appears in both lists takes the
            // document path.
            if (ScanningOption.DocumentFormat.Contains(format))
            {
                DisplayDocumentDetails(format, barcode);
            }
            else if (ScanningOption.ContainerFormat.Contains(format))
            {
                DisplayContainerDetails(format, barcode);
            }
        }

        /// <summary>
        /// Handles one scan without a network. In single mode it stops the scanner, checks
        /// permissions, searches saved containers or documents and shows the match or a toast. In
        /// continuous mode it only adds the code to the batch.
        /// </summary>
        private async Task ProcessOfflineScan(ZXing.Result result)
        {
            // The shared result fields are reset first, so a match left from an earlier scan
            // cannot be shown for this one.
            Container.Containers = new List<ScanResult>();
            Document.Documents = new List<ScanResult>();
            Container.ContainerData = null;
            Document.DocumentData = null;

            //sets which type of scan settings to search
            if (!ZxingActivity.ScanContinuously || !ScanMode.Checked)
            {
                Scanner.Cancel();

                processingSingleScan = true;
                multiScanResult = new List<ScanResult>();

                // Container formats are checked before document formats, so the first list
                // containing the format decides which search runs.
                if (ScanningOption.ContainerFormat.Contains(result.BarcodeFormat))
                {
                    var Permission = new EvveDor.Mobile.Permissions.Indexing.Container(UserPermissions.CurrentUser.UserRole.permissions);
                    var ProParmission = new EvveDor.Mobile.Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);

                    // Without container access, the user sees the same no-results toast as an
                    // empty search.
                    if (Permission.Access)
                    {
                        await App.DocumentContainerRepository.ScanSavedContainer(MyContext.CUID, result);
                        if (Container.ContainerData == null && Container.Containers.Count <= 0)
                        {
                            MyContext.RunOnUiThread(() =>
                            {
                                Toast.MakeText(MyContext, "Your search returned no results. Please try your search again.", ToastLength.Short).Show();
                            });
                        }
                        else
                        { 
                            DisplayScanResult(result.BarcodeFormat, result.Text);
                        }
                    }
                    else
                    {
                        MyContext.RunOnUiThread(() =>
                        {
                            Toast.MakeText(MyContext, "Your search returned no results. Please try your search again.", ToastLength.Short).Show();
                        });
                    }
                }
                else if (ScanningOption.DocumentFormat.Contains(result.BarcodeFormat))
                {
                    var DocPermission = new DocumentSummary(UserPermissions.CurrentUser.UserRole.permissions);
                    var DocumentsPermission = new Documents(UserPermissions.CurrentUser.UserRole.permissions);

                    // A document is looked up only when the role allows both viewing the UPC code
                    // and viewing documents; otherwise a not-authorized toast is shown.
                    if (DocPermission.ViewUPCCode && DocumentsPermission.CanViewDocument)
                    {
                        await App.DocumentsRepository.ScanSavedDocument(MyContext.CUID, result);
                        if (Document.DocumentData == null && Document.Documents.Count <= 0)
                        {
                            MyContext.RunOnUiThread(() =>
                            {
                                Toast.MakeText(MyContext, "Your search returned no results. Please try your search again.", ToastLength.Short).Show();
                            });
                        }
                        else
                        {
                            DisplayScanResult(result.BarcodeFormat, result.Text);
                        }
                    }
                    else
                    {
                        MyContext.RunOnUiThread(() =>
                        {
                            Toast.MakeText(MyContext, "You are not authorized to view product information. Please contact your account administrator for assistance", ToastLength.Short).Show();
                        });
                    }
                }

                // The flag is cleared before the event is saved, and the single-scan event is
                // recorded even when the search found nothing or permission was denied.
                processingSingleScan = false;

                SaveSingleScanEvents(result.BarcodeFormat);
            }
            else if (ZxingActivity.ScanContinuously || ScanMode.Checked)
            {
                // Each code text is added once, and only if its format is in one of the two lists.
                // Scanning the same QR code twice leaves count at 1 but saves two multi-scan
                // events.
                if (scannedBarcodes.ContainsKey(result.Text) == false && ScanningOption.ContainerFormat.Contains(result.BarcodeFormat))
                {
                    scannedBarcodes.Add(result.Text, result.BarcodeFormat);
                }

                if (scannedBarcodes.ContainsKey(result.Text) == false && ScanningOption.DocumentFormat.Contains(result.BarcodeFormat))
                {
                    scannedBarcodes.Add(result.Text, result.BarcodeFormat);
                }

                count = scannedBarcodes.Count;

                SaveMultiScanEvents(result.BarcodeFormat);

                // The TextView is updated through RunOnUiThread, so the text is set on the UI
                // thread.
                MyContext.RunOnUiThread(() =>
                {
                    ScanCount.Text = $"{count} Scanned";
                });
            }
        }

        /// <summary>
        /// Chooses the event id for a single scan: document first, then container QR or container
        /// non-QR. A format in neither list records nothing. SaveEventAsync is not awaited, so the
        /// scan flow does not wait for the save.
        /// </summary>
        private void SaveSingleScanEvents(BarcodeFormat format)
        {
            if (ScanningOption.DocumentFormat.Contains(format))
            {
                App.EventRepository.SaveEventAsync(new EventTracker()
                {
                    datetime = DateTime.UtcNow,
                    Online = MyContext.CheckNetworkConnectivity(),
                    PageId = (int)EventConstants.Pages.ScanMode,
                    TrackingEventId = (int)EventConstants.Events.SingleScanDocument
                });
            }
            else if (ScanningOption.ContainerFormat.Contains(format))
            {
                if (format == BarcodeFormat.QR_CODE)
                {
                    App.EventRepository.SaveEventAsync(new EventTracker()
                    {
                        datetime = DateTime.UtcNow,
                        Online = MyContext.CheckNetworkConnectivity(),
                        PageId = (int)EventConstants.Pages.ScanMode,
                        TrackingEventId = (int)EventConstants.Events.SingleScanContainerQr
                    });
                }
                else
                {
                    App.EventRepository.SaveEventAsync(new EventTracker()
                    {
                        datetime = DateTime.UtcNow,
                        Online = MyContext.CheckNetworkConnectivity(),
                        PageId = (int)EventConstants.Pages.ScanMode,
                        TrackingEventId = (int)EventConstants.Events.SingleScanContainerNonQr
                    });
                }
            }
        }

        /// <summary>
        /// Same choice as SaveSingleScanEvents, using the multi-scan event ids; this also runs for
        /// duplicate codes.
        /// </summary>
        private void SaveMultiScanEvents(BarcodeFormat format)
        {
            if (ScanningOption.DocumentFormat.Contains(format))
            {
                App.EventRepository.SaveEventAsync(new EventTracker()
                {
                    datetime = DateTime.UtcNow,
                    Online = MyContext.CheckNetworkConnectivity(),
                    PageId = (int)EventConstants.Pages.ScanMode,
                    TrackingEventId = (int)EventConstants.Events.MultiScanDocument
                });
            }
            else if (ScanningOption.ContainerFormat.Contains(format))
            {
                if (format == BarcodeFormat.QR_CODE)
                {
                    App.EventRepository.SaveEventAsync(new EventTracker()
                    {
                        datetime = DateTime.UtcNow,
                        Online = MyContext.CheckNetworkConnectivity(),
                        PageId = (int)EventConstants.Pages.ScanMode,
                        TrackingEventId = (int)EventConstants.Events.MultiScanContainerQr
                    });
                }
                else
                {
                    App.EventRepository.SaveEventAsync(new EventTracker()
                    {
                        datetime = DateTime.UtcNow,
                        Online = MyContext.CheckNetworkConnectivity(),
                        PageId = (int)EventConstants.Pages.ScanMode,
                        TrackingEventId = (int)EventConstants.Events.MultiScanContainerNonQr
                    });
                }
            }
        }

        /// <summary>
        /// Handles one scan with a network. In single mode it asks BarcodeManager for the match,
        /// saves the results and displays them. In continuous mode it adds the code to the batch,
        /// as the offline path does.
        /// </summary>
        private async Task ProcessOnlineScan(ZXing.Result result)
        {
            if (!ZxingActivity.ScanContinuously || !ScanMode.Checked)
            {
                if (MyContext.CheckNetworkConnectivity())
                {
                    Scanner.Cancel();
                    
                    // Container properties are fetched only while BarcodeManager has no
                    // ContainerPressures, so later scans reuse what was loaded before.
                    if (MyContext.CheckNetworkConnectivity() && App.BarcodeManager.ContainerPressures == null)
                    {
                        await MyContext.GetContainerProps();
                    }

                    // The single-match fields are cleared so DisplayScanResult cannot pick up a
                    // match from the previous scan.
                    Container.ContainerData = null;
                    Document.DocumentData = null;
                    await App.BarcodeManager.ProcessSingleScan(result.Text, result.BarcodeFormat);
                    // saved before DisplayScanResult looks up the PDF; a failed save still shows the scan, as before
                    await App.BarcodeManager.SaveScannedBarcodeResults().ContinueWith(save => { });

                    DisplayScanResult(result.BarcodeFormat, result.Text);
                    SaveSingleScanEvents(result.BarcodeFormat);
                    // Returning here keeps a handled single scan out of the batch-collection block
                    // below.
                    return;
                }
            }

            if (ZxingActivity.ScanContinuously || ScanMode.Checked)
            {
                if (scannedBarcodes.ContainsKey(result.Text) == false && ScanningOption.ContainerFormat.Contains(result.BarcodeFormat))
                {
                    scannedBarcodes.Add(result.Text, result.BarcodeFormat);
                }

                if (scannedBarcodes.ContainsKey(result.Text) == false && ScanningOption.DocumentFormat.Contains(result.BarcodeFormat))
                {
                    scannedBarcodes.Add(result.Text, result.BarcodeFormat);
                }

                count = scannedBarcodes.Count;

                SaveMultiScanEvents(result.BarcodeFormat);

                MyContext.RunOnUiThread(() =>
                {
                    ScanCount.Text = $"{count} Scanned";
                });
            }
        }

        /// <summary>
        /// Entry point for each decoded frame. It is async void, so calls can overlap. The progress
        /// bar is shown first and hidden on every path, including both exception handlers.
        /// </summary>
        public async void ProcessScanResult(ZXing.Result result)
        {
            MyContext.ShowProgressbar(true, "", "Searching...");

            try
            {
                if (result != null && !string.IsNullOrEmpty(result.Text))
                {
                    if (MyContext.CheckNetworkConnectivity() == false)
                    {
                        // Offline frames that arrive while a single lookup is still running are
                        // dropped, so one barcode does not start several searches.
                        if (processingSingleScan == false)
                        {
                            await ProcessOfflineScan(result);
                        }
                    }
                    else
                    {
                        // The user role is refreshed before each online scan, so the permission
                        // checks use current rights.
                        await MyContext.UpdateUserRole();
                        await ProcessOnlineScan(result);
                    }
                }
                else
                {
                    // A null result or empty text only shows a toast, and the progress bar is
                    // still hidden afterwards.
                    MyContext.RunOnUiThread(() =>
                    {
                        Toast.MakeText(MyContext, "No barcode found, Please try again", ToastLength.Long).Show();
                    });
                }

                MyContext.ShowProgressbar(false, "", "Searching...");
            }
            catch (WebException webEx)
            {
                MyContext.ShowProgressbar(false, "", "Searching...");
                // Clearing the flag here lets the next offline scan start even though this one
                // failed.
                processingSingleScan = false;
                
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(MyContext, webEx);
            }
            catch (Exception)
            {
                processingSingleScan = false;
                MyContext.RunOnUiThread(() =>
                {
                    Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Long).Show();
                });

                MyContext.ShowProgressbar(false, "", "Searching...");
            }
        }
        #endregion
    }
}
