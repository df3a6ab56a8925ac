/*
 * Drives the add-document flow. Callers build up selected document and location ids in two hash
 * sets, ask the scenario methods which screen or button label comes next, then call
 * AddDocumentToEbinder to submit the current selections. Each decision method fetches queue-role
 * custom settings and the approval type from a new SettingsService using the stored ApiId and
 * ApiKey. It combines these with an EvveDorSearchPermission built from the caller's permission
 * ids. AddDocumentToEbinder reads the sets at call time, so selections must be complete before it
 * runs; on queue paths, SendFiles then uploads manually added attachments as signed multipart
 * POSTs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using EvveDor.Mobile.Models.AttachedFiles;
using EvveDor.Mobile.Models.Queue;
using EvveDor.Mobile.Models.Queue.Settings;
using EvveDor.Mobile.Models.Users;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.EvveDorSearch;
using EvveDor.Mobile.WebServices;

using EvveDor.Mobile.Settings.Settings;

namespace EvveDor.Mobile.Models.EvveDorSearch.Helpers
{
    /// <summary>
    /// Keeps the API credentials and current user for its whole lifetime. The selection sets are
    /// public and replaceable, so any holder can change them between calls.
    /// </summary>
    public class AddDocumentHelper
    {
        private string ApiId { get; }
        private string ApiKey { get; }
        private Users.User CurrentUser { get; set; }
        /// <summary>
        /// A HashSet keeps each id at most once, so adding the same document again is harmless.
        /// </summary>
        public HashSet<int> SelectedDocumentIds { get; set; } = new HashSet<int>();
        public HashSet<int> SelectedLocationIds { get; set; } = new HashSet<int>();

        public AddDocumentHelper(string apiId, string apiKey, Users.User currentUser)
        {
            ApiId = apiId;
            ApiKey = apiKey;
            CurrentUser = currentUser;
        }

        /// <summary>
        /// With add true the id is inserted, which does nothing if it is already there; with add
        /// false it is removed, and removing an absent id does nothing.
        /// </summary>
        public void AddRemoveDocumentIds(bool add, int documentId)
        {
            if (add)
            {
                SelectedDocumentIds.Add(documentId);
            }
            else
            {
                // If it already exists remove it.
                if (SelectedDocumentIds.Contains(documentId)) 
                    SelectedDocumentIds.Remove(documentId);
            }
        }

        public void AddRemoveLocationId(bool add, int locationId)
        {
            if (add)
            {
                SelectedLocationIds.Add(locationId);
            }
            else
            {
                // if location doesn't exist in list then no need to remove it.
                if (SelectedLocationIds.Contains(locationId))
                    // if it exists remove it from the list.
                    SelectedLocationIds.Remove(locationId);
            }
        }

        /// <summary>
        /// Applies AddRemoveLocationId to each id. With removeAll the set is first replaced by an
        /// empty one; for example, removeAll true, add true and ids [3, 5] leave exactly {3, 5}. A
        /// null list throws when the loop iterates it.
        /// </summary>
        public void AddRemoveLocationIds(bool add, List<int> locationIds, bool removeAll)
        {
            if (removeAll)
            {
                SelectedLocationIds = new HashSet<int>();
            }

            foreach (var item in locationIds)
            {
                AddRemoveLocationId(add, item);
            }
        }

        /// <summary>
        /// Picks the next screen after locations are chosen. Non-viewers subject to site-specific
        /// approval on a location without a workflow go straight to AddToEbinder, before any
        /// settings are fetched.
        /// </summary>
        public async Task<WorkFlowScenario> LocationScreenScenario(IEnumerable<int> permissions, bool isViewer, bool locationHasWorkFlow, bool subjectToSiteSpecificApproval)
        {
            var scenario = WorkFlowScenario.OpenLocation;

            if (!isViewer && subjectToSiteSpecificApproval && !locationHasWorkFlow)
            {
                scenario = WorkFlowScenario.AddToEbinder;
                return scenario;
            }

            var settingsService = new SettingsService();

            var customSettings = await settingsService.GetQueueRoleCustomSettings(ApiId, ApiKey);
            var approvalTypeId = await settingsService.GetApprovalType(ApiId, ApiKey);

            var permission = new EvveDorSearchPermission(permissions);
            // Viewers see contact information when site-specific approval applies to a location
            // with a workflow, or when their role requires approval or shows viewer information.
            // Otherwise they add directly.
            if (isViewer)
            {
                if ((approvalTypeId == ApprovalTypeID.SiteSpecific && locationHasWorkFlow)
                    || permission.RequiresApproval(customSettings) || permission.DisplayViewerInformation(customSettings))
                {
                    scenario = WorkFlowScenario.OpenContactInformation;
                }
                else
                {
                    scenario = WorkFlowScenario.AddToEbinder;
                }
            }
            else
            {
                // Non-viewers answer the submission question only when approval is required.
                if (permission.RequiresApproval(customSettings))
                {
                    scenario = WorkFlowScenario.OpenSubmissionQuestion;
                }
                else
                {
                    scenario = WorkFlowScenario.AddToEbinder;
                }
            }
            return scenario;
        }

        /// <summary>
        /// Decides the step after contact information. Non-viewers always get AddToEbinder, though
        /// the settings are still fetched. Viewers get the submission question when site-specific
        /// approval meets a location with a workflow, or when their role requires approval.
        /// </summary>
        public async Task<WorkFlowScenario> ContactInformationScenario(IEnumerable<int> permissions, bool isViewer, bool locationHasWorkFlow)
        {
            var settingsService = new SettingsService();
            var customSettings = await settingsService.GetQueueRoleCustomSettings(ApiId, ApiKey);
            var approvalTypeId = await settingsService.GetApprovalType(ApiId, ApiKey);

            var scenario = WorkFlowScenario.AddToEbinder;
            var permission = new EvveDorSearchPermission(permissions);
            if (isViewer)
            {
                if ((approvalTypeId == ApprovalTypeID.SiteSpecific && locationHasWorkFlow) 
                    || permission.RequiresApproval(customSettings))
                {
                    scenario = WorkFlowScenario.OpenSubmissionQuestion;

                }
            }

            return scenario;
        }

        /// <summary>
        /// Returns false for viewers without calling the settings service. For non-viewers it
        /// returns false early when approval is site-specific and the role is subject to approval.
        /// </summary>
        public async Task<bool> DisplaySkipButton(IEnumerable<int> permissions, bool isViewer)
        {
            var displayButton = false;
            var settingsService = new SettingsService();

            if (!isViewer)
            {
                var customSettings = await settingsService.GetQueueRoleCustomSettings(ApiId, ApiKey);
                var approvalTypeId = await settingsService.GetApprovalType(ApiId, ApiKey);

                if (approvalTypeId == ApprovalTypeID.SiteSpecific && customSettings.subject_to_approval)
                {
                    return false;
                }

                var addOption = AddDocumentsOptions.None;


                if (isViewer)
                {
                    addOption = await settingsService.GetAddDocumentOption(ApiId, ApiKey);
                }

                // The two alternatives in the next test differ only in RequiresApproval, so the
                // outcome depends on AddToLocation together with AddToEbinder for the add option.
                var permission = new EvveDorSearchPermission(permissions);
                if ((permission.AddToLocation() && !permission.RequiresApproval(customSettings) && permission.AddToEbinder(addOption)) 
                    || (permission.AddToLocation() && permission.RequiresApproval(customSettings) && permission.AddToEbinder(addOption)))
                {
                    return true;
                }
            }
            return displayButton;
        }

        /// <summary>
        /// Chooses the first step after a search selection; the add option is fetched only for
        /// viewers and is None for everyone else.
        /// </summary>
        public async Task<WorkFlowScenario> EvvedorSearchScenario(IEnumerable<int> permissions, bool isViewer)
        {
            var scenario = WorkFlowScenario.OpenLocation;

            var settingsService = new SettingsService();
            var approvalTypeId = await settingsService.GetApprovalType(ApiId, ApiKey);

            var customSettings = await settingsService.GetQueueRoleCustomSettings(ApiId, ApiKey);

            var addOption = AddDocumentsOptions.None;

            if (isViewer)
            {
                addOption = await settingsService.GetAddDocumentOption(ApiId, ApiKey);
            }

            var permission = new EvveDorSearchPermission(permissions);
            // Viewers under site-specific approval always go to locations, and other viewers add
            // directly only when neither approval nor viewer information is required. Non-viewers
            // add directly only when no approval is needed, AddToEbinder allows the add option,
            // and they lack AddToLocation; so anyone able to pick locations is sent to the
            // location screen.
            if (isViewer)
            {
                if (approvalTypeId == ApprovalTypeID.SiteSpecific)
                {
                    scenario = WorkFlowScenario.OpenLocation;
                }
                else
                {
                    if (!permission.RequiresApproval(customSettings) && !permission.DisplayViewerInformation(customSettings))
                    {
                        // straight through due to no viewer approval requirements and tenant approval type indicates no approval requirements
                        scenario = WorkFlowScenario.AddToEbinder;
                    }
                    else
                    {
                        scenario = WorkFlowScenario.OpenLocation;
                    }
                }
            }
            else
            {
                //is not viewer
                if (!permission.RequiresApproval(customSettings) && permission.AddToEbinder(addOption) && !permission.AddToLocation())
                {
                    scenario = WorkFlowScenario.AddToEbinder;
                }
                else
                {
                    scenario = WorkFlowScenario.OpenLocation;
                }
            }

            return scenario;
        }

        /// <summary>
        /// Builds the submit button label by testing the branches in order, so an earlier match
        /// wins even when a later one also holds.
        /// </summary>
        public async Task<string> GetSubmitButtonText(IEnumerable<int> permissions, bool isViewer, bool locationHasWorkFlow)
        {
            var buttonLabel = "";
            var addDocumentsOption = AddDocumentsOptions.None;

            var customSettings = new QueueRoleCustomSettings();
            var settingsService = new SettingsService();
            if (isViewer)
            {
                addDocumentsOption = await settingsService.GetAddDocumentOption(ApiId, ApiKey);
            }
            customSettings = await settingsService.GetQueueRoleCustomSettings(ApiId, ApiKey);

            var permission = new EvveDorSearchPermission(permissions);
            var approvalTypeId = await settingsService.GetApprovalType(ApiId, ApiKey);
            // A viewer under site-specific approval on a location with a workflow gets Continue.
            // LocationScreenScenario sends this same case to contact information.
            if (approvalTypeId == ApprovalTypeID.SiteSpecific && isViewer && locationHasWorkFlow)
            {
                // Show Continue
                buttonLabel = "Continue";
            }
            else if ((!isViewer && permission.AddToEbinder(addDocumentsOption) && permission.AddToLocation() && !permission.RequiresApproval(customSettings))
                || (!permission.AddToEbinder(addDocumentsOption) && permission.AddToLocation() && !permission.RequiresApproval(customSettings)))
            {
                // Reached when no approval is needed and AddToLocation holds, and either a
                // non-viewer may add to the ebinder or the add option is not allowed.
                buttonLabel = "Submit";
            }
            else if (isViewer && !permission.RequiresApproval(customSettings) && permission.DisplayViewerInformation(customSettings))
            {
                // A viewer who needs no approval but has viewer information enabled gets Continue.
                buttonLabel = "Continue";
            }
            else if (permission.RequiresApproval(customSettings) ||
                    (!isViewer && !permission.AddToEbinder(addDocumentsOption) && permission.AddToLocation() && permission.RequiresApproval(customSettings))
                    || (permission.AddToEbinder(addDocumentsOption) && permission.AddToLocation() && permission.RequiresApproval(customSettings)))
            {
                // Any role that requires approval gets Continue at this point.
                buttonLabel = "Continue";
            }
            else
            {
                // The remaining case, for example a non-viewer with AddToEbinder but without
                // AddToLocation who needs no approval.
                buttonLabel = "Submit";
            }
            return buttonLabel;
        }

        /// <summary>
        /// Hands the search to the shared search manager and returns its result unchanged.
        /// </summary>
        public async Task<EvveDorSearchResult> GetDocuments(SearchParameters SearchParam)
        {
            return await ApplicationStart.EvveDorSearchManager.GetDocuments(SearchParam);
        }

        /// <summary>
        /// Submits the selected documents to the selected locations. Permissions come from
        /// UserPermissions.CurrentUser rather than the user passed to the constructor, while the
        /// contact fields depend on that constructor user.
        /// </summary>
        public async Task AddDocumentToEbinder(AddToEbinderParameters param, AddDocumentDestination destination, BaseAddToQueueParameters queueParams = null, List<ApprovalWorkflowAttachment> attachedFiles = null)
        {
            var currentUserPermissions = new EvveDor.Mobile.Permissions.EvveDorSearch.EvveDorSearchPermission(UserPermissions.CurrentUser.UserRole.permissions);

            param.all_locations_selected = param.all_locations_selected;
          
            // Viewers keep the contact details already in param; for everyone else they are
            // overwritten with the current user's own name and email.
            if (CurrentUser.IsViewer)
            {
                param.email = param.email;
                param.first_name = param.first_name;
                param.is_viewer = param.is_viewer;
                param.last_name = param.last_name;
            }
            else
            {
                param.email = CurrentUser.Me.email;
                param.first_name = CurrentUser.Me.first_name;
                param.last_name = CurrentUser.Me.last_name;
            }

            // Copies the selection sets into lists, so later changes to the sets do not affect
            // this submission.
            param.document_Ids = SelectedDocumentIds.ToList();
            param.location_Ids = SelectedLocationIds.ToList();
            param.source_id = Interfaces.EvveDorSearch.DocumentSourceID.Search;

            var custom = new SettingsService();
            var customSettings = await custom.GetQueueRoleCustomSettings(ApiId, ApiKey);
            await custom.GetAddDocumentOption(ApiId, ApiKey);

            // If requires approval add the params to queue
            if (currentUserPermissions.RequiresApproval(customSettings))
            {
                // When approval is required the documents always go to the queue, whatever
                // destination was requested.
                var queueParam = new AddDocumentToQueueParameters();
                queueParam.all_locations_selected = param.all_locations_selected;
                queueParam.email = param.email;
                queueParam.first_name = param.first_name;
                queueParam.is_viewer = param.is_viewer;
                queueParam.last_name = param.last_name;
                queueParam.document_Ids = SelectedDocumentIds.ToList();
                queueParam.location_Ids = SelectedLocationIds.ToList();
                queueParam.source_id = Interfaces.EvveDorSearch.DocumentSourceID.Search;
                queueParam.submission_question_response = null;
                // The workflow id and submission answers come only from queueParams; without it
                // the response stays null.
                if (queueParams != null)
                {
                    queueParam.approval_workflow_id = queueParams.approval_workflow_id;
                    queueParam.submission_question_answers = queueParams.submission_question_answers;
                    queueParam.submission_question_response = queueParams.submission_question_response;
                }
               
                // The queue results supply the library and queue ids that SendFiles attaches files
                // to.
                var queueResults = await ApplicationStart.QueueManager.AddDocumentsToQueue(queueParam);

                // Add attached files to workflow
                await SendFiles(attachedFiles, queueResults, queueParam.approval_workflow_id);
            }
            else
            {
                // Without approval, the Ebinder destination posts directly and sends no
                // attachments. Any other destination queues the documents exactly as the approval
                // path does.
                if (destination == AddDocumentDestination.Ebinder)
                {
                    // Directly to the ebinder
                    await ApplicationStart.EvveDorSearchManager.AddDocumentsToEbinder(param);

                }
                else
                {
                    // This queue parameter is built field for field like the one in the approval
                    // branch.
                    var queueParam = new AddDocumentToQueueParameters();
                    queueParam.all_locations_selected = param.all_locations_selected;
                    queueParam.email = param.email;
                    queueParam.first_name = param.first_name;
                    queueParam.is_viewer = param.is_viewer;
                    queueParam.last_name = param.last_name;
                    queueParam.document_Ids = SelectedDocumentIds.ToList();
                    queueParam.location_Ids = SelectedLocationIds.ToList();
                    queueParam.source_id = Interfaces.EvveDorSearch.DocumentSourceID.Search;
                    queueParam.submission_question_response = null;
                    if (queueParams != null)
                    {
                        queueParam.approval_workflow_id = queueParams.approval_workflow_id;
                        queueParam.submission_question_answers = queueParams.submission_question_answers;
                        queueParam.submission_question_response = queueParams.submission_question_response;
                    }
                    var queueResults = await ApplicationStart.QueueManager.AddDocumentsToQueue(queueParam);

                    // Add attached files to workflow
                    await SendFiles(attachedFiles, queueResults, queueParam.approval_workflow_id);
                }
            }
        }

        /// <summary>
        /// Uploads each manually added attachment in its own POST to queuefile/attached_file under
        /// the current environment. It does nothing when filesToAttach is null, and it skips files
        /// not flagged manually_added.
        /// </summary>
        private async Task SendFiles(List<ApprovalWorkflowAttachment> filesToAttach, ICollection<QueueResult> queueResults, int worklowId)
        {
            if (filesToAttach != null)
            {
                var manuallyAddedFiles = filesToAttach.Where(x => x.manually_added).ToList();
                if (manuallyAddedFiles != null)
                {
                    //*** Step 1:  Create Queue file ***

                    //add file pointer
                    var fileName = "queuefile/attached_file";

                    //Create URL
                    string url = MyEnvironment.CurrentEnvironment + fileName;
                    Uri baseUri = new Uri(url);

                    var fileFormatHelper = new FileFormatHelper();

                    //****Step 2: Upload files individually manually added only********
                    foreach (var item in manuallyAddedFiles)
                    {
                        //*** Step 1a:  Create Authorization Header ***
                        DateTime PayloadDate = DateTime.UtcNow;
                        // The signed timestamp is the UTC time in the invariant culture's default
                        // format, while the Date header below uses the RFC 1123 form produced by
                        // the "r" format.
                        string gmtDateTime = PayloadDate.ToUniversalTime().ToString(System.Globalization.CultureInfo.InvariantCulture);
                        string httpVerb = "POST";
                        // The string to sign is the verb, an empty line, the timestamp and the
                        // full URL, joined by newlines. Anyone verifying the HMAC must rebuild the
                        // identical string, so any change in order or format breaks the signature.
                        string requiredHashParameters = httpVerb + "\n" + "" + "\n" + gmtDateTime + "\n" + url;
                        string data = Hashing.GetHashHMACSHA256OfString(requiredHashParameters, ApiKey);
                        // The API id goes in the header as given; the key is used only as the HMAC
                        // secret.
                        string authorization = String.Format("MSDS-HMAC-SHA256 key=\"{0}\", signature=\"{1}\"", ApiId, data);

                        var gmt = PayloadDate.ToUniversalTime().ToString("r");

                        //*** Upload each file Individually ***
                        //*** Use HttpMessgeHandler to ignore self signed certificates.
                        //*** This is only done in dev or staging!
                        HttpClientHandler clientHandler = new System.Net.Http.HttpClientHandler();

                        if (MyEnvironment.CurrentEnvironment.Contains("dev") || MyEnvironment.CurrentEnvironment.Contains("staging"))
                        {
                            //ignore self cert for dev and staging environment only!
                            clientHandler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                            {
                                return true;
                            };
                        }

                        //*** HttpClient allows a bigger file to be bounce along the httpwebrequest. ***
                        HttpClient httpClient = new HttpClient(clientHandler);

                        //*** Step 2a:  Send Authorization Header, GMT datetime and User Agent in request ***
                        httpClient.DefaultRequestHeaders.Add("Authorization", authorization);
                        httpClient.DefaultRequestHeaders.Add("Date", gmt);
                        httpClient.DefaultRequestHeaders.Add("User-Agent", MyEnvironment.UserAgent);

                        //Step 2b Create file param for each attachment required for the workflow only manually added.
                        var queueResult = queueResults.Where(x => SelectedDocumentIds.Any(y => y == x.library_document_id)).FirstOrDefault();
                        // queueResult is the first result whose library_document_id is in
                        // SelectedDocumentIds, so every file in the loop links to that same entry.
                        // When none matches, fileParam keeps its default values.
                        var fileParam = new QueueFileAttachment();
                        if (queueResult != null)
                        {
                            
                            fileParam.library_document_id = queueResult.library_document_id;
                            fileParam.mime_type = fileFormatHelper.GetMimeType(item.library_mime_type_id);
                            fileParam.queue_document_id = queueResult.queue_document_id;
                            fileParam.queue_id = queueResult.queue_id;
                            fileParam.worklow_id = worklowId;
                        }

                        //convert to a string than to binary
                        var fileParamstring = Newtonsoft.Json.JsonConvert.SerializeObject(fileParam);
                        // File metadata travels as a JSON header rather than a form field; the
                        // multipart body carries only the bytes.
                        httpClient.DefaultRequestHeaders.Add("FileParam", fileParamstring);
                        //*** !!! IMPORTANT !!!!! ***
                        httpClient.DefaultRequestHeaders.Add("HasFormData", "true");

                        ByteArrayContent bytes = new ByteArrayContent(item.manually_added_databyte);
                        MultipartFormDataContent multiPartContent = new MultipartFormDataContent();
                        // The raw bytes go under the form field name "file", with the attachment's
                        // filename.
                        multiPartContent.Add(bytes, "file", item.filename);

                        // A new handler and HttpClient are built for each file, so the headers set
                        // above apply only to this upload.
                        var response_upload = await httpClient.PostAsync(baseUri, multiPartContent);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only non-null data strictly under 10 MB. The limit is 10 × 1,048,576 =
        /// 10,485,760 bytes, so a file of exactly that length is rejected.
        /// </summary>
        public bool ValidFileSize(byte[] fileSize)
        {
            if (fileSize != null)
            {
                //Files can only be 10MB in size
                int MegaByte = 10 * 1048576;
                return (fileSize.Length < MegaByte);
            }

            return false;
        }

        /// <summary>
        /// AddToEbinder starts at 1, so the following members take 2, 3 and 4.
        /// default(WorkFlowScenario) is 0, which names no member.
        /// </summary>
        public enum WorkFlowScenario
        {
            AddToEbinder = 1,
            OpenLocation,
            OpenContactInformation,
            OpenSubmissionQuestion,
        }
    }
}
