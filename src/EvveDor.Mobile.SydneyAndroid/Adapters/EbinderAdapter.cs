/*
 * Shows a list of documents as cards and handles what users do on each card: selecting, opening,
 * viewing a PDF, and saving a copy to the device or removing it. OnBindViewHolder hands each row
 * to BindCardText. BindCardText fills the card, waits for the local repository to say whether a
 * saved copy exists, and stores the document id, library id, position and saved flag as view tags.
 * The click handlers read those tags back into the Selected* properties, and DownloadPDF,
 * SaveToDevice and RemoveFromDevice then use those properties, so a click must come before any of
 * those three calls. Selection state is shared with the activity through EbinderCards, CardData
 * and the pending add/remove lists. SelectAll and UpdateSelectedCount keep the Select All /
 * Deselect All title, the selected count toast and the tracking events in step.
 */
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    /// <summary>
    /// Single-view-type adapter whose rows are document cards; the activity (MyContext) owns the
    /// shared selection and sync state that the adapter reads and updates.
    /// </summary>
    public class EbinderAdapter : RecyclerView.Adapter
    {
        #region Fields

        /// <summary>
        /// Label shown on the fragment's SelectAll control, rewritten by UpdateSelectAll;
        /// UpdateSelectedCount compares it with the exact literals "Select All" and "Deselect All",
        /// so the text must match in both places.
        /// </summary>
        public string selectAllTitle = "Select All";
        /// <summary>
        /// Holds the most recently constructed adapter; each new instance replaces the previous one
        /// in its constructor.
        /// </summary>
        public static EbinderAdapter ebinderAdapter;
        Document document;
        /// <summary>
        /// Card holder found by SaveToDevice or RemoveFromDevice; the error paths and
        /// RemoveProgressBar reuse it to hide that card's progress.
        /// </summary>
        EbinderCardViewHolder holder;

        /// <summary>
        /// Deselected count taken by SelectAll before it marks cards; UpdateSelectAll shows it in
        /// the toast only when selectionUpdated is set.
        /// </summary>
        public int deSelectedCount;
        int selectedCount;
        /// <summary>
        /// Set by UpdateSelectedCount after a single checkbox change outside a new search; the next
        /// toast in UpdateSelectAll reads it and then clears it.
        /// </summary>
        bool selectionUpdated;

        #endregion Fields

        #region Properties

        DocumentsManager DocumentManager { get; set; }
        public List<Document> EbinderData { get; set; }
        public EbinderFragment EbinderFragment { get; set; }
        View ItemView { get; set; }
        /// <summary>
        /// Row position read from the progress bar tag on a cloud/download click and used to find
        /// the row's holder when saving or removing.
        /// </summary>
        int SelectedItemPosition { get; set; }
        NavigationDrawerActivity MyContext { get; set; }
        /// <summary>
        /// Document and library ids of the card last clicked; DownloadPDF and RemoveFromDevice take
        /// no ids and rely on these values.
        /// </summary>
        int SelectedDocumentId { get; set; }
        string SelectedLibraryId { get; set; }
        ImageButton SelectedDoumentIcon { get; set; }
        ProgressBar SelectedProgressBar { get; set; }
        /// <summary>
        /// Holder most recently built by OnCreateViewHolder.
        /// </summary>
        EbinderCardViewHolder EbinderCardViewHolder { get; set; }

        #endregion Properties

        /// <summary>
        /// Copies the incoming collection into its own list, so later changes to the caller's
        /// collection do not change the adapter. It loads the current user if needed and hands the
        /// list to the activity's EbinderCards.
        /// </summary>
        public EbinderAdapter(NavigationDrawerActivity context, ICollection<Document> ebinderData, EbinderFragment ebinderFragment)
        {
            MyContext = context;
            EbinderData = ebinderData.ToList();
            EbinderFragment = ebinderFragment;
            ebinderAdapter = this;
            document = new Document();

            // CurrentUser is needed later for the banned icon check and the role check in
            // OnCardItemClick.
            if (MyContext.CurrentUser == null)
            {
                MyContext.CurrentUser = MyContext.GetCurrentUser();
            }

            MyContext.EbinderCards.Add(EbinderData);
        }

        /// <summary>
        /// Appends documents without removing duplicates, passes the grown list to EbinderCards
        /// again, then refreshes every row.
        /// </summary>
        public void AddDocument(ICollection<Document> documents)
        {
            foreach (Document d in documents)
            {
                EbinderData.Add(d);
            }

            MyContext.EbinderCards.Add(EbinderData);

            // Posting to the UI thread lets this method be called from background work, because
            // RecyclerView must be notified on the UI thread.
            MyContext.RunOnUiThread(() =>
            {
                NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Starts from saved or unsaved and overrides that only while a batch is running. For
        /// example, saved=false, docId 5 in documentToAdd and downloadingDocuments true gives
        /// saving. A saved doc that is pending removal while removingDocuments is true gives
        /// removing. Both branches cannot apply at once, since they need opposite saved values.
        /// </summary>
        private void DetermineDocumentStatus(EbinderCardViewHolder viewHolder, bool saved, int docId)
        {
            viewHolder.DocumentStatus = saved ? EbinderCardViewHolder.Status.saved : EbinderCardViewHolder.Status.unsaved;

            //If user has selected for syncing, compare document id to id in lists
            bool savingToMobile = MyContext.documentToAdd.Any(x => x.ID == docId);
            // documentToAdd holds SelectedItemData matched by ID, while documentToRemove holds
            // plain ids.
            bool removingFromMobile = MyContext.documentToRemove.Contains(docId);

            //If the user has selected a document for syncing and this fragment gets loaded while its downloading, show progress
            if (savingToMobile && !saved && MyContext.downloadingDocuments)
            {
                viewHolder.DocumentStatus = EbinderCardViewHolder.Status.saving;
            }

            //If the user has selected to remove a document and this fragement gets loaded while its removing, show progress
            if (removingFromMobile && saved && MyContext.removingDocuments)
            {
                viewHolder.DocumentStatus = EbinderCardViewHolder.Status.removing;
            }
        }

        /// <summary>
        /// Downloads the PDF for the ids stored by the last click; it passes false as the second
        /// argument, while OnPdfClick uses the one-argument overload.
        /// </summary>
        public void DownloadPDF()
        {
            PDF pdf = new PDF
                ((BaseActivity)MyContext, SelectedLibraryId, SelectedDocumentId);

            pdf.DownloadPDF(PdfDownloadListener.FileDownloadCaller.EbinderAdapter, false);
        }

        /// <summary>
        /// Replaces the list with a new one built from documents. If the result is empty, only the
        /// old rows are reported as removed; for example, 12 old rows and an empty input give
        /// NotifyItemRangeRemoved(0, 12). Otherwise every row is refreshed.
        /// </summary>
        public void RefreshDocument(ICollection<Document> documents)
        {
            int currentDocCount = EbinderData.Count;

            EbinderData = new List<Document>();

            foreach (Document d in documents)
            {
                EbinderData.Add(d);
            }

            if (EbinderData.Count > 0)
            {
                MyContext.RunOnUiThread(() =>
                {
                    NotifyDataSetChanged();
                });
            } else
            {
                MyContext.RunOnUiThread(() =>
                {
                    NotifyItemRangeRemoved(0, currentDocCount);
                });
            }
        }

        /// <summary>
        /// Returns the base value, so all rows share one view type and OnCreateViewHolder ignores
        /// viewType.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return base.GetItemViewType(position);
        }

        public override int ItemCount
        {
            get
            {
                return EbinderData.Count;
            }
        }

        /// <summary>
        /// Inflates a card and wires four handlers into the holder, which calls them with its own
        /// views; the holder is also kept in the EbinderCardViewHolder property.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView attaches the row itself.
            ItemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.list_item_ebinder, parent, false);

            EbinderCardViewHolder = new EbinderCardViewHolder(ItemView, OnPdfClick, OnCloudDownloadClick, OnCheckBoxChecked, OnCardItemClick);

            return EbinderCardViewHolder;
        }

        /// <summary>
        /// BindCardText is async void, so this returns as soon as the first await is reached,
        /// before the saved-copy lookup finishes.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as EbinderCardViewHolder;
            var document = EbinderData.ElementAt(position);

            BindCardText(viewHolder, document, position);
        }

        /// <summary>
        /// Sets the text and PDF icon right away, then awaits the repository lookup. After the
        /// await it sets the save/remove icon, status, progress visibility, handler tags, checkbox
        /// state and banned icon, and records the card in EbinderCards. Any exception is swallowed,
        /// which leaves the card partly bound.
        /// </summary>
        async void BindCardText(EbinderCardViewHolder viewHolder, Document document, int position)
        {
            try
            {
                //Bind text and images
                viewHolder.CasNo.Text = document.cas;
                viewHolder.ManufacturerAlias.Text = document.manufacturer_alias;
                viewHolder.ProductName.Text = document.product_name;
                // A missing revision date shows as an empty string instead of throwing on .Value.
                viewHolder.RevisionDate.Text = document.revision_date == null
                                                            ? ""
                                                            : document.revision_date.Value.ToShortDateString();
                viewHolder.SaveRemoveProgress.Visibility = ViewStates.Gone;

                //Set pdf images
                string image = document.regulatory_format == null
                    ? "ic_pdf_sds"
                    : document.regulatory_format.is_ghs_sds
                        ? "ic_pdf_ghs"
                        : "ic_pdf_sds";

                // Looked up by name at runtime, so drawables with these exact names must exist;
                // GetIdentifier returns 0 when none is found.
                int ImageID = MyContext.Resources.GetIdentifier(image, "drawable", MyContext.PackageName);

                viewHolder.PdfIcon.SetImageResource(ImageID);

                Mobile.Models.Database.Documents savedDocument = null;

                // The id is tagged before the await so the check after it can spot rebinding. For
                // example, if the holder is bound to doc 10 and then rebound to doc 22 before doc
                // 10's lookup returns, the tag is 22, and the stale result for 10 is dropped.
                viewHolder.ItemChkbox.SetTag(Resource.Id.table, document.document_id);

                //Check if document has been saved to mobile device and set image value accordingly
                savedDocument = await App.DocumentsRepository.GetDocumentAsync(MyContext.CUID, document.document_id);

                //Holder may have been rebound to another document while the lookup ran
                if (Convert.ToInt32(viewHolder.ItemChkbox.GetTag(Resource.Id.table)) != document.document_id)
                {
                    return;
                }

                // The drawable name is also stored as the button's tag, and OnCloudDownloadClick
                // compares that tag with ic_cloud or ic_download to choose save or remove, so the
                // icon and the tag must change together.
                string downloadImage = savedDocument == null ? MyContext.ic_cloud : MyContext.ic_download;
                int downloadImageId = MyContext.Resources.GetIdentifier(downloadImage, "drawable", MyContext.PackageName);

                viewHolder.Download.SetImageResource(downloadImageId);
                viewHolder.Download.SetTag(Resource.Id.table, downloadImage);
                DetermineDocumentStatus(viewHolder, !(savedDocument == null), document.document_id);

                // The button and the progress bar are never visible at the same time; Invisible
                // keeps the button's layout space while it is hidden.
                viewHolder.Download.Visibility = viewHolder.DocumentStatus == EbinderCardViewHolder.Status.saving ||
                                                    viewHolder.DocumentStatus == EbinderCardViewHolder.Status.removing
                                                        ? ViewStates.Invisible
                                                        : ViewStates.Visible;

                viewHolder.SaveRemoveProgress.Visibility = viewHolder.DocumentStatus == EbinderCardViewHolder.Status.saving ||
                                                    viewHolder.DocumentStatus == EbinderCardViewHolder.Status.removing
                                                        ? ViewStates.Visible
                                                        : ViewStates.Invisible;

                //Set views tags for on item clicked
                viewHolder.PdfIconLayout.SetTag(Resource.Id.Umid, document.library_id);
                viewHolder.SaveRemoveProgress.SetTag(Resource.Id.removeMsds, position);
                // Saved flag read back by OnCheckBoxChecked as a bool.
                viewHolder.ProductName.SetTag(Resource.Id.Preferences, !(savedDocument == null));

                //Set checkbox for checked and not checked
                viewHolder.ItemChkbox.SetOnCheckedChangeListener(null);

                // If no entry has this key, FirstOrDefault returns a default pair with a null
                // Value, and the checkbox is left unchecked.
                var selectedCheckbox = MyContext.CardData.FirstOrDefault(x => x.Key == document.document_id);

                viewHolder.ItemChkbox.Checked = !(selectedCheckbox.Value == null) && selectedCheckbox.Value.Selected ? true : false;
                viewHolder.ItemChkbox.SetTag(Resource.Id.table, document.document_id);

                //Set tag on banned icon
                viewHolder.BannedIcon.SetTag(Resource.Id.Ebinder, document.document_id);

                // Offline, a card without a local copy is hidden, because it could not be opened.
                if (!MyContext.CheckNetworkConnectivity() && savedDocument == null)
                {
                    viewHolder.EbinderCardView.Visibility = ViewStates.Gone;
                }

                if (document == null)
                {
                    viewHolder.EbinderCardView.Visibility = ViewStates.Gone;
                }

                // The helper decides from the document and the current user whether the banned
                // icon shows.
                bool showBannedIcon = BannedDocumentSourceHelper.SetBannedIcon(document, MyContext.CurrentUser);

                viewHolder.BannedIcon.Visibility = showBannedIcon ? ViewStates.Visible : ViewStates.Gone;

                // Each bind adds an entry with the holder, position, saved flag and selection, so
                // the activity can find the card's current holder.
                MyContext.EbinderCards.Add(new EbinderCards
                {
                    DocumentSaved = savedDocument != null ? true : false,
                    Document = document,
                    Holder = viewHolder,
                    Position = position,
                    Selected = !(selectedCheckbox.Value == null) && selectedCheckbox.Value.Selected ? true : false,
                });
                

            } catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Reads the tags into the Selected* properties and takes the document off both pending
        /// lists. Then it branches on the icon tag: the cloud icon starts a save after the network
        /// and permission checks, and the download icon opens dialog 20, which is given this
        /// adapter.
        /// </summary>
        public void OnCloudDownloadClick(ImageButton imgBtn,
                                        CheckBox chkbox,
                                        ProgressBar progress,
                                        LinearLayout pdfLayout)
        {
            string imgTag = imgBtn.GetTag(Resource.Id.table).ToString();
            SelectedDocumentId = Convert.ToInt32(chkbox.GetTag(Resource.Id.table));
            SelectedItemPosition = Convert.ToInt32(progress.GetTag(Resource.Id.removeMsds));
            SelectedLibraryId = pdfLayout.GetTag(Resource.Id.Umid).ToString();

            //Build the model to find/remove the document from item selected lists
            SelectedItemData DocumentToRemove = new SelectedItemData() { ID = SelectedDocumentId,
                                                                            Name = EbinderData.First(x => x.document_id == SelectedDocumentId).product_name };

            MyContext.documentToAdd.Remove(DocumentToRemove);
            MyContext.documentToRemove.Remove(SelectedDocumentId);

            //Document has not been saved to the device
            if (imgTag == MyContext.ic_cloud)
            {
                if (!MyContext.CheckNetworkConnectivity())
                {
                    Toast.MakeText(MyContext, "No Internet Connection", ToastLength.Long).Show();
                    return;
                }

                // Runtime permission checks only exist from API 23; below that, only
                // permissionsToRequest is checked.
                if ((int)Build.VERSION.SdkInt >= 23)
                {
                    MyContext.CheckPermission();
                }

                //Check if any read write permissions were denied, cannot save/delete document without these permissions
                if (MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.ReadExternalStorage)
                    || MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.WriteExternalStorage))
                {
                    //Request permissions, if they are granted document will be saved/removed/synced
                    MyContext.MakePermissionRequest(false,
                                BaseActivity.StoragePermissionRequest.EbinderAdapter,
                                MyContext.permissionsToRequest);
                }
                else
                {
                    SaveToDevice(SelectedDocumentId);
                }
            }
            else if (imgTag == MyContext.ic_download)
            {
                //Document has been saved to mobile device, ask to remove
                DialogFragmentHelper alert = new DialogFragmentHelper(MyContext)
                {
                    EbinderAdapter = this,
                    DialogID = 20
                };

                alert.Show(MyContext.SupportFragmentManager, null);
            }
        }

        /// <summary>
        /// Shows a loading bar and makes sure every exit hides it, including the early returns and
        /// the catch. Offline, only documents with a saved copy open. The role is refreshed,
        /// viewers without summary access are stopped with a toast, and everyone else opens
        /// ProductSummaryActivity with the document id.
        /// </summary>
        public async void OnCardItemClick(CheckBox chkbox)
        {
            MyContext.ShowProgressbar(true, "", "Loading...");

            try
            {
                int documentId = Convert.ToInt32(chkbox.GetTag(Resource.Id.table));

                if (!MyContext.CheckNetworkConnectivity())
                {
                    //No connection can only open documents that are saved on the mobile device
                    Mobile.Models.Database.Documents savedDoc = await App.DocumentsRepository.GetDocumentAsync(MyContext.CUID, documentId);

                    if (savedDoc == null)
                    {
                        MyContext.ShowProgressbar(false, "", "Loading...");
                        return;
                    }
                }

                // The role is refreshed before it is read, so the permission check uses current
                // data.
                await MyContext.UpdateUserRole();

                DocumentSummary docSummary = new DocumentSummary(MyContext.CurrentUser.UserRole.permissions);
                bool isViewer = MyContext.CurrentUser.UserRole.type == Role.RoleType.Viewer;
                bool docSummAccess = docSummary.DocumentSumamryAccess;

                //Check if user is online and if viewer has access
                if (isViewer && !docSummAccess)
                {
                    Toast.MakeText(MyContext, "You have lost access to this screen. Please contact an administrator for assistance.", ToastLength.Long).Show();
                    MyContext.ShowProgressbar(false, "", "Loading...");
                    return;
                }

                var intent = new Android.Content.Intent(MyContext, typeof(ProductSummaryActivity));
                intent.PutExtra("documentID", documentId);
                MyContext.StartActivity(intent);
                MyContext.OverridePendingTransition(Resource.Animation.animation_enter, Resource.Animation.animation_leave);
                MyContext.ShowProgressbar(false, "", "Loading...");
            }
            catch (Exception ex)
            {
                MyContext.ShowProgressbar(false, "", "Loading...");
            }
        }

        /// <summary>
        /// Reads the id and saved flag that BindCardText tagged, updates the fragment's add/remove
        /// lists and the card's selection in EbinderCards, then recalculates the Select All title.
        /// Errors are swallowed.
        /// </summary>
        public void OnCheckBoxChecked(CheckBox chkbox, TextView product)
        {
            try
            {
                //Get document id and whether or not document has been saved to the mobile device
                int docId = Convert.ToInt32(chkbox.GetTag(Resource.Id.table));
                bool saved = Convert.ToBoolean(product.GetTag(Resource.Id.Preferences));

                //Add/Remove documents from destionation lists
                EbinderFragment.AddRemoveDocument(chkbox.Checked, docId, saved);

                MyContext.EbinderCards.MarkCardSelected(EbinderData.FirstOrDefault(x => x.document_id == docId), saved, chkbox.Checked);

                UpdateSelectedCount();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Offline, or when SelectedOffline is set, it opens the copy saved in UserFilesPath and
        /// does nothing if the file is missing. Online, it deletes any cached file in
        /// EbinderFilesPath and downloads again after the storage permission check. Saved copies
        /// and cached copies live in separate folders.
        /// </summary>
        public void OnPdfClick(LinearLayout pdfLayout, CheckBox chkbox)
        {
            try
            {
                SelectedLibraryId = pdfLayout.GetTag(Resource.Id.Umid).ToString();
                SelectedDocumentId = Convert.ToInt32(chkbox.GetTag(Resource.Id.table));

                string path = "";

                string fileName = SelectedLibraryId + ".pdf";

                if (!MyContext.CheckNetworkConnectivity() || MyContext.SelectedOffline)
                {
                    path = Path.Combine(MyContext.UserFilesPath, fileName);
                    var file = new Java.IO.File(path);
                    if (file.Exists())
                    {
                        PDF pdfOpen = new PDF((BaseActivity)MyContext, SelectedLibraryId);
                        pdfOpen.OpenFile(path);
                    }
                }
                else
                {
                    path = Path.Combine(MyContext.EbinderFilesPath, fileName);
                    var file = new Java.IO.File(path);

                    //Delete existing PDF to ensure most recent version
                    if (file.Exists())
                    {
                        file.Delete();
                    }

                    if ((int)Build.VERSION.SdkInt >= 23)
                    {
                        MyContext.CheckPermission();
                    }

                    //Check if any read write permissions were denied, cannot save/delete document without these permissions
                    if (MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.ReadExternalStorage)
                        || MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.WriteExternalStorage))
                    {
                        //Request permissions, if they are granted document will be saved/removed/synced
                        MyContext.MakePermissionRequest(true,
                                    BaseActivity.StoragePermissionRequest.EbinderAdapter,
                                    MyContext.permissionsToRequest);
                    }
                    else
                    {
                        PDF pdf = new PDF(MyContext, SelectedLibraryId, SelectedDocumentId);

                        pdf.DownloadPDF(PdfDownloadListener.FileDownloadCaller.EbinderAdapter);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Matches a dialog click handler signature. It finds the row holder, builds a
        /// DocumentsManager with the library id and awaits Delete. Only SystemException is caught,
        /// with a toast and a progress reset.
        /// </summary>
        public async void RemoveFromDevice(object sender, DialogClickEventArgs e)
        {
            try
            {
                holder = (EbinderCardViewHolder)EbinderFragment.EbinderRecycler.FindViewHolderForLayoutPosition(SelectedItemPosition + 1);

                DocumentManager = new DocumentsManager(MyContext, holder, SelectedDocumentId, SelectedLibraryId, EbinderFragment.EbinderCardsFragment);

                await DocumentManager.Delete(PdfDownloadListener.FileDownloadCaller.EbinderAdapter);

                // BindCardText hides unsaved cards while offline, so after a delete the list is
                // rebuilt to drop the removed card.
                if (!MyContext.CheckNetworkConnectivity() || MyContext.SelectedOffline)
                {
                    EbinderFragment.Reload();
                }
            }
            catch (SystemException ex)
            {
                Toast.MakeText(MyContext, "There was an error removing the file from your device. Please try again.", ToastLength.Long).Show();
                MyContext.HideShowProgress(false, MyContext, holder);
            }
        }



        /// <summary>
        /// Clears the activity's downloadingDocument flag and shows an error toast on the UI
        /// thread. It resets progress only if an earlier save or remove found a holder.
        /// </summary>
        public void RemoveProgressBar()
        {
            MyContext.downloadingDocument = false;

            MyContext.RunOnUiThread(() =>
            {
                Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Short).Show();
            });

            //Reset progress bar
            if (holder != null)
            {
                MyContext.HideShowProgress(false, MyContext, holder);
            }
        }

        /// <summary>
        /// Toggles selection across all documents. For example, with 10 documents, 4 selected gives
        /// select all, and 10 selected gives deselect all. Each document's saved flag is looked up
        /// one by one before it is marked. The title and toast are updated, visible rows are
        /// refreshed, and the fragment is told the result.
        /// </summary>
        public async void SelectAll()
        {
            //Done so nothing happens if select all is check without documents
            if (EbinderData.Count <= 0)
            {
                return;
            }

            //If there are less documents selected than the total available on the page, then select all
            //If there are more, or equal documents selected then deselect all
            bool allDocsSelected = MyContext.EbinderCards.GetSelectedCount() < EbinderData.Count;

            // Taken before marking, so it reflects the state before the toggle.
            deSelectedCount = MyContext.EbinderCards.GetDeselectedCount();

            for (int d = 0; d <= EbinderData.Count - 1; d++)
            {
                var savedDoc = await App.DocumentsRepository.GetDocumentAsync(MyContext.CUID, EbinderData[d].document_id);

                MyContext.EbinderCards.MarkCardSelected(EbinderData[d], !(savedDoc == null), allDocsSelected);
            }

            UpdateSelectAll(allDocsSelected);

            //i = 1 because there is a title card view holder as the 0 item in EbinderData
            for (int d = 1; d <= ItemCount; d++)
            {
                // FindViewHolderForLayoutPosition returns null for rows not currently laid out,
                // and those are skipped.
                EbinderCardViewHolder holder = (EbinderCardViewHolder)EbinderFragment.EbinderRecycler.FindViewHolderForLayoutPosition(d);

                if (holder != null)
                {
                    holder.ItemChkbox.Checked = allDocsSelected;
                    NotifyItemChanged(d);
                }
            }

            EbinderFragment.AddSelectedDocuments(allDocsSelected);
        }

        /// <summary>
        /// Does nothing unless an earlier save or remove created a DocumentsManager; otherwise it
        /// asks that manager to stop.
        /// </summary>
        public async void StopSaveProgress()
        {
            if (DocumentManager != null)
            {
                await DocumentManager.StopSaveProgress(PdfDownloadListener.FileDownloadCaller.EbinderAdapter);
            }
        }

        public async void SaveToDevice(int documentId)
        {
            //Only document id gets passed when saving all documents
            documentId = documentId == 0 ? SelectedDocumentId : documentId;
            // Stored back so later steps, such as the dialog-driven remove, see the id actually
            // used.
            SelectedDocumentId = documentId;

            holder = (EbinderCardViewHolder)EbinderFragment.EbinderRecycler.FindViewHolderForLayoutPosition(SelectedItemPosition + 1);
            try
            {
                // Unlike RemoveFromDevice, no library id is passed here.
                DocumentManager = new DocumentsManager(MyContext, holder, documentId, EbinderFragment.EbinderCardsFragment);

                await DocumentManager.Save(PdfDownloadListener.FileDownloadCaller.EbinderAdapter);
            }
            //Handle exception unique to document manager
            catch (WebException ex)
            {
                MyContext.HideShowProgress(false, MyContext, holder);
                MyContext.downloadingDocument = false;

                ExceptionHandler handler = new ExceptionHandler();

                handler.HandleException(context: MyContext, exception: ex);
            }
        }

        /// <summary>
        /// Update the amount of cards selected text.
        /// When a new document is loaded (UpdateSelectedCount(true)) all cards have to be recalculated in case they have been modified in another fragment
        /// </summary>
        /// <param name="newSearch"></param>
        public void UpdateSelectedCount(bool newSearch = false)
        {
            //If doc has been added, and and all docs have been selected, prompt user selected more documents
            if(selectAllTitle == "Deselect All" || (selectAllTitle == "Select All" && EbinderData.Count > MyContext.EbinderCards.GetSelectedCount()))
            {
                // True for an ordinary checkbox change and false for a new search. For example,
                // with 10 docs, 6 selected and the title "Select All", the condition holds and a
                // checkbox change sets it to true.
                selectionUpdated = !newSearch;
            }

            // Passing false recomputes the title without showing a toast.
            UpdateSelectAll(false);
        }

        /// <summary>
        /// The title becomes "Deselect All" only when the selected count equals the document count;
        /// for example, 8 of 8 gives Deselect All and 7 of 8 gives Select All.
        /// </summary>
        private void UpdateSelectAll(bool showToast)
        {
            selectAllTitle = EbinderData.Count == MyContext.EbinderCards.GetSelectedCount() ?
                                        "Deselect All" : "Select All";

            EbinderFragment.SelectAll.Text = selectAllTitle;

            if (showToast)
            {
              
                // showToast is always true inside this branch, so selectionUpdated alone decides
                // the count. For example, if it is false with 10 selected, the toast says 10; if
                // it is true, the toast uses the deSelectedCount snapshot.
                selectedCount = (showToast && !selectionUpdated) ? MyContext.EbinderCards.GetSelectedCount() : deSelectedCount;

                selectionUpdated = false;

                Toast.MakeText(MyContext, $"You have selected {selectedCount.ToString()} documents. Scroll down to select more.", ToastLength.Short).Show();
            }

            //Document three dot menu, 1 == deselect and send a 7 if they are trying to select all and 8 for deselect
            if (selectAllTitle == "Deselect All")
            {
                // SaveEventAsync is not awaited, so this method returns without waiting for the
                // event to be stored.
                App.EventRepository.SaveEventAsync(new Mobile.Models.EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = MyContext.CheckNetworkConnectivity(),
                    PageId = 1,
                    TrackingEventId = 8
                });
            }
            else
            {
                App.EventRepository.SaveEventAsync(new Mobile.Models.EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = MyContext.CheckNetworkConnectivity(),
                    PageId = 1,
                    TrackingEventId = 7
                });
            }
        }
    }
}
