/*
 * Shows the label sizes built by LabelSizeHelper in a ListView and records the chosen size in
 * BaseLabelActivity's static state. OnCreateView wires the offline toolbar and a next-only
 * toolbar. The next click reads the pictogram JSON in the activity's intent and loads fragment 1
 * when pictograms exist, otherwise fragment 2 with an explanatory message. OnStart and OnStop
 * register and unregister a network handler that shows or hides the offline toolbar and adjusts
 * the list margin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using System.Net;
using System.Timers;
using EvveDor.Mobile.Models;
using Android.Graphics;
using EvveDor.Mobile.Models.Documents.Labels.Helpers.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using Android.Content;
using AndroidX.Fragment.App;
using EvveDor.Mobile.SydneyAndroid;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer
{
    public class SelectLabelSizeFragment : BaseLabelFragment
    {
        /// <summary>
        /// Static so other fragments can ask whether this page has started;
        /// SelectGhsPictogramsFragment's previous button reads it to choose back navigation.
        /// </summary>
        public static bool IsActive { get; set; }
        public LabelSizeHelper LabelSizeHelper { get; set; } = new LabelSizeHelper();
        public IList<LabelSizeItem> TableRows { get; set; } = new List<LabelSizeItem>();
        SelectLabelSizeAdapter SelectLabelSizeAdapter { get; set; }
        ListView SelectLabelSizeList { get; set; }
        public static bool requireRefresh = false;
        public bool hasLabelAccess = false;
        /// <summary>
        /// Android uses the parameterless constructor to recreate fragments; only the activity
        /// constructor sets GhsContainerContext.
        /// </summary>
        public SelectLabelSizeFragment()
        {

        }
        public SelectLabelSizeFragment(GhsContainerActivity context)
        {
            GhsContainerContext = context;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Matches a System.Timers elapsed handler, so the work is marshalled to the UI thread. It
        /// hides the toolbar, stops and disposes the activity's shared timer, then resets the
        /// margin.
        /// </summary>
        public void HideConnectionToolbar(object source, ElapsedEventArgs e)
        {
            GhsContainerContext.RunOnUiThread(() =>
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
                GhsContainerContext.timer.Stop();
                GhsContainerContext.timer.Dispose();
                ReSetListViewMargin();
            });
        }
        public static AndroidX.Fragment.App.Fragment NewInstance(GhsContainerActivity context)
        {
            return new SelectLabelSizeFragment(context);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Labels_5_SelectLabelSize, container, false);
            try
            {
                GhsContainerContext.ShowProgressbar(true, "", "Loading...");
                SelectLabelSizeList = view.FindViewById<ListView>(Resource.Id.selectLabelSizeList);
                
                ConnectionToolbar = view.FindViewById<Toolbar>(Resource.Id.connectionToolbar);

                NextToolbar = view.FindViewById<Toolbar>(Resource.Id.nextToolbar);
                NextToolbar.InflateMenu(Resource.Menu.next_menu);
                NextToolbar.SetBackgroundColor(EvveDor.Mobile.Resources.Color.NextPreviousToolbarColor);
                Button nextBtn = NextToolbar.FindViewById<Button>(Resource.Id.nextLink);
                Button previousBtn = NextToolbar.FindViewById<Button>(Resource.Id.previousLink);
                // Only the next button is offered on this page; previous is hidden.
                previousBtn.Visibility = ViewStates.Gone;
                // Offline, the button only shows a toast. Online, it re-reads the intent's
                // pictogram JSON on every click, so the decision always uses the current extra.
                nextBtn.Click += (object sender, EventArgs e) =>
                    {
                        if (GhsContainerContext.CheckNetworkConnectivity() == false)
                        {
                         Toast.MakeText(GhsContainerContext, "No Internet Connection", ToastLength.Long).Show();
                            return;
                        }
                        var pictogramRows = JsonConvert.DeserializeObject<IndexingResult<LabelGhs>>(GhsContainerContext.Intent.GetStringExtra("ghsPictogramItems"));
                        // Any non-empty indexing_data list loads fragment 1 with no message and
                        // skips the message logic below.
                        if(pictogramRows != null && pictogramRows.indexing_data != null && pictogramRows.indexing_data.Count > 0)
                        {
                            GhsContainerContext.LoadFragment(1, "");
                            return;
                        }
                        
                        // No pictograms, so a message is chosen. A result with
                        // no_assignment_status true gives the no-classification text. A result
                        // with null or empty data, or no result at all, gives the indexed-data
                        // text. For example, no_assignment_status false with an empty list loads
                        // fragment 2 with the indexed-data message.
                        var showNoPictogram = "";
                        if(pictogramRows != null)
                        {
                            if(pictogramRows.no_assignment_status == true)
                            {
                                showNoPictogram = "No GHS Classifications apply to this product.";
                            }
                            else if(pictogramRows.indexing_data == null || pictogramRows.indexing_data.Count == 0)
                            {
                                showNoPictogram = "There are no pictograms to select due to indexed data.";
                            }
                        }
                        else
                        {
                            showNoPictogram = "There are no pictograms to select due to indexed data.";
                        }
                      
                        GhsContainerContext.LoadFragment(2, showNoPictogram);

                    };
                ConnectionToolbar.InflateMenu(Resource.Menu.connection_menu);
                ConnectionText = ConnectionToolbar.FindViewById<TextView>(Resource.Id.connectionText);
                // Gone when connected; otherwise Visible and given the "Connection Offline" text.
                ConnectionToolbar.Visibility = GhsContainerContext.CheckNetworkConnectivity() ? ViewStates.Gone : ViewStates.Visible;
                if (ConnectionToolbar.Visibility == ViewStates.Visible && GhsContainerContext.CheckNetworkConnectivity() == false)
                {
                    ConnectionText.Text = "Connection Offline";
                }

                // TableRows is rebuilt each time the view is created. The adapter and
                // OnSizeListItemClick both use this same list, so a clicked position maps to the
                // row shown.
                TableRows = LabelSizeHelper.BuildLabelSizeList();
                SelectLabelSizeAdapter = new SelectLabelSizeAdapter(this, TableRows);
                SelectLabelSizeList.Adapter = SelectLabelSizeAdapter;
                // The save is not awaited; PageId and TrackingEventId are passed as fixed values.
                App.EventRepository.SaveEventAsync(new EventTracker()
                {
                    datetime = DateTime.UtcNow,
                    Online = GhsContainerContext.CheckNetworkConnectivity(),
                    PageId = 33,
                    TrackingEventId = 13
                });


            }
            catch (WebException ex)
            {
                GhsContainerContext.ShowProgressbar(false, "", "Loading...");
                var exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(GhsContainerContext, ex);
            }
            catch (Exception ex)
            {
                GhsContainerContext.ShowProgressbar(false, "", "Loading...");
            }
            // This call runs on every path, so after a caught exception the progress bar is hidden
            // twice.
            GhsContainerContext.ShowProgressbar(false, "", "Loading...");
            return view;
        }
        /// <summary>
        /// position must be a valid index into TableRows, because ElementAt throws for out-of-range
        /// positions; the two flags are set before that lookup. It sets BaseLabelActivity's static
        /// sizeUpdated and SelectedSize and the activity's RequireRefresh, so code reading them
        /// sees the new size.
        /// </summary>
        public void OnSizeListItemClick(int position)
        {
            BaseLabelActivity.sizeUpdated = true;
            GhsContainerContext.RequireRefresh = true;
            BaseLabelActivity.SelectedSize = TableRows.ElementAt(position);

        }
        /// <summary>
        /// If the device is offline and offlineDialogClosed is false, the toolbar is shown and the
        /// margin grows. If it is online and the flag is true, the activity hides the toolbar and
        /// calls HideConnectionToolbar to finish; other cases change nothing.
        /// </summary>
        void OnNetworkStatusChanged(object sender, EventArgs e)
        {

            if (GhsContainerContext.CheckNetworkConnectivity() == false && GhsContainerContext.offlineDialogClosed == false)
            {
                GhsContainerContext.ShowConnectionToolbar(GhsContainerContext, ConnectionToolbar, ConnectionText, true);
                ReSetListViewMargin();

            }
            if (GhsContainerContext.CheckNetworkConnectivity() == true && GhsContainerContext.offlineDialogClosed == true)
            {
                GhsContainerContext.ShowConnectionToolbar(GhsContainerContext, ConnectionToolbar, ConnectionText, false, HideConnectionToolbar);
            }

        }
        #region Life cycle
        /// <summary>
        /// Sets IsActive, restores the title if needed and subscribes to network changes;
        /// exceptions are swallowed.
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                IsActive = true;
                if (GhsContainerContext.SupportActionBar.Title != "Select Label Size")
                {
                    GhsContainerContext.SupportActionBar.Title = "Select Label Size";

                }
                GhsContainerContext.RegisterNetworkMonitor(OnNetworkStatusChanged);


            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Pairs with OnStart's registration and resets offlineDialogClosed to false for the next
        /// page.
        /// </summary>
        public override void OnStop()
        {
            try
            {
                base.OnStop();
                GhsContainerContext.UnRegisterNetworkMonitor(OnNetworkStatusChanged);
                GhsContainerContext.offlineDialogClosed = false;
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        /// <summary>
        /// Runs on the UI thread. While the connection toolbar is visible the list gets a 150-pixel
        /// bottom margin, otherwise 0. The cast requires LinearLayout layout params on the list.
        /// </summary>
        void ReSetListViewMargin()
        {
            GhsContainerContext.RunOnUiThread(() =>
            {
                var showTopToolbar = ConnectionToolbar.Visibility == ViewStates.Visible ? true : false;
                var param = (LinearLayout.LayoutParams)SelectLabelSizeList.LayoutParameters;
                param.BottomMargin = showTopToolbar ? 150 : 0;
                SelectLabelSizeList.LayoutParameters = param;
            });
        }
    }
}
