/*
 * Shows the settings rows of one chosen label and generates its PDF when the button is pressed.
 * OnCreate reads the document, label and cell type, deserializes any user label JSON, and clears
 * the shared wizard selections. It then starts LoadSettings, which builds rows from a
 * UserDefinedLabelHelper or from a GhsContainerHelper filled with the document's GHS data. The
 * wizard writes into BaseLabelActivity's static selections and sets requireRefresh. OnResume then
 * calls RefreshSelections, which copies the changed values into the helper and the row subtitles.
 * GenerateLabel asks the helper for parameters and hands them to PDF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.Helpers;
using EvveDor.Mobile.Models.Documents.Labels.Helpers.Ghs;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.Models;
using Newtonsoft.Json;
using UserLabel = EvveDor.Mobile.Models.Documents.Labels.UserLabel.UserLabel;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels
{
    /// <summary>
    /// The settings of the chosen label (size, pictograms, data field, quantity, print options) and the action that generates its PDF.
    /// </summary>
    [Activity(
               Label = "Print Labels",
               Theme = "@style/CustomActionBarTheme",
               ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
               )]
    public class SelectedLabelActivity : BaseLabelActivity
    {
        /// <summary>
        /// Set by the wizard (GhsContainerActivity) when a selection changed.
        /// </summary>
        public static bool requireRefresh;

        public int DocumentId { get; set; }
        public int LabelId { get; set; }
        /// <summary>
        /// LoadSettings sets this from the document labels permission.
        /// </summary>
        public bool hasLabelAccess;

        /// <summary>
        /// This picks the helper: UserLabel uses UserDefinedLabelHelper and every other value uses
        /// GhsContainerHelper. Only the helper for the chosen type is created.
        /// </summary>
        LabelEnums.CellLabelType SelectedCellType { get; set; }
        UserLabel UserLabel { get; set; }
        GhsContainerHelper GhsContainerHelper { get; set; }
        UserDefinedLabelHelper UserDefinedLabelHelper { get; set; }

        ListView SettingsList { get; set; }
        Button GenerateButton { get; set; }
        SelectedLabelAdapter SelectedLabelAdapter { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.GhsContainer);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            DocumentId = Intent.GetIntExtra("documentid", 0);
            LabelId = Intent.GetIntExtra("labelId", 0);
            // An absent extra gives the enum value 0. Any value other than UserLabel takes the GHS
            // container path.
            SelectedCellType = (LabelEnums.CellLabelType)Intent.GetIntExtra("selectedCellType", 0);

            // The user label arrives as JSON. Without it UserLabel stays null and the title falls
            // back to the GHS container name.
            var userLabel = Intent.GetStringExtra("UserLabels");
            if (!string.IsNullOrEmpty(userLabel))
                UserLabel = JsonConvert.DeserializeObject<UserLabel>(userLabel);

            SupportActionBar.Title = SelectedCellType == LabelEnums.CellLabelType.UserLabel && UserLabel != null
                ? UserLabel.name
                : GenerateLabelsActivity.GhsContainerLabelName;

            SettingsList = FindViewById<ListView>(Resource.Id.ghsContainerList);
            GenerateButton = FindViewById<Button>(Resource.Id.btnGenerateLabels);
            // The handler is wired once here, and each tap starts a new GenerateLabel run.
            GenerateButton.Click += delegate { GenerateLabel(); };

            // This clears what an earlier label left behind, so the wizard starts from defaults
            // and the first OnResume does not refresh.
            requireRefresh = false;
            ResetLabelSelections();

            LoadSettings();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // OnResume also runs right after OnCreate. The adapter check skips the refresh until
            // LoadSettings has built the rows.
            if (requireRefresh && SelectedLabelAdapter != null)
                RefreshSelections();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        async void LoadSettings()
        {
            try
            {
                if (!CheckNetworkConnectivity())
                {
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                    return;
                }

                ShowProgressbar(true, "", "Loading...");

                // The permissions read after this feed both the access flag and, for GHS container
                // labels, the data request.
                await UpdateUserRole();
                var permissions = CurrentUser.UserRole.permissions;
                hasLabelAccess = new Permissions.Document.Labels.Labels(permissions).Access();

                IList<SelectedLabelItem> rows;
                switch (SelectedCellType)
                {
                    case LabelEnums.CellLabelType.UserLabel:
                        UserDefinedLabelHelper = new UserDefinedLabelHelper(UserDefinedLabelHelper.Platform.Android, UserLabel);
                        // The size text comes from the label list's extra.
                        rows = UserDefinedLabelHelper.GetUserDefinedData(Intent.GetStringExtra("LabelSize"));
                        // the print options row shows the size's default font size; the label is made with it
                        UserDefinedLabelHelper.FontSize = new PrintOptionsHelper().GetDefaultFontSize(UserLabel.size).Replace(" ", string.Empty);
                        // SelectedSize is set to the label's own size so the screens that read it
                        // start from that size.
                        SelectedSize = new LabelSizeItem { Size = UserLabel.size };
                        break;

                    default:
                        GhsContainerHelper = new GhsContainerHelper(this);
                        // The rows are read only after this await completes.
                        await GhsContainerHelper.GetGhsData(DocumentId, permissions);
                        rows = GhsContainerHelper.TableRowItems;

                        // the first four pictograms are selected by default
                        GhsContainerHelper.SelectedIndexingData = GhsContainerHelper.GhsPictograms?.indexing_data ?? new List<LabelGhs>();
                        // SelectedGhsPictograms shares the helper's list instance, while
                        // SelectedDataField gets a separate copy made by ToList. A null pictogram
                        // set becomes an empty list.
                        SelectedGhsPictograms = GhsContainerHelper.SelectedIndexingData;
                        SelectedDataField = GhsContainerHelper.SelectedDataFields.ToList();
                        break;
                }

                // The adapter holds the rows that RefreshSelections later edits by index.
                SelectedLabelAdapter = new SelectedLabelAdapter(this, rows);
                SettingsList.Adapter = SelectedLabelAdapter;
                SettingsList.ItemClick += SelectedLabelAdapter.OnListItemClick;

                // The save is not awaited, so the screen does not wait for it.
                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = CheckNetworkConnectivity(),
                    PageId = (int)EventTracker.MobilePageId.PrintLabels,
                    TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.PageView
                });

                ShowProgressbar(false, "", "Loading...");
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Loading...");
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Loading...");
            }
        }

        /// <summary>
        /// Copies what the wizard changed into the helper and the rows.
        /// </summary>
        void RefreshSelections()
        {
            // The flag is cleared first, so one batch of wizard changes is applied once.
            requireRefresh = false;
            // Rows are addressed by position. For GHS container labels, 0 is size, 2 the data
            // field, 3 quantity and 4 print options; for user labels, 3 is print options.
            // Reordering the rows in the helpers shifts these indexes.
            var rows = SelectedLabelAdapter.Rows;
            // An empty font size falls back to "8pt". Otherwise spaces are removed, so "10 pt"
            // becomes "10pt".
            var fontSize = string.IsNullOrEmpty(SelectedPrintOptions.FontSize) ? "8pt" : SelectedPrintOptions.FontSize.Replace(" ", string.Empty);
            // The subtitle is the print option's text followed by ", " and the font size. For
            // example, a one-label choice with "10 pt" gives the one-label text plus ", 10pt".
            var printOptionText = (SelectedPrintOptions.PrintOption == PrintOptionsDiagramItem.PrintFullPageLabel
                ? PrintOptionsDiagramItem.FullPageLabelText
                : PrintOptionsDiagramItem.OneLableText) + ", " + fontSize;

            if (SelectedCellType == LabelEnums.CellLabelType.UserLabel)
            {
                // For user labels only the print options change is applied, though every flag is
                // still cleared below.
                if (printOptionsUpdated)
                {
                    UserDefinedLabelHelper.StartIndex = SelectedPrintOptions.Index;
                    UserDefinedLabelHelper.FontSize = fontSize;
                    rows.ElementAt(3).SubTitle = printOptionText;
                }
            }
            else
            {
                if (sizeUpdated)
                {
                    // The helper and the row change together, so the subtitle shows the helper's
                    // size.
                    GhsContainerHelper.Size = SelectedSize.Size;
                    rows.ElementAt(0).SubTitle = new LabelSizeHelper().GetSizeText(SelectedSize.Size);
                }

                if (pictogramsUpdated)
                {
                    // The selected list replaces both the helper's selection and the pictogram
                    // set's indexing data, so both refer to the same list.
                    GhsContainerHelper.SelectedIndexingData = SelectedGhsPictograms;
                    if (GhsContainerHelper.GhsPictograms != null)
                        GhsContainerHelper.GhsPictograms.indexing_data = SelectedGhsPictograms;

                    // The adapter's reset flag is set and its four image flags are cleared before
                    // NotifyDataSetChanged below.
                    SelectedLabelAdapter.ResetPictogramsIcons = true;
                    SelectedLabelAdapter.imageOneHasFile = false;
                    SelectedLabelAdapter.imageTwoHasFile = false;
                    SelectedLabelAdapter.imageThreeHasFile = false;
                    SelectedLabelAdapter.imageFourHasFile = false;
                }

                if (dataFieldUpdated)
                {
                    GhsContainerHelper.SelectedDataFields = SelectedDataField;
                    // The subtitle shows the first selected field's text, or is blank when no
                    // field is selected.
                    rows.ElementAt(2).SubTitle = SelectedDataField.FirstOrDefault()?.type_text ?? string.Empty;
                }

                // the quantity page clears quantityUpdated when it is passed again without typing; SelectedQuantity keeps the text
                if (quantityUpdated || GhsContainerHelper.Quantity != SelectedQuantity)
                {
                    // Comparing the values as well as the flag covers the case described above.
                    // For example, a quantity of "5" whose flag was cleared still reaches the
                    // helper when the helper holds something else.
                    GhsContainerHelper.Quantity = SelectedQuantity;
                    rows.ElementAt(3).SubTitle = SelectedQuantity;
                }

                if (printOptionsUpdated)
                {
                    GhsContainerHelper.StartIndex = SelectedPrintOptions.Index;
                    GhsContainerHelper.FontSize = fontSize;
                    rows.ElementAt(4).SubTitle = printOptionText;
                }
            }

            // Every flag is cleared on each refresh, whatever the label type, so changes not
            // applied to a user label are dropped.
            sizeUpdated = false;
            pictogramsUpdated = false;
            dataFieldUpdated = false;
            quantityUpdated = false;
            printOptionsUpdated = false;

            // The list is redrawn from the edited rows and adapter flags.
            SelectedLabelAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Gathers the label's parameters; the server makes the PDF, which opens in the device's PDF app.
        /// </summary>
        async void GenerateLabel()
        {
            // This check runs before the try, so no progress bar is shown offline.
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            try
            {
                ShowProgressbar(true, "", "Generating label...");

                // Fresh permissions go to the parameter builders each time a label is generated.
                await UpdateUserRole();
                var permissions = CurrentUser.UserRole.permissions;
                var pdf = new PDF(this, DocumentId);

                if (SelectedCellType == LabelEnums.CellLabelType.UserLabel)
                {
                    // Each user label type has its own parameter builder and downloads under the
                    // same LabelType. Any other type gets a toast and no request.
                    switch (UserLabel.type)
                    {
                        case LabelType.Ghs:
                            var ghsParams = await UserDefinedLabelHelper.GetGhsLabelParams(DocumentId, permissions, APIID, APIKEY);
                            pdf.DownloadLabelPdf(PdfDownloadListener.FileDownloadCaller.Labels, ghsParams, LabelType.Ghs);
                            break;

                        case LabelType.Osha:
                            var oshaParams = await UserDefinedLabelHelper.GetOshaLabelParams(DocumentId, permissions, APIID, APIKEY);
                            pdf.DownloadLabelPdf(PdfDownloadListener.FileDownloadCaller.Labels, oshaParams, LabelType.Osha);
                            break;

                        case LabelType.Whmis:
                            var whmisParams = await UserDefinedLabelHelper.GetWhmisLabelParams(DocumentId, permissions, APIID, APIKEY);
                            pdf.DownloadLabelPdf(PdfDownloadListener.FileDownloadCaller.Labels, whmisParams, LabelType.Whmis);
                            break;

                        default:
                            Toast.MakeText(this, "This label type cannot be generated on this device.", ToastLength.Long).Show();
                            break;
                    }
                }
                else
                {
                    // GHS container labels also pass LabelId and download as LabelType.Ghs.
                    var param = await GhsContainerHelper.GetGhsContainerParams(DocumentId, LabelId, permissions, APIID, APIKEY);
                    pdf.DownloadLabelPdf(PdfDownloadListener.FileDownloadCaller.Labels, param, LabelType.Ghs);
                }

                ShowProgressbar(false, "", "Generating label...");
            }
            catch (WebException ex)
            {
                // A WebException goes to the shared handler. Any other exception only hides the
                // progress bar.
                ShowProgressbar(false, "", "Generating label...");
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Generating label...");
            }
        }
    }
}
