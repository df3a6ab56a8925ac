/*
 * Shows the locations that match a search term handed over by SelectLocationsActivity, requesting
 * them with details through the location search manager. Its Caller enum copies the values of the
 * select screen's enum, so the integer in the intent extra means the same thing on both screens.
 * For the two document-adding callers, Submit runs the same scenario decision as the select
 * screen. It reuses that screen's static WorkFlowIntent and DocumentsAdded helpers. Other callers
 * get the list without the submit bar or count. The screen needs a network and closes at once
 * without one. The static RequireRefresh flag, shared with the select screen, makes this screen
 * close on resume after the documents have been added further on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Helpers.DocumentApproval;
using EvveDor.Mobile.Interfaces.EvveDorSearch;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.EvveDorSearch;
using EvveDor.Mobile.Models.EvveDorSearch.Helpers;
using EvveDor.Mobile.Models.Location;
using EvveDor.Mobile.SydneyAndroid.Activities.ApprovalWorkFlow;
using EvveDor.Mobile.SydneyAndroid.Adapters.Locations;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.WebServices;
using Newtonsoft.Json;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Locations
{
    /// <summary>
    /// The locations matching a search term (locations_search), opened from the search box of SelectLocationsActivity.
    /// Adding documents: the found locations are chosen and the documents added; container screens: a tap chooses one.
    /// </summary>
    [Activity(Label = "Search Locations", Theme = "@style/CustomActionBarTheme")]
    public class LocationSearchActivity : BaseActivity
    {
        /// <summary>
        /// Every member takes its value from SelectLocationsActivity.Caller, which keeps the cast
        /// back to that enum in Submit valid; a new member must be added to both enums.
        /// </summary>
        public enum Caller
        {
            EbinderAddProduct = SelectLocationsActivity.Caller.EbinderAddProduct,
            ProductSummary = SelectLocationsActivity.Caller.ProductSummary,
            EvveDorSearch = SelectLocationsActivity.Caller.EvveDorSearch,
            ContainerSearchFilter = SelectLocationsActivity.Caller.ContainerSearchFilter,
            ModifyContainer = SelectLocationsActivity.Caller.ModifyContainer,
            MoveContainer = SelectLocationsActivity.Caller.MoveContainer
        }

        public Caller ActivityCaller { get; set; }
        public AddDocumentHelper AddDocumentHelper { get; set; }
        public bool SubjectToSiteSpecificApproval { get; set; }

        private SearchLocationsAdapter LocationAdapter { get; set; }
        private ListView LocationList { get; set; }
        private TextView SelectedCountText { get; set; }
        private Button SubmitButton { get; set; }
        private AndroidX.AppCompat.Widget.Toolbar SubmitToolbar { get; set; }

        /// <summary>
        /// Only these two callers add documents; the container callers use the list just to choose
        /// a location.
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
                SetContentView(Resource.Layout.SearchLocations);

                // A missing extra gives 0, EbinderAddProduct, which is not an adding caller, so
                // the submit bar and count are hidden.
                ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", 0);
                var searchTerm = Intent.GetStringExtra("SearchTerm") ?? string.Empty;
                Title = searchTerm;

                AddDocumentHelper = new AddDocumentHelper(APIID, APIKEY, CurrentUser);
                // The IDs arrive as a JSON array of ints written by the select screen; an empty or
                // missing extra leaves the helper's own initial set.
                var documentIds = Intent.GetStringExtra("SelectedDocumentIds");
                if (!string.IsNullOrEmpty(documentIds))
                    AddDocumentHelper.SelectedDocumentIds = JsonConvert.DeserializeObject<HashSet<int>>(documentIds);

                LocationList = FindViewById<ListView>(Resource.Id.searchLocationsList);
                SelectedCountText = FindViewById<TextView>(Resource.Id.selectedCount);
                SubmitToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.submitContinueToolbar);
                SubmitButton = FindViewById<Button>(Resource.Id.submit);

                // The views are found first, but no web call is made before this check; offline,
                // the screen closes before searching.
                if (!CheckNetworkConnectivity())
                {
                    ShowProgressbar(false);
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                    Finish();
                    return;
                }

                // Refreshes the role before any permission-based decision, since Submit reads
                // CurrentUser.UserRole.permissions.
                await UpdateUserRole();

                if (AddingDocuments)
                {
                    // Fetched once per screen and reused by every Submit.
                    SubjectToSiteSpecificApproval = await new ApprovalHelper().SubjectToSiteSpecificApproval(APIID, APIKEY);
                    SubmitButton.Click += (sender, e) => Submit();
                }
                else
                {
                    SubmitToolbar.Visibility = ViewStates.Gone;
                    SelectedCountText.Visibility = ViewStates.Gone;
                }

                // Asks for results in the index range 0 to 100 with details; a null result becomes
                // an empty result object so the adapter always has one.
                var results = await ApplicationStart.LocationSearchManager.Search(new EvveDor.Mobile.Models.Location.SearchParameters
                {
                    search_term = searchTerm,
                    start_index = 0,
                    end_index = 100,
                    include_detail = true
                });

                LocationAdapter = new SearchLocationsAdapter(this, results ?? new LocationSearchResults());
                LocationList.Adapter = LocationAdapter;
                LocationList.ItemClick += LocationAdapter.OnListItemClick;
                // The label starts at zero and changes only through UpdateSelectedCount.
                UpdateSelectedCount(0);

                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = CheckNetworkConnectivity(), PageId = (int)EventTracker.MobilePageId.SearchLocation, TrackingEventId = 27 });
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

            // The documents were added by a work-flow screen started from here: the location screen resets the flag.
            if (SelectLocationsActivity.RequireRefresh)
                Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Writes whatever count it is given; it does not count selections itself.
        /// </summary>
        public void UpdateSelectedCount(int count)
        {
            SelectedCountText.Text = $"{count} Selected";
        }

        /// <summary>
        /// Continues the add-to-eBinder work flow with the chosen locations, as the location screen does.
        /// </summary>
        private async void Submit()
        {
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            // Only assigned locations among the selected rows count, so a selection made up
            // entirely of unassigned rows gets the same prompt as an empty one.
            var selected = LocationAdapter.GetSelected().Where(x => x.assigned).ToList();
            if (selected.Count == 0)
            {
                Toast.MakeText(this, "Please select a location.", ToastLength.Short).Show();
                return;
            }

            ShowProgressbar(true);
            try
            {
                // Reloads the role before the scenario is chosen, so permissions are current at
                // submit time.
                await UpdateUserRole();

                AddDocumentHelper.SelectedLocationIds = new HashSet<int>(selected.Select(x => x.id));

                // The first selected location with a positive workflow ID decides the ID; for
                // example, workflow IDs 0, 5 and 8 give 5, and all zeros give 0, which means no
                // workflow.
                var workflowLocation = selected.FirstOrDefault(x => x.approval_workflow_id > 0);
                var approvalWorkflowId = workflowLocation == null ? 0 : workflowLocation.approval_workflow_id;
                var scenario = await AddDocumentHelper.LocationScreenScenario(CurrentUser.UserRole.permissions, CurrentUser.IsViewer, approvalWorkflowId > 0, SubjectToSiteSpecificApproval);
                // The cast holds because both Caller enums share their numeric values.
                var caller = (SelectLocationsActivity.Caller)ActivityCaller;

                // The spinner is hidden before the switch because the two screen-opening branches
                // await nothing; the default branch shows it again around its web calls.
                ShowProgressbar(false);
                switch (scenario)
                {
                    case AddDocumentHelper.WorkFlowScenario.OpenContactInformation:
                        // Search results are not the full location list, so the all-locations flag
                        // is always false here.
                        StartActivity(SelectLocationsActivity.WorkFlowIntent(this, typeof(ContactInformationActivity), AddDocumentHelper, caller, approvalWorkflowId, false));
                        break;
                    case AddDocumentHelper.WorkFlowScenario.OpenSubmissionQuestion:
                        StartActivity(SelectLocationsActivity.WorkFlowIntent(this, typeof(SubmissionQuestionsActivity), AddDocumentHelper, caller, approvalWorkflowId, false));
                        break;
                    default:
                        ShowProgressbar(true);
                        var destination = await new SettingsService().GetDocumentDestination(APIID, APIKEY);
                        // Adds the documents directly, tagged with the Search source, after
                        // reading the destination setting.
                        await AddDocumentHelper.AddDocumentToEbinder(new AddToEbinderParameters
                        {
                            all_locations_selected = false,
                            is_viewer = CurrentUser.IsViewer,
                            location_Ids = AddDocumentHelper.SelectedLocationIds.ToList(),
                            source_id = DocumentSourceID.Search
                        }, destination);
                        ShowProgressbar(false);
                        // DocumentsAdded finishes this screen and sets RequireRefresh, so the
                        // select screen beneath closes too when it resumes.
                        SelectLocationsActivity.DocumentsAdded(this, caller, AddDocumentHelper.SelectedDocumentIds.Count);
                        break;
                }
            }
            catch (WebException ex)
            {
                // Each failure path hides the spinner, because both the try block and the default
                // branch may have left it showing.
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
