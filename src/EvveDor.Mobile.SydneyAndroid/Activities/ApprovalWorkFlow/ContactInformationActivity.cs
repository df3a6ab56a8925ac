/*
 * Collects a viewer's first name, last name and email before the selected documents are added.
 * OnCreate rebuilds the selection and work flow context from intent extras, then loads the queue
 * role settings to decide whether the three fields are required. Submit validates the fields and
 * builds AddToEbinderParameters. It then asks AddDocumentHelper which scenario applies. Either it
 * forwards everything to SubmissionQuestionsActivity, or it adds the documents at once and reports
 * through SelectLocationsActivity.DocumentsAdded. OnResume closes this screen once
 * SelectLocationsActivity.RequireRefresh is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Interfaces.EvveDorSearch;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.EvveDorSearch;
using EvveDor.Mobile.Models.EvveDorSearch.Helpers;
using EvveDor.Mobile.Permissions.EvveDorSearch;
using EvveDor.Mobile.SydneyAndroid.Activities.Locations;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.WebServices;
using Google.Android.Material.TextField;
using Newtonsoft.Json;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ApprovalWorkFlow
{
    /// <summary>
    /// A viewer's name and email for documents added to the approval queue (required when the role's
    /// queue settings say so); then the submission questions or the add itself.
    /// </summary>
    [Activity(Label = "Contact Information", Theme = "@style/CustomActionBarTheme")]
    public class ContactInformationActivity : BaseActivity
    {
        /// <summary>
        /// Holds the selected document and location ids restored from the extras; WorkFlowIntent
        /// passes it on to the submission questions screen.
        /// </summary>
        private AddDocumentHelper AddDocumentHelper { get; set; }
        private SelectLocationsActivity.Caller ActivityCaller { get; set; }
        private bool AllLocationsSelected { get; set; }
        private int ApprovalWorkflowId { get; set; }
        /// <summary>
        /// Decided once in OnCreate; it stays false when the settings call fails, and Validate then
        /// checks only the email format.
        /// </summary>
        private bool NameEmailRequired { get; set; }

        private EditText Email { get; set; }
        private TextInputLayout EmailLayout { get; set; }
        private EditText FirstName { get; set; }
        private TextInputLayout FirstNameLayout { get; set; }
        private EditText LastName { get; set; }
        private TextInputLayout LastNameLayout { get; set; }
        private Button SubmitButton { get; set; }

        /// <summary>
        /// async void: every failure is caught here, and the progress bar is hidden after the try
        /// whichever way it ends.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ShowProgressbar(true);
            try
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);
                SetContentView(Resource.Layout.ContactInformation);
                Title = "Contact Information";

                // A missing ApprovalWorkflowId extra gives 0, and Submit treats any value of 0 or
                // less as "no work flow".
                ActivityCaller = (SelectLocationsActivity.Caller)Intent.GetIntExtra("ActivityCaller", 0);
                ApprovalWorkflowId = Intent.GetIntExtra("ApprovalWorkflowId", 0);
                AllLocationsSelected = Intent.GetBooleanExtra("AllLocationsSelected", false);

                AddDocumentHelper = new AddDocumentHelper(APIID, APIKEY, CurrentUser);
                // A missing extra is read as "[]", so the helper gets an empty set rather than
                // null.
                AddDocumentHelper.SelectedDocumentIds = JsonConvert.DeserializeObject<HashSet<int>>(Intent.GetStringExtra("SelectedDocumentIds") ?? "[]");
                AddDocumentHelper.SelectedLocationIds = JsonConvert.DeserializeObject<HashSet<int>>(Intent.GetStringExtra("SelectedLocationIds") ?? "[]");

                FirstName = FindViewById<EditText>(Resource.Id.firstName);
                LastName = FindViewById<EditText>(Resource.Id.lastName);
                Email = FindViewById<EditText>(Resource.Id.email);
                FirstNameLayout = FindViewById<TextInputLayout>(Resource.Id.firstname_layout);
                LastNameLayout = FindViewById<TextInputLayout>(Resource.Id.lastname_layout);
                EmailLayout = FindViewById<TextInputLayout>(Resource.Id.email_layout);
                SubmitButton = FindViewById<Button>(Resource.Id.submit);
                // The handler is attached before the awaits below, so a tap during loading
                // validates with NameEmailRequired still false.
                SubmitButton.Click += (sender, e) => Submit();

                // The role is refreshed before CurrentUser.UserRole.permissions is read on the
                // next lines.
                await UpdateUserRole();

                var customSettings = await new SettingsService().GetQueueRoleCustomSettings(APIID, APIKEY);
                // Whether the fields are required comes from the role's permissions combined with
                // the queue role custom settings.
                NameEmailRequired = new EvveDorSearchPermission(CurrentUser.UserRole.permissions).RequireNameEmail(customSettings);

                // The event is saved without awaiting it.
                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = CheckNetworkConnectivity(), PageId = (int)EventTracker.MobilePageId.ContactInformation, TrackingEventId = 27 });
            }
            catch (WebException ex)
            {
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
            }
            ShowProgressbar(false);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The submission questions added the documents: the location screen resets the flag.
            if (SelectLocationsActivity.RequireRefresh)
                Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any menu item, including Up, closes the screen.
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Returns true when the form may be sent. Every check runs instead of stopping at the
        /// first failure, so each bad field shows its own error at the same time.
        /// </summary>
        private bool Validate()
        {
            // Clearing first removes messages left over from an earlier tap.
            FirstNameLayout.Error = string.Empty;
            LastNameLayout.Error = string.Empty;
            EmailLayout.Error = string.Empty;

            var valid = true;
            if (NameEmailRequired)
            {
                if (string.IsNullOrWhiteSpace(FirstName.Text))
                {
                    FirstNameLayout.Error = "This field is required.";
                    valid = false;
                }
                if (string.IsNullOrWhiteSpace(LastName.Text))
                {
                    LastNameLayout.Error = "This field is required.";
                    valid = false;
                }
                if (string.IsNullOrWhiteSpace(Email.Text))
                {
                    EmailLayout.Error = "This field is required.";
                    valid = false;
                }
            }

            if (!string.IsNullOrWhiteSpace(Email.Text) && !System.Net.Mail.MailAddress.TryCreate(Email.Text.Trim(), out _))
            {
                EmailLayout.Error = "Please enter a valid email address.";
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Offline taps stop before validation, so no field errors appear.
        /// </summary>
        private async void Submit()
        {
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            if (!Validate())
                return;

            // Text is trimmed, and a null Text stays null. is_viewer is always true from this
            // screen.
            var parameters = new AddToEbinderParameters
            {
                all_locations_selected = AllLocationsSelected,
                email = Email.Text?.Trim(),
                first_name = FirstName.Text?.Trim(),
                is_viewer = true,
                last_name = LastName.Text?.Trim(),
                location_Ids = AddDocumentHelper.SelectedLocationIds.ToList(),
                source_id = DocumentSourceID.Search
            };

            ShowProgressbar(true);
            try
            {
                // The role is refreshed again so the scenario is chosen from current permissions.
                await UpdateUserRole();

                // The last argument tells the helper whether a work flow id came in (greater than
                // 0).
                var scenario = await AddDocumentHelper.ContactInformationScenario(CurrentUser.UserRole.permissions, CurrentUser.IsViewer, ApprovalWorkflowId > 0);

                // Events 36 Continue, 35 Submit.
                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = true, PageId = (int)EventTracker.MobilePageId.ContactInformation, TrackingEventId = scenario == AddDocumentHelper.WorkFlowScenario.OpenSubmissionQuestion ? 36 : 35 });
                if (scenario == AddDocumentHelper.WorkFlowScenario.OpenSubmissionQuestion)
                {
                    // This activity stays on the back stack; OnResume finishes it once the
                    // questions screen has added the documents.
                    ShowProgressbar(false);
                    var intent = SelectLocationsActivity.WorkFlowIntent(this, typeof(SubmissionQuestionsActivity), AddDocumentHelper, ActivityCaller, ApprovalWorkflowId, AllLocationsSelected);
                    // The questions screen deserializes this JSON instead of building its own
                    // parameters, so the name and email carry over.
                    intent.PutExtra("AddToEbinderParameters", JsonConvert.SerializeObject(parameters));
                    StartActivity(intent);
                    return;
                }

                // The destination is fetched on every submit, just before the add.
                var destination = await new SettingsService().GetDocumentDestination(APIID, APIKEY);
                await AddDocumentHelper.AddDocumentToEbinder(parameters, destination);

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
