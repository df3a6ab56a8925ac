/*
 * Shows a step of the GHS container label flow that displays a message in place of pictograms and
 * lets the user go forward to data-field selection or back to label-size selection. The hosting
 * GhsContainerActivity, passed in through NewInstance, holds the state this fragment shares with
 * the other steps: connectivity checks, the network monitor, the offlineDialogClosed flag and the
 * timer. OnCreateView builds the views and wires the buttons, OnStart sets the title and
 * subscribes OnNetworkStatusChanged, and OnStop unsubscribes it and clears offlineDialogClosed.
 * HideConnectionToolbar is the timer callback handed to the activity when the connection comes
 * back.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels.GhsContainer;
using AlertDialog = Android.App.AlertDialog;
using SupportFragment = AndroidX.Fragment.App.Fragment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using MSDS_Colors = EvveDor.Mobile.Resources.Color;
using System.Timers;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer
{
    public class NoGhsPictogramsFragment : BaseLabelFragment
    {
        /// <summary>
        /// Text from NewInstance shown in place of the layout's message; a null or empty value
        /// leaves the layout's own text in place.
        /// </summary>
        private string AlertMessage { get; set; }
        /// <summary>
        /// Static, so one value is shared by every instance; it is set true in OnStart.
        /// </summary>
        public static bool IsActive { get; set; }
        /// <summary>
        /// Assigns no context, and the views and handlers below all reach the activity through
        /// GhsContainerContext, which only the two-argument constructor sets.
        /// </summary>
        public NoGhsPictogramsFragment()
        {
            
        }

        public NoGhsPictogramsFragment(GhsContainerActivity context, string message)
        {
            GhsContainerContext = context;
            AlertMessage = message;
        }

        /// <summary>
        /// Called by the activity's timer on a timer thread, so hiding the toolbar and stopping and
        /// disposing the shared timer are posted to the UI thread.
        /// </summary>
        public void HideConnectionToolbar(object source, ElapsedEventArgs e)
        {
            ((Android.App.Activity)GhsContainerContext).RunOnUiThread(() =>
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
                GhsContainerContext.timer.Stop();
                GhsContainerContext.timer.Dispose();
            });
        }

        public static SupportFragment NewInstance(GhsContainerActivity context, string message)
        {
            return new NoGhsPictogramsFragment(context, message);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated without attaching, because the fragment manager adds the returned view to
            // the container itself.
            var rootView = inflater.Inflate(Resource.Layout.fragment_no_ghs_pictograms, container, false);
            // Any exception while wiring the views is swallowed, and the inflated view is still
            // returned, possibly with some buttons unwired.
            try
            {
                TextView Message = rootView.FindViewById<TextView>(Resource.Id.tv_no_ghs_label_message);

                if(!string.IsNullOrEmpty(AlertMessage))
                {
                    Message.Text = AlertMessage;
                }

                ConnectionToolbar = rootView.FindViewById<Toolbar>(Resource.Id.toolbar_connection);                               
                ConnectionToolbar.InflateMenu(Resource.Menu.toolbar_connection_menu);
                ConnectionText = ConnectionToolbar.FindViewById<TextView>(Resource.Id.toolbar_connection_text);
                // Hidden when online, visible when offline; connectivity is checked again in the
                // next condition, so the offline text is set only when both checks agree.
                ConnectionToolbar.Visibility = GhsContainerContext.CheckNetworkConnectivity() ? ViewStates.Gone : ViewStates.Visible;

                if(ConnectionToolbar.Visibility == ViewStates.Visible && !GhsContainerContext.CheckNetworkConnectivity())
                {
                    ConnectionText.Text = @"Connection Offline";
                }

                NextToolbar = rootView.FindViewById<Toolbar>(Resource.Id.toolbar_nextprevious);
                NextToolbar.InflateMenu(Resource.Menu.label_bottom_pagination_toolbar_menu);
                NextToolbar.SetBackgroundColor(MSDS_Colors.NextPreviousToolbarColor);
                var NextBtn = NextToolbar.FindViewById<Button>(Resource.Id.btn_next);
                var PaginationImage = NextToolbar.FindViewById<ImageView>(Resource.Id.iv_pagination);
                var PreviousBtn = NextToolbar.FindViewById<Button>(Resource.Id.btn_previous);
                // Looks up the drawable by name at runtime; GetIdentifier returns 0 when no
                // drawable of that name exists.
                var pagination = Resources.GetIdentifier("label_pagination_two", "drawable", GhsContainerContext.PackageName);
                PaginationImage.SetImageResource(pagination);


                // Next only navigates when online; offline it shows a toast and stays on this
                // step.
                NextBtn.Click += (a, b) =>
                {
                    if (!GhsContainerContext.CheckNetworkConnectivity())
                    {
                        Toast.MakeText(GhsContainerContext, "No Internet Connection", ToastLength.Long).Show();
                    }
                    else
                    {
                        GhsContainerContext.LoadFragment(GhsContainerFragmentEnums.SelectDataFields, string.Empty);
                    }
                };

                PreviousBtn.Click += (a, b) =>
                {
                    if (!GhsContainerContext.CheckNetworkConnectivity())
                    {
                        Toast.MakeText(GhsContainerContext, "No Internet Connection", ToastLength.Long).Show();
                    }
                    else
                    {
                        // If the label-size step is marked active, back navigation pops to it;
                        // otherwise that step is loaded as a new fragment.
                        if (SelectLabelSizeFragment.IsActive)
                        {
                            GhsContainerContext.OnBackPressed();
                        }
                        else
                        {
                            GhsContainerContext.LoadFragment(GhsContainerFragmentEnums.SelectLabelSize, string.Empty);
                        }
                    }
                };


                // Logs a current-page event carrying the online state at this moment; the call is
                // not awaited, so the view is returned without waiting for the save.
                App.EventRepository.SaveEventAsync(
                new EventTracker()
                {
                    datetime = DateTime.UtcNow,
                    Online = GhsContainerContext.CheckNetworkConnectivity(),
                    PageId = (int)PageIdentifiers.NoPictogram,
                    TrackingEventId = (int)TrackingEventIdentifiers.CurrentPage
                });
            }
            catch (Exception)
            {
            }

            return rootView;
        }

        /// <summary>
        /// Acts in two cases only: offline while offlineDialogClosed is false shows the toolbar in
        /// its offline form, and online while offlineDialogClosed is true shows it in its online
        /// form with HideConnectionToolbar as the timer callback. Online with the flag false, or
        /// offline with it true, changes nothing.
        /// </summary>
        private void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            // Network Connection lost - Update toolbars
            if (!GhsContainerContext.CheckNetworkConnectivity() && GhsContainerContext.offlineDialogClosed != true)
            {
                GhsContainerContext.ShowConnectionToolbar(GhsContainerContext, ConnectionToolbar, ConnectionText, true);
            }

            if (GhsContainerContext.CheckNetworkConnectivity() && GhsContainerContext.offlineDialogClosed)
            {
                GhsContainerContext.ShowConnectionToolbar(GhsContainerContext, ConnectionToolbar, ConnectionText, false, new ElapsedEventHandler(HideConnectionToolbar));
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                IsActive = true;

                // The title is written only when it differs from the current one.
                if (GhsContainerContext.SupportActionBar.Title != "Select GHS Pictograms")
                {
                    GhsContainerContext.SupportActionBar.Title = "Select GHS Pictograms";
                }

                // Subscribed with the same method group that OnStop removes; both produce equal
                // delegates for this instance, so the removal matches.
                GhsContainerContext.RegisterNetworkMonitor(OnNetworkStatusChanged);
            }
            catch (Exception)
            {
            }
        }

        public override void OnStop()
        {
            try
            {
                base.OnStop();
                GhsContainerContext.UnRegisterNetworkMonitor(OnNetworkStatusChanged);
                // Cleared so that, after a stop, OnNetworkStatusChanged is back in the state where
                // losing the connection shows the offline toolbar.
                GhsContainerContext.offlineDialogClosed = false;
            }
            catch (Exception)
            {
            }
        }
    }
}
