/*
 * Shows the last step of the GHS container label flow, where the user picks color or
 * black-and-white printing, a font size and a cell in a grid of diagrams, with the choices stored
 * on BaseLabelActivity.SelectedPrintOptions. OnCreateView wires the toolbars and radio buttons,
 * then InitRecylerview asks PrintOptionsHelper for the column count, cell count, font sizes and
 * default font size of the selected label size, builds the font spinner and attaches
 * PrintOptionsAdapter. The fragmentLoad flag keeps the spinner's first selection from counting as
 * a user change: NotifySelectionUpdated sets printOptionsUpdated and RequireRefresh only once the
 * flag is clear. DONE finishes the container activity with refresh flags set, and Previous returns
 * to the other-label-information step. Connectivity changes show or hide the connection toolbar
 * and adjust the grid's bottom margin to match.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Timers;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AlertDialog = Android.App.AlertDialog;
using SupportFragment = AndroidX.Fragment.App.Fragment;
using AAlertDialog = Android.App.AlertDialog;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using MSDS_Colors = EvveDor.Mobile.Resources.Color;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Helpers.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Listeners.Lables.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using CellLabelType = EvveDor.Mobile.Models.Documents.Labels.LabelEnums.CellLabelType;
using EvveDor.Mobile.Models.Documents.Labels.Helpers.Ghs;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Models;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer
{
    public class PrintOptionsFragment : BaseLabelFragment
    {
        /// <summary>
        /// True from the start of OnCreateView until the first FontSize_ItemSelected call or
        /// OnStop; while it is true, NotifySelectionUpdated records nothing.
        /// </summary>
        private bool fragmentLoad;
        /// <summary>
        /// Stays null until BuildFontSizeSpinner runs; FontSize_ItemSelected checks for null before
        /// reading an item.
        /// </summary>
        private CustomSpinnerAdapter CustomSpinnerAdapter { get; set; }
        private Spinner FontSizeSpinner { get; set; }
        private IList<string> FontSizesValues { get; set; }
        /// <summary>
        /// Static, shared by every instance; set true in OnStart.
        /// </summary>
        public static bool IsActive { get; set; }
        public PrintOptionsAdapter PrintOptionsAdapter { get; set; }
        public RecyclerView PrintOptionsRecycler { get; set; }
        /// <summary>
        /// Read from the intent extra "selectedCellType", defaulting to 0; UserLabel hides back
        /// navigation, and GHSContainer lets a saved font size override the helper's default.
        /// </summary>
        private CellLabelType SelectedCellType { get; set; }

        public PrintOptionsFragment()
        {
            
        }

        public PrintOptionsFragment(GhsContainerActivity context)
        {
            GhsContainerContext = context;
        }

        /// <summary>
        /// Also reapplies the grid margin, because ReSetListViewMargin reads the toolbar visibility
        /// that was just set to Gone and therefore drops the margin to 0.
        /// </summary>
        public void HideConnectionToolbar(object source, ElapsedEventArgs e)
        {
            ((Android.App.Activity)GhsContainerContext).RunOnUiThread(() =>
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
                GhsContainerContext.timer.Stop();
                GhsContainerContext.timer.Dispose();
                ReSetListViewMargin();
            });
        }

        public static SupportFragment NewInstance(GhsContainerActivity context)
        {
            return new PrintOptionsFragment(context);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = inflater.Inflate(Resource.Layout.fragment_ghs_label_print_options, container, false);
            try
            {
                // Set before the spinner is built, so the initial selection made by
                // BuildFontSizeSpinner does not count as an update.
                fragmentLoad = true;
                // The indicator is hidden in each catch block and again after the try, so it is
                // hidden on every path out of this method.
                GhsContainerContext.ShowProgressbar(true, string.Empty, "Loading...");
                PrintOptionsRecycler = rootView.FindViewById<RecyclerView>(Resource.Id.rv_print_options);
                FontSizeSpinner = rootView.FindViewById<Spinner>(Resource.Id.spinner_font_sizes);

                ConnectionToolbar = rootView.FindViewById<Toolbar>(Resource.Id.toolbar_connection);
                ConnectionToolbar.InflateMenu(Resource.Menu.toolbar_connection_menu);
                ConnectionText = ConnectionToolbar.FindViewById<TextView>(Resource.Id.toolbar_connection_text);
                ConnectionToolbar.Visibility = GhsContainerContext.CheckNetworkConnectivity() ? ViewStates.Gone : ViewStates.Visible;

                if (ConnectionToolbar.Visibility == ViewStates.Visible && !GhsContainerContext.CheckNetworkConnectivity())
                {
                    ConnectionText.Text = @"Connection Offline";
                }

                NextToolbar = rootView.FindViewById<Toolbar>(Resource.Id.toolbar_nextprevious);
                NextToolbar.InflateMenu(Resource.Menu.label_bottom_pagination_toolbar_menu);
                NextToolbar.SetBackgroundColor(MSDS_Colors.NextPreviousToolbarColor);
                var NextBtn = NextToolbar.FindViewById<Button>(Resource.Id.btn_next);
                var PaginationImage = NextToolbar.FindViewById<ImageView>(Resource.Id.iv_pagination);
                var PreviousBtn = NextToolbar.FindViewById<Button>(Resource.Id.btn_previous);
                var pagination = Resources.GetIdentifier("label_pagination_five", "drawable", GhsContainerContext.PackageName);
                PaginationImage.SetImageResource(pagination);
                SelectedCellType = (CellLabelType)GhsContainerContext.Intent.GetIntExtra("selectedCellType", 0);
                var ColorRadioButton = rootView.FindViewById<RadioButton>(Resource.Id.rb_color);
                var BlackRadioButton = rootView.FindViewById<RadioButton>(Resource.Id.rb_black);
                // Falls back to the LabelSize whose value is 11 when no size has been selected;
                // InitRecylerview uses the same fallback.
                var labelSize = (LabelSize)(BaseLabelActivity.SelectedSize != null ? (int)BaseLabelActivity.SelectedSize.Size : 11);
                // Black-and-white is disabled for one label size; its Checked state is still set
                // from the saved options on the next line.
                BlackRadioButton.Enabled = labelSize != LabelSize.Avery5165 ? true : false;
                // PrintOption 1 checks black, 0 checks color, and any other value leaves both
                // unchecked.
                BlackRadioButton.Checked = BaseLabelActivity.SelectedPrintOptions.PrintOption == 1 ? true : false;
                ColorRadioButton.Checked = BaseLabelActivity.SelectedPrintOptions.PrintOption == 0 ? true : false;
                ColorRadioButton.Click += PrintOptionsClick;
                BlackRadioButton.Click += PrintOptionsClick;
                // Next is relabelled DONE and its compound drawables are cleared.
                NextBtn.Text = "DONE";
                NextBtn.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);

                // Sets the refresh flags on SelectedLabelActivity and on this activity, then
                // finishes the container; unlike the other steps' buttons, it does not check
                // connectivity.
                NextBtn.Click += (a, b) =>
                {
                    SelectedLabelActivity.requireRefresh = true;
                    GhsContainerContext.RequireRefresh = true;
                    GhsContainerContext.Finish();
                };

                // Previous always sets RequireRefresh first; it pops back if the other-information
                // step is marked active and otherwise loads that step as a new fragment.
                PreviousBtn.Click += (a, b) =>
                {
                    GhsContainerContext.RequireRefresh = true;

                    if (OtherLabelInformationFragment.IsActive)
                    {
                        GhsContainerContext.OnBackPressed();
                    }
                    else
                    {
                        GhsContainerContext.LoadFragment(GhsContainerFragmentEnums.OtherLabelInformation, string.Empty);
                    }
                };

                // For a user label, the pagination image and Previous are hidden, leaving DONE as
                // the only way out of this step.
                if (SelectedCellType == CellLabelType.UserLabel)
                {
                    PaginationImage.Visibility = ViewStates.Gone;
                    PreviousBtn.Visibility = ViewStates.Gone;
                }

                InitRecylerview();
                GhsContainerContext.ShowProgressbar(false, string.Empty, "Loading...");

                App.EventRepository.SaveEventAsync(
                new EventTracker()
                {
                    datetime = DateTime.UtcNow,
                    Online = GhsContainerContext.CheckNetworkConnectivity(),
                    PageId = (int)PageIdentifiers.PrintOptions,
                    TrackingEventId = (int)TrackingEventIdentifiers.CurrentPage
                });
            }
            catch (WebException webException)
            {
                GhsContainerContext.ShowProgressbar(false, string.Empty, "Loading...");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(GhsContainerContext, webException);
            }
            catch (Exception)
            {
                GhsContainerContext.ShowProgressbar(false, string.Empty, "Loading...");
            }

            GhsContainerContext.ShowProgressbar(false, string.Empty, "Loading...");
            return rootView;
        }

        /// <summary>
        /// Stores the trimmed name of the chosen item as the font size. On the first call after
        /// loading, fragmentLoad is still true, so NotifySelectionUpdated records nothing; the flag
        /// is then cleared, so later choices count. Example: the default selection at load sets
        /// FontSize but leaves printOptionsUpdated alone; the user then picking another size sets
        /// printOptionsUpdated and RequireRefresh.
        /// </summary>
        private void FontSize_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;

            if (CustomSpinnerAdapter != null)
            {
                String spinnerSize = CustomSpinnerAdapter.GetItemAtPosition(e.Position).Name.Trim();
                BaseLabelActivity.SelectedPrintOptions.FontSize = spinnerSize;
                NotifySelectionUpdated();
            }

            fragmentLoad = false;
        }

        /// <summary>
        /// The single gate for marking print options as changed: it sets both flags only when no
        /// load is in progress.
        /// </summary>
        public void NotifySelectionUpdated()
        {
            if (!fragmentLoad)
            {
                BaseLabelActivity.printOptionsUpdated = true;
                GhsContainerContext.RequireRefresh = true;
            }
        }

        /// <summary>
        /// Identifies the clicked button by comparing its text with the string resources. Color
        /// stores PrintOption 0 and Index 0; black-and-white stores PrintOption 1 and Index -1. If
        /// neither text matches, the stored options are untouched, but the update notice, the reset
        /// of the adapter's selection to 0 and the redraw still happen.
        /// </summary>
        private void PrintOptionsClick(object sender, EventArgs e)
        {
            var radioButton = (RadioButton)sender;

            if (radioButton.Text == Resources.GetString(Resource.String.print_options_color))
            {
                BaseLabelActivity.SelectedPrintOptions.PrintOption = 0;
                BaseLabelActivity.SelectedPrintOptions.Index = 0;
            }
            else if (radioButton.Text == Resources.GetString(Resource.String.print_options_black_white))
            {
                BaseLabelActivity.SelectedPrintOptions.PrintOption = 1;
                BaseLabelActivity.SelectedPrintOptions.Index = -1;
            }

            NotifySelectionUpdated();
            PrintOptionsAdapter.SelectedPosition = 0;
            PrintOptionsAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Builds one spinner item per size, with each ID equal to its position, and selects the
        /// entry equal to defaultFontSize. Example: sizes "8", "10", "12" with default "10" select
        /// position 1; with no match, position 0 is selected; with duplicate entries the last match
        /// wins, because the loop keeps overwriting.
        /// </summary>
        private void BuildFontSizeSpinner(IList<string> fontSizes, string defaultFontSize)
        {
            List<SpinnerItems> spinnerItems = new List<SpinnerItems>();
            int selectedPosition = 0;

            // A saved font size replaces the helper's default only for GHSContainer cells.
            if (!string.IsNullOrEmpty(BaseLabelActivity.SelectedPrintOptions.FontSize) && SelectedCellType == CellLabelType.GHSContainer)
            {
                defaultFontSize = BaseLabelActivity.SelectedPrintOptions.FontSize;
            }

            for (int i = 0; i <= fontSizes.Count - 1; i++)
            {
                spinnerItems.Add(new SpinnerItems() { ID = i, Name = fontSizes[i] });

                if (fontSizes[i] == defaultFontSize)
                {
                    selectedPosition = i;
                }
            }

            CustomSpinnerAdapter = new CustomSpinnerAdapter(GhsContainerContext, spinnerItems);
            // The handler is attached before the adapter and selection are set, so the initial
            // selection reaches FontSize_ItemSelected, which is what clears fragmentLoad.
            FontSizeSpinner.ItemSelected += FontSize_ItemSelected;
            FontSizeSpinner.Adapter = CustomSpinnerAdapter;
            FontSizeSpinner.SetSelection(selectedPosition);
        }

        /// <summary>
        /// Every value comes from the label size, using the same fallback as OnCreateView, and the
        /// spinner is built before the adapter is created.
        /// </summary>
        private void InitRecylerview()
        {
            PrintOptionsHelper printOptionsHelper = new PrintOptionsHelper();
            LabelSize labelSize = (LabelSize)(BaseLabelActivity.SelectedSize != null ? (int)BaseLabelActivity.SelectedSize.Size : 11);
            int columnCount = printOptionsHelper.GetDiagramColumnCount(labelSize);
            int diagramCount = printOptionsHelper.GetDiagramCount(labelSize);
            FontSizesValues = printOptionsHelper.GetDataFieldFontSize(labelSize);
            string defaultFontSize = printOptionsHelper.GetDefaultFontSize(labelSize);
            BuildFontSizeSpinner(FontSizesValues, defaultFontSize);
            PrintOptionsAdapter = new PrintOptionsAdapter(this, diagramCount, labelSize);
            // Math.Max keeps at least one column; for example, a column count of 0 from the helper
            // gives a single-column grid.
            GridLayoutManager layoutManager = new GridLayoutManager(GhsContainerContext, System.Math.Max(1, columnCount));
            PrintOptionsRecycler.SetItemAnimator(new DefaultItemAnimator());
            PrintOptionsRecycler.AddItemDecoration(new PrintOptionsItemDecoration(10));
            // The scroll listener is given the same adapter instance that is set on the recycler
            // below.
            PrintOptionsRecycler.AddOnScrollListener(new PrintOptionsRecyclerViewListener(PrintOptionsAdapter));
            PrintOptionsRecycler.HasFixedSize = true;
            PrintOptionsRecycler.SetLayoutManager(layoutManager);
            PrintOptionsRecycler.SetAdapter(PrintOptionsAdapter);
        }

        /// <summary>
        /// Handles the same two cases as the other steps; in the offline case it also reapplies the
        /// grid's bottom margin after the toolbar is shown.
        /// </summary>
        private void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            // Network Connection lost - Update toolbars
            if (!GhsContainerContext.CheckNetworkConnectivity() && GhsContainerContext.offlineDialogClosed != true)
            {
                GhsContainerContext.ShowConnectionToolbar(GhsContainerContext, ConnectionToolbar, ConnectionText, true);
                ReSetListViewMargin();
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

                // The title is written only when it differs.
                if (GhsContainerContext.SupportActionBar.Title != "Print Options")
                {
                    GhsContainerContext.SupportActionBar.Title = "Print Options";
                }

                // Subscribed with the same method group OnStop removes, so the two delegates
                // compare equal.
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
                GhsContainerContext.offlineDialogClosed = false;
                // Cleared so that, if the fragment starts again without a new view, spinner
                // selections count as user changes.
                fragmentLoad = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Posted to the UI thread; it sets a bottom margin of 300 while the connection toolbar is
        /// visible and 0 otherwise. The cast requires the recycler's parent to supply
        /// RelativeLayout parameters.
        /// </summary>
        private void ReSetListViewMargin()
        {
            ((Android.App.Activity)GhsContainerContext).RunOnUiThread(() =>
            {
                bool conVis = ConnectionToolbar.Visibility == ViewStates.Visible ? true : false;
                var layoutParams = (RelativeLayout.LayoutParams)PrintOptionsRecycler.LayoutParameters;
                layoutParams.BottomMargin = conVis ? 300 : 0;
                PrintOptionsRecycler.LayoutParameters = layoutParams;
            });
        }
    }
}
