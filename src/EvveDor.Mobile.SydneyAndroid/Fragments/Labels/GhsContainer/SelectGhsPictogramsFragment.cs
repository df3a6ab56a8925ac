/*
 * Lists GHS pictograms read as JSON from the activity's intent, shows how many of four are
 * selected, and lets the user switch the list between selecting and reordering. OnCreateView wires
 * the views and the next/previous toolbar, then builds the RecyclerView with its adapter, scroll
 * listener and drag helper, and logs a tracking event. OnStart and OnStop register and unregister
 * OnNetworkStatusChanged with GhsContainerActivity. That handler shows or hides an offline toolbar
 * and, through ReSetListViewMargin, changes the list's bottom margin.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using System.Timers;
using Android.Widget;
using Newtonsoft.Json;
using Android.Graphics;
using Android.Content;
using Android.App;
using Android.Views.InputMethods;
using Android.Webkit;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.SydneyAndroid.Helpers.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Listeners.Lables.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Models;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
namespace EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer
{
    public class SelectGhsPictogramsFragment : BaseLabelFragment
    {
        public RecyclerView GhsPictogramsRecycler {get;set;}
        TextView GhsPictogramCoachText { get; set; }
        /// <summary>
        /// Static, so other fragments can read it without an instance; SelectLabelSizeFragment's
        /// counterpart is read the same way. It is set true in OnStart.
        /// </summary>
        public static bool IsActive { get; set; }
        public Button ReorderPictograms { get; set; }
        public TextView SelectedCountText { get; set; }

        SelectGhsPictogramsAdapter SelectGhsPictogramsAdapter { get; set; }

        /// <summary>
        /// Android uses the parameterless constructor when it recreates a fragment; unlike the
        /// constructor NewInstance calls, it leaves GhsContainerContext unset.
        /// </summary>
        public SelectGhsPictogramsFragment()
        {

        }
        public SelectGhsPictogramsFragment( Activities.Ebinder.Summary.Labels.GhsContainer.GhsContainerActivity context)
        {
            GhsContainerContext = context;
        }
        /// <summary>
        /// Its signature matches a System.Timers elapsed handler, whose events run on a pool
        /// thread, so the work is marshalled to the UI thread. There it hides the toolbar, stops
        /// and disposes the activity's shared timer and recomputes the list margin.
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
        public static AndroidX.Fragment.App.Fragment NewInstance(SydneyAndroid.Activities.Ebinder.Summary.Labels.GhsContainer.GhsContainerActivity context)
        {
            return new SelectGhsPictogramsFragment(context);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Labels_4_SelectGhsPictograms, container, false);
            try
            {
               
                // The progress bar stays up until the list is built; the catch block also hides
                // it, so an exception while wiring views does not leave it showing.
                GhsContainerContext.ShowProgressbar(true, "", "Loading...");
                GhsPictogramsRecycler = view.FindViewById<RecyclerView>(Resource.Id.ghsPictogramsRecycler);

                    SelectedCountText = view.FindViewById<TextView>(Resource.Id.selectedCount);
                     GhsPictogramCoachText = view.FindViewById<TextView>(Resource.Id.ghsPictogramCoachText);
                    ReorderPictograms = view.FindViewById<Button>(Resource.Id.reorderPictogramsBtn);
                    ConnectionToolbar = view.FindViewById<Toolbar>(Resource.Id.connectionToolbar);
                    ConnectionToolbar.InflateMenu(Resource.Menu.connection_menu);
                    ConnectionText = ConnectionToolbar.FindViewById<TextView>(Resource.Id.connectionText);
                    // The toolbar is Visible only when the activity reports no connectivity, and
                    // only then is the offline text set; a connected start keeps it Gone with its
                    // text untouched.
                    ConnectionToolbar.Visibility = GhsContainerContext.CheckNetworkConnectivity() ? ViewStates.Gone : ViewStates.Visible;
                    if (ConnectionToolbar.Visibility == ViewStates.Visible && GhsContainerContext.CheckNetworkConnectivity() == false)
                    {
                        ConnectionText.Text = "Connection Offline";
                    }
                    NextToolbar = view.FindViewById<Toolbar>(Resource.Id.nextToolbar);
                    NextToolbar.InflateMenu(Resource.Menu.next_menu);
                    NextToolbar.SetBackgroundColor(EvveDor.Mobile.Resources.Color.NextPreviousToolbarColor);
                    Button nextBtn = NextToolbar.FindViewById<Button>(Resource.Id.nextLink);
                    ImageView nextToolbarImage = NextToolbar.FindViewById<ImageView>(Resource.Id.nextToolbarImage);
                    Button previousBtn = NextToolbar.FindViewById<Button>(Resource.Id.previousLink);

                // Looks the pagination drawable up by name at runtime instead of through a
                // generated resource id.
                var labelImage = Resources.GetIdentifier("label_pagination_two", "drawable", GhsContainerContext.PackageName);
                nextToolbarImage.SetImageResource(labelImage);
                // Moving on needs a connection; offline the button only shows a toast and the user
                // stays on this page.
                nextBtn.Click += (object sender, EventArgs e) =>
                    {
                        if (GhsContainerContext.CheckNetworkConnectivity() == false)
                        {
                            Toast.MakeText(GhsContainerContext, "No Internet Connection", ToastLength.Long).Show();
                            return;
                        }
                        GhsContainerContext.LoadFragment(GhsContainerFragmentEnums.SelectDataFields, "");
                    };
                // When SelectLabelSizeFragment has started (its static IsActive is true), back
                // navigation returns to it; otherwise a new size fragment is loaded.
                previousBtn.Click += (object sender, EventArgs e) =>
                    {

                        if (GhsContainerContext.CheckNetworkConnectivity() == false)
                        {
                            Toast.MakeText(GhsContainerContext, "No Internet Connection", ToastLength.Long).Show();
                            return;
                        }
                        if (SelectLabelSizeFragment.IsActive)
                        {
                            GhsContainerContext.OnBackPressed();
                            return;
                        }
                        GhsContainerContext.LoadFragment(GhsContainerFragmentEnums.SelectLabelSize, "");
                    };
                // The button switches between select and reorder modes; UpdateSelection reads the
                // button's own text to know which.
                ReorderPictograms.Click += (object sender, EventArgs e) =>
                {
                    UpdateSelection();

                };
              
                // The pictogram list arrives as JSON in the "ghsPictogramItems" intent extra. The
                // count is the number of entries whose selected flag is true, so three such
                // entries give "3 of 4 selected".
                var pictograms = JsonConvert.DeserializeObject<IndexingResult<LabelGhs>>(GhsContainerContext.Intent.GetStringExtra("ghsPictogramItems"));
                if(pictograms != null)
                {
                    int selectedCount = pictograms.indexing_data.Where(x => x.selected == true).Count();
                    UpdateSelectedCount(selectedCount);
                   
                }
                SelectGhsPictogramsAdapter = new SelectGhsPictogramsAdapter(this, pictograms);
                var linearLayoutManager = new LinearLayoutManager(GhsContainerContext);
                GhsPictogramsRecycler.SetItemAnimator(new DefaultItemAnimator());
                // The scroll listener and the ItemTouchHelper callback both wrap the same adapter
                // instance that the RecyclerView shows, so scrolling and drag gestures act on the
                // displayed rows.
                GhsPictogramsRecycler.AddOnScrollListener(new SelectGhsPictogramsListener(this.SelectGhsPictogramsAdapter));
                GhsPictogramsRecycler.HasFixedSize = true;
                GhsPictogramsRecycler.SetLayoutManager(linearLayoutManager);

                GhsPictogramsRecycler.SetAdapter(SelectGhsPictogramsAdapter);
                ItemTouchHelper itemTouchHelper1 = new ItemTouchHelper(new MyRecyclerViewTouchHelper(SelectGhsPictogramsAdapter));
                itemTouchHelper1.AttachToRecyclerView(GhsPictogramsRecycler);
                GhsContainerContext.ShowProgressbar(false, "", "Loading...");
               
                // The save is not awaited, so the view is returned while the event may still be
                // writing; PageId and TrackingEventId are passed as fixed values.
                App.EventRepository.SaveEventAsync(new EventTracker()
                {
                    datetime = DateTime.UtcNow,
                    Online = GhsContainerContext.CheckNetworkConnectivity(),
                    PageId = 35,
                    TrackingEventId = 13
                });
            }
            catch (Exception ex)
            {
                GhsContainerContext.ShowProgressbar(false, "", "Loading...");
            }
            return view;
        }
        /// <summary>
        /// If the device is offline and the activity's offlineDialogClosed flag is false, the
        /// connection toolbar is shown and the margin grows. If it is online and the flag is true,
        /// the activity is asked to hide the toolbar, with HideConnectionToolbar as the callback
        /// that finishes the hiding. Other combinations change nothing.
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
        /// Sets IsActive, restores the action bar title if another page changed it, and subscribes
        /// to network changes. Any exception, including one from base.OnStart, is swallowed.
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                IsActive = true;
                if (GhsContainerContext.SupportActionBar.Title != "Select GHS Pictograms")
                {
                    GhsContainerContext.SupportActionBar.Title = "Select GHS Pictograms";

                }
                GhsContainerContext.RegisterNetworkMonitor(OnNetworkStatusChanged);


            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Unsubscribing here pairs with the registration in OnStart, so a stopped fragment no
        /// longer reacts to network changes. Resetting offlineDialogClosed means the next page
        /// starts with the flag false.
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
        /// Runs on the UI thread. While the connection toolbar is visible the list gets a 300-pixel
        /// bottom margin, otherwise 0. The cast requires the RecyclerView's layout params to be
        /// RelativeLayout params.
        /// </summary>
        void ReSetListViewMargin()
        {
            GhsContainerContext.RunOnUiThread(() =>
            {
                var showTopToolbar = ConnectionToolbar.Visibility == ViewStates.Visible ? true : false;
                var param = (RelativeLayout.LayoutParams)GhsPictogramsRecycler.LayoutParameters;
                param.BottomMargin = showTopToolbar ? 300 : 0;
                GhsPictogramsRecycler.LayoutParameters = param;
            });
        }

        /// <summary>
        /// The button text holds the mode, compared case-insensitively. "Reorder" switches the text
        /// to EDIT SELECTION, updates the coach text and calls HideShowElements(true); "Edit
        /// selection" switches back and passes false. Any other text leaves everything unchanged.
        /// </summary>
        void UpdateSelection()
        {
            if(ReorderPictograms.Text.ToLower() == "reorder")
            {
                ReorderPictograms.Text = "EDIT SELECTION";
                GhsPictogramCoachText.Text = "Edit the order of your GHS pictograms.";
                SelectGhsPictogramsAdapter.HideShowElements(true);
            }else if(ReorderPictograms.Text.ToLower() == "edit selection")
            {
                ReorderPictograms.Text = "REORDER";
                GhsPictogramCoachText.Text = "You can select up to 4 pictograms.";
                SelectGhsPictogramsAdapter.HideShowElements(false);
            }
        }
        /// <summary>
        /// Marshalled to the UI thread so it can be called from any thread; the limit of 4 appears
        /// only in the text.
        /// </summary>
        public void UpdateSelectedCount(int selectedCount)
        {
            GhsContainerContext.RunOnUiThread(() =>
            {
                SelectedCountText.Text = selectedCount + " of 4 selected";
                
            });
        } 
    }
}
