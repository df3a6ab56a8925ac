/*
 * Row holder for a scanned product in the scan-history lists, with one constructor for each host
 * activity. Tapping a row refreshes the user's role, reads the document id from a tag on the name
 * view and opens the product summary marked as a scanned document. Online, the role must allow
 * viewing documents, and the document is first fetched through the barcode manager. In a
 * multi-scan or barcode-search flow the PDF is also downloaded and the scan results saved.
 * Offline, only documents already stored locally open, and a progress bar covers the whole tap.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Permissions.Document;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Models;
using System;
using System.Net;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.Scan
{
    public class ProductScanViewHolder : RecyclerView.ViewHolder
    {
        public TextView Id { get; set; }
        public TextView Manufacturer { get; set; }
        public TextView Name { get; set; }
        public TextView RevisionDate { get; set; }
        public TextView UPCCode { get; set; }

        public ProductScanViewHolder(View itemView, ScanHistoryActivity context) : base(itemView)
        {
            UPCCode = itemView.FindViewById<TextView>(Resource.Id.ProductScanViewUPCCode);
            RevisionDate = itemView.FindViewById<TextView>(Resource.Id.ProductScanViewRevisionDate);
            Name = itemView.FindViewById<TextView>(Resource.Id.ProductScanHistoryName);
            Manufacturer = itemView.FindViewById<TextView>(Resource.Id.ProductScanViewManufacturer);

            itemView.Click += async delegate
            {
                context.ShowProgressbar(true, "", "Searching...");
                // The role refresh sits before the try block, so an exception here is not handled
                // by the catch clauses below.
                await context.UpdateUserRole();

                // The tag is keyed by the name view's own resource id and has to be set under that
                // key when the row is bound.
                int documentId = Convert.ToInt32(Name.GetTag(Resource.Id.ProductScanHistoryName));
                try
                {
                    bool localDoc = await App.DocumentsRepository.GetDocumentAsync(context.CUID, documentId) != null;
                    if (context.CheckNetworkConnectivity())
                    {
                        // Viewing rights come from the permissions of the role just refreshed.
                        Documents document = new Documents(UserPermissions.CurrentUser.UserRole.permissions);
                        if (document.CanViewDocument)
                        {
                            // Container properties are loaded only if they are not cached yet.
                            if (App.BarcodeManager.ContainerPressures == null)
                            {
                                // this is called so the scan screen knows if the modal for pressure should be displayed for scanned containers with pressure
                                await App.BarcodeManager.GetContainerProperties();
                            }

                            // Here the multi-scan flag comes from the activity; a null result
                            // skips both the summary and any download.
                            var result = await App.BarcodeManager.GetDocument(documentId, context.isMultiScan, true);
                            if (result != null)
                                OpenProductSummary(context, documentId);

                            if (context.isMultiScan && result != null)
                            {
                                // Only in multi-scan mode: the PDF download first, then the
                                // results save, after the summary has been started.
                                await new PDF(context, documentId).DownloadDocumentPDF(); // handle viewing offline scanned in case the barcode is already download and can be viewed offline
                                App.BarcodeManager.SaveScannedBarcodeResults();
                            }
                        }
                        else
                        {
                            Toast.MakeText(context, "You are not authorized to view product information. Please contact your account administrator for assistance", ToastLength.Long).Show();
                        }
                    }
                    else
                    {
                        // Offline path: only documents found in the local repository are opened.
                        if (localDoc)
                        {
                            OpenProductSummary(context, documentId);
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
                catch (System.Exception) { context.ShowProgressbar(false, "", "Searching..."); }

                // Also reached after either catch, so on failure paths the bar is hidden a second
                // time.
                context.ShowProgressbar(false, "", "Searching...");
            };
        }

        /// <summary>
        /// Constructor for the results-history activity. It treats every caller other than
        /// ScanHistory as a scanning flow and does not preload container properties.
        /// </summary>
        public ProductScanViewHolder(View itemView, ScanResultsHistoryActivity context) : base(itemView)
        {
            UPCCode = itemView.FindViewById<TextView>(Resource.Id.ProductScanViewUPCCode);
            RevisionDate = itemView.FindViewById<TextView>(Resource.Id.ProductScanViewRevisionDate);
            Name = itemView.FindViewById<TextView>(Resource.Id.ProductScanHistoryName);
            Manufacturer = itemView.FindViewById<TextView>(Resource.Id.ProductScanViewManufacturer);

            itemView.Click += async delegate
            {
                context.ShowProgressbar(true, "", "Searching...");
                await context.UpdateUserRole();

                int documentId = Convert.ToInt32(Name.GetTag(Resource.Id.ProductScanHistoryName));
                try
                {
                    bool localDoc = await App.DocumentsRepository.GetDocumentAsync(context.CUID, documentId) != null;
                    if (context.CheckNetworkConnectivity())
                    {
                        Documents document = new Documents(UserPermissions.CurrentUser.UserRole.permissions);
                        if (document.CanViewDocument)
                        {
                            // The multi-scan flag is ActivityCaller != ScanHistory: opened from
                            // ScanHistory gives false, opened from a barcode search gives true.
                            var result = await App.BarcodeManager.GetDocument(documentId, context.ActivityCaller != ScanResultsHistoryActivity.Caller.ScanHistory, true);
                            if(result != null)
                                OpenProductSummary(context, documentId);

                            if (context.ActivityCaller != ScanResultsHistoryActivity.Caller.ScanHistory && result != null)
                            {
                                // In this host the results are saved before the PDF download, and
                                // both calls are awaited.
                                await App.BarcodeManager.SaveScannedBarcodeResults();
                                await new PDF(context, documentId).DownloadDocumentPDF(); // handle viewing offline scanned in case the barcode is already download and can be viewed offline
                            }
                        }
                        else
                        {
                            Toast.MakeText(context, "You are not authorized to view product information. Please contact your account administrator for assistance", ToastLength.Long).Show();
                        }
                    }
                    else
                    {
                        if (localDoc)
                        {
                            OpenProductSummary(context, documentId);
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
                catch (System.Exception) { context.ShowProgressbar(false, "", "Searching..."); }

                context.ShowProgressbar(false, "", "Searching...");
            };
        }

        /// <summary>
        /// Both overloads build the same intent and differ only in the activity type that starts
        /// it.
        /// </summary>
        private void OpenProductSummary(ScanHistoryActivity context, int documentId)
        {
            Intent ebinderProductSummaryIntent = new Intent(context, typeof(ProductSummaryActivity));
            ebinderProductSummaryIntent.PutExtra("IsScannedDocument", true);
            ebinderProductSummaryIntent.PutExtra("documentID", documentId);
            context.StartActivity(ebinderProductSummaryIntent);
        }

        private void OpenProductSummary(ScanResultsHistoryActivity context, int documentId)
        {
            Intent ebinderProductSummaryIntent = new Intent(context, typeof(ProductSummaryActivity));
            ebinderProductSummaryIntent.PutExtra("IsScannedDocument", true);
            ebinderProductSummaryIntent.PutExtra("documentID", documentId);
            context.StartActivity(ebinderProductSummaryIntent);
        }
    }
}
