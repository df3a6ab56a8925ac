/*
 * Shows one safety-data document as a sectioned list under an inflated header, and lets the user
 * act on it: view its PDF, save it to or remove it from the device, share a link, open inventory,
 * containers or labels, or add it to the e-binder. OnCreate reads the intent extras and then calls
 * LoadData. LoadData either uses the document passed in from search or builds it from the local
 * repository plus the network (or the local cache when offline). It then rebuilds the header and
 * adapter, and it runs again when connectivity changes or another version is picked.
 * DocumentDetail, documentId, libraryId and savedDoc are shared by all the action handlers. The
 * openPDF and waitingForPermission flags carry the pending action across the storage-permission
 * round trip. A static instance reference and a static requiresRefresh flag let other code reach
 * or close the screen while it is started.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Autofac;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Interfaces.EvveDorSearch;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Database;
using EvveDor.Mobile.Models.Database.Events;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.EvveDorSearch;
using EvveDor.Mobile.Models.EvveDorSearch.Helpers;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Document.Labels;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.Repositories.Events;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.Settings;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.SydneyAndroid.Activities.Locations;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using EvveDor.Mobile.SydneyAndroid.Adapters.Container;
using EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.WebServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using AlertDialog = Android.App.AlertDialog;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Ebinder
{
    /// <summary>
    /// Because ConfigChanges.Locale is declared, Android delivers locale changes to the running
    /// activity instead of recreating it, so the loaded document and list survive a language
    /// change.
    /// </summary>
    [Activity(Label = "Product Summary", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Locale)]
    public class ProductSummaryActivity : BaseActivity
    {
        /// <summary>
        /// The header inflated by the last LoadData. It is kept so the next LoadData can remove it
        /// before adding a fresh one; without that, each reload would stack another header above
        /// the list.
        /// </summary>
        private View headerView;
        /// <summary>
        /// Set in OnStart and cleared in OnStop, so it is non-null only while this screen is
        /// started. Being public and static, it gives code outside the class a handle on the live
        /// instance.
        /// </summary>
        public static ProductSummaryActivity productSummaryActivity;
        /// <summary>
        /// Read from the "documentID" extra, defaulting to 0. Zero together with isScannedDoc means
        /// the scanned document data is used instead of a lookup. UpdatePreviousVersions overwrites
        /// it when another version is chosen.
        /// </summary>
        public int documentId;
        /// <summary>
        /// Copied from DocumentDetail.library_id in LoadData. It names the PDF file as
        /// "{libraryId}.pdf" and is handed to every PDF helper, so it must be set before GetPDF or
        /// a permission callback runs.
        /// </summary>
        public string libraryId;
        /// <summary>
        /// Starts true but is recomputed from the current role before the actions menu is shown and
        /// before inventory is opened, so the default is only seen before either runs.
        /// </summary>
        bool hasInventoryAccess = true;
        /// <summary>
        /// The locally stored record for documentId, or null when the document is not saved on the
        /// device. It picks the header icon (ic_download vs ic_cloud) and decides whether inventory
        /// may open offline.
        /// </summary>
        Documents savedDoc;
        bool isScannedDoc;
        /// <summary>
        /// Checked in OnStart. When true, it flags the search fragment for refresh, resets itself
        /// to false and finishes this activity, so one request closes one started instance.
        /// </summary>
        public static bool requiresRefresh;
        
        /// <summary>
        /// Replaced in OnCreate by a service built with the API credentials; every service call
        /// happens after that replacement.
        /// </summary>
        DocumentService documentService = new DocumentService();

        /// <summary>
        /// Section rows keyed by the name of a ListViewHeaderAdapter.Header value. A new dictionary
        /// is made on each LoadData, so a reload never hits a duplicate-key Add.
        /// </summary>
        public Dictionary<string, List<ListViewCell>> rows;

        public AddDocumentHelper AddDocumentHelper { get; set; }
        public int BannedDocumentIngredientCount { get; set; }
        public ImageButton CloudDownload { get; set; }
        public bool CanSubmitDocument { get; set; }
        /// <summary>
        /// Holds the DocumentsManager from the last save or remove, so StopSaveProgress can cancel
        /// that same operation.
        /// </summary>
        private DocumentsManager DocumentHelper { get; set; }
        private Button DocumentActionsBtn { get; set; }
        /// <summary>
        /// Only one popup is kept. DisplayDocumentActions dismisses and disposes the previous one
        /// before inflating a new one.
        /// </summary>
        private AndroidX.AppCompat.Widget.PopupMenu DocumentActionsMenu { get; set; }
        /// <summary>
        /// The document on screen. It comes from the intent JSON when FromEvveDorSearch is set, and
        /// otherwise from GetDocument. It can be null when a fetch fails, which is why most readers
        /// check it first.
        /// </summary>
        public Document DocumentDetail { get; set; }
        /// <summary>
        /// Built once in OnCreate from the role's permissions; its View* flags decide which rows
        /// LoadData adds in the e-binder mode.
        /// </summary>
        private Permissions.Indexing.DocumentSummary Documentsummary { get; set; }
        private ListView DocumentList { get; set; }
        public bool FromEvveDorSearch { get; set; }
        /// <summary>
        /// Fetched in AddSelectedDocuments and consumed later by AddDocumentToEbinder, so the two
        /// must run in that order.
        /// </summary>
        private EvveDor.Mobile.Settings.Settings.AddDocumentDestination destination;
        public bool InYourEbinder { get; set; }
        private ProgressBar LoadingLayout { get; set; }
        private ProgressBar SavingProgress { get; set; }

        /// <summary>
        /// Builds and shows the overflow menu for the actions button. The role and share-link
        /// setting are refreshed first, so item visibility reflects the user's current permissions
        /// rather than those loaded at startup.
        /// </summary>
        private async void DisplayDocumentActions()
        {
            try
            {
                // Disabled while the awaits below run so a second tap cannot build a second menu;
                // it is re-enabled only after Show.
                DocumentActionsBtn.Enabled = false;

                if (DocumentActionsMenu != null)
                {
                    DocumentActionsMenu.Dismiss();
                    DocumentActionsMenu.Dispose();
                }

                var menuId = Resource.Menu.document_summary_overflow_menu;
                DocumentActionsMenu = new AndroidX.AppCompat.Widget.PopupMenu(this, DocumentActionsBtn, 4);
                DocumentActionsMenu.Inflate(menuId);
                var menu = DocumentActionsMenu.Menu;

                // The role must be refreshed before HasInventoryModuleAccess and Labels read
                // CurrentUser.UserRole.permissions below.
                await UpdateUserRole();

                hasInventoryAccess = HasInventoryModuleAccess();

                await GetShareUrlLinkSetting();

                // For an e-binder document (not scanned, positive id), inventory follows the
                // access check and the container item is hidden because isScannedDoc is false.
                // Otherwise inventory is hidden and the container item shows only for a scanned
                // document; for example, a search result with id 0 and isScannedDoc false hides
                // both.
                if (!isScannedDoc && documentId > 0)//document in e-binder
                {
                    menu.FindItem(Resource.Id.action_view_inventory).SetVisible(this.hasInventoryAccess);
                    menu.FindItem(Resource.Id.action_product_container).SetVisible(isScannedDoc);
                }
                else//scanned document
                {
                    menu.FindItem(Resource.Id.action_view_inventory).SetVisible(false);
                    menu.FindItem(Resource.Id.action_product_container).SetVisible(isScannedDoc);
                }
               var documentVersionSettings = CurrentUser.URLLinkSetting?.ProductSummaryUrlVersionDisplay;
                var documentVersionHelper = new DocumentVersionHelper(DocumentDetail);
                var isNewestVersion = documentVersionHelper.IsNewestVersion(DocumentDetail);
               
                // Label generation appears only when the role grants label access and the page was
                // not opened from search.
                var labels = new Labels(CurrentUser.UserRole.permissions).Access();

                if (!this.FromEvveDorSearch && labels)
                {
                    menu.FindItem(Resource.Id.action_generate_label).SetVisible(true);
                }
                else
                {
                    menu.FindItem(Resource.Id.action_generate_label).SetVisible(false);
                }

                // The handler is attached to the newly created popup, so each menu instance has
                // exactly one handler mapping item ids to the matching action.
                DocumentActionsMenu.MenuItemClick += (sender, e) =>
                {
                    switch (e.Item.ItemId)
                    {
                        case Resource.Id.action_view_inventory:

                            this.OpenInventory();
                            break;
                        case Resource.Id.action_product_container:

                            this.GetProductContainer();
                            break;
                        case Resource.Id.action_share:

                            this.OpenShareUrlChooser();
                            break;
                        case Resource.Id.action_generate_label:

                            DisplayGeneratelabels();
                            break;
                    }
                };

                DocumentActionsMenu.Show();

                DocumentActionsBtn.Enabled = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the document's PDF. It sets openPDF so that a later permission grant downloads and
        /// opens rather than saves. Offline e-binder pages open a local copy. Online pages delete
        /// any cached copy and download afresh. Search pages opened offline get a toast and nothing
        /// else.
        /// </summary>
        private void GetPDF()
        {
            try
            {
                string filepath = "";
                openPDF = true;

                var fileName = $"{libraryId}.pdf";
                // Offline and not from search uses the local file. Every other case goes to the
                // else branch, where being offline can only mean the page came from search; that
                // case ends at the toast and early return.
                if (!this.CheckNetworkConnectivity() && !this.FromEvveDorSearch)
                {
                    filepath = System.IO.Path.Combine(EbinderFilesPath, fileName);

                    // The e-binder folder is tried first; if the file is not there, the per-user
                    // folder is used without a second existence check.
                    if (new Java.IO.File(filepath).Exists() == false)
                    {
                        filepath = System.IO.Path.Combine(UserFilesPath, fileName);
                    }

                    (new PDF(this, libraryId)).OpenFile(filepath);
                }
                else
                {
                    if (!this.CheckNetworkConnectivity())
                    {
                        Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                        return;
                    }

                    // The existing cached file is deleted so the download that follows cannot be
                    // shadowed by a stale copy.
                    filepath = System.IO.Path.Combine(EbinderFilesPath, fileName);
                    var file = new Java.IO.File(filepath);
                    if (file.Exists())
                    {
                        file.Delete();
                    }
                    // On Android 6.0 (API 23, runtime permissions) and later, storage permission
                    // is checked first, and the download may wait for OnRequestPermissionsResult.
                    // Older versions download straight away.
                    if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                    {
                        this.MakePermissionRequest(true);
                    }
                    else
                    {
                        (new PDF(this, libraryId)).DownloadPDF(PdfDownloadListener.FileDownloadCaller.ProductSummary);
                    }
                }
                // Reached after both the offline open and the online download path, but not after
                // the offline-from-search early return.
                SaveDocumentOpenEvent(documentId);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills DocumentDetail for docID. Offline, it maps the saved repository record field by
        /// field. Online, it uses the scanned data (scanned with id 0) or the GetDocument(int)
        /// overload, then refreshes the document headers. In both cases it then loads previous
        /// versions and, when a document exists, the banned-ingredient count.
        /// </summary>
        private async Task GetDocument(Documents savedDoc, int docID)
        {
            // Reset first so a failed fetch below cannot leave the previous document's data in
            // place.
            DocumentDetail = new Document();

            if (!CheckNetworkConnectivity())
            {
                Document document = new Document
                {
                    regulatory_format = new RegulatoryFormat()
                };

                // With no saved record, the document stays empty except for a blank
                // regulatory_format, so LoadData renders empty strings instead of failing on
                // nulls.
                if (savedDoc != null)
                {
                    document.added_by = savedDoc.AddedToEbinderBy;
                    document.added_to_queue_by = savedDoc.AddedToQueueBy;
                    document.added_by = savedDoc.AddedToEbinderBy;
                    document.cas = savedDoc.Cas;
                    document.regulatory_format.is_canadian_whmis = savedDoc.CanadianWHMIS;
                    document.custom_field_1 = savedDoc.Custom1;
                    document.custom_field_2 = savedDoc.Custom2;
                    // Stored dates are strings; ResolveDate turns empty ones into null and parses
                    // the rest.
                    document.added_to_queue = ResolveDate(savedDoc.DateAddedToQueue);
                    document.changed_date = ResolveDate(savedDoc.DateUpdated);
                    document.changed_by_first_name = savedDoc.UpdatedBy;
                    document.last_verified = ResolveDate(savedDoc.DateLastReviewed);
                    document.added_date = ResolveDate(savedDoc.DateAddedToEbinder);
                    document.regulatory_format.is_eu_msds = savedDoc.EUMSDS;
                    document.regulatory_format.is_ghs_sds = savedDoc.GHSSDS;
                    document.library_id = savedDoc.LibraryID;
                    document.language = savedDoc.Language;
                    document.manufacturer_alias = savedDoc.ManufacturerAlias;
                    document.manufacturer_name = savedDoc.Manufacturer;
                    document.not_determined = savedDoc.NotDetermined;
                    document.other = savedDoc.Other;
                    document.is_archived = savedDoc.IsArchived;
                    document.is_private = savedDoc.PublicView;
                    document.product_name = savedDoc.ProductName;
                    document.product_code = savedDoc.ProductCode;
                    document.revision_date = ResolveDate(savedDoc.RevisionDate);
                    document.status = savedDoc.Status;
                    document.supplier_name = savedDoc.SupplierDistributorName;
                    document.synonyms = savedDoc.Synonyms;
                    document.regulatory_format.is_us_ansi = savedDoc.USANSI;
                    document.upc_code = savedDoc.UPCCode;
                    document.unna = savedDoc.UNNA;
                    document.library_id = savedDoc.LibraryID;
                    document.product_id = savedDoc.UserProductID;
                    document.user_company_id = savedDoc.UserCompanyID;
                    document.document_id = savedDoc.UserDocumentID;
                    document.banned = savedDoc.Banned;
                    document.has_banned_ingredient = savedDoc.HasBannedIngredient;
                    // The stored integer is cast directly to the enum, so a stored value outside
                    // the enum still yields an enum value carrying that number.
                    document.banned_document_source_id = (Document.BannedDocumentSourceID)savedDoc.BannedDocumentSourceId;
                }

                this.DocumentDetail = document;
            }
            else
            {
                // A scanned document with id 0 has no server record to fetch, so the detail comes
                // from the shared scanned-document data.
                if (isScannedDoc && docID == 0)
                {
                    DocumentDetail = Managers.Documents.Document.DocumentData;
                }
                else
                {
                    this.DocumentDetail = await GetDocument(docID);
                }

                try
                {
                    SettingsService service = new SettingsService();
                    var user = this.CurrentUser;
                    // The headers are saved on both this activity's user and the static
                    // UserPermissions user so both references see the same value. A WebException
                    // here is handled without aborting the document load.
                    user.DocumentHeader = await service.GetDocumentHeaders(APIID, APIKEY);
                    UserPermissions.CurrentUser.DocumentHeader = CurrentUser.DocumentHeader;
                }
                catch (WebException e)
                {
                    new ExceptionHandler().HandleException(this, e);
                }
            }

            // Runs after DocumentDetail is assigned because the lookup needs its document, product
            // and company ids.
            await GetPreviousVersions();

            if (DocumentDetail != null)
            {
                await GetDocumentBannedIngredientCount();
            }
        }

        /// <summary>
        /// Online, it fetches previous versions from the service. Offline, it reads them from the
        /// repository and only assigns them when the result is non-null. Any exception leaves
        /// previous_versions as it was.
        /// </summary>
        private async Task GetPreviousVersions()
        {
            try
            {
                if (DocumentDetail != null)
                {
                    ICollection<PreviousVersionListing> previousVersions;
                    if (this.CheckNetworkConnectivity())
                    {
                        previousVersions = await documentService.GetPreviousVersion(DocumentDetail.document_id, DocumentDetail.product_id);
                        DocumentDetail.previous_versions = previousVersions.ToList();
                    }
                    else
                    {
                        var prev = await App.DocumentsRepository.GetPreviousVersionsAsync(this.CUID, DocumentDetail.document_id, DocumentDetail.user_company_id, DocumentDetail.product_id);
                        if (prev != null)
                            DocumentDetail.previous_versions = prev.ToList();
                    }
                }
            }
            catch { }

        }

       

        /// <summary>
        /// Loads the banned-ingredient count only when has_banned_ingredient is exactly true. For
        /// false or null the property keeps whatever value it already had. The count comes from the
        /// service when online and from the local repository otherwise.
        /// </summary>
        public async Task GetDocumentBannedIngredientCount()
        {
            if (DocumentDetail != null
                && DocumentDetail.has_banned_ingredient == true)
            {
                if (this.CheckNetworkConnectivity())
                {
                    BannedDocumentIngredientCount = await documentService.GetDocumentBannedIngredientCount(DocumentDetail.document_id);
                }
                else
                {
                    BannedDocumentIngredientCount = await App.DocumentBannedIngredientCountRepository.GetCountAsync(this.CUID, DocumentDetail.document_id);
                }
            }
        }

        /// <summary>
        /// Opens the container editor for the id currently held in
        /// Managers.Containers.Container.ContainerData, with ActivityCaller 0.
        /// </summary>
        private void DisplayContainersDetails()
        {
            var intent = new Intent(this, typeof(ContainerManagement.Containers.EditViewContainerActivity));
            intent.PutExtra("SelectedContainerId", Managers.Containers.Container.ContainerData.id);
            intent.PutExtra("ActivityCaller", 0);
            StartActivity(intent);
        }

        /// <summary>
        /// Looks up containers for documentId, online only. Exactly one result opens its details.
        /// Two or more open the scan history list for this document. A null result shows a
        /// no-results toast. A non-null empty list does nothing.
        /// </summary>
        private async void GetProductContainer()
        {
            if (!this.CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "No Internet Connection", ToastLength.Long).Show();
                return;
            }

            this.ShowProgressbar(true, "", "Searching...");
            try
            {
                var scanResult = await App.BarcodeManager.GetContainersByDocument(this.documentId);
                if (scanResult != null)
                {
                    if (scanResult.Count == 1)
                    {
                        DisplayContainersDetails();
                    }
                    else if (scanResult.Count > 1)
                    {
                        this.OpenScanHistoryScreen(scanResult, ScanResultsHistoryActivity.Caller.ProductSummary, true, isLicensedBarcode: false, containerId: null, spaceId: null, documentId: documentId, isScannedDocument: isScannedDoc);
                    }
                }
                else
                {
                    Toast.MakeText(this, "Your search returned no results. Please try your search again.", ToastLength.Long).Show();
                }
            }
            catch (Exception)
            {
            }

            // Placed after the try so the progress indicator is hidden on success and after a
            // swallowed exception alike.
            this.ShowProgressbar(false, "", "Loading...");
        }

        /// <summary>
        /// A System.Timers callback runs on a pool thread, so the view work is posted to the UI
        /// thread. The timer is stopped and disposed there so it fires only once.
        /// </summary>
        public override void HideConnectionToolbar(object source, System.Timers.ElapsedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
                timer.Stop();
                timer.Dispose();
                ReSetScrollViewMargin();
            });
        }

        /// <summary>
        /// Reads the inventory module flag from the current role permissions; callers refresh the
        /// role first so the answer is current.
        /// </summary>
        private bool HasInventoryModuleAccess()
        {
            Inventory modulePermissions = new Inventory(CurrentUser.UserRole.permissions);
            return modulePermissions.Access;
        }

        /// <summary>
        /// Rebuilds the whole list. From search, it shows a fixed set of rows from the passed-in
        /// document with no permission checks and no repository lookup. Otherwise it loads the
        /// saved record and the document, resolves the custom field titles, and adds rows by
        /// Documentsummary flags. The header and adapter are rebuilt only when DocumentDetail is
        /// non-null, and any exception leaves the list as it was.
        /// </summary>
        public async Task LoadData()
        {
            try
            {
                this.rows = new Dictionary<string, List<ListViewCell>>();
                RegulatoryFormatHelper regulatoryFormatHelper = new RegulatoryFormatHelper();
                var cells1 = new List<ListViewCell>();
                var cells2 = new List<ListViewCell>();
                var cells3 = new List<ListViewCell>();
                var cells4 = new List<ListViewCell>();

                // In search mode savedDoc is never loaded, so it stays null and the cloud icon is
                // chosen below, though that icon is then hidden.
                if (FromEvveDorSearch)
                {
                    cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Manufacturer Group", Value = (DocumentDetail != null && DocumentDetail.manufacturer_name != null) ? DocumentDetail.manufacturer_name : "" });
                    cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Manufacturer", Value = (DocumentDetail != null && DocumentDetail.manufacturer_alias != null) ? DocumentDetail.manufacturer_alias : "" });
                    cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Supplier", Value = (DocumentDetail != null && DocumentDetail.supplier_name != null) ? DocumentDetail.supplier_name : "" });
                    cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Synonyms", Value = (DocumentDetail != null && DocumentDetail.synonyms != null) ? DocumentDetail.synonyms : "" });
                    cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Product Code", Value = (DocumentDetail != null && DocumentDetail.product_code != null) ? DocumentDetail.product_code : "" });
                    cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "CAS #", Value = (DocumentDetail != null && DocumentDetail.cas != null) ? DocumentDetail.cas : "" });
                    cells2.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.SDSInformation, Title = "Revision Date", Value = DocumentDetail != null ? ((DocumentDetail.revision_date != null) ? DocumentDetail.revision_date.Value.ToShortDateString() : "") : "" });
                    cells2.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.SDSInformation, Title = "Language", Value = (DocumentDetail != null && DocumentDetail.language != null) ? DocumentDetail.language : "" });
                    cells2.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.SDSInformation, Title = "Regulatory Format", Value = (DocumentDetail != null && DocumentDetail.regulatory_format != null) ? regulatoryFormatHelper.SetRegualtoryFormat(DocumentDetail.regulatory_format) : "" });
                    cells3.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.Activity, Title = "Last Verified ", Value = DocumentDetail != null ? ((DocumentDetail.last_verified != null) ? DocumentDetail.last_verified.Value.ToShortDateString() : "") : "" });
                }
                else
                {
                    // A null result means the document is not saved on the device; GetDocument and
                    // the icon choice both depend on that.
                    var task = await App.DocumentsRepository.GetDocumentAsync(this.CUID, this.documentId);
                    savedDoc = task;
                    await GetDocument(savedDoc, this.documentId);

                    // The literals are only initial values; GetCustom1 and GetCustom2 supply the
                    // titles actually used for the two custom rows.
                    string custom1 = "Custom 1", custom2 = "Custom 2";
                    custom1 = await GetCustom1();
                    custom2 = await GetCustom2();
                    SaveCustomFields(custom1, custom2);

                    await GetProductSummaryModules();
                    await GetBannedSettings();

                    // Each Documentsummary flag adds at most one row, and the order of these
                    // checks is the order the rows appear in the Product Details section.
                    if (Documentsummary.ViewManufacturer)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Manufacturer Group", Value = (DocumentDetail != null && DocumentDetail.manufacturer_name != null) ? DocumentDetail.manufacturer_name : "" });
                    }
                    if (Documentsummary.ViewManufacturerAlias)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Manufacturer", Value = (DocumentDetail != null && DocumentDetail.manufacturer_alias != null) ? DocumentDetail.manufacturer_alias : "" });
                    }
                    if (Documentsummary.ViewSupplier)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Supplier", Value = (DocumentDetail != null && DocumentDetail.supplier_name != null) ? DocumentDetail.supplier_name : "" });
                    }
                    if (Documentsummary.ViewCAS)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "CAS #", Value = (DocumentDetail != null && DocumentDetail.cas != null) ? DocumentDetail.cas : "" });
                    }
                    if (Documentsummary.ViewUNNA)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "UN/NA #", Value = (DocumentDetail != null && DocumentDetail.unna != null) ? DocumentDetail.unna : "" });
                    }
                    if (Documentsummary.ViewSynonyms)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Synonyms", Value = (DocumentDetail != null && DocumentDetail.synonyms != null) ? DocumentDetail.synonyms : "" });
                    }
                    if (Documentsummary.ViewProductCode)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "Product Code", Value = (DocumentDetail != null && DocumentDetail.product_code != null) ? DocumentDetail.product_code : "" });
                    }
                    if (Documentsummary.ViewUPCCode)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = "UPC Code", Value = (DocumentDetail != null && DocumentDetail.upc_code != null) ? DocumentDetail.upc_code : "" });
                    }
                    if (Documentsummary.ViewCustom1)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = custom1, Value = (DocumentDetail != null && DocumentDetail.custom_field_1 != null) ? DocumentDetail.custom_field_1 : "" });
                    }
                    if (Documentsummary.ViewCustom2)
                    {
                        cells1.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.ProductDetails, Title = custom2, Value = (DocumentDetail != null && DocumentDetail.custom_field_2 != null) ? DocumentDetail.custom_field_2 : "" });
                    }

                    if (Documentsummary.ViewRegulatoryFormat)
                    {
                        cells2.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.SDSInformation, Title = "Regulatory Format", Value = (DocumentDetail != null && DocumentDetail.regulatory_format != null) ? regulatoryFormatHelper.SetRegualtoryFormat(DocumentDetail.regulatory_format) : "" });
                    }
                    // Revision Date is added without a permission check, so the SDS section always
                    // has at least one row.
                    cells2.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.SDSInformation, Title = "Revision Date", Value = DocumentDetail != null ? ((DocumentDetail.revision_date != null) ? DocumentDetail.revision_date.Value.ToShortDateString() : "") : "" });

                    if (Documentsummary.ViewDocumentID)
                    {
                        // When DocumentDetail is null this Value is null rather than an empty
                        // string.
                        cells2.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.SDSInformation, Title = "Document ID", Value = DocumentDetail?.document_id.ToString() });
                    }
                    if (Documentsummary.ViewPrivate)
                    {
                        cells2.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.SDSInformation, Title = "Private", Value = DocumentDetail?.is_private.ToString() });
                    }
                    if (Documentsummary.ViewLanguage)
                    {
                        cells2.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.SDSInformation, Title = "Language", Value = (DocumentDetail != null && DocumentDetail.language != null) ? DocumentDetail.language : "" });
                    }
                    if (Documentsummary.ViewLastChanged)
                    {
                        // The value is the short date, a space, and the first name of whoever
                        // changed it, or empty when there is no date.
                        cells3.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.Activity, Title = "Last Changed", Value = DocumentDetail != null ? ((DocumentDetail.changed_date != null) ? DocumentDetail.changed_date.Value.ToShortDateString() + " " + DocumentDetail.changed_by_first_name : "") : "" });
                    }
                    if (Documentsummary.ViewLastVerified)
                    {
                        cells3.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.Activity, Title = "Last Verified ", Value = DocumentDetail != null ? ((DocumentDetail.last_verified != null) ? DocumentDetail.last_verified.Value.ToShortDateString() : "") : "" });
                    }
                    if (Documentsummary.ViewAddedToEBinder)
                    {
                        cells3.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.Activity, Title = "Added to Ebinder", Value = DocumentDetail != null ? ((DocumentDetail.added_date != null) ? DocumentDetail.added_date.Value.ToShortDateString() + " " + DocumentDetail.added_by : "") : "" });
                    }

                    // Added to Queue is added without a permission check, so the Activity section
                    // always has at least one row in this mode.
                    cells3.Add(new ListViewCell { Header = Adapters.Container.ListViewHeaderAdapter.Header.Activity, Title = "Added to Queue", Value = DocumentDetail != null ? ((DocumentDetail.added_to_queue != null) ? DocumentDetail.added_to_queue.Value.ToShortDateString() + " " + DocumentDetail.added_to_queue_by : "") : "" });
                }

                // With no document, nothing below runs, so the old header and adapter stay on
                // screen.
                if (DocumentDetail != null)
                {
                    libraryId = DocumentDetail.library_id;
                    
                    // The earlier header is removed before a new one is added, so reloads do not
                    // stack headers.
                    if (headerView != null)
                    {
                        DocumentList.RemoveHeaderView(headerView);
                    }

                    libraryId = DocumentDetail.library_id;
                    headerView = LayoutInflater.FromContext(this).Inflate(Resource.Layout.Summaryheader, null);

                    this.CloudDownload = headerView.FindViewById<ImageButton>(Resource.Id.cloud_download);
                    this.SavingProgress = headerView.FindViewById<ProgressBar>(Resource.Id.saving_progress);

                    this.LoadingLayout = headerView.FindViewById<ProgressBar>(Resource.Id.loading);

                    var productName = headerView.FindViewById<TextView>(Resource.Id.product_name);
                    var manufacturerAlias = headerView.FindViewById<TextView>(Resource.Id.manufacturer_alias);

                    LoadingLayout.Visibility = ViewStates.Gone;
                    // A saved document shows ic_download, and tapping it offers removal; an
                    // unsaved one shows ic_cloud, and tapping it saves. The drawable name is also
                    // stored as the tag because SaveOrRemove decides by comparing that tag.
                    var iconDrawable = savedDoc != null ? ic_download : ic_cloud;
                    int imageResource = Resources.GetIdentifier(iconDrawable, "drawable", PackageName);
                    CloudDownload.SetImageResource(imageResource);
                    CloudDownload.SetTag(Resource.Id.cloud_download, iconDrawable);

                    CloudDownload.Visibility = this.FromEvveDorSearch ? ViewStates.Gone : ViewStates.Visible;
                    productName.Text = DocumentDetail.product_name != null ? DocumentDetail.product_name : "";
                    manufacturerAlias.Text = DocumentDetail.manufacturer_alias != null ? DocumentDetail.manufacturer_alias : "";

                    DocumentActionsBtn = headerView.FindViewById<Button>(Resource.Id.view_actions);

                    var view = headerView.FindViewById<Button>(Resource.Id.view_button);

                    SavingProgress.Visibility = ViewStates.Gone;
                   

                    // From search, the actions button shows only when CanSubmitDocument is set,
                    // and its text becomes "Add to eBinder" or "In Your eBinder". OpenActionMenu
                    // dispatches on exactly those texts; any other text opens the overflow menu.
                    if (this.FromEvveDorSearch)
                    {
                        DocumentActionsBtn.Visibility = this.CanSubmitDocument ? ViewStates.Visible : ViewStates.Gone;

                        this.SetDocumentActionText();
                    }

                    // GHS-format documents get a PDF icon on the view button; other formats keep
                    // the layout's default.
                    if (this.DocumentDetail.regulatory_format != null)
                    {
                        if (this.DocumentDetail.regulatory_format.is_ghs_sds)
                        {
                            view.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.ic_pdf_icon, 0, 0, 0);
                        }
                    }

                    // Handlers are attached to the views of the freshly inflated header, so each
                    // reload wires one handler per button rather than adding to the old buttons.
                    DocumentActionsBtn.Click += delegate
                    {
                        OpenActionMenu();
                    };
                    view.Click += (sender, EventArgs) =>
                    {
                        GetPDF();
                    };
                    CloudDownload.Click += delegate
                    {
                        SaveOrRemove();
                    };
                    DocumentList.AddHeaderView(headerView);

                    // The three main sections are added even when empty. Other Versions is added
                    // only when at least one previous version exists.
                    rows.Add(ListViewHeaderAdapter.Header.ProductDetails.ToString(), cells1);
                    rows.Add(ListViewHeaderAdapter.Header.SDSInformation.ToString(), cells2);
                    rows.Add(ListViewHeaderAdapter.Header.Activity.ToString(), cells3);

                    if (DocumentDetail.previous_versions != null)
                    {
                        if (DocumentDetail.previous_versions.Count > 0)
                        {
                            foreach (var data in DocumentDetail.previous_versions)
                            {
                                cells4.Add(new ListViewCell(ListViewHeaderAdapter.Header.OtherVersions, data));
                            }

                            rows.Add(ListViewHeaderAdapter.Header.OtherVersions.ToString(), cells4);
                        }
                    }

                    ListViewItemAdapter itemAdapter = new ListViewItemAdapter(this, this, rows);
                    // The owner is ProductDetails for a scanned document, otherwise EvvedorSearch
                    // when opened from search, otherwise ProductSummary.
                    ListViewHeaderAdapter headerAdapter = new ListViewHeaderAdapter(this, itemAdapter, isScannedDoc ? ListViewHeaderAdapter.AdapterOwner.ProductDetails : this.FromEvveDorSearch ? ListViewHeaderAdapter.AdapterOwner.EvvedorSearch : ListViewHeaderAdapter.AdapterOwner.ProductSummary);
                    foreach (KeyValuePair<string, List<ListViewCell>> entry in rows)
                    {
                        headerAdapter.AddSection(entry.Key, entry.Value);
                    }

                    DocumentList.Adapter = headerAdapter;
                    DocumentList.DividerHeight = 2;
                }

                regulatoryFormatHelper = null;
                cells1 = null;
                cells2 = null;
                cells3 = null;
                cells4 = null;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Sets the search-mode button: the checkbox icon and "In Your eBinder" when already in the
        /// e-binder, otherwise no icon and "Add to eBinder".
        /// </summary>
        private void SetDocumentActionText()
        {
            if (this.InYourEbinder)
            {
                this.SetInYourEbinderIcon();
            }
            else
            {
                DocumentActionsBtn.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
                DocumentActionsBtn.Text = "Add to eBinder";
            }
        }

        /// <summary>
        /// Guarded because the button exists only after LoadData has inflated a header.
        /// </summary>
        private void SetInYourEbinderIcon()
        {
            if (DocumentActionsBtn != null)
            {
                DocumentActionsBtn.Text = "In Your eBinder";

                DocumentActionsBtn.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.checkbox_on_background, 0, 0, 0);
            }
        }

        /// <summary>
        /// Adds the selected documents using the destination fetched earlier and fixed options: no
        /// locations, no user details, not a viewer, search as the source. On success it shows a
        /// count toast, flags the search fragment for refresh, clears the selection and closes this
        /// screen.
        /// </summary>
        private async void AddDocumentToEbinder()
        {
            try
            {
                ShowProgressbar(true);

                await UpdateUserRole();

                EvveDor.Mobile.Models.EvveDorSearch.AddToEbinderParameters selectedOptions = new AddToEbinderParameters
                {
                    all_locations_selected = false,
                    email = null,
                    first_name = null,
                    is_viewer = false,
                    last_name = null,
                    location_Ids = new List<int>(),
                    source_id = DocumentSourceID.Search
                };

                await this.AddDocumentHelper.AddDocumentToEbinder(selectedOptions, this.destination);

                ShowProgressbar(false);
                var all = "";
                // The suffix follows the count: one id gives "Added 1 document.", three ids give
                // "Added 3 documents."
                if (this.AddDocumentHelper.SelectedDocumentIds.Count > 1)
                {
                    all = " documents.";
                }
                else
                {
                    all = " document.";
                }
                Toast.MakeText(this, "Added " + this.AddDocumentHelper.SelectedDocumentIds.Count + all, ToastLength.Short).Show();
                EvveDorSearchFragment.RequireRefresh = true;
                this.AddDocumentHelper.SelectedDocumentIds = new HashSet<int>();

                this.Finish();
            }
            catch (WebException e)
            {
                ShowProgressbar(false);
                new ExceptionHandler().HandleException(this, e);
            }
            catch (Exception)
            {
                ShowProgressbar(false);
            }
        }

        /// <summary>
        /// Online only. It selects just this document, refreshes the role, fetches the destination,
        /// and asks AddDocumentHelper which workflow applies. The location scenario opens
        /// SelectLocationsActivity with the ids as JSON; any other scenario adds directly.
        /// </summary>
        private async void AddSelectedDocuments()
        {
            if (!this.CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            try
            {
                ShowProgressbar(true);

                // The selection is replaced, not extended, so only this document is ever submitted
                // from here.
                this.AddDocumentHelper.SelectedDocumentIds = new HashSet<int> { this.documentId };

                await UpdateUserRole();

                SettingsService service = new SettingsService();
                destination = await service.GetDocumentDestination(APIID, APIKEY);

                var scenario = await this.AddDocumentHelper.EvvedorSearchScenario(this.CurrentUser.UserRole.permissions, this.CurrentUser.IsViewer);

                ShowProgressbar(false);

                if (scenario == AddDocumentHelper.WorkFlowScenario.OpenLocation)
                {
                    var intent = new Intent(this, typeof(SelectLocationsActivity));
                    intent.PutExtra("SelectedDocumentIds", JsonConvert.SerializeObject(this.AddDocumentHelper.SelectedDocumentIds));
                    intent.PutExtra("ActivityCaller", 1);
                    StartActivity(intent);
                }
                else
                {
                    // AddDocumentToEbinder is async void, so this call returns at its first await,
                    // and the event below is saved without waiting for the add to finish.
                    AddDocumentToEbinder();
                }

                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = this.CheckNetworkConnectivity(), PageId = 5, TrackingEventId = 33 });
            }
            catch (WebException e)
            {
                ShowProgressbar(false);
                new ExceptionHandler().HandleException(this, e);
            }
            catch (Exception)
            {
                ShowProgressbar(false);
            }
        }

        /// <summary>
        /// Routes a tap on the header's actions button by its text; the strings must match those
        /// set by SetDocumentActionText and SetInYourEbinderIcon exactly.
        /// </summary>
        private void OpenActionMenu()
        {
            if (DocumentActionsBtn.Text == "In Your eBinder")
            {
                Refresh();
            }
            else if (DocumentActionsBtn.Text == "Add to eBinder")
            {
                AddSelectedDocuments();
            }
            else
            {
                DisplayDocumentActions();
            }
        }

        /// <summary>
        /// Switches to the e-binder copy of this document. If the document lacks
        /// access_to_ebinder_document_id, a dialog is shown instead. Otherwise, online only, it
        /// rechecks the role and starts a new summary for ebinder_document_id before finishing this
        /// one. The new intent has no FromEvveDorSearch extra, so the new screen loads in e-binder
        /// mode.
        /// </summary>
        public async void Refresh()
        {
            try
            {
                if (this.DocumentDetail != null && !this.DocumentDetail.access_to_ebinder_document_id)
                {
                    var dialog = new DialogFragmentHelper(this) { DialogID = 42 };
                    dialog.Show(this.SupportFragmentManager, null);
                }
                else
                {
                    if (!this.CheckNetworkConnectivity())
                    {
                        Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                    }
                    else
                    {
                        ShowProgressbar(true);

                        if (!this.CheckNetworkConnectivity())
                        {
                            Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                        }
                        else
                        {
                            await UpdateUserRole();
                            Permissions.Indexing.DocumentSummary documentsummary = new Permissions.Indexing.DocumentSummary(this.CurrentUser.UserRole.permissions);
                            // Only viewers are blocked, and only when their role lacks summary
                            // access; other role types pass regardless of that flag.
                            if (this.CurrentUser.UserRole.type == Role.RoleType.Viewer && !documentsummary.DocumentSumamryAccess)
                            {
                                Toast.MakeText(this, "You have lost access to this screen. Please contact an administrator for assistance.", ToastLength.Long).Show();
                                this.ShowProgressbar(false);
                                return;
                            }

                            var intent = new Intent(this, typeof(ProductSummaryActivity));
                            intent.PutExtra("documentID", this.DocumentDetail.ebinder_document_id);
                            StartActivity(intent);
                            this.Finish();

                            ShowProgressbar(false);
                        }
                    }
                }
                App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = CheckNetworkConnectivity(), PageId = 5, TrackingEventId = 34 });
            }
            catch (Exception)
            {
                ShowProgressbar(false);
            }
        }

        /// <summary>
        /// After CheckPermission, if either storage permission is still in permissionsToRequest, it
        /// requests them and records that a result is pending. Otherwise it proceeds at once,
        /// opening the PDF when viewPDF is true and saving the document when it is false.
        /// </summary>
        private void MakePermissionRequest(bool viewPDF)
        {
            CheckPermission();

            if (permissionsToRequest.Contains(Android.Manifest.Permission.ReadExternalStorage) || permissionsToRequest.Contains(Android.Manifest.Permission.WriteExternalStorage))
            {
                waitingForPermission = PlatformChecks.RequestPermissions(this, permissionsToRequest.ToArray(), 101);
            }
            else
            {
                if (viewPDF)
                {
                    (new PDF(this, libraryId)).DownloadPDF(PdfDownloadListener.FileDownloadCaller.ProductSummary);
                }
                else
                {
                    SaveToDevice();
                }
            }
        }

        /// <summary>
        /// Shares the document link through the system chooser as plain text. Nothing is shared
        /// when URLLinkSetting is null. The tracking event is saved in every case, including
        /// failures, which are shown as a toast.
        /// </summary>
        private void OpenShareUrlChooser()
        {
            try
            {
                if (CurrentUser.URLLinkSetting != null)
                {
                    var intent = new Intent();
                    var documentVersionHelper = new DocumentVersionHelper(DocumentDetail);
                    var urlToSend = documentVersionHelper.GetUrlLink(CurrentUser.URLLinkSetting.account_guid, CurrentUser.URLLinkSetting.ProductSummaryUrlVersionDisplay, CurrentUser.URLLinkSetting.product_summary_url_link);
                    intent.SetAction(Intent.ActionSend);
                    intent.PutExtra(Android.Content.Intent.ExtraText, urlToSend);
                    intent.SetType("text/plain");
                    StartActivity(Intent.CreateChooser(intent, "Share Via"));
                }
            }
            catch (ActivityNotFoundException e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Short).Show();
            }
            catch (Exception e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Short).Show();
            }

            App.EventRepository.SaveEventAsync(new EventTracker { datetime = DateTime.UtcNow, Online = this.CheckNetworkConnectivity(), PageId = 5, TrackingEventId = 12 });
        }

        /// <summary>
        /// The intent extras must be read before LoadData because it branches on FromEvveDorSearch
        /// and, in that mode, relies on the deserialized DocumentDetail. AddDocumentHelper is
        /// created only after LoadData, so add actions work once OnCreate has finished.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            ShowProgressbar(true);
            try
            {
                base.OnCreate(savedInstanceState);

                documentService = new DocumentService(this.APIID, this.APIKEY);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);
                SetContentView(Resource.Layout.DocumentSummary);

                APIID = GetAPIID();
                APIKEY = GetAPIKEY();
                CUID = GetCUID();
                MyEnvironment.Environment = GetEnvironment();
                CurrentUser = GetCurrentUser();
                UserPermissions.CurrentUser = CurrentUser;
                // Each customer user gets a separate folder under the app's files directory;
                // GetPDF falls back to it when the e-binder copy is missing.
                UserFilesPath = FilesDir.AbsolutePath + "/" + CUID.ToString();

                ConnectionToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.connection_toolbar);
                ConnectionToolbar.InflateMenu(Resource.Menu.connectivity);

                ConnectionText = ConnectionToolbar.FindViewById<TextView>(Resource.Id.connection_text);
                // The connection bar starts visible only when offline, and its text is set for
                // that case.
                ConnectionToolbar.Visibility = CheckNetworkConnectivity() ? ViewStates.Gone : ViewStates.Visible;
                if (ConnectionToolbar.Visibility == ViewStates.Visible && !CheckNetworkConnectivity())
                {
                    ConnectionText.Text = "Connection Offline";
                }

                DocumentList = FindViewById<ListView>(Resource.Id.documentSummary_layout);
                this.Documentsummary = new Permissions.Indexing.DocumentSummary(this.CurrentUser.UserRole.permissions);

                documentId = Intent.GetIntExtra("documentID", 0);
                isScannedDoc = Intent.GetBooleanExtra("IsScannedDocument", false);
                if (isScannedDoc)
                    Title = "Product Details";
                FromEvveDorSearch = Intent.GetBooleanExtra("FromEvveDorSearch", false);
                CanSubmitDocument = Intent.GetBooleanExtra("CanSubmitDocument", false);
                // From search, the document arrives as JSON in the "DocumentDetail" extra. A
                // missing extra leaves DocumentDetail null, and LoadData then shows no header.
                if (FromEvveDorSearch)
                {
                    this.InYourEbinder = Intent.GetBooleanExtra("InYourEbinder", false);
                    DocumentDetail = JsonConvert.DeserializeObject<Document>(Intent.GetStringExtra("DocumentDetail"));
                    Title = "SDS Details";
                }

                await this.LoadData();


                // Search views log a tracking event; e-binder views save a product-summary view
                // record instead.
                if (FromEvveDorSearch)
                {
                   App.EventRepository.SaveEventAsync(new EventTracker
                    {
                        datetime = DateTime.UtcNow,
                        Online = CheckNetworkConnectivity(),
                        PageId = 28,
                        TrackingEventId = 31
                    });
                }
                else
                    await SaveProductSummaryEvent();
                
                this.AddDocumentHelper = new AddDocumentHelper(this.APIID, this.APIKEY, this.CurrentUser);
                ShowProgressbar(false);
            }
            catch (Exception)
            {
                ShowProgressbar(false);
            }
        }

        /// <summary>
        /// Every options item, including the home/up arrow, closes this screen.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            this.Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// When the connection drops and the offline dialog has not been closed, it shows the bar,
        /// reloads from local data and shifts the list up. When the connection returns after that
        /// dialog was closed, it reloads and shows the bar with a callback that later hides it. All
        /// other combinations do nothing.
        /// </summary>
        private async void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            //Network connection lost
            if (!CheckNetworkConnectivity() && !offlineDialogClosed)
            {
                ShowConnectionToolbar(this, ConnectionToolbar, ConnectionText);
                await LoadData();
                ReSetScrollViewMargin();
            }
            //Connected to network
            else
            {
                if (CheckNetworkConnectivity() && offlineDialogClosed)
                {
                    await LoadData();
                    ShowConnectionToolbar(this, ConnectionToolbar, ConnectionText, false, HideConnectionToolbar);
                }
            }
        }

        /// <summary>
        /// Publishes the instance and starts listening for network changes. A pending
        /// requiresRefresh closes the screen right away.
        /// </summary>
        protected override void OnStart()
        {
            try
            {
               
                base.OnStart();
                productSummaryActivity = this;
                RegisterNetworkMonitor(OnNetworkStatusChanged);
                if (requiresRefresh)
                {
                    EvveDorSearchFragment.RequireRefresh = true;
                    requiresRefresh = false;
                    Finish();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The request code is not checked; waitingForPermission ties this result to
        /// MakePermissionRequest. A toast is shown for each denied storage permission. The pending
        /// action runs only when the first entry is a storage permission and it was granted, so
        /// write granted and read denied shows one toast and still proceeds.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (waitingForPermission)
            {
                waitingForPermission = false;
                for (var i = 0; i < permissions.Length; i++)
                {
                    if (permissions[i] == Android.Manifest.Permission.WriteExternalStorage || permissions[i] == Android.Manifest.Permission.ReadExternalStorage)
                    {
                        if (grantResults[i] == Android.Content.PM.Permission.Denied)
                        {
                            Toast.MakeText(this, storagePermissionmessage, ToastLength.Short).Show();
                        }
                    }
                }
                if (permissions.Length > 0 && grantResults.Length > 0 && (permissions[0] == Android.Manifest.Permission.WriteExternalStorage || permissions[0] == Android.Manifest.Permission.ReadExternalStorage))
                {
                    if (grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        // openPDF was set by GetPDF (true) or SaveOrRemove (false) before the
                        // request, so it picks which action the grant resumes.
                        if (openPDF)
                        {
                            (new PDF(this, libraryId)).DownloadPDF(PdfDownloadListener.FileDownloadCaller.ProductSummary);
                        }
                        else
                        {
                            SaveToDevice();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors OnStart: clears the static reference, stops network monitoring, and resets
        /// offlineDialogClosed for the next start.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                base.OnStop();
                offlineDialogClosed = false;
                productSummaryActivity = null;
                UnRegisterNetworkMonitor(OnNetworkStatusChanged);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnResume()
        {
            try
            {
                base.OnResume();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens inventory for this document. The role is refreshed first so access reflects
        /// current permissions. Offline use is allowed only when the document is saved on the
        /// device, and the intent tells InventoryActivity whether it is.
        /// </summary>
        private async void OpenInventory()
        {
            await UpdateUserRole();
            hasInventoryAccess = HasInventoryModuleAccess();

            if (!CheckNetworkConnectivity() && savedDoc == null)
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }
            if (!hasInventoryAccess)
            {
                Toast.MakeText(this, "You do not have access to Inventory. Please contact your administrator for assistance. ", ToastLength.Long).Show();
                return;
            }

            var intent = new Intent(this, typeof(InventoryActivity));
            intent.PutExtra("documentID", this.documentId);
            intent.PutExtra("savedDoc", savedDoc != null);
            StartActivity(intent);
        }

        /// <summary>
        /// The role is refreshed and label access rechecked here, because permissions may have
        /// changed since the menu item was made visible.
        /// </summary>
        private async void DisplayGeneratelabels()
        {
            await UpdateUserRole();

            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                return;
            }

            var labels = new Labels(CurrentUser.UserRole.permissions);
            if (!labels.Access())
            {
                Toast.MakeText(this, "You do not have access to this feature. Please contact your administrator for assistance.", ToastLength.Long).Show();
                return;
            }

            Intent intent = new Intent(this, typeof(GenerateLabelsActivity));
            intent.PutExtra("documentID", this.documentId);
            StartActivity(intent);
        }

        /// <summary>
        /// Posted to the UI thread because it can be reached from the timer callback. The list's
        /// bottom margin is 150 while the connection bar is visible and 0 otherwise. The cast
        /// requires the list's parent to supply FrameLayout parameters.
        /// </summary>
        private void ReSetScrollViewMargin()
        {
            RunOnUiThread(() =>
            {
                var toolbarVisibility = ConnectionToolbar.Visibility == ViewStates.Visible;
                var layout = (FrameLayout.LayoutParams)DocumentList.LayoutParameters;
                layout.BottomMargin = toolbarVisibility ? 150 : 0;
                DocumentList.LayoutParameters = layout;
            });
        }

        /// <summary>
        /// A null or empty string gives null. Any other string is parsed with Convert.ToDateTime
        /// using the current culture, so unparseable text throws a FormatException to the caller.
        /// </summary>
        public DateTime? ResolveDate(string date)
        {
            if (!String.IsNullOrEmpty(date))
            {
                return Convert.ToDateTime(date);
            }

            return null;
        }

        /// <summary>
        /// Shows a failure toast on the UI thread, restores the download icon in place of the
        /// saving progress, and asks the e-binder list to redraw.
        /// </summary>
        public void RemoveProgressBar()
        {
            RunOnUiThread(() =>
            {
                Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Short).Show();
            });

            HideShowProgress(false, this, CloudDownload, SavingProgress, true);
            UpdateEbinderDocumentStatus(false, false, true);
        }

        /// <summary>
        /// Dialog click handler that deletes the saved copy through a new DocumentsManager kept in
        /// DocumentHelper, then refreshes the e-binder list. The screen closes afterwards when
        /// offline or when SelectedOffline is set.
        /// </summary>
        public async void RemoveFromDevice(object sender, DialogClickEventArgs e)
        {
            try
            {
                DocumentHelper = new DocumentsManager(this, DocumentDetail.document_id, SavingProgress, CloudDownload, libraryId: DocumentDetail.library_id);
                await DocumentHelper.Delete(PdfDownloadListener.FileDownloadCaller.ProductSummary);

                UpdateEbinderDocumentStatus(false, false, true);

                if (!CheckNetworkConnectivity() || SelectedOffline)
                {
                    Finish();
                }
            }
            catch (SystemException)
            {
                HideShowProgress(false, this, CloudDownload, SavingProgress, true);
            }
        }

        /// <summary>
        /// Writes a local view record for documentId with the current role id and a local timestamp
        /// in year-month-day T hour:minute:second.millisecond form. Any failure is ignored so
        /// viewing the page is never blocked.
        /// </summary>
        private async Task SaveProductSummaryEvent()
        {
            try
            {
                ProductSummaryViewRepository productSummaryViewRepository = new ProductSummaryViewRepository();
                var database_event = new ProductSummaryView();
                database_event.CustomerUserID = CUID;
                database_event.EmployeeID = 0;
                database_event.RoleID = CurrentUser.UserRole.id;
                database_event.SessionID = "";
                database_event.UserDocumentID = documentId;
                database_event.ViewDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff");

                await productSummaryViewRepository.SaveEventAsync(database_event);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Does nothing unless a save or remove has created DocumentHelper; otherwise it stops that
        /// operation's progress and refreshes the e-binder list.
        /// </summary>
        public async void StopSaveProgress()
        {
            if (DocumentHelper != null)
            {
                await DocumentHelper.StopSaveProgress(PdfDownloadListener.FileDownloadCaller.ProductSummary);

                UpdateEbinderDocumentStatus(false, true, false);
            }
        }

        /// <summary>
        /// Acts on the icon tag set by LoadData. ic_cloud saves, online only, going through the
        /// permission check on API 23 and later. ic_download opens a confirmation dialog for
        /// removal. openPDF is cleared first so a later permission grant saves instead of opening
        /// the PDF.
        /// </summary>
        private void SaveOrRemove()
        {
            var tag = CloudDownload.GetTag(Resource.Id.cloud_download).ToString();
            openPDF = false;
            if (tag == ic_cloud)
            {
                if (!CheckNetworkConnectivity())
                {
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                    return;
                }
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                {
                    this.MakePermissionRequest(false);
                }
                else
                {
                    this.SaveToDevice();
                }
            }

            if (tag == ic_download)
            {
                DialogFragmentHelper dialog = new DialogFragmentHelper(this) { DialogID = 20, ProductSummary = true };
                dialog.Show(this.SupportFragmentManager, null);
            }
        }

        /// <summary>
        /// Ensures the download-options repository exists, then starts the save through a new
        /// DocumentsManager kept in DocumentHelper. On a WebException it restores the icon, clears
        /// downloadingDocument and reports the error.
        /// </summary>
        private async void SaveToDevice()
        {
            try
            {
                if (App.DownloadOptionsRepository == null)
                {
                    App.DownloadOptionsRepository = new DownloadOptionsRepository();
                }
                DocumentHelper = new DocumentsManager(this, DocumentDetail.document_id, SavingProgress, CloudDownload);
                await DocumentHelper.Save(PdfDownloadListener.FileDownloadCaller.ProductSummary);
            }
            catch (WebException e)
            {
                HideShowProgress(false, this, CloudDownload, SavingProgress, true);
                downloadingDocument = false;

                new ExceptionHandler().HandleException(this, e);
            }
        }

        private void UpdateEbinderDocumentStatus(bool show, bool saved, bool isRemoval = false)
        {
            // Each link in the chain to the e-binder filter adapter is null-checked, so nothing
            // happens when that fragment is not alive; the redraw is posted to the UI thread.
            RunOnUiThread(() => { EvveDor.Mobile.SydneyAndroid.Fragments.EbinderFragment.ebinderFragment?.EbinderCardsFragment?.EbinderFilterAdapter?.NotifyDataSetChanged(); });
        }

        /// <summary>
        /// Swaps the shown document with a chosen previous version. The current document is turned
        /// into a listing and added, the chosen listing is removed, its fields are copied into
        /// DocumentDetail, and the list is re-sorted. The ids are updated and LoadData rebuilds the
        /// screen. In e-binder mode that rebuild refetches by the new documentId.
        /// </summary>
        public async void UpdatePreviousVersions(PreviousVersionListing selectedVersion)
        {
            if (DocumentDetail != null)
            {
                PreviousVersionListing newPreviousVersion = new PreviousVersionListing
                {
                    document_id = DocumentDetail.document_id,
                    revision_date = DocumentDetail.revision_date,
                    library_id = DocumentDetail.library_id,
                    in_ebinder = DocumentDetail.in_ebinder,
                    regulatory_format = new RegulatoryFormat(),
                    product_id = DocumentDetail.product_id,
                    manufacturer_name = DocumentDetail.manufacturer_name,
                    manufacturer_name_alias = DocumentDetail.manufacturer_alias,
                    supplier_name = DocumentDetail.supplier_name,
                    language = DocumentDetail.language,
                    product_name = DocumentDetail.product_name,
                    cas = DocumentDetail.cas,
                    last_verified = DocumentDetail.last_verified,
                    product_code = DocumentDetail.product_code,
                    synonyms = DocumentDetail.synonyms,
                    ebinder_document_id = DocumentDetail.ebinder_document_id,
                    
                };
                // The regulatory flags are copied into the listing's own new object, so the
                // listing does not share state with DocumentDetail's format.
                if (DocumentDetail.regulatory_format != null)
                {
                    newPreviousVersion.regulatory_format.is_canadian_whmis = DocumentDetail.regulatory_format.is_canadian_whmis;
                    newPreviousVersion.regulatory_format.is_eu_msds = DocumentDetail.regulatory_format.is_eu_msds;
                    newPreviousVersion.regulatory_format.is_ghs_sds = DocumentDetail.regulatory_format.is_ghs_sds;
                    newPreviousVersion.regulatory_format.is_other = DocumentDetail.regulatory_format.is_other;
                    newPreviousVersion.regulatory_format.is_us_ansi = DocumentDetail.regulatory_format.is_us_ansi;
                }

                DocumentDetail.previous_versions.Add(newPreviousVersion);
                DocumentDetail.previous_versions.Remove(selectedVersion);

                DocumentDetail.document_id = selectedVersion.document_id;
                DocumentDetail.revision_date = selectedVersion.revision_date;
                DocumentDetail.library_id = selectedVersion.library_id;
                DocumentDetail.in_ebinder = selectedVersion.in_ebinder;
                // A fresh object is used so DocumentDetail does not share the chosen listing's
                // regulatory format instance.
                DocumentDetail.regulatory_format = new RegulatoryFormat();
                DocumentDetail.regulatory_format.is_canadian_whmis = selectedVersion.regulatory_format.is_canadian_whmis;
                DocumentDetail.regulatory_format.is_eu_msds = selectedVersion.regulatory_format.is_eu_msds;
                DocumentDetail.regulatory_format.is_ghs_sds = selectedVersion.regulatory_format.is_ghs_sds;
                DocumentDetail.regulatory_format.is_other = selectedVersion.regulatory_format.is_other;
                DocumentDetail.regulatory_format.is_us_ansi = selectedVersion.regulatory_format.is_us_ansi;
                DocumentDetail.product_id = selectedVersion.product_id;
                DocumentDetail.manufacturer_name = selectedVersion.manufacturer_name;
                DocumentDetail.manufacturer_alias = selectedVersion.manufacturer_name_alias;
                DocumentDetail.supplier_name = selectedVersion.supplier_name;
                DocumentDetail.language = selectedVersion.language;
                DocumentDetail.product_name = selectedVersion.product_name;
                DocumentDetail.cas = selectedVersion.cas;
                DocumentDetail.last_verified = selectedVersion.last_verified;
                DocumentDetail.product_code = selectedVersion.product_code;
                DocumentDetail.synonyms = selectedVersion.synonyms;
                DocumentDetail.ebinder_document_id = selectedVersion.ebinder_document_id;

                // Sorted newest revision first; listings with no revision date compare lowest and
                // so end up last.
                DocumentDetail.previous_versions = DocumentDetail.previous_versions.OrderByDescending(doc => doc.revision_date).ToList();

                this.documentId = DocumentDetail.document_id;
                this.libraryId = DocumentDetail.library_id;
                this.InYourEbinder = selectedVersion.in_ebinder;

                await LoadData();
            }
        }
    }
}
