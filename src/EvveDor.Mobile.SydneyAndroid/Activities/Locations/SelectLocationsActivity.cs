/*
 * Lists all of the user's locations from LocationsService. The Caller value in the intent decides
 * the mode. The two document-adding callers get Submit, Skip and Select All, and
 * ContinueWithLocations asks AddDocumentHelper for a scenario. That scenario either opens the
 * contact-information or submission-questions screen through WorkFlowIntent, or adds the documents
 * at once through AddToEbinder. Other callers get a plain list without those controls. A search
 * from the box passes the term, caller and document IDs to LocationSearchActivity. WorkFlowIntent,
 * DocumentsAdded and the RequireRefresh flag are static so the search and work-flow screens can
 * use them, and the flag makes this screen close when it is resumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using EvveDor.Mobile.Helpers.DocumentApproval;
using EvveDor.Mobile.Interfaces.EvveDorSearch;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.EvveDorSearch;
using EvveDor.Mobile.Models.EvveDorSearch.Helpers;
using EvveDor.Mobile.SydneyAndroid.Activities.ApprovalWorkFlow;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Adapters.Locations;
using EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.WebServices;
using Newtonsoft.Json;
using static EvveDor.Mobile.Models.EvveDorSearch.Helpers.AddDocumentHelper;
using AddDocumentDestination = EvveDor.Mobile.Settings.Settings.AddDocumentDestination;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Locations
{
    /// <summary>
    /// Lists the user's locations. Adding documents from EvveDor Search or the SDS details: the user
    /// picks the locations, then the documents are added or the contact / submission screens follow.
    /// Container screens: a tap on an assigned location chooses it (SelectLocationAdapter.OnListItemClick).
    /// </summary>
    [Activity(Label = "Select Locations", Theme = "@style/CustomActionBarTheme")]
    public class SelectLocationsActivity : BaseActivity
    {
        /// <summary>
        /// The first three members have explicit values and the rest follow as 3, 4 and 5. These
        /// values travel as ints in intent extras and are copied by LocationSearchActivity.Caller.
        /// </summary>
        public enum Caller
        {
            EbinderAddProduct = 0,
            ProductSummary = 1,
            EvveDorSearch = 2,
            ContainerSearchFilter,
            ModifyContainer,
            MoveContainer
        }

        /// <summary>Set when the choice was made further on (location search) or the documents were added: this screen closes when it shows again.</summary>
        public static bool RequireRefresh { get; set; }

        public Caller ActivityCaller { get; set; }
        public AddDocumentHelper AddDocumentHelper { get; set; }
        public Button SelectAllBtn { get; set; }
        public EvveDor.Mobile.Models.Locations SelectedLocation { get; set; }
        public bool SubjectToSiteSpecificApproval { get; set; }

        private SelectLocationAdapter LocationAdapter { get; set; }
        private ListView LocationList { get; set; }
        private EditText SearchBox { get; set; }
        private TextView SelectedCountText { get; set; }
        private Button SkipButton { get; set; }
        private Button SubmitButton { get; set; }
        private AndroidX.AppCompat.Widget.Toolbar SubmitToolbar { get; set; }

        /// <summary>
        /// Only these two callers add documents; the container callers only choose a location.
        /// </summary>
        private bool AddingDocuments => ActivityCaller == Caller.ProductSummary || ActivityCaller == Caller.EvveDorSearch;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ShowProgressbar(true);
            try
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);
                SetContentView(Resource.Layout.SelectLocations);
                Title = "Select Location";

                // A missing extra gives 0, EbinderAddProduct, which is not an adding caller, so
                // the submit toolbar, Select All and the count are hidden.
                ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", 0);
                AddDocumentHelper = new AddDocumentHelper(APIID, APIKEY, CurrentUser);

                var documentIds = Intent.GetStringExtra("SelectedDocumentIds");
                if (!string.IsNullOrEmpty(documentIds))
                    AddDocumentHelper.SelectedDocumentIds = JsonConvert.DeserializeObject<HashSet<int>>(documentIds);

                // Optional JSON location from the intent; without it SelectedLocation stays null.
                var selectedLocation = Intent.GetStringExtra("SelectedLocation");
                if (!string.IsNullOrEmpty(selectedLocation))
                    SelectedLocation = JsonConvert.DeserializeObject<EvveDor.Mobile.Models.Locations>(selectedLocation);

                LocationList = FindViewById<ListView>(Resource.Id.selectLocationsList);
                SelectAllBtn = FindViewById<Button>(Resource.Id.selectAll);
                SelectedCountText = FindViewById<TextView>(Resource.Id.selectedCount);
                SearchBox = FindViewById<EditText>(Resource.Id.searchBox);
                SubmitToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.submitContinueToolbar);
                SubmitButton = FindViewById<Button>(Resource.Id.submit);
                SkipButton = FindViewById<Button>(Resource.Id.skip);

                SearchBox.EditorAction += OnSearchEditorAction;

                if (!CheckNetworkConnectivity())
                {
                    ShowProgressbar(false);
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                    Finish();
                    return;
                }

                await UpdateUserRole();

                if (AddingDocuments)
                {
                    SubjectToSiteSpecificApproval = await new ApprovalHelper().SubjectToSiteSpecificApproval(APIID, APIKEY);
                    // The helper picks the button text from the permissions and viewer status, and
                    // that text later decides which event ContinueWithLocations logs.
                    SubmitButton.Text = await AddDocumentHelper.GetSubmitButtonText(CurrentUser.UserRole.permissions, CurrentUser.IsViewer, false);
                    SkipButton.Visibility = await AddDocumentHelper.DisplaySkipButton(CurrentUser.UserRole.permissions, CurrentUser.IsViewer) ? ViewStates.Visible : ViewStates.Gone;
                    SubmitButton.Click += (sender, e) => ContinueWithLocations(false);
                    SkipButton.Click += (sender, e) => ContinueWithLocations(true);
                    // The lambda reads LocationAdapter when tapped, after it has been assigned
                    // further down in OnCreate.
                    SelectAllBtn.Click += (sender, e) => LocationAdapter.SelectAll();
                }
                else
                {
                    SubmitToolbar.Visibility = ViewStates.Gone;
                    SelectAllBtn.Visibility = ViewStates.Gone;
                    SelectedCountText.Visibility = ViewStates.Gone;
                }

                // A null location list from the service becomes an empty one.
                var locations = await new LocationsService().GetLocations(APIID, APIKEY);
                LocationAdapter = new SelectLocationAdapter(this, locations ?? new List<EvveDor.Mobile.Models.Locations>());
                LocationList.Adapter = LocationAdapter;
                LocationList.ItemClick += LocationAdapter.OnListItemClick;

                // Single selection (radio rows) has no "select all".
                if (AddingDocuments && (CurrentUser.IsViewer || SubjectToSiteSpecificApproval))
                    SelectAllBtn.Visibility = ViewStates.Gone;

                // Runs once the adapter exists; before that, UpdateSelectAll returns without
                // changing the button.
                UpdateSelectAll();
                UpdateSelectedCount(0);

                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = CheckNetworkConnectivity(), PageId = (int)EventTracker.MobilePageId.SelectLocation, TrackingEventId = 27 });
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
            // The flag is cleared before finishing, so the next select screen opened does not
            // close immediately.
            if (RequireRefresh)
            {
                RequireRefresh = false;
                Finish();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// For example, with 4 assigned locations all selected the button reads "Deselect All";
        /// with 3 of 4 selected, or with no assigned locations, it reads "Select All".
        /// </summary>
        public void UpdateSelectAll()
        {
            if (LocationAdapter == null)
                return;

            var assigned = LocationAdapter.GetAssignedTotal();
            SelectAllBtn.Text = assigned > 0 && LocationAdapter.GetAssignedSelected().Count == assigned ? "Deselect All" : "Select All";
        }

        public void UpdateSelectedCount(int count)
        {
            SelectedCountText.Text = $"{count} Selected";
        }

        /// <summary>
        /// Only the keyboard's Search action is consumed; any other action stays unhandled and gets
        /// the default behaviour.
        /// </summary>
        private void OnSearchEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            if (e.ActionId != ImeAction.Search)
                return;

            e.Handled = true;
            var intent = new Intent(this, typeof(LocationSearchActivity));
            intent.PutExtra("SearchTerm", SearchBox.Text);
            intent.PutExtra("ActivityCaller", (int)ActivityCaller);
            // The document IDs go as JSON so the search screen can rebuild its own helper with the
            // same set.
            intent.PutExtra("SelectedDocumentIds", JsonConvert.SerializeObject(AddDocumentHelper.SelectedDocumentIds));
            StartActivity(intent);
        }

        /// <summary>
        /// Submit (with the chosen locations) or Skip (without locations): the next step of the add-to-eBinder work flow.
        /// </summary>
        private async void ContinueWithLocations(bool skip)
        {
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            // Skip continues with an empty list and an empty location set; Submit takes only the
            // adapter's selected rows that are assigned.
            List<EvveDor.Mobile.Models.Locations> selected = skip ? new List<EvveDor.Mobile.Models.Locations>() : LocationAdapter.GetAssignedSelected();
            if (skip)
            {
                AddDocumentHelper.SelectedLocationIds = new HashSet<int>();
            }
            else if (selected.Count == 0)
            {
                Toast.MakeText(this, "Please select a location.", ToastLength.Short).Show();
                return;
            }

            ShowProgressbar(true);
            try
            {
                await UpdateUserRole();

                // Events 37 Skip, 36 Continue, 35 Submit.
                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = true, PageId = (int)EventTracker.MobilePageId.SelectLocation, TrackingEventId = skip ? 37 : SubmitButton.Text == "Continue" ? 36 : 35 });

                // The first selected location with a positive workflow ID supplies it; for
                // example, IDs 0, 7 and 9 give 7, and no such location gives 0, meaning no
                // workflow.
                var workflowLocation = selected.FirstOrDefault(x => x.approval_workflow_id > 0);
                var approvalWorkflowId = workflowLocation == null ? 0 : workflowLocation.approval_workflow_id;
                // True only when submitting and every assigned location is selected; for example,
                // 5 of 5 gives true, 4 of 5 gives false, and Skip always gives false.
                var allLocationsSelected = !skip && LocationAdapter.GetAssignedTotal() == selected.Count;

                var scenario = await AddDocumentHelper.LocationScreenScenario(CurrentUser.UserRole.permissions, CurrentUser.IsViewer, approvalWorkflowId > 0, SubjectToSiteSpecificApproval);

                // The spinner is hidden before branching; AddToEbinder shows it again for its own
                // web calls.
                ShowProgressbar(false);
                switch (scenario)
                {
                    case WorkFlowScenario.OpenContactInformation:
                        StartActivity(WorkFlowIntent(this, typeof(ContactInformationActivity), AddDocumentHelper, ActivityCaller, approvalWorkflowId, allLocationsSelected));
                        break;
                    case WorkFlowScenario.OpenSubmissionQuestion:
                        StartActivity(WorkFlowIntent(this, typeof(SubmissionQuestionsActivity), AddDocumentHelper, ActivityCaller, approvalWorkflowId, allLocationsSelected));
                        break;
                    default:
                        await AddToEbinder(allLocationsSelected);
                        break;
                }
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

        /// <summary>
        /// Starts the next work-flow screen (contact information or submission questions) with the selection so far.
        /// </summary>
        public static Intent WorkFlowIntent(BaseActivity from, Type activity, AddDocumentHelper addDocumentHelper, Caller caller, int approvalWorkflowId, bool allLocationsSelected)
        {
            // Both ID sets are written as JSON arrays and the caller as its int value, so the next
            // screen can rebuild the same selection.
            var intent = new Intent(from, activity);
            intent.PutExtra("SelectedDocumentIds", JsonConvert.SerializeObject(addDocumentHelper.SelectedDocumentIds));
            intent.PutExtra("SelectedLocationIds", JsonConvert.SerializeObject(addDocumentHelper.SelectedLocationIds));
            intent.PutExtra("ActivityCaller", (int)caller);
            intent.PutExtra("ApprovalWorkflowId", approvalWorkflowId);
            intent.PutExtra("AllLocationsSelected", allLocationsSelected);
            return intent;
        }

        /// <summary>
        /// Reads the destination setting, then adds the documents with the Search source whichever
        /// caller started the flow.
        /// </summary>
        private async Task AddToEbinder(bool allLocationsSelected)
        {
            ShowProgressbar(true);

            var destination = await new SettingsService().GetDocumentDestination(APIID, APIKEY);
            var parameters = new AddToEbinderParameters
            {
                all_locations_selected = allLocationsSelected,
                is_viewer = CurrentUser.IsViewer,
                location_Ids = AddDocumentHelper.SelectedLocationIds.ToList(),
                source_id = DocumentSourceID.Search
            };

            await AddDocumentHelper.AddDocumentToEbinder(parameters, destination);

            ShowProgressbar(false);
            DocumentsAdded(this, ActivityCaller, AddDocumentHelper.SelectedDocumentIds.Count);
        }

        /// <summary>
        /// After a successful add: tells the screen that started the work flow to refresh, and closes the work-flow screens.
        /// </summary>
        public static void DocumentsAdded(BaseActivity activity, Caller caller, int documentCount)
        {
            // One document gives "Added 1 document." and three give "Added 3 documents.".
            var noun = documentCount > 1 ? " documents." : " document.";
            Toast.MakeText(activity, "Added " + documentCount + noun, ToastLength.Short).Show();

            // Every caller other than ProductSummary, including the container callers, sets the
            // search fragment's flag.
            if (caller == Caller.ProductSummary)
                ProductSummaryActivity.requiresRefresh = true;
            else
                EvveDorSearchFragment.RequireRefresh = true;

            // The location screen under this one closes when it shows again.
            if (!(activity is SelectLocationsActivity))
                RequireRefresh = true;

            // Finishes whichever screen completed the add: this one, the search screen or a
            // work-flow screen.
            activity.Finish();
        }
    }
}
