/*
 * Downloads a document over HTTP with the supplied authorization, date and user agent headers into
 * the app's ebinder files folder. It then either opens the file or, in save mode, stores it
 * through PDF.Save and clears the calling screen's progress indicator. Each OnDownloadStart
 * overload registers a download-complete broadcast receiver, fetches the bytes and unregisters the
 * receiver in its finally block; in save mode a file already on disk skips the request.
 * OnDownloadCompleted is the shared completion path, reached directly or through the receiver's
 * event. StartTimer arms a single five-second check that queries DownloadManager by downloadId and
 * reports a failed or paused download.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Widget;
using Java.IO;
using Microsoft.AppCenter.Crashes;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.SydneyAndroid.Receivers;
using Newtonsoft.Json;
using System.IO;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Interfaces.Documents.Labels.IndexingModels;
using System.Timers;

namespace EvveDor.Mobile.SydneyAndroid.Listeners
{
    public class PdfDownloadListener : Java.Lang.Object
    {
        private string Auth { get; set; }
        private int CUID { get; set; }
        private string Date { get; set; }

        /// <summary>
        /// Raises DownloadCompleted into OnDownloadCompleted. It is subscribed in the constructor,
        /// then unsubscribed and set to null after completion.
        /// </summary>
        MyBroadcastReceiver broadcastReceiver;
        long downloadId;
        /// <summary>
        /// Set by OnDownloadCompleted so that a pending timer check skips its status query.
        /// </summary>
        bool downloadCompleted;
        /// <summary>
        /// Tracks whether broadcastReceiver is registered with the system.
        /// UnregisterDownloadReceiver then unregisters at most once per registration, even when it
        /// is called from both the completion path and a finally block.
        /// </summary>
        bool receiverRegistered;

        private Java.IO.File file;
        private string fileName;

        private DownloadManager manager;

        /// <summary>
        /// Names the screen that started the download. PDFException and RemoveThrobber act only for
        /// EbinderFragment, EbinderAdapter and ProductSummary, so the other values get no cleanup.
        /// </summary>
        public enum FileDownloadCaller
        {
            EbinderFragment = 1,
            EbinderAdapter = 2,
            ProductSummary = 3,
            Scanner = 4,
            EvveDorSearch = 5,
            Labels = 6,
            SubmissionQuestion = 7
        }

        private FileDownloadCaller MyFileObserverCaller { get; set; }

        private BaseActivity MyContext { get; set; }

        /// <summary>
        /// When true, the file is stored and the caller's save progress is ended. When false, the
        /// file is opened after download and errors are shown as toasts.
        /// </summary>
        private bool SavePDF { get; set; }

        private Timer timer;

        /// <summary>
        /// The receiver is created and hooked up here, but it is registered with the system only
        /// when an OnDownloadStart overload runs.
        /// </summary>
        public PdfDownloadListener(BaseActivity context, string auth, string date, int cuid, bool savePDF, FileDownloadCaller myCaller)
        {
            MyContext = context;
            Auth = auth;
            Date = date;
            CUID = cuid;
            SavePDF = savePDF;
            MyFileObserverCaller = myCaller;
            broadcastReceiver = new MyBroadcastReceiver();
            broadcastReceiver.DownloadCompleted += OnDownloadCompleted;
            downloadCompleted = false;
        }

        /// <summary>
        /// Runs on a timer thread after StartTimer's interval. It stops and disposes the timer
        /// first, so the check happens only once.
        /// </summary>
        void CheckStatus(Object source, ElapsedEventArgs e)
        {
            timer.Stop();
            timer.Dispose();

            // If the completion path has already run, there is nothing to query.
            if (!downloadCompleted)
            {
                var query = new DownloadManager.Query();
                query.SetFilterById(downloadId);

                var downloadStatus = manager.InvokeQuery(query);

                // MoveToFirst is false when the query found no row for downloadId, and in that
                // case nothing is reported.
                if (downloadStatus.MoveToFirst())
                {
                    GetStatus(downloadStatus);
                }

                downloadStatus.Close();
            }

        }

        /// <summary>
        /// Reads the status column of the cursor's current row. Only StatusFailed and StatusPaused
        /// lead to action; other statuses are left alone.
        /// </summary>
        public void GetStatus(ICursor cursor)
        {
            int statusColumnIndex = cursor.GetColumnIndex(DownloadManager.ColumnStatus);
            int status = cursor.GetInt(statusColumnIndex);

            int reasonColumnIndex = cursor.GetColumnIndex(DownloadManager.ColumnReason);
            int reason = cursor.GetInt(reasonColumnIndex);

            //status
            if (status == DownloadManager.StatusFailed || status == DownloadManager.StatusPaused)
            {
                // The entry is removed from DownloadManager before the error is shown.
                manager.Remove(downloadId);

                if (SavePDF)
                {
                    PDFException();
                }
                else
                {
                    // The toast is posted to the UI thread because this code runs on the timer's
                    // thread.
                    MyContext.RunOnUiThread(() =>
                    {
                        Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Short).Show();
                    });
                }

            }
        }


        /// <summary>
        /// Shared completion step, called by the receiver's event and directly by OnDownloadStart
        /// with null arguments. Neither sender nor e is read.
        /// </summary>
        private void OnDownloadCompleted(object sender, EventArgs e)
        {
            // timer is null when StartTimer was never called.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
            }

            downloadCompleted = true;
            UnregisterDownloadReceiver();

            // Saving runs on a background task. UI work inside it goes through RunOnUiThread or
            // through the caller's static instance.
            Task.Run(async () =>
            {
                if (SavePDF)
                {
                    try
                    {
                        // Passes the size of the file on disk, so file must already point at the
                        // downloaded or existing PDF. Success ends the caller's save progress;
                        // failure shows a toast and runs PDFException.
                        await new PDF(MyContext, fileName).Save(file.Length());
                        RemoveThrobber();
                    }
                    catch (Exception)
                    {
                        MyContext.RunOnUiThread(() =>
                        {
                            Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Short).Show();
                        });
                        PDFException();
                    }
                }

                // Once the receiver is detached and dropped, later broadcasts no longer reach this
                // instance.
                broadcastReceiver.DownloadCompleted -= OnDownloadCompleted;
                broadcastReceiver = null;
            });
        }

        /// <summary>
        /// Overload for approval-workflow attachments. The file name is the URL's last path segment
        /// as it stands, and the attachment, if any, is sent as a JSON header.
        /// </summary>
        public async void OnDownloadStart(string url, ApprovalWorkflowAttachment param)
        {
            // The receiver is registered before any work so a download-complete broadcast can
            // reach it. The finally block below unregisters it on every exit, including the early
            // return.
            Application.Context.RegisterReceiver(broadcastReceiver, new IntentFilter(DownloadManager.ActionDownloadComplete));
            receiverRegistered = true;

            try
            {
                var uri = Android.Net.Uri.Parse(url);
                fileName = uri.LastPathSegment;
                string filePath = Path.Combine(MyContext.EbinderFilesPath, fileName);
                file = new Java.IO.File(filePath);

                // In save mode an existing file short-circuits the request. Without SavePDF the
                // file is fetched again and overwritten.
                if (file.Exists() && SavePDF)
                {
                    //we already have this PDF
                    OnDownloadCompleted(null, null);

                    return;
                }

                Uri parsedurl = new Uri(url);

                var handler = new HttpClientHandler();

                var client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Authorization", Auth);
                client.DefaultRequestHeaders.Add("Date", Date);
                client.DefaultRequestHeaders.Add("User-Agent", MyEnvironment.UserAgent);

                if (param != null)
                {
                    // The serialized attachment goes into a request header named AttachmentParam,
                    // since the request is a GET with no body.
                    string json = JsonConvert.SerializeObject(param);
                    client.DefaultRequestHeaders.Add("AttachmentParam", json);
                }

                client.BaseAddress = parsedurl;
                // The whole response is buffered in memory and written in one call. A non-success
                // status makes GetByteArrayAsync throw, which lands in the catch below.
                byte[] byteArray = await client.GetByteArrayAsync(parsedurl);
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(MyContext.EbinderFilesPath, fileName), byteArray);

                if (!SavePDF)
                {
                    var pdf = new PDF(MyContext, fileName);
                    // The attachment object is passed on to OpenFile, where the other overloads
                    // pass an empty string.
                    pdf.OpenFile(param);
                }
                else
                {
                    // In save mode the freshly written file goes through the same completion path
                    // as a file that already existed.
                    OnDownloadCompleted(null, null);
                }
            }
            catch (Exception ex)
            {

                // Save mode clears the caller's progress through PDFException; otherwise the user
                // sees a toast. In both cases the exception is reported to App Center Crashes.
                if (SavePDF)
                {
                    PDFException();
                }
                else
                {
                    MyContext.RunOnUiThread(() =>
                    {
                        Toast.MakeText(MyContext, "There was an error downloading a file. Please try again.", ToastLength.Short).Show();
                    });
                }

                Crashes.TrackError(ex);
            }
            finally
            {
                UnregisterDownloadReceiver();
            }
        }

        /// <summary>
        /// Overload for label PDFs. ".pdf" is appended to the URL's last path segment, so a URL
        /// ending in 123 is saved as 123.pdf, and the parameters go in a LabelParams JSON header.
        /// </summary>
        public async void OnDownloadStart<T>(string url, PdfParameters<T> labelPdfParam) where T : ILabelIndexingModel
        {
            Application.Context.RegisterReceiver(broadcastReceiver, new IntentFilter(DownloadManager.ActionDownloadComplete));
            receiverRegistered = true;

            try
            {
                var uri = Android.Net.Uri.Parse(url);
                fileName = uri.LastPathSegment + ".pdf";
                string filePath = System.IO.Path.Combine(MyContext.EbinderFilesPath, fileName);
                file = new Java.IO.File(filePath);

                if (file.Exists() && SavePDF)
                {
                    //we already have this PDF
                    OnDownloadCompleted(null, null);

                    return;
                }

                Uri parsedurl = new Uri(url);

                var handler = new HttpClientHandler();

                var client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Authorization", Auth);
                client.DefaultRequestHeaders.Add("Date", Date);
                client.DefaultRequestHeaders.Add("User-Agent", MyEnvironment.UserAgent);

                if (labelPdfParam != null)
                {
                    var json = JsonConvert.SerializeObject(labelPdfParam);
                    client.DefaultRequestHeaders.Add("LabelParams", json);
                }

                client.BaseAddress = parsedurl;

                byte[] byteArray = await client.GetByteArrayAsync(parsedurl);
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(MyContext.EbinderFilesPath, fileName), byteArray);

                if (!SavePDF)
                {
                    var pdf = new PDF(MyContext, fileName);
                    pdf.OpenFile("");
                }
                else
                {
                    OnDownloadCompleted(null, null);
                }
            }
            catch (Exception ex)
            {

                if (SavePDF)
                {
                    PDFException();
                }
                else
                {
                    MyContext.RunOnUiThread(() =>
                    {
                        Toast.MakeText(MyContext, "There was an error downloading a file. Please try again.", ToastLength.Short).Show();
                    });
                }

                Crashes.TrackError(ex);
            }
            finally
            {
                UnregisterDownloadReceiver();
            }
        }

        /// <summary>
        /// Overload with no extra header. Like the label overload, it appends ".pdf" to the last
        /// path segment.
        /// </summary>
        public async void OnDownloadStart(string url)
        {
            Application.Context.RegisterReceiver(broadcastReceiver, new IntentFilter(DownloadManager.ActionDownloadComplete));
            receiverRegistered = true;

            try
            {
                var uri = Android.Net.Uri.Parse(url);
                fileName = uri.LastPathSegment + ".pdf";

                var contentType = PDF.GetFileMimeType(uri.ToString());

                string filePath = Path.Combine(MyContext.EbinderFilesPath, fileName);
                file = new Java.IO.File(filePath);

                if (file.Exists() && SavePDF)
                {
                    //we already have this PDF
                    OnDownloadCompleted(null, null);

                    return;
                }

                Uri parsedurl = new Uri(url);

                var handler = new HttpClientHandler();

                var client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Authorization", Auth);
                client.DefaultRequestHeaders.Add("Date", Date);
                client.DefaultRequestHeaders.Add("User-Agent", MyEnvironment.UserAgent);

                client.BaseAddress = parsedurl;
                byte[] byteArray = await client.GetByteArrayAsync(parsedurl);
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(MyContext.EbinderFilesPath, fileName), byteArray);

                if (!SavePDF)
                {
                    var pdf = new PDF(MyContext, fileName);
                    pdf.OpenFile("");
                }
                else
                {
                    OnDownloadCompleted(null, null);
                }
            }
            catch (Exception ex)
            {

                if (SavePDF)
                {
                    PDFException();
                }
                else
                {
                    MyContext.RunOnUiThread(() =>
                    {
                        Toast.MakeText(MyContext, "There was an error downloading a file. Please try again.", ToastLength.Short).Show();
                    });
                }

                Crashes.TrackError(ex);
            }
            finally
            {
                UnregisterDownloadReceiver();
            }
        }

        /// <summary>
        /// Android's UnregisterReceiver throws if the receiver is not registered, so the flag is
        /// checked and cleared first.
        /// </summary>
        private void UnregisterDownloadReceiver()
        {
            if (!receiverRegistered)
                return;
            receiverRegistered = false;
            Application.Context.UnregisterReceiver(broadcastReceiver);
        }

        /// <summary>
        /// Ends the caller's progress after a failed save. The adapter and the product summary
        /// remove their progress bars, while the ebinder fragment moves on with GetNext. Each
        /// caller is reached through a static instance field.
        /// </summary>
        private void PDFException()
        {
            if (MyFileObserverCaller == FileDownloadCaller.EbinderAdapter)
            {
                EbinderAdapter.ebinderAdapter.RemoveProgressBar();
            }

            if (MyFileObserverCaller == FileDownloadCaller.EbinderFragment)
            {
                EbinderFragment.ebinderFragment.GetNext();
            }

            if (MyFileObserverCaller == FileDownloadCaller.ProductSummary)
            {
                ProductSummaryActivity.productSummaryActivity.RemoveProgressBar();
            }
        }

        /// <summary>
        /// Called after a successful save to stop the save progress on the matching screen.
        /// </summary>
        private void RemoveThrobber()
        {
            if (MyFileObserverCaller == FileDownloadCaller.EbinderFragment)
            {
                EbinderFragment.ebinderFragment.StopSaveProgress();
            }

            if (MyFileObserverCaller == FileDownloadCaller.EbinderAdapter)
            {
                EbinderAdapter.ebinderAdapter.StopSaveProgress();
            }

            if (MyFileObserverCaller == FileDownloadCaller.ProductSummary)
            {
                ProductSummaryActivity.productSummaryActivity.StopSaveProgress();
            }
        }

        /// <summary>
        /// Arms a five-second System.Timers.Timer whose first Elapsed event runs CheckStatus, which
        /// stops it. Calling StartTimer again replaces the timer field.
        /// </summary>
        public void StartTimer()
        {
            timer = new Timer();
            timer.Interval = 5000;

            timer.Enabled = true;

            timer.Elapsed += CheckStatus;
            timer.Start();
        }
    }
}
