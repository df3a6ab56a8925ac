/*
 * Shows the data-field selection step of the GHS container label flow as a list in which the user
 * picks fields. OnCreateView inflates the layout, sets up the connection toolbar and the
 * next/previous pagination buttons, and then starts InitRecylerview without awaiting it.
 * InitRecylerview gets its rows from GetItems, which refreshes the user role and fetches
 * statements, product groups and PPE only where the permissions grant access. It then reads the
 * custom and text fields and hands everything to DataFieldsHelper. All work goes through the
 * GhsContainerContext activity, and the network monitor is registered in OnStart and removed in
 * OnStop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.Helpers.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Helpers.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Listeners.Lables.GhsContainer;
using Newtonsoft.Json;
using Fragment = AndroidX.Fragment.App.Fragment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer
{
    /// <summary>
    /// Every method here dereferences GhsContainerContext, so it must be assigned through the
    /// activity constructor or NewInstance before the view is created.
    /// </summary>
    public class SelectDataFieldsFragment : BaseLabelFragment
    {
        /// <summary>
        /// Static, so the flag is shared by every instance; OnStart sets it to true.
        /// </summary>
        public static bool IsActive { get; set; }

        public RecyclerView DataFieldsRecycler { get; set; }

        public SelectDataFieldsAdapter SelectDataFieldsAdapter { get; set; }

        /// <summary>
        /// Holds the full list from GetItems, hidden rows included; the adapter only receives the
        /// rows that are not hidden.
        /// </summary>
        public IList<DataFieldItem> TableRowItems { get; set; }

        public TextView SelectedCountText { get; set; }

        /// <summary>
        /// Filled only when the statements permission grants Access; otherwise it keeps its earlier
        /// value, and GetItems treats null as empty.
        /// </summary>
        public IList<LabelPrecautionaryStatement> LabelPrecautionaryStatement { get; set; }

        /// <summary>
        /// Filled only when the product groups permission grants Access.
        /// </summary>
        public IList<LabelProductGroup> ProuctGroups { get; set; }

        /// <summary>
        /// Filled only when the PPE permission grants Access.
        /// </summary>
        public IList<LabelPpe> LabelPpes { get; set; }

        public SelectDataFieldsFragment()
        {
            // Empty constructor required for fragment manager
        }

        public SelectDataFieldsFragment(GhsContainerActivity context)
        {
            GhsContainerContext = context;
        }

        /// <summary>
        /// Hides the connection toolbar when the timer elapses
        /// </summary>
        /// <param name="source">Object that raised the event.</param>
        /// <param name="e">Event data.</param>
        public void HideConnectionToolbar(object source, ElapsedEventArgs e)
        {
            // System.Timers raises Elapsed on a thread-pool thread, so the view changes are
            // marshalled onto the UI thread.
            GhsContainerContext.RunOnUiThread(() =>
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
                // Stopping and disposing the activity's timer keeps it from firing again; a later
                // hide needs a new timer.
                GhsContainerContext.timer.Stop();
                GhsContainerContext.timer.Dispose();
                // Recomputed after hiding, so the list drops its 300 px bottom margin.
                ReSetListViewMargin();
            });
        }

        public static Fragment NewInstance(GhsContainerActivity context)
        {
            return new SelectDataFieldsFragment(context);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view
            // itself.
            var view = inflater.Inflate(Resource.Layout.label_container_select_data_fields, container, false);
            try
            {
                // The progress bar is hidden either in InitRecylerview's finally block or in the
                // catch blocks below.
                GhsContainerContext.ShowProgressbar(true, "", "Loading...");
                DataFieldsRecycler = view.FindViewById<RecyclerView>(Resource.Id.dataFieldsRecycler);
                SelectedCountText = view.FindViewById<TextView>(Resource.Id.selectedCountText);

                ConnectionToolbar =
                        view.FindViewById<Toolbar>(Resource.Id.toolbarBottom);
                ConnectionToolbar.InflateMenu(Resource.Menu.connection_menu);
                ConnectionText = ConnectionToolbar.FindViewById<TextView>(Resource.Id.textOffline);

                // Sets only the initial toolbar state; later changes come through
                // OnNetworkStatusChanged, which is registered in OnStart.
                if (GhsContainerContext.CheckNetworkConnectivity())
                {
                    ConnectionToolbar.Visibility = ViewStates.Gone;
                }
                else
                {
                    ConnectionToolbar.Visibility = ViewStates.Visible;
                    ConnectionText.Text = "Connection Offline";
                }
                // Label Pagination 
                NextToolbar =
                        view.FindViewById<Toolbar>(Resource.Id.bottomToolbarBottom);
                NextToolbar.InflateMenu(Resource.Menu.sds_footer_menu);
                NextToolbar.SetBackgroundColor(Color.NextPreviousToolbarColor);

                var button1 = NextToolbar.FindViewById<Button>(Resource.Id.nextButton);
                var imgPagination = NextToolbar.FindViewById<ImageView>(Resource.Id.paginationImage);
                var button3 = NextToolbar.FindViewById<Button>(Resource.Id.previousButton);
                // Looks up the pagination drawable by name at runtime; GetIdentifier returns 0
                // when no such resource exists.
                var imageResource = Resources.GetIdentifier("label_pagination_three", "drawable", GhsContainerContext.PackageName);
                imgPagination.SetImageResource(imageResource);

                // Next button: refuses to continue while offline, otherwise moves to the
                // other-label-information step.
                button1.Click += (sender, args) =>
                {
                    if (!GhsContainerContext.CheckNetworkConnectivity())
                    {
                        Toast.MakeText(GhsContainerContext, "No Internet Connection", ToastLength.Long).Show();
                        return;
                    }
                    GhsContainerContext.LoadFragment(GhsContainerFragmentEnums.OtherLabelInformation);
                };

                // Previous button: chooses the earlier step from the GHS pictogram data that was
                // passed to the activity as a JSON intent extra.
                button3.Click += (sender, args) =>
                {
                    if (!GhsContainerContext.CheckNetworkConnectivity())
                    {
                        Toast.MakeText(GhsContainerContext, "No Internet Connection", ToastLength.Long).Show();
                        return;
                    }
                    // A null result falls through to the no-pictogram branch below.
                    var ghsClassification = JsonConvert.DeserializeObject<IndexingResult<LabelGhs>>(((Activity)GhsContainerContext).Intent.GetStringExtra("ghsPictogramItems"));
                    // Any indexed classification data means there are pictograms, so the user goes
                    // back to pictogram selection, which is fragment 1.
                    if (ghsClassification != null && ghsClassification.indexing_data != null &&
                        ghsClassification.indexing_data.Count > 0)
                    {
                        // When that fragment is already active, a back press returns to it instead
                        // of loading another instance.
                        if (SelectGhsPictogramsFragment.IsActive)
                        {
                            ((Activity)GhsContainerContext).OnBackPressed();
                        }
                        else
                        {
                            GhsContainerContext.LoadFragment(1);
                        }
                    }
                    else
                    {
                        // Inside this branch the data is null or empty, so no_assignment_status
                        // decides the message. For example, a status of true with an empty list
                        // gives "No GHS Classifications apply to this product.", and a null result
                        // gives the indexed-data message.
                        var message = "";
                        if (ghsClassification != null)
                        {
                            if (ghsClassification.no_assignment_status)
                            {
                                message = "No GHS Classifications apply to this product.";
                            }
                            else if (ghsClassification.indexing_data == null ||
                                     ghsClassification.indexing_data.Count == 0)
                            {
                                message = "There are no pictograms to select due to indexed data.";
                            }
                        }
                        else
                        {
                            message = "There are no pictograms to select due to indexed data.";
                        }

                        // Same pattern for the no-pictogram screen, which is fragment 2 and
                        // receives the chosen message.
                        if (NoGhsPictogramsFragment.IsActive)
                        {
                            ((Activity)GhsContainerContext).OnBackPressed();
                        }
                        else
                        {
                            GhsContainerContext.LoadFragment(2, message);
                        }
                    }
                };
                // The method is async void and not awaited, so the view is returned at once and
                // the list fills in later. Its own try block handles its errors.
                InitRecylerview();
                      // The save task is not awaited, so creating the view never waits on event
                      // tracking.
                      App.EventRepository.SaveEventAsync(new EventTracker()
                {
                    datetime = DateTime.UtcNow,
                    Online = GhsContainerContext.CheckNetworkConnectivity(),
                    PageId = (int)TrackingEvents.SelectLabelFields,
                    TrackingEventId = (int)TrackingEventState.View
                });
            }
            catch (System.Net.WebException ex)
            {
                // WebException goes to ExceptionHandler for the user; any other exception only
                // hides the progress bar.
                GhsContainerContext.ShowProgressbar(false, "", "Loading...");

                var exceptionHandler = new ExceptionHandler();

                exceptionHandler.HandleException(GhsContainerContext, ex);
            }
            catch (Exception)
            {
                GhsContainerContext.ShowProgressbar(false, "", "Loading...");
            }
            return view;
        }

        private async void InitRecylerview()
        {
            try
            {
                TableRowItems = await GetItems();
                if (TableRowItems != null)
                {
                    // The count includes hidden rows, because it is taken before the filtering
                    // below.
                    var selectedCount = TableRowItems.Where(x => x.Selected).Count();
                    UpdateSelectedCount(selectedCount);
                }
                // A null result leaves the list empty; the finally block still hides the progress
                // bar.
                if (TableRowItems == null)
                {
                    return;
                }
                var visibleDataFields = TableRowItems.Where(x => x.Hidden == false).ToList(); // only visible rows
                SelectDataFieldsAdapter = new SelectDataFieldsAdapter(this, visibleDataFields);
                var linearLayoutManager = new LinearLayoutManager(GhsContainerContext);
                DataFieldsRecycler.SetItemAnimator(new DefaultItemAnimator());
                // The scroll listener and the touch helper below both work against the same
                // adapter instance.
                DataFieldsRecycler.AddOnScrollListener(new DataFieldRecyclerViewListener(SelectDataFieldsAdapter));
                // Tells RecyclerView that adapter content changes do not change its own size,
                // which saves layout passes.
                DataFieldsRecycler.HasFixedSize = true;
                DataFieldsRecycler.SetLayoutManager(linearLayoutManager);
                DataFieldsRecycler.SetAdapter(SelectDataFieldsAdapter);
                // ItemTouchHelper routes swipe and drag gestures on rows to the callback built
                // around the adapter.
                var mRecyclerViewHelper =
                    new ItemTouchHelper(new MyRecyclerViewTouchHelper(SelectDataFieldsAdapter));
                mRecyclerViewHelper.AttachToRecyclerView(DataFieldsRecycler);
            }
            catch (System.Net.WebException ex)
            {
                var exceptionHandler = new ExceptionHandler();

                exceptionHandler.HandleException(GhsContainerContext, ex);
            }
            catch (Exception)
            {
                // Ignore loading errors
            }
            finally
            {
                // Runs on every path, including the early return and the swallowed exceptions.
                GhsContainerContext.ShowProgressbar(false, "", "Loading...");
            }
        }

        /// <summary>
        /// The role is refreshed first so that the three permission checks use current permissions.
        /// Every fetch is awaited in turn, so the total time is the sum of all the calls.
        /// </summary>
        public async Task<IList<DataFieldItem>> GetItems()
        {
            IList<DataFieldItem> statementsSubItems = new List<DataFieldItem>();
            IList<DataFieldItem> groupsSubItems = new List<DataFieldItem>();
            IList<DataFieldItem> ppesSubItems = new List<DataFieldItem>();
            // Must come before CurrentUser.UserRole is read on the next lines.
            await GhsContainerContext.UpdateUserRole();
            PrecautionaryStatements StatementsPermission = new PrecautionaryStatements(GhsContainerContext.CurrentUser.UserRole.permissions);
            Ppe ppePermission = new Ppe(GhsContainerContext.CurrentUser.UserRole.permissions);
            ProductGroups groupsPermission = new ProductGroups(GhsContainerContext.CurrentUser.UserRole.permissions);
            if (StatementsPermission.Access)
            {
                LabelPrecautionaryStatement = await GetPrecautionaryStatements();
            }
            if (groupsPermission.Access)
            {
                ProuctGroups = await GetLabelProductGroups();
            }
            if (ppePermission.Access)
            {
                LabelPpes = await GetLabelPpes();
            }

            // Each source row becomes a DataFieldItem carrying its description, icon class, id and
            // document id; the three loops build their items the same way.
            if (LabelPrecautionaryStatement != null && LabelPrecautionaryStatement.Count > 0)
            {
                foreach (var ghsRow in LabelPrecautionaryStatement)
                {
                    var item = new DataFieldItem();
                    item.ItemTitle = item.ItemTitle = ghsRow.description;
                    item.IconClass = ghsRow.icon_class;
                    item.Id = ghsRow.id;
                    item.DocumentId = ghsRow.ebinder_document_id;
                    statementsSubItems.Add(item);
                }
            }

            if (ProuctGroups != null && ProuctGroups.Count > 0)
            {
                foreach (var ghsRow in ProuctGroups)
                {
                    var item = new DataFieldItem();
                    item.ItemTitle = item.ItemTitle = ghsRow.description;
                    item.IconClass = ghsRow.icon_class;
                    item.Id = ghsRow.id;
                    item.DocumentId = ghsRow.ebinder_document_id;
                    groupsSubItems.Add(item);
                }
            }
            if (LabelPpes != null && LabelPpes.Count > 0)
            {
                foreach (var ghsRow in LabelPpes)
                {
                    var item = new DataFieldItem();
                    item.ItemTitle = item.ItemTitle = ghsRow.description;
                    item.IconClass = ghsRow.icon_class;
                    item.Id = ghsRow.id;
                    item.DocumentId = ghsRow.ebinder_document_id;
                    ppesSubItems.Add(item);
                }
            }

            var helper = new DataFieldsHelper();
            // Uses the type of the first entry in the static BaseLabelActivity.SelectedDataField
            // and falls back to ProductState when that list is null or empty. For example, a first
            // entry with type 3 is cast to DataFieldType 3.
            DataFieldType selectedType = BaseLabelActivity.SelectedDataField != null && BaseLabelActivity.SelectedDataField.Count > 0 ? (DataFieldType)BaseLabelActivity.SelectedDataField.ElementAtOrDefault(0).type : DataFieldType.ProductState;
            // Custom fields, text fields and text areas are fetched one after another, each
            // awaited before the next begins.
            helper.Custom1 = await GhsContainerContext.GetCustom1();
            helper.Custom2 = await GhsContainerContext.GetCustom2();
            helper.TextField1 = await GhsContainerContext.GetTextFieldOne();
            helper.TextField2 = await GhsContainerContext.GetTextFieldTwo();
            helper.TextField3 = await GhsContainerContext.GetTextFieldThree();
            helper.TextField4 = await GhsContainerContext.GetTextFieldFour();
            helper.TextField5 = await GhsContainerContext.GetTextFieldFive();
            helper.TextField6 = await GhsContainerContext.GetTextFieldSix();
            helper.TextArea1 = await GhsContainerContext.GetTextAreaOne();
            helper.TextArea2 = await GhsContainerContext.GetTextAreaTwo();
            helper.TextArea3 = await GhsContainerContext.GetTextAreaThree();
            // The helper merges the three sub-lists with the custom fields, filtered by the same
            // permissions; InitRecylerview copes with a null result.
            return helper.DataFieldsList(statementsSubItems, groupsSubItems, ppesSubItems, selectedType,
                GhsContainerContext.CurrentUser.UserRole.permissions);
        }

        private async Task<IList<LabelPrecautionaryStatement>> GetPrecautionaryStatements()
        {
            // Falls back to 0 when the intent carries no documentId; the two methods below read it
            // the same way.
            var documentId = ((Activity)GhsContainerContext).Intent.GetIntExtra("documentId", 0);
            return await ApplicationStart.LabelsFactoryManager.GetLabelPrecautionaryStatements(documentId);
        }

        private async Task<IList<LabelProductGroup>> GetLabelProductGroups()
        {
            var documentId = ((Activity)GhsContainerContext).Intent.GetIntExtra("documentId", 0);
            return await ApplicationStart.LabelsFactoryManager.GetLabelProductGroups(documentId);
        }
        private async Task<IList<LabelPpe>> GetLabelPpes()
        {
            var documentId = ((Activity)GhsContainerContext).Intent.GetIntExtra("documentId", 0);
            return await ApplicationStart.LabelsFactoryManager.GetLabelPpes(documentId);
        }

        /// <summary>
        /// Handle Network connectivity changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            // Offline and the user has not dismissed the notice: show the offline toolbar and
            // raise the list above it.
            if (!GhsContainerContext.CheckNetworkConnectivity() && !GhsContainerContext.offlineDialogClosed)
            {

                GhsContainerContext.ShowConnectionToolbar(GhsContainerContext, ConnectionToolbar, ConnectionText);
                ReSetListViewMargin();
            }

            // Back online after the notice was closed: the toolbar call gets false and
            // HideConnectionToolbar, whose signature matches a Timer Elapsed handler.
            if (GhsContainerContext.CheckNetworkConnectivity() && GhsContainerContext.offlineDialogClosed)
            {
                GhsContainerContext.ShowConnectionToolbar(GhsContainerContext, ConnectionToolbar, ConnectionText, false, HideConnectionToolbar);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                IsActive = true;
                // The title is assigned only when it differs from the current one.
                if (GhsContainerContext.SupportActionBar.Title != "Select Data Field")
                {
                    GhsContainerContext.SupportActionBar.Title = "Select Data Field";
                }
                // The same method group is passed to UnRegisterNetworkMonitor in OnStop; delegates
                // for the same method on the same instance compare equal, so removal matches this
                // registration.
                GhsContainerContext.RegisterNetworkMonitor(OnNetworkStatusChanged);
            }
            catch (Exception)
            {
                // Ignore onStart
            }

        }

        public override void OnStop()
        {
            try
            {
                base.OnStop();
                GhsContainerContext.UnRegisterNetworkMonitor(OnNetworkStatusChanged);
                // Reset so that the next start begins with the offline notice not yet dismissed.
                GhsContainerContext.offlineDialogClosed = false;
            }
            catch (Exception)
            {
                //Ignore OnStop
            }
        }
        /// <summary>
        /// Adjusts the list bottom margin to the connection toolbar visibility
        /// </summary>
        private void ReSetListViewMargin()
        {
            GhsContainerContext.RunOnUiThread(() =>
            {
                // The cast needs the RecyclerView's parent to be a RelativeLayout. The 300 is in
                // pixels, because LayoutParams margins are pixel values.
                var isToolbarVisible = ConnectionToolbar.Visibility == ViewStates.Visible;
                RelativeLayout.LayoutParams layoutParams =
               (RelativeLayout.LayoutParams)DataFieldsRecycler.LayoutParameters;
                layoutParams.BottomMargin = isToolbarVisible ? 300 : 0;
                DataFieldsRecycler.LayoutParameters = layoutParams;
            });

        }

        public void UpdateSelectedCount(int selectedCount)
        {
            GhsContainerContext.RunOnUiThread(() =>
            {
                // The total is fixed at 1; for example, a selectedCount of 1 shows "1 of 1
                // selected".
                SelectedCountText.Text = $"{selectedCount} of 1 selected";
            });
        }
    }
}
