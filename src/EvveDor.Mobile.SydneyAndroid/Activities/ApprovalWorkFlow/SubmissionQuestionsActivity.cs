/*
 * Shows a work flow's submitter instructions, its attachments and its questions in one sectioned
 * list. It collects the answers and any manually attached files, then adds the selected documents
 * together with queue parameters. OnCreate reads the selection from extras and takes
 * AddToEbinderParameters either from the contact screen's JSON or from defaults. LoadData then
 * fills Rows, the dictionary that both list adapters read. The public methods, the permission
 * result and the picker result all change the cells in Rows. Submit checks the required answers
 * and turns the cells into answer and response lists. It then calls
 * AddDocumentHelper.AddDocumentToEbinder and reports through
 * SelectLocationsActivity.DocumentsAdded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Interfaces.EvveDorSearch;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using EvveDor.Mobile.Models.ApprovalWorkFlow.Helper;
using EvveDor.Mobile.Models.EvveDorSearch;
using EvveDor.Mobile.Models.EvveDorSearch.Helpers;
using EvveDor.Mobile.Models.Queue;
using EvveDor.Mobile.SydneyAndroid.Activities.Locations;
using EvveDor.Mobile.SydneyAndroid.Adapters.ApprovalWorkflow;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.WebServices;
using Newtonsoft.Json;
using Section = EvveDor.Mobile.Models.ApprovalWorkFlow.Helper.SubmissionQuestionTableCellData.Section;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ApprovalWorkFlow
{
    /// <summary>
    /// The approval work flow's attachments and questions for the documents sent to the approval queue:
    /// the submitter reads the instructions, attaches files, answers the questions and submits.
    /// </summary>
    [Activity(Label = "Submission Questions", Theme = "@style/CustomActionBarTheme")]
    public class SubmissionQuestionsActivity : BaseActivity
    {
        /// <summary>
        /// Only activity results with this request code are handled in OnActivityResult.
        /// </summary>
        const int OpenRequestCode = 41;

        public SubmissionQuestionHeaderAdapter SubmissionQuestionHeaderAdapter { get; set; }
        public int SelectedPosition { get; set; }
        /// <summary>
        /// Set by Submit when a required answer is missing, just before the list is redrawn.
        /// </summary>
        public bool showValidationMessage;

        private AddDocumentHelper AddDocumentHelper { get; set; }
        /// <summary>
        /// Comes from ContactInformationActivity when that screen ran; otherwise it is built in
        /// OnCreate without name or email.
        /// </summary>
        private AddToEbinderParameters AddToEbinderParameters { get; set; }
        private SelectLocationsActivity.Caller ActivityCaller { get; set; }
        private int ApprovalWorkflowId { get; set; }
        private TextView InstructionText { get; set; }
        private ListView QuestionsList { get; set; }
        /// <summary>
        /// The attachment waiting for storage permission; it is cleared once its download starts.
        /// </summary>
        private ApprovalWorkflowAttachment PendingAttachment { get; set; }
        /// <summary>
        /// Keyed by section. Both adapters get this same dictionary, so added rows and changed
        /// answers show after NotifyDataSetChanged.
        /// </summary>
        private Dictionary<Section, List<SubmissionQuestionTableCellData>> Rows { get; set; }
        private Button SubmitButton { get; set; }

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ShowProgressbar(true);
            try
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);
                SetContentView(Resource.Layout.SubmissionQuestions);
                Title = "Submission Questions";

                ActivityCaller = (SelectLocationsActivity.Caller)Intent.GetIntExtra("ActivityCaller", 0);
                ApprovalWorkflowId = Intent.GetIntExtra("ApprovalWorkflowId", 0);

                AddDocumentHelper = new AddDocumentHelper(APIID, APIKEY, CurrentUser);
                AddDocumentHelper.SelectedDocumentIds = JsonConvert.DeserializeObject<HashSet<int>>(Intent.GetStringExtra("SelectedDocumentIds") ?? "[]");
                AddDocumentHelper.SelectedLocationIds = JsonConvert.DeserializeObject<HashSet<int>>(Intent.GetStringExtra("SelectedLocationIds") ?? "[]");

                // No JSON extra means the contact screen was skipped. The defaults then take
                // is_viewer from the current user and set no name or email.
                var parameters = Intent.GetStringExtra("AddToEbinderParameters");
                AddToEbinderParameters = string.IsNullOrEmpty(parameters)
                    ? new AddToEbinderParameters
                    {
                        all_locations_selected = Intent.GetBooleanExtra("AllLocationsSelected", false),
                        is_viewer = CurrentUser.IsViewer,
                        source_id = DocumentSourceID.Search
                    }
                    : JsonConvert.DeserializeObject<AddToEbinderParameters>(parameters);

                InstructionText = FindViewById<TextView>(Resource.Id.instructionText);
                QuestionsList = FindViewById<ListView>(Resource.Id.submissionQuestionsList);
                SubmitButton = FindViewById<Button>(Resource.Id.submit);
                SubmitButton.Click += (sender, e) => Submit();

                await UpdateUserRole();
                // LoadData runs after the role refresh, and its server calls use
                // ApprovalWorkflowId, which is 0 when the extra is missing.
                await LoadData();

                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = CheckNetworkConnectivity(), PageId = (int)EventTracker.MobilePageId.SubmissionQuestion, TrackingEventId = 27 });
            }
            catch (WebException ex)
            {
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
                Toast.MakeText(this, "Unable to load the submission questions.", ToastLength.Short).Show();
                Finish();
            }
            ShowProgressbar(false);
        }

        /// <summary>
        /// Instructions, attachments and questions of the work flow. The attached files section starts with an
        /// empty row (not drawn) so that "no files" shows while nothing is attached.
        /// </summary>
        private async System.Threading.Tasks.Task LoadData()
        {
            // Only the first value of the returned instructions is shown; null or empty hides the
            // text view.
            var instructions = await ApplicationStart.ApprovalWorkflowManager.GetSubmitterInstructions(ApprovalWorkflowId);
            InstructionText.Text = instructions?.Values.FirstOrDefault() ?? string.Empty;
            InstructionText.Visibility = string.IsNullOrEmpty(InstructionText.Text) ? ViewStates.Gone : ViewStates.Visible;

            var attachedFiles = new List<SubmissionQuestionTableCellData>
            {
                new SubmissionQuestionTableCellData(Section.AttachedFiles, new ApprovalWorkflowAttachment())
            };
            var attachments = await ApplicationStart.ApprovalWorkflowAttachmentManager.GetAll(ApprovalWorkflowId);
            if (attachments != null)
            {
                // Server attachments follow the placeholder row, in the order returned; a null
                // list leaves only the placeholder.
                attachedFiles.AddRange(attachments.Select(x => new SubmissionQuestionTableCellData(Section.AttachedFiles, x)));
            }

            var questions = new List<SubmissionQuestionTableCellData>();
            var questionData = await ApplicationStart.ApprovalQuestionManager.Get(ApprovalWorkflowId);
            if (questionData != null && questionData.questions != null)
            {
                // Questions are grouped per work flow key; each group is sorted by
                // question_number, and the groups follow the dictionary's order.
                foreach (var workflow in questionData.questions)
                {
                    foreach (var question in workflow.Value.Values.OrderBy(x => x.question_number))
                    {
                        if (question.approval_answer_type_id == ApprovalAnswerType.MultipleChoice)
                        {
                            var options = new List<QuestionOption>();
                            // Options are looked up by work flow key, then by question id. A
                            // question with none gets an empty list, so its cell still has a
                            // non-null option list. Found options are sorted by display_order.
                            if (questionData.options != null && questionData.options.TryGetValue(workflow.Key, out var workflowOptions)
                                && workflowOptions.TryGetValue(question.approval_question_id, out var questionOptions))
                            {
                                options = questionOptions.OrderBy(x => x.display_order).ToList();
                            }

                            questions.Add(new SubmissionQuestionTableCellData(Section.Questions, options, question, question.approval_answer_type_id));
                        }
                        else
                        {
                            questions.Add(new SubmissionQuestionTableCellData(Section.Questions, question, question.approval_answer_type_id));
                        }
                    }
                }
            }

            // Rows and both adapters are created anew, so a reload replaces all entered answers
            // and added files.
            Rows = new Dictionary<Section, List<SubmissionQuestionTableCellData>>
            {
                { Section.AttachedFiles, attachedFiles },
                { Section.Questions, questions }
            };

            var itemAdapter = new SubmissionQuestionsAdapter(this, Rows);
            SubmissionQuestionHeaderAdapter = new SubmissionQuestionHeaderAdapter(this, itemAdapter, Rows);
            QuestionsList.Adapter = SubmissionQuestionHeaderAdapter;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The null check covers a resume before LoadData has created the adapter.
            if (SubmissionQuestionHeaderAdapter != null)
                SubmissionQuestionHeaderAdapter.DocumentExplorerOpen = false;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>A text answer left its field.</summary>
        public void SetEnteredAnswer(ApprovalQuestion question, string answer)
        {
            // The answer is stored on the question object itself, which Submit reads later.
            question.answer = answer;
        }

        /// <summary>An option picked in the multiple-choice dialog (40) for the question at SelectedPosition.</summary>
        public void OnOptionListItemClick(QuestionOption option)
        {
            // The cell is found by looking for the option in each cell's option list; an option
            // found in no cell is ignored.
            var cell = Rows[Section.Questions].FirstOrDefault(x => x.MultipleChoiceOptions != null && x.MultipleChoiceOptions.Contains(option));
            if (cell == null)
                return;

            // Clearing every option first keeps a single selection per question. Submit turns the
            // selected option into option_id, and the description becomes the answer text used by
            // the required check.
            cell.MultipleChoiceOptions.ForEach(x => x.selected = false);
            option.selected = true;
            cell.ApprovalQuestion.answer = option.description;

            SubmissionQuestionHeaderAdapter.NotifyDataSetChanged();
        }

        /// <summary>Opens an attachment stored on the server: storage permission, then download and open.</summary>
        public void CheckStoragePermission(ApprovalWorkflowAttachment attachment)
        {
            // Kept so that DownloadAttachment can run later from OnRequestPermissionsResult.
            PendingAttachment = attachment;
            CheckPermission();
            if (permissionsToRequest.Count > 0)
            {
                storagePermissionmessage = "Storage permission is needed to open the file.";
                // When RequestPermissions returns true, the download waits for the result
                // callback; otherwise it runs at once.
                waitingForPermission = PlatformChecks.RequestPermissions(this, permissionsToRequest.ToArray(), 0);
                if (waitingForPermission)
                    return;
            }

            DownloadAttachment();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Results not tied to the pending request are ignored; a single denied permission
            // shows the message set in CheckStoragePermission.
            if (!waitingForPermission)
                return;

            waitingForPermission = false;
            if (grantResults.Any(x => x == Android.Content.PM.Permission.Denied))
                Toast.MakeText(this, storagePermissionmessage, ToastLength.Short).Show();
            else
                DownloadAttachment();
        }

        private void DownloadAttachment()
        {
            if (PendingAttachment == null)
                return;

            // The download is started with the work flow id, and the pending reference is cleared
            // right after, so a later result does not open it again.
            new PDF(this, ApprovalWorkflowId.ToString())
                .DownloadSubmissionQuestionFile(PdfDownloadListener.FileDownloadCaller.SubmissionQuestion, PendingAttachment, ApprovalWorkflowId);
            PendingAttachment = null;
        }

        /// <summary>The file chosen with the document picker (request 41) is added to the attached files.</summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode != OpenRequestCode)
                return;

            // Reset even on cancel, so the picker can be opened again.
            SubmissionQuestionHeaderAdapter.DocumentExplorerOpen = false;

            if (resultCode != Result.Ok || data == null || string.IsNullOrEmpty(data.DataString))
                return;

            try
            {
                var uri = Android.Net.Uri.Parse(data.DataString);
                var mimeType = ContentResolver.GetType(uri);
                var fileFormatHelper = new FileFormatHelper();

                // Only MIME types listed in FileFormatHelper.FileFormatDictionary are accepted;
                // any other type, or no type, shows dialog 41.
                if (string.IsNullOrEmpty(mimeType) || !fileFormatHelper.FileFormatDictionary.ContainsKey(mimeType))
                {
                    ShowDialog(41);
                    return;
                }

                byte[] bytes;
                // The whole file is copied into memory before the size check, and the bytes stay
                // on the attachment for the upload.
                using (var input = ContentResolver.OpenInputStream(uri))
                using (var memory = new MemoryStream())
                {
                    input.CopyTo(memory);
                    bytes = memory.ToArray();
                }

                // Files that fail AddDocumentHelper.ValidFileSize show dialog 43 and are not
                // added.
                if (!AddDocumentHelper.ValidFileSize(bytes))
                {
                    ShowDialog(43);
                    return;
                }

                var attachment = new ApprovalWorkflowAttachment
                {
                    added_by_account_person_id = CurrentUser.Me.id,
                    added_by_first_name = CurrentUser.IsViewer ? AddToEbinderParameters.first_name : CurrentUser.Me.first_name,
                    added_by_last_name = CurrentUser.IsViewer ? AddToEbinderParameters.last_name : CurrentUser.Me.last_name,
                    can_remove = true,
                    filename = uri.LastPathSegment,
                    library_mime_type_id = fileFormatHelper.GetLibraryMimeTypeID(mimeType),
                    manually_added = true,
                    manually_added_data = uri,
                    manually_added_databyte = bytes,
                    mime_type = mimeType
                };

                // New files go after the server attachments and appear once the list is redrawn.
                Rows[Section.AttachedFiles].Add(new SubmissionQuestionTableCellData(Section.AttachedFiles, attachment));
                SubmissionQuestionHeaderAdapter.NotifyDataSetChanged();
            }
            catch (Exception)
            {
                Toast.MakeText(this, "Unable to attach the file.", ToastLength.Short).Show();
            }
        }

        private void ShowDialog(int dialogId)
        {
            // DialogFragmentHelper chooses the dialog's content from DialogID.
            var dialog = new DialogFragmentHelper(this) { DialogID = dialogId };
            dialog.Show(SupportFragmentManager, null);
        }

        private async void Submit()
        {
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            // A text field still in focus has not stored its answer yet.
            CurrentFocus?.ClearFocus();

            var questionCells = Rows[Section.Questions];
            // Only null or empty answers fail, so a required text answer of spaces passes. Nothing
            // is sent while any required question is unanswered.
            if (questionCells.Any(x => x.ApprovalQuestion.is_required && string.IsNullOrEmpty(x.ApprovalQuestion.answer)))
            {
                showValidationMessage = true;
                SubmissionQuestionHeaderAdapter.NotifyDataSetChanged();
                Toast.MakeText(this, "Please answer the required questions.", ToastLength.Short).Show();
                return;
            }

            var queueParameters = new BaseAddToQueueParameters { approval_workflow_id = ApprovalWorkflowId };
            // Unanswered optional questions are left out of both lists.
            foreach (var cell in questionCells.Where(x => !string.IsNullOrEmpty(x.ApprovalQuestion.answer)))
            {
                var question = cell.ApprovalQuestion;
                // A selected option sends its id and no essay_response. A text answer, such as
                // "abc", sends essay_response "abc" and no option_id.
                var option = cell.MultipleChoiceOptions?.FirstOrDefault(x => x.selected);

                queueParameters.submission_question_answers.Add(new QuestionAnswer
                {
                    question_id = question.approval_question_id,
                    option_id = option?.approval_question_option_id,
                    essay_response = option == null ? question.answer : null
                });
                // The response list repeats each answer with its number, question text and option
                // id.
                queueParameters.submission_question_response.Add(new QuestionResponse
                {
                    id = question.approval_question_id,
                    number = question.question_number,
                    question = question.question_text,
                    response = question.answer,
                    response_id = option?.approval_question_option_id
                });
            }

            // Only manually added files and server attachments with a positive id are sent; the
            // no-files row is dropped when it meets neither.
            var attachments = Rows[Section.AttachedFiles]
                .Where(x => x.ApprovalWorkflowAttachment != null && (x.ApprovalWorkflowAttachment.manually_added || x.ApprovalWorkflowAttachment.approval_workflow_attachment_id > 0))
                .Select(x => x.ApprovalWorkflowAttachment)
                .ToList();

            ShowProgressbar(true);
            try
            {
                await UpdateUserRole();

                // Location ids are copied again from the helper just before the add, overwriting
                // any list carried in the JSON.
                AddToEbinderParameters.location_Ids = AddDocumentHelper.SelectedLocationIds.ToList();
                var destination = await new SettingsService().GetDocumentDestination(APIID, APIKEY);
                await AddDocumentHelper.AddDocumentToEbinder(AddToEbinderParameters, destination, queueParameters, attachments);

                // Saved only after the add succeeded, and not awaited.
                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = true, PageId = (int)EventTracker.MobilePageId.SubmissionQuestion, TrackingEventId = 35 });

                ShowProgressbar(false);
                SelectLocationsActivity.DocumentsAdded(this, ActivityCaller, AddDocumentHelper.SelectedDocumentIds.Count);
            }
            catch (WebException ex)
            {
                ShowProgressbar(false);
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
                ShowProgressbar(false);
            }
        }
    }
}
