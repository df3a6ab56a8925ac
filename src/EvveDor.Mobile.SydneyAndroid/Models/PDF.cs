/*
 * Downloads, stores, opens and deletes document files for the current user. Each download method
 * builds an endpoint URL and signs it with HMAC-SHA256 over method, query, timestamp and URL,
 * using the activity's API key. It then hands the authorization and date strings to a
 * PdfDownloadListener, which runs the download and reports to the given caller. Downloads go to
 * the activity's EbinderFilesPath folder, and Save copies one into a per-user folder under
 * FilesDir named by CUID. The open methods turn a local path into a FileProvider content URI and
 * launch a chooser.
 */
#region using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

using AndroidX.Core.Content;

using Java.IO;

using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Interfaces.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Listeners;

using Environment = Android.OS.Environment;
using MimeTypeMap = Android.Webkit.MimeTypeMap;
using Path = System.IO.Path;

#endregion

namespace EvveDor.Mobile.SydneyAndroid.Models
{
    public class PDF
    {
        #region properties

        /// <summary>
        /// Used for open events and library ID lookup; stays 0 with the library-only constructor.
        /// </summary>
        private int DocumentId { get; set; }
        private string DownloadFolderPath { get; set; }
        /// <summary>
        /// Serves as the file name on disk and the last URL segment of the download; several
        /// methods add ".pdf" when it lacks that text.
        /// </summary>
        private string LibraryId { get; set; }
        private BaseActivity MyContext { get; set; }

        #endregion

        #region constructor window

        public PDF(BaseActivity context, int documentId)
        {
            MyContext = context;
            DocumentId = documentId;
            DownloadFolderPath = MyContext.EbinderFilesPath;
        }

        public PDF(BaseActivity context, string libraryId)
        {
            MyContext = context;
            LibraryId = libraryId;
            DownloadFolderPath = MyContext.EbinderFilesPath;
        }

        public PDF(BaseActivity context, string libraryId, int documentId)
        {
            MyContext = context;
            LibraryId = libraryId;
            DocumentId = documentId;
            DownloadFolderPath = MyContext.EbinderFilesPath;
        }

        #endregion

        #region public

        public void DownloadPDF(PdfDownloadListener.FileDownloadCaller downloadCaller, bool savePDF = false)
        {
            // The base environment address plus the library ID; the same string is signed as the
            // resource path.
            var url = MyEnvironment.CurrentEnvironment + "pdfs/" + LibraryId;
            DateTime thisDate1 = DateTime.UtcNow;
            // Invariant-culture formatting keeps the signed timestamp text the same on any device
            // locale.
            string timestamp = thisDate1.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
            string resourcePathUrl = url;

            const string method = "GET";
            const string queryString = "";

            // The signed text is four newline-joined parts: "GET", an empty query line, the
            // timestamp, then the URL.
            var hashString = $"{method}\n{queryString}\n{timestamp}\n{resourcePathUrl}";
            var hashKey = Hashing.GetHashHMACSHA256OfString(hashString, MyContext.APIKEY);
            var authorization =
                        $"MSDS-HMAC-SHA256 key=\"{MyContext.APIID}\", signature=\"{hashKey}\"";

            var headers = new Dictionary<string, string>();
            // The date passed to the listener uses the RFC 1123 "r" format, separate from the
            // timestamp text that is signed.
            var dateString = thisDate1.ToUniversalTime().ToString("r");

            new PdfDownloadListener(MyContext, authorization, dateString, MyContext.CUID, savePDF, downloadCaller).OnDownloadStart(url);
            // Only viewing downloads record an open event; saves with savePDF true do not.
            if (!savePDF)
                MyContext.SaveDocumentOpenEvent(DocumentId);
        }

        public void DownloadSubmissionQuestionFile(PdfDownloadListener.FileDownloadCaller downloadCaller, ApprovalWorkflowAttachment param, int approvalWorkflowID)
        {
            // Attachments are fetched by workflow ID, and the attachment object goes to the
            // listener along with the URL.
            var url = MyEnvironment.CurrentEnvironment + "approval_workflow_attachment/file/" + approvalWorkflowID.ToString();
            DateTime thisDate1 = DateTime.UtcNow;
            string timestamp = thisDate1.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
            string resourcePathUrl = url;

            const string method = "GET";
            const string queryString = "";

            var hashString = $"{method}\n{queryString}\n{timestamp}\n{resourcePathUrl}";
            var hashKey = Hashing.GetHashHMACSHA256OfString(hashString, MyContext.APIKEY);
            var authorization =
                        $"MSDS-HMAC-SHA256 key=\"{MyContext.APIID}\", signature=\"{hashKey}\"";

            var headers = new Dictionary<string, string>();
            var dateString = thisDate1.ToUniversalTime().ToString("r");

            new PdfDownloadListener(MyContext, authorization, dateString, MyContext.CUID, false, downloadCaller).OnDownloadStart(url, param);
        }

        public void DownloadLabelPdf<T>(PdfDownloadListener.FileDownloadCaller downloadCaller, PdfParameters<T> param, LabelType labelType)
            where T : ILabelIndexingModel
        {
            string url = string.Empty;

            // Any label type other than these three leaves the URL empty, and the empty string is
            // then signed and requested.
            switch (labelType)
            {
                case LabelType.Ghs:
                    url = MyEnvironment.CurrentEnvironment + "document/ghs_container_label";
                    break;
                case LabelType.Osha:
                    url = MyEnvironment.CurrentEnvironment + "document/osha_label";
                    break;
                case LabelType.Whmis:
                    url = MyEnvironment.CurrentEnvironment + "document/whmis_label";
                    break;
            }

            DateTime thisDate1 = DateTime.UtcNow;
            string timestamp = thisDate1.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
            string resourcePathUrl = url;

            const string method = "GET";
            const string queryString = "";

            var hashString = $"{method}\n{queryString}\n{timestamp}\n{resourcePathUrl}";
            var hashKey = Hashing.GetHashHMACSHA256OfString(hashString, MyContext.APIKEY);
            var authorization =
                        $"MSDS-HMAC-SHA256 key=\"{MyContext.APIID}\", signature=\"{hashKey}\"";

            var headers = new Dictionary<string, string>();
            var dateString = thisDate1.ToUniversalTime().ToString("r");

            new PdfDownloadListener(MyContext, authorization, dateString, MyContext.CUID, false, downloadCaller).OnDownloadStart(url, param);
        }

        public async Task DownloadDocumentPDF()
        {
            try
            {
                // Creates the shared repository on first use if nothing has set it yet.
                if (App.DocumentsRepository == null)
                    App.DocumentsRepository = new DocumentsRepository();

                string libraryID = await App.DocumentsRepository.GetDocumentLibraryIDAsync(MyContext.CUID, DocumentId);
                // An empty library ID means there is no file to fetch, so the user's document
                // record is deleted instead.
                if (string.IsNullOrEmpty(libraryID))
                {
                    await App.DocumentsRepository.DeleteUserDocumentAsync(MyContext.CUID, DocumentId);
                    return;
                }

                LibraryId = libraryID;
                // Uses the scanner caller with savePDF true, so no open event is recorded.
                DownloadPDF(PdfDownloadListener.FileDownloadCaller.Scanner, true);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public void DeleteFile()
        {
            // The ".pdf" check ignores case: "abc" becomes "abc.pdf", while "abc.PDF" is used as
            // is.
            var filename = LibraryId.ToLower().Contains(".pdf") ? LibraryId : LibraryId + ".pdf";
            var file = new Java.IO.File(Path.Combine(MyContext.UserFilesPath, filename));
            if (file.Exists())
                _ = file.Delete();
        }

        public void DeleteAllFiles()
        {
            try
            {
                Java.IO.File dir = new Java.IO.File(MyContext.UserFilesPath);

                // Only plain files are deleted before the folder itself is removed; any error is
                // swallowed.
                foreach (var child in dir.ListFiles())
                    if (child.IsFile)
                        _ = child.Delete();
                if (dir.IsDirectory || dir.Exists())
                    _ = dir.Delete();
            }
            catch (Exception)
            {}
        }

        void DeleteFilesHelper()
        {
            // Clears the download folder. Files are deleted and subdirectories are removed with
            // their contents, while the folder itself remains.
            DirectoryInfo directory = new DirectoryInfo(DownloadFolderPath);
            foreach (var file in directory.GetFiles())
                file.Delete();

            foreach (var subDirectory in directory.GetDirectories())
                subDirectory.Delete(true);
        }

        public Java.IO.File GetFile()
        {
            // Unlike DeleteFile and OpenFile, this adds no ".pdf", so the library ID must already
            // be the full file name.
            return new Java.IO.File(Path.Combine(DownloadFolderPath, LibraryId));
        }

        public static string GetFileMimeType(string path)
        {
            // An empty extension, as for an empty path, falls back to "application/pdf".
            string extension = MimeTypeMap.GetFileExtensionFromUrl(path);

            return string.IsNullOrEmpty(extension)
                ? "application/pdf"
                : MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);
        }

        public void OpenFile(string path)
        {
            try
            {
                var mimeType = GetFileMimeType(path);
                var baseFilesPath = "file://" + MyContext.EbinderFilesPath;
                var filename = LibraryId.ToLower().Contains(".pdf") ? LibraryId : LibraryId + ".pdf";
                // With no path, opens the library ID file (with ".pdf") in the download folder;
                // otherwise opens the given absolute path.
                var uri = Android.Net.Uri.Parse(string.IsNullOrEmpty(path) ? Path.Combine(baseFilesPath, filename) : "file://" + path);

                if (uri != null)
                {
                    // A URI with any other scheme is ignored without a message.
                    if ("file".Equals(uri.Scheme))
                    {
                        var file = new Java.IO.File(uri.Path);

                        // Other apps cannot read file URIs directly, so the file is rewrapped as a
                        // content URI through the app's file provider. The path must lie in a
                        // folder that provider exposes.
                        uri = FileProvider.GetUriForFile(MyContext.ApplicationContext, "com.evvedor.eBinder.fileprovider", file);
                        var intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                        intent.SetDataAndType(uri, mimeType);
                        // These flags let the chosen viewer app read the content URI.
                        intent.SetFlags(Android.Content.ActivityFlags.GrantReadUriPermission | Android.Content.ActivityFlags.GrantWriteUriPermission);
                        MyContext.StartActivity(Android.Content.Intent.CreateChooser(intent, "open file"));
                    }
                }
                else
                {
                    Android.Widget.Toast.MakeText(MyContext, "Unable to open file", Android.Widget.ToastLength.Short).Show();
                }
            }
            catch (Exception)
            {
                Android.Widget.Toast.MakeText(MyContext, "Unable to open file", Android.Widget.ToastLength.Short).Show();
            }
        }

        public void OpenFile(ApprovalWorkflowAttachment param)
        {
            try
            {
                var fileFormatHelper = new FileFormatHelper();
                // The MIME type comes from the attachment's type ID rather than the file name,
                // since LibraryId is used here without an extension check.
                var mimeType = fileFormatHelper.GetMimeType(param.library_mime_type_id);
                var baseFilesPath = "file://" + MyContext.EbinderFilesPath;
                var uri = Android.Net.Uri.Parse(Path.Combine(baseFilesPath, LibraryId));

                if (uri != null)
                {
                    if ("file".Equals(uri.Scheme))
                    {
                        var file = new Java.IO.File(uri.Path);

                        uri = FileProvider.GetUriForFile(MyContext.ApplicationContext, "com.evvedor.eBinder.fileprovider", file);
                        var intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                        intent.SetDataAndType(uri, mimeType);
                        // Grants read access only, unlike the path overload.
                        intent.SetFlags(Android.Content.ActivityFlags.GrantReadUriPermission);
                        MyContext.StartActivity(Android.Content.Intent.CreateChooser(intent, "open file"));
                    }
                }
                else
                {
                    Android.Widget.Toast.MakeText(MyContext, "Unable to open file", Android.Widget.ToastLength.Short).Show();
                }
            }
            catch (Exception)
            {
                Android.Widget.Toast.MakeText(MyContext, "Unable to open file", Android.Widget.ToastLength.Short).Show();
            }
        }

        public async Task Save(long fileLength)
        {
            // Copies from the download folder into FilesDir/CUID; Mkdir creates that folder when
            // missing and just returns false when it exists.
            string source = Path.Combine(DownloadFolderPath, LibraryId);
            var userFilesDirectory = MyContext.FilesDir.AbsolutePath + "/" + MyContext.CUID.ToString();
            _ = new Java.IO.File(userFilesDirectory).Mkdir();
            string destination = Path.Combine(userFilesDirectory, LibraryId);


            // Both streams close after the copy, and File.Create overwrites any existing
            // destination.
            using (FileStream SourceReader = System.IO.File.OpenRead(source))
            using (FileStream DestinationWriter = System.IO.File.Create(destination))
            {
                await WritePDFsAsync(SourceReader, DestinationWriter, fileLength);
            }
        }

        private async Task WritePDFsAsync(FileStream Source, FileStream Destination, long length)
        {
            // The buffer is sized to the given length. A length of 0 gives an empty buffer, so the
            // first read returns 0 and nothing is copied.
            byte[] buffer = new byte[length];
            int numBytesRead;

            // Reads repeat until 0 bytes come back, and each write uses only the count just read,
            // so partial reads are handled.
            while ((numBytesRead = await Source.ReadAsync(buffer, 0, buffer.Length)) != 0)
            {
                await Destination.WriteAsync(buffer, 0, numBytesRead);
            }
        }

        #endregion
    }
}
