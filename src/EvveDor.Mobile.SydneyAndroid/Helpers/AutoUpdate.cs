/*
 * Brings the documents saved on the device and the locally queued usage events in line with the
 * web services. DoAutoUpdate is the only entry point and runs one pass in a fixed order. It loads
 * the user's saved documents and asks the server, in batches, which of them changed. It then
 * enriches and re-saves the kept ones, deletes the flagged ones along with their PDF files, and
 * downloads missing PDFs. Next it refreshes settings through the activity and flushes each event
 * queue. The three list fields hold the state of one pass, so GetDocs must fill updatedDocs before
 * the later document steps read it.
 */
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.WebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Repositories.Events;
using EvveDor.Mobile.Managers;
using Autofac;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// Runs one update pass against a BaseActivity, which supplies the user id (CUID), API
    /// credentials, the user file folder and most of the server and database helpers.
    /// </summary>
    public class AutoUpdate
    {
        private BaseActivity MyContext { get; set; }

        /// <summary>
        /// Per-pass state: the ids and download dates sent for checking, the server's changed
        /// documents, and the user's saved document rows. DoAutoUpdate resets all three at the
        /// start of each pass.
        /// </summary>
        List<EvveDor.Mobile.Models.AutoUpdate> documentToCheck = new List<EvveDor.Mobile.Models.AutoUpdate>();
        List<EvveDor.Mobile.Models.Documents.Document> updatedDocs;
        IEnumerable<EvveDor.Mobile.Models.Database.Documents> savedDocs;

        public AutoUpdate(BaseActivity context)
        {
            MyContext = context;
        }

        /// <summary>
        /// Does nothing without an activity or a network connection. Any exception from the
        /// document steps or the activity's refresh calls reaches the empty catch at the end and
        /// silently skips every step after it. The Send methods catch their own exceptions, so a
        /// failing queue does not stop the queues after it.
        /// </summary>
        public async void DoAutoUpdate(object sender)
        {
            if (MyContext == null)
                return;

            if (!MyContext.CheckNetworkConnectivity())
                return;

            // The reset matters because GetDocs appends to updatedDocs; without it, a second pass
            // would resend the previous pass's documents.
            documentToCheck = new List<EvveDor.Mobile.Models.AutoUpdate>();
            updatedDocs = new List<EvveDor.Mobile.Models.Documents.Document>();
            savedDocs = new System.Collections.ObjectModel.Collection<EvveDor.Mobile.Models.Database.Documents>();

            // The repository is created lazily here because every later document step reads and
            // writes through App.DocumentsRepository.
            if (App.DocumentsRepository == null)
                App.DocumentsRepository = new DocumentsRepository();

            // The permission check runs only on API level 23 and above, where Android grants
            // permissions at run time.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
            {
                MyContext.CheckPermission();
            }

            try
            {
                savedDocs = await App.DocumentsRepository.GetUserDocumentsAsync(MyContext.CUID);

                // With no saved documents the document steps are skipped, but settings are still
                // refreshed and the event queues are still flushed below.
                if (savedDocs != null && savedDocs.Count() > 0)
                {
                    // Both ids in each check entry come from UserDocumentID. A row with no
                    // DateDownloaded gets yesterday's time from ResolveDate.
                    documentToCheck = savedDocs.Select(doc => new EvveDor.Mobile.Models.AutoUpdate
                    {
                        DateDownloaded = ResolveDate(doc.DateDownloaded),
                        DocumentID = doc.UserDocumentID,
                        EbinderDocumentId = doc.UserDocumentID
                    }).ToList();

                    // The document steps run only when the activity has no outstanding permission
                    // requests.
                    if (!MyContext.permissionsToRequest.Any())
                    {
                        // The order matters: UpdateSavedDocs and SaveNewDocumentPDF leave out
                        // documents flagged delete_from_device, and RemoveDocsFromDevice looks up
                        // file names in savedDocs, which was loaded above.
                        await GetDocs();

                        await UpdateSavedDocs();

                        await RemoveDocsFromDevice();

                        await SaveNewDocumentPDF();
                    }
                }

                // These activity refresh calls are not wrapped individually, so an exception in
                // any of them skips all remaining event sends for this pass.
                await MyContext.GetEbinderCardColoumns();
                await MyContext.GetProductSummaryModules();
                await MyContext.GetUserCustomGroups();
                await MyContext.UpdateUserRole();

                await SendDocumentActionEvents();

                await SendDocumentSearchEvents();

                await SendPDFOpenEvents();

                await SendProductSummaryEvents();

                await MyContext.GetUserLocations();
                await SendOtherEvents();

                await MyContext.GetBannedSettings();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sends documentToCheck to the document service in chunks of at most 50 and collects every
        /// non-null response into updatedDocs.
        /// </summary>
        private async Task GetDocs()
        {
            DocumentService DocumentService = new DocumentService(MyContext.APIID, MyContext.APIKEY);

            int batchSize = 50;
            // Each entry is paired with its position and grouped by position / 50. For example,
            // 120 entries form groups 0 (positions 0–49), 1 (50–99) and 2 (100–119), giving three
            // requests of 50, 50 and 20.
            var batched = documentToCheck
                      .Select((x, i) => new { Index = i, Value = x })
                      .GroupBy(x => x.Index / batchSize)
                      .Select(x => x.Select(v => v.Value));

            if (batched != null)
            {
                foreach (var batch in batched)
                {
                    // Requests run one after another. If one throws, the exception leaves GetDocs
                    // and DoAutoUpdate's catch ends the pass, so the batches already collected are
                    // never applied.
                    ICollection<EvveDor.Mobile.Models.Documents.Document> response = await DocumentService.GetUpdatedDocuments(batch.ToList());

                    if (response != null)
                        updatedDocs.AddRange(response);
                }
            }
        }

        /// <summary>
        /// Handles documents the server flagged delete_from_device. It removes the user's database
        /// rows for those ids first, then deletes each matching PDF file, then records a
        /// DeletedFromDevice history action for each one.
        /// </summary>
        private async Task RemoveDocsFromDevice()
        {
            if (updatedDocs.Count > 0)
            {
                List<EvveDor.Mobile.Models.Documents.Document> documentToRemove = updatedDocs.Where(x => x.delete_from_device == true).Select(x => x).ToList();
                if (documentToRemove != null && documentToRemove.Count > 0)
                {
                    List<int> docIds = documentToRemove.Select(x => x.document_id).ToList();
                    if (docIds != null)
                    {
                        await App.DocumentsRepository.DeleteUserDocumentsAsync(MyContext.CUID, docIds);

                        foreach (int dc in docIds)
                        {
                            // The server's document_id is matched against the saved row's
                            // UserDocumentID, and that row's LibraryID names the file. Ids with no
                            // saved row, or with an empty LibraryID, are skipped.
                            string fileName = savedDocs.Where(x => x.UserDocumentID == dc).Select(x => x.LibraryID).FirstOrDefault();
                            if (string.IsNullOrEmpty(fileName))
                                continue;
                            // The check ignores case and appends the extension only when it is
                            // missing. For example, "Sheet1" becomes "Sheet1.pdf", while
                            // "Sheet1.PDF" is left unchanged.
                            fileName = (fileName.ToLower().Contains(".pdf")) ? fileName : fileName + ".pdf";
                            Java.IO.File file = new Java.IO.File(System.IO.Path.Combine(MyContext.UserFilesPath, fileName));
                            if (file.Exists())
                                file.Delete();
                        }
                    }

                    SaveUpdateDocumentAction(documentToRemove, EvveDor.Mobile.Models.Database.Events.DocumentHistoryAction.MobileDocumentHistoryActionID.DeletedFromDevice);
                }
            }
        }

        /// <summary>
        /// Parses a stored date string with Convert.ToDateTime, which uses the current culture and
        /// throws FormatException on text it cannot read. A null or empty string becomes the
        /// current local time minus one day, so a call at 10:00 returns 10:00 on the previous day.
        /// </summary>
        private DateTime? ResolveDate(string date)
        {
            if (!string.IsNullOrEmpty(date))
                return Convert.ToDateTime(date);
            else
                return (DateTime.Now).AddDays(-1);
        }

        /// <summary>
        /// Sends the whole general event list in one call and then clears that repository. If the
        /// list is null it returns without submitting.
        /// </summary>
        private async Task SendOtherEvents()
        {
            try
            {
                List<EvveDor.Mobile.Models.EventTracker> EventLogList = await App.EventRepository.GetAllEventAsync();
                if (EventLogList == null)
                    return;

                EventService myEvents = new EventService();
                await myEvents.SubmitEvent(8, MyContext.APIID, MyContext.APIKEY, EventLogList);
                App.EventRepository.DeleteEventsAsync();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Copies each stored product summary view into an Events object, with its date string
        /// converted through ResolveDate. The batch is submitted only when there is at least one
        /// event.
        /// </summary>
        private async Task SendProductSummaryEvents()
        {
            try
            {
                ProductSummaryViewRepository ProductSummaryViewRepository = new ProductSummaryViewRepository();
                IEnumerable<EvveDor.Mobile.Models.Database.Events.ProductSummaryView> EventLogList = await ProductSummaryViewRepository.GetAllEventAsync();
                if (EventLogList != null)
                {
                    EventService myEvents = new EventService();

                    List<EvveDor.Mobile.Models.Events.Events> eventsList = new List<EvveDor.Mobile.Models.Events.Events>();
                    foreach (EvveDor.Mobile.Models.Database.Events.ProductSummaryView eventLog in EventLogList)
                    {
                        EvveDor.Mobile.Models.Events.Events events = new EvveDor.Mobile.Models.Events.Events();
                        events.customer_user_id = eventLog.CustomerUserID;
                        events.datetime = ResolveDate(eventLog.ViewDate);
                        events.employee_id = eventLog.EmployeeID;
                        events.role_id = eventLog.RoleID;
                        events.session_id = eventLog.SessionID;
                        events.user_document_id = eventLog.UserDocumentID;
                        eventsList.Add(events);
                    }

                    if (eventsList.Count > 0)
                    {
                        await myEvents.SubmitProductSummaryViewEvent(8, MyContext.APIID, MyContext.APIKEY, eventsList);
                        // The queue is cleared only after the submit call returns. If submitting
                        // throws, the delete is skipped and the stored events stay queued for the
                        // next pass.
                        await ProductSummaryViewRepository.DeleteEventsAsync();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Flushes stored PDF-open events the same way as the product summary views: each is mapped
        /// with its OpenEventDate, and the queue is cleared only after a successful submit of a
        /// non-empty list.
        /// </summary>
        private async Task SendPDFOpenEvents()
        {
            try
            {
                PDFOpenEventRepository PDFOpenEventRepository = new PDFOpenEventRepository();
                IEnumerable<EvveDor.Mobile.Models.Database.Events.PDFOpenEvent> EventLogList = await PDFOpenEventRepository.GetAllEventAsync();
                if (EventLogList != null)
                {
                    EventService myEvents = new EventService();

                    List<EvveDor.Mobile.Models.Events.Events> eventsList = new List<EvveDor.Mobile.Models.Events.Events>();
                    foreach (EvveDor.Mobile.Models.Database.Events.PDFOpenEvent eventLog in EventLogList)
                    {
                        EvveDor.Mobile.Models.Events.Events events = new EvveDor.Mobile.Models.Events.Events();
                        events.customer_user_id = eventLog.CustomerUserID;
                        events.datetime = ResolveDate(eventLog.OpenEventDate);
                        events.employee_id = eventLog.EmployeeID;
                        events.role_id = eventLog.RoleID;
                        events.session_id = eventLog.SessionID;
                        events.user_document_id = eventLog.UserDocumentID;
                        eventsList.Add(events);
                    }

                    if (eventsList.Count > 0)
                    {
                        await myEvents.SubmitDocumentOpenEvent(4, MyContext.APIID, MyContext.APIKEY, eventsList);
                        await PDFOpenEventRepository.DeleteEventsAsync();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Flushes stored document history actions, such as the DeletedFromDevice and
        /// UpdatedOnDevice actions this class records. The queue is deleted only after the batch is
        /// submitted.
        /// </summary>
        private async Task SendDocumentActionEvents()
        {
            try
            {
                DocumentHistoryRepository DocumentHistoryRepository = new DocumentHistoryRepository();
                IEnumerable<EvveDor.Mobile.Models.Database.Events.DocumentHistoryAction> EventLogList = await DocumentHistoryRepository.GetAllEventAsync();
                if (EventLogList != null)
                {
                    EventService myEvents = new EventService();

                    List<EvveDor.Mobile.Models.Events.DocumentHistoryAction> eventsList = new List<EvveDor.Mobile.Models.Events.DocumentHistoryAction>();
                    foreach (EvveDor.Mobile.Models.Database.Events.DocumentHistoryAction eventLog in EventLogList)
                    {
                        EvveDor.Mobile.Models.Events.DocumentHistoryAction events = new EvveDor.Mobile.Models.Events.DocumentHistoryAction();
                        events.customer_user_id = eventLog.CustomerUserID;
                        events.datetime = ResolveDate(eventLog.EventDate);
                        events.employee_id = eventLog.EmployeeID;
                        events.role_id = eventLog.RoleID;
                        events.session_id = eventLog.SessionID;
                        events.user_document_id = eventLog.UserDocumentID;
                        // The database action id is cast to the web model's enum by its numeric
                        // value, so both enums must use the same underlying numbers for the server
                        // to receive the intended action.
                        events.mobile_document_history_action_id = (EvveDor.Mobile.Models.Events.DocumentHistoryAction.MobileDocumentHistoryActionID)eventLog.DocumentHistoryActionID;
                        eventsList.Add(events);
                    }

                    if (eventsList.Count > 0)
                    {
                        await myEvents.SubmitDocumentHistoryAction(4, MyContext.APIID, MyContext.APIKEY, eventsList);
                        await DocumentHistoryRepository.DeleteEventsAsync();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Flushes stored search events. Along with the common user, session and document fields,
        /// it copies the search term, paging, result count, filters and sort, mapping EbinderSortID
        /// to sort_id.
        /// </summary>
        private async Task SendDocumentSearchEvents()
        {
            try
            {
                EbinderSearchEventRepository EbinderSearchEventRepository = new EbinderSearchEventRepository();
                IEnumerable<EvveDor.Mobile.Models.Database.Events.EbinderSearchEvent> EventLogList = await EbinderSearchEventRepository.GetAllEventAsync();
                if (EventLogList != null)
                {
                    EventService myEvents = new EventService();

                    List<EvveDor.Mobile.Models.Events.EbinderSearchEvent> eventsList = new List<EvveDor.Mobile.Models.Events.EbinderSearchEvent>();
                    foreach (EvveDor.Mobile.Models.Database.Events.EbinderSearchEvent eventLog in EventLogList)
                    {
                        EvveDor.Mobile.Models.Events.EbinderSearchEvent events = new EvveDor.Mobile.Models.Events.EbinderSearchEvent();
                        events.customer_user_id = eventLog.CustomerUserID;
                        events.datetime = ResolveDate(eventLog.SearchDate);
                        events.employee_id = eventLog.EmployeeID;
                        events.role_id = eventLog.RoleID;
                        events.session_id = eventLog.SessionID;
                        events.user_document_id = eventLog.UserDocumentID;
                        events.archived_status = eventLog.ArchivedStatus;
                        events.location_status = eventLog.LocationStatus;
                        events.manual_search = eventLog.ManualSearch;
                        events.page_number = eventLog.PageNumber;
                        events.page_size = eventLog.PageSize;
                        events.search_term = eventLog.SearchTerm;
                        events.total_result_count = eventLog.TotalResultCount;
                        events.user_custom_group_id = eventLog.UserCustomGroupID;
                        events.user_location_id = eventLog.UserLocationID;
                        events.sort_id = eventLog.EbinderSortID;
                        eventsList.Add(events);
                    }

                    if (eventsList.Count > 0)
                    {
                        await myEvents.SubmitDocumentSearchEvent(4, MyContext.APIID, MyContext.APIKEY, eventsList);
                        await EbinderSearchEventRepository.DeleteEventsAsync();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Records one history action per document through the activity. A null list records
        /// nothing.
        /// </summary>
        private void SaveUpdateDocumentAction(List<EvveDor.Mobile.Models.Documents.Document> docs, EvveDor.Mobile.Models.Database.Events.DocumentHistoryAction.MobileDocumentHistoryActionID actionID)
        {
            if (docs == null)
                return;

            foreach (var doc in docs)
            {
                MyContext.SaveDocumentAction(doc.document_id, actionID);
            }
        }

        /// <summary>
        /// Downloads a PDF for each changed document that is not yet on the device and not flagged
        /// for deletion. Downloads run one at a time, and an exception from any of them ends the
        /// pass through DoAutoUpdate's catch.
        /// </summary>
        private async Task SaveNewDocumentPDF()
        {
            if (updatedDocs != null && updatedDocs.Count > 0)
            {
                List<EvveDor.Mobile.Models.Documents.Document> docs = updatedDocs.Where(x => x.downloadedToDevice == false && x.delete_from_device == false).ToList();
                if (docs != null)
                {
                    foreach (var doc in docs)
                    {
                        await new PDF(MyContext, doc.document_id).DownloadDocumentPDF();
                    }
                }
            }
        }


        /// <summary>
        /// Takes each changed document that is not flagged for deletion and fills in its groups,
        /// locations and containers from the activity and barcode manager. It then stores its
        /// banned-ingredient count, saves the whole list for the user in one call, and records
        /// UpdatedOnDevice for each document.
        /// </summary>
        private async Task UpdateSavedDocs()
        {
            if (updatedDocs != null && updatedDocs.Count > 0)
            {
                List<EvveDor.Mobile.Models.Documents.Document> documentsToUpdate = updatedDocs.Where(x => x.delete_from_device == false).ToList();
                if (documentsToUpdate != null && documentsToUpdate.Count > 0)
                {
                    foreach (EvveDor.Mobile.Models.Documents.Document doc in documentsToUpdate)
                    {
                        ICollection<EvveDor.Mobile.Models.Documents.DocumentGroups> documentGroups = await MyContext.GetDocumentGroups(doc.document_id);
                        if (documentGroups != null)
                        {
                            // A null lookup result leaves the document's existing list as the
                            // server returned it rather than clearing it.
                            doc.document_groups = documentGroups.ToList();
                        }

                        ICollection<EvveDor.Mobile.Models.Documents.DocumentLocation> documentLocations = await MyContext.GetDocumentLocations(doc.document_id);
                        if (documentLocations != null)
                        {
                            doc.document_locations = documentLocations.ToList();
                        }

                        // When the barcode manager or its unit list is not loaded, container
                        // properties are fetched through the activity before the container lookup
                        // below.
                        if (App.BarcodeManager == null || App.BarcodeManager.ContainerUoms == null)
                            await MyContext.GetContainerProps();

                        List<EvveDor.Mobile.Models.Containers.Container> containerList = await App.BarcodeManager.GetDocumentContainers(doc.document_id);
                        if (containerList != null)
                        {
                            doc.DocumentContainer = containerList.ToList();
                        }

                        await MyContext.SaveDocumentBannedIngredientCount(doc);
                    }

                    // The save happens only after every document has been enriched, so the stored
                    // rows include their groups, locations and containers.
                    await App.DocumentsRepository.SaveUserDocumentsAsync(MyContext.CUID, documentsToUpdate);

                    SaveUpdateDocumentAction(documentsToUpdate, EvveDor.Mobile.Models.Database.Events.DocumentHistoryAction.MobileDocumentHistoryActionID.UpdatedOnDevice);
                }
            }
        }
    }
}
