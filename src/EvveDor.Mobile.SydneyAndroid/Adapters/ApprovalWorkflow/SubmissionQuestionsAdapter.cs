/*
 * Turns the cell data stored in Rows under the current Header key into list row views for the
 * submission-questions screen. Attachment rows show the file name, who added it and an optional
 * remove button. Short-answer and paragraph questions get a text input whose answer is handed to
 * the owning activity when the input loses focus. Multiple-choice questions show the selected
 * option and open an option dialog when tapped. The owner activity supplies the validation flag,
 * the storage permission check and the header adapter that is refreshed after an attachment is
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Fragment.App;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using EvveDor.Mobile.Models.ApprovalWorkFlow.Helper;
using EvveDor.Mobile.SydneyAndroid.Activities.ApprovalWorkFlow;
using EvveDor.Mobile.Resources;
using Newtonsoft.Json;
using static Android.Views.View;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ApprovalWorkflow
{
    public class SubmissionQuestionsAdapter : BaseAdapter
    {
        /// <summary>
        /// Used as the context for inflating layouts and showing toasts, and it receives the
        /// selected position and the entered answers.
        /// </summary>
        public SubmissionQuestionsActivity Owner { get; set; }
        /// <summary>
        /// Picks which list in Rows GetView reads from, so it must be a key that exists in Rows
        /// before any view is requested.
        /// </summary>
        public SubmissionQuestionTableCellData.Section Header { get; set; }
        /// <summary>
        /// The lists are shared by reference, so removing an attachment changes the same list the
        /// owner holds.
        /// </summary>
        public Dictionary<SubmissionQuestionTableCellData.Section, List<SubmissionQuestionTableCellData>> Rows { get; set; }

        public SubmissionQuestionsAdapter(SubmissionQuestionsActivity owner, Dictionary<SubmissionQuestionTableCellData.Section, List<SubmissionQuestionTableCellData>> rows)
        {
            Owner = owner;
            Rows = rows;
        }

        public override int Count
        {
            // Adds one per section to the total number of entries; for example, sections holding 3
            // and 2 entries give 3 + 2 + 2 = 7.
            get { return Rows.Values.Sum(adapter => adapter.Count) + Rows.Count; }
        }

        public override long GetItemId(int position)
        {
            // The position doubles as the id, so ids follow row order rather than the data.
            return position;
        }

        public override int GetItemViewType(int position)
        {
            // Defers to BaseAdapter, so every row reports the same view type.
            return (base.GetItemViewType(position));
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Row data is read straight from Rows in GetView, so this returns an empty string for
            // every position.
            return ("");
        }

        public void OpenFile(ApprovalWorkflowAttachment param)
        {
            try
            {
                // A generic binary type is treated as PDF so the chooser offers PDF viewers; any
                // other type is passed through unchanged.
                var mime_type = (param.mime_type == "application/octet-stream") ? "application/pdf" : param.mime_type;

                // manually_added_data is the URI that the view intent opens; without it there is
                // nothing to hand to another app.
                if (param.manually_added_data is null)
                {
                    Toast.MakeText(Owner, "Unable to open file", ToastLength.Short).Show();
                } else
                {
                    var intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                    intent.SetDataAndType(param.manually_added_data, mime_type);
                    // Lets the chosen app read the URI even though the URI belongs to this app.
                    intent.SetFlags(Android.Content.ActivityFlags.GrantReadUriPermission);
                    Owner.StartActivity(Android.Content.Intent.CreateChooser(intent, "open file"));
                }
            }
            catch (Exception)
            {
                // Any failure, such as no app being able to handle the intent, ends with the same
                // toast.
                Toast.MakeText(Owner, "Unable to open file", ToastLength.Short).Show();
                return;
            }
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup container)
        {
            // ElementAt throws for a position past the end of the Header list; a null entry
            // returns the convertView that was passed in.
            if (Rows[Header].ElementAt(position) is not null)
            {
                var item = Rows[Header].ElementAt(position);
                
                // A new blank view is made on each call, so handlers below are never attached
                // twice to the same view. This blank view is returned for attachments without a
                // positive adder id and for answer types not handled here.
                convertView = new Android.Views.View(Owner);


                if(item.CellSection == SubmissionQuestionTableCellData.Section.AttachedFiles)
                {
                    if (item.ApprovalWorkflowAttachment != null && item.ApprovalWorkflowAttachment.added_by_account_person_id > 0)
                    {
                        convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.ViewHolderAttachedFiles, container, false);

                        var txtFileName = convertView.FindViewById<TextView>(Resource.Id.txtFileName);
                        var txtName = convertView.FindViewById<TextView>(Resource.Id.txtName);
                        var removeButton = convertView.FindViewById<Button>(Resource.Id.removeButton);

                        // Missing names become empty strings, so the name line is "First Last", or
                        // a single space when both are missing.
                        string firstName = (string.IsNullOrEmpty(item.ApprovalWorkflowAttachment.added_by_first_name)) ? string.Empty : item.ApprovalWorkflowAttachment.added_by_first_name;
                        string lastName = (string.IsNullOrEmpty(item.ApprovalWorkflowAttachment.added_by_last_name)) ? string.Empty : item.ApprovalWorkflowAttachment.added_by_last_name;
                        string fileName = (string.IsNullOrEmpty(item.ApprovalWorkflowAttachment.filename)) ? string.Empty : item.ApprovalWorkflowAttachment.filename;

                        txtFileName.Text = fileName;
                        txtName.Text = firstName + ' ' + lastName;

                        // can_remove is compared with true, so a null value hides the button just
                        // like false.
                        removeButton.Visibility = (item.ApprovalWorkflowAttachment.can_remove is true) ? ViewStates.Visible : ViewStates.Gone;

                        convertView.Click += (object a, EventArgs b) =>
                        {
                            // Manually added files open straight from their local URI; other
                            // attachments go through the owner's storage permission check first.
                            if (item.ApprovalWorkflowAttachment.manually_added)
                            {
                                OpenFile(item.ApprovalWorkflowAttachment);
                            }
                            else
                            {
                                Owner.CheckStoragePermission(item.ApprovalWorkflowAttachment);
                            }
                            
                        };


                        removeButton.Click += delegate
                        {
                            // Dictionary keys are unique, so this yields the attachments list or
                            // null when that section is absent.
                            var oldList = Rows.Where(x => x.Key == SubmissionQuestionTableCellData.Section.AttachedFiles).Select(y => y.Value).SingleOrDefault();

                            if(oldList != null)
                            {
                                // Matches on file name ignoring case. SingleOrDefault throws if
                                // two attachments share a name that differs only in case, and two
                                // attachments with null names match each other.
                                var listItem = oldList.Where(x => x.ApprovalWorkflowAttachment?.filename?.ToLower() == item.ApprovalWorkflowAttachment.filename?.ToLower()).SingleOrDefault();

                                if (listItem != null)
                                {
                                    oldList.Remove(listItem);
                                }

                                // The same list object is removed and added back under the same
                                // key after it has been edited.
                                Rows.Remove(SubmissionQuestionTableCellData.Section.AttachedFiles);
                                Rows.Add(SubmissionQuestionTableCellData.Section.AttachedFiles, oldList);

                                // This is to reset the section headers and rows
                                // when we add/remove attachments
                                Owner.SubmissionQuestionHeaderAdapter.NotifyDataSetChanged();
                            }
                        };
                    }
                }
                else if (item.ApprovalAnswerType == ApprovalAnswerType.ShortAnswer || item.ApprovalAnswerType == ApprovalAnswerType.Paragraph)
                {
                    convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.ViewHolderApprovalWorkFlowParagraph, container, false);

                    var lblQuestionText = convertView.FindViewById(Resource.Id.lblQuestionText) as TextView;

                    // Required questions get " (Required)" appended to their label.
                    lblQuestionText.Text = (item.ApprovalQuestion.is_required == true) ? (item.ApprovalQuestion.question_text + " (Required)") : item.ApprovalQuestion.question_text;

                    var customTextInputLayout = convertView.FindViewById(Resource.Id.CustomTextInputLayout) as Google.Android.Material.TextField.TextInputLayout;

                    var txtInput = convertView.FindViewById(Resource.Id.internalEditText) as EditText;

                    // The input's view id is set to the question id, so the focus handler can read
                    // it from the sender.
                    txtInput.Id = item.ApprovalQuestion.approval_question_id;

                    // Errors show only when the question is required and the owner has switched on
                    // validation messages; a filled answer clears any earlier error.
                    if (item.ApprovalQuestion.is_required == true && Owner.showValidationMessage)
                    {
                        if (item.ApprovalQuestion != null && string.IsNullOrEmpty(item.ApprovalQuestion.answer))
                        {
                            customTextInputLayout.Error = "This field is required.";
                            lblQuestionText.SetTextColor((Android.Graphics.Color)Resources.Color.Red);
                        }
                        else
                        {
                            lblQuestionText.SetTextColor((Android.Graphics.Color)Resources.Color.NearBlack);
                            customTextInputLayout.Error = string.Empty;
                        }
                    }

                    txtInput.FocusChange += (sender, e) =>
                    {
                        EditText senderText = (EditText)sender;
                        int _identifier = senderText.Id;

                        // This checks if the edit text we clicked on is not in focus.
                        // If it's not in focus that means the keyboard has been dismissed.
                        // That means we can proceed to update the record right now and 
                        // we do not want duplicate update records. 
                        if (senderText.HasFocus == false)
                        {
                            // The position is recorded before the answer is passed on, so the
                            // owner knows which row changed.
                            Owner.SelectedPosition = position;
                            item.ApprovalQuestion.answer = senderText.Text;

                            Owner.SetEnteredAnswer(item.ApprovalQuestion, (sender as EditText).Text);
                        }
                    };

                    // A null or empty stored answer shows as an empty field.
                    txtInput.Text = (item.ApprovalQuestion != null && !string.IsNullOrEmpty(item.ApprovalQuestion.answer)) ? item.ApprovalQuestion.answer : string.Empty;
                }
                else if (item.ApprovalAnswerType == ApprovalAnswerType.MultipleChoice)
                {
                    convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.ViewHolderApprovalWorkFlowMultipleChoice, container, false);

                    var lblQuestionText = convertView.FindViewById(Resource.Id.lblQuestionText) as TextView;
                    var button = convertView.FindViewById<Button>(Resource.Id.button);

                    lblQuestionText.Text = (item.ApprovalQuestion.is_required == true) ? (item.ApprovalQuestion.question_text + " (Required)") : item.ApprovalQuestion.question_text;

                    // No selected option shows the placeholder text; more than one selected option
                    // makes SingleOrDefault throw.
                    var questionOption = item.MultipleChoiceOptions.Where(x => x.selected == true).SingleOrDefault();
                    button.Text = (questionOption != null) ? questionOption.description : "Select an answer";

                    if (item.ApprovalQuestion.is_required == true && Owner.showValidationMessage)
                    {
                        if (item.ApprovalQuestion != null && string.IsNullOrEmpty(item.ApprovalQuestion.answer))
                        {
                            // Setting Error on the label shows an error indicator next to the
                            // question text.
                            lblQuestionText.Error = "This field is required.";
                            lblQuestionText.SetTextColor((Android.Graphics.Color)Resources.Color.Red);
                        }
                        else
                        {
                            lblQuestionText.SetTextColor((Android.Graphics.Color)Resources.Color.NearBlack);
                            lblQuestionText.Error = null;
                        }
                    }

                    button.Click += (object a, EventArgs b) =>
                    {
                        // Records which row opened the dialog, so the answer can be matched back
                        // to this question.
                        Owner.SelectedPosition = position;

                        // Each tap replaces the app-wide dialog helper. The new helper gets this
                        // question's option list by reference, so it works on the same options
                        // this row reads its selected description from.
                        App.DialogFragmentHelper = new DialogFragmentHelper(Owner);
                        App.DialogFragmentHelper.DialogID = 40;
                        App.DialogFragmentHelper.SubmissionQuestionsActivity = Owner;
                        App.DialogFragmentHelper.MultipleChoiceOptions = item.MultipleChoiceOptions;
                        App.DialogFragmentHelper.Show(Owner.SupportFragmentManager, null);
                    };
                }

            }

            return convertView;
        }
    }
}
