/*
 * Shows search results, a list of Document records, as RecyclerView cards, using an editable
 * layout when CanSubmitDocument is true and a read-only layout otherwise. BindData stores each
 * document's library_id, document_id and ebinder_document_id as view tags. The four click
 * callbacks given to every view holder read those tags back and look the document up in
 * EvveDorSearchResult. Checkbox changes update the document's selected flag, the fragment's
 * AddDocumentHelper and the fragment's selected count. Card and in-eBinder taps open
 * ProductSummaryActivity, and a PDF tap checks connectivity and storage permission before
 * downloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;

using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.EvveDorSearch;
using EvveDor.Mobile.Permissions.Indexing;

using EvveDor.Mobile.SydneyAndroid.ViewHolder.EvveDorSearch;

using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;

using Newtonsoft.Json;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.DraraNiaSearch
{
    public class EvveDorSearchAdapter : RecyclerView.Adapter
    {
        #region vars

        private View itemView;
        private int selectedItemPosition;
        /// <summary>
        /// The constructor assigns this, so it refers to the most recently constructed adapter;
        /// each new instance replaces the previous one.
        /// </summary>
        public static EvveDorSearchAdapter evveDorSearchAdapter;
        private NavigationDrawerActivity myContext;

        /// <summary>
        /// Set by OnPdfClick just before DownloadPDF reads it; DownloadPDF is public, so a call
        /// made any other way uses whatever id was stored last.
        /// </summary>
        private string selectedLibraryId;
        private ProgressBar selectedProgressBar;

        #endregion

        #region properties

        private View ItemView { get => itemView; set => itemView = value; }
        /// <summary>
        /// Overwritten by every OnCreateViewHolder call, so it holds only the latest holder
        /// created, not the one for any given position.
        /// </summary>
        public EvveDorSearchViewHolder EvveDorSearchViewHolder { get; set; }
        private int SelectedItemPosition { get => selectedItemPosition; set => selectedItemPosition = value; }
        /// <summary>
        /// Shared by ItemCount, binding and every click handler, which find documents here by
        /// document_id.
        /// </summary>
        public List<Document> EvveDorSearchResult { get; set; }

        private NavigationDrawerActivity MyContext { get => myContext; set => myContext = value; }

        private string SelectedLibraryId { get => selectedLibraryId; set => selectedLibraryId = value; }
        private ProgressBar SelectedProgressBar { get => selectedProgressBar; set => selectedProgressBar = value; }

        /// <summary>
        /// Read when holders are created to pick the layout, and on every bind to decide whether
        /// the checkbox and eBinder icon are set up.
        /// </summary>
        public bool CanSubmitDocument { get; set; }

        public EvveDorSearchFragment EvveDorSearchFragment { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// The list is stored by reference, so AddDocument changes the caller's list until
        /// RefreshDocument swaps in a new one.
        /// </summary>
        public EvveDorSearchAdapter(NavigationDrawerActivity context, List<Document> searchResult, EvveDorSearchFragment evveDorSearchFragment, bool canSubmitDocument)
        {
            MyContext = context;
            EvveDorSearchResult = searchResult;
            EvveDorSearchFragment = evveDorSearchFragment;
            evveDorSearchAdapter = this;
            CanSubmitDocument = canSubmitDocument;
        }

        #endregion

        #region methods

        public void AddDocument(ICollection<Document> documents)
        {
            foreach (var document in documents)
            {
                EvveDorSearchResult.Add(document);
            }
            // Only the notification is posted to the UI thread because RecyclerView changes must
            // happen there; the list itself is changed on the calling thread.
            MyContext.RunOnUiThread(() =>
            {
                NotifyDataSetChanged();
            });
        }

        public void DownloadPDF()
        {
            // The second argument to DownloadPDF is passed as false, and the EvveDorSearch caller
            // value identifies this screen to the download listener.
            PDF pdf = new PDF(MyContext, SelectedLibraryId);
            pdf.DownloadPDF(PdfDownloadListener.FileDownloadCaller.EvveDorSearch, false);
        }

        public void RefreshDocument(ICollection<Document> documents)
        {
            // A fresh list is built instead of clearing the old one, which leaves the list given
            // to the constructor untouched. Unlike AddDocument, this notifies directly and must be
            // called on the UI thread.
            EvveDorSearchResult = new List<Document>();
            foreach (var document in documents)
            {
                EvveDorSearchResult.Add(document);
            }
            NotifyDataSetChanged();
        }

        #endregion

        #region overrides

        public override int GetItemViewType(int position)
        {
            return base.GetItemViewType(position);
        }

        #region GetItemCount

        /// <summary>
        /// Follows the live list, so any change to it shows up after the next notification.
        /// </summary>
        public override int ItemCount { get => EvveDorSearchResult.Count; }

        #endregion

        #region OnCreateViewHolder 

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (CanSubmitDocument)
            {
                // The editable layout carries the checkbox and the in-eBinder icon that BindData
                // configures.
                ItemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.evvedor_search_itemview, parent, false);
            }
            else
            {
                ItemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.evvedor_search_itemview_readonly, parent, false);
            }

            // The four handlers are passed as method groups, so every holder calls back into this
            // adapter and its current list.
            EvveDorSearchViewHolder = new EvveDorSearchViewHolder(this, ItemView, OnPdfClick, OnCardClick, OnCheckBoxChecked, OnInYourEbinderClicked);

            return EvveDorSearchViewHolder;
        }

        #endregion

        #region OnBindViewHolder 

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as EvveDorSearchViewHolder;
            BindData(viewHolder, EvveDorSearchResult.ElementAt(position), position);
        }

        #endregion

        /// <summary>
        /// Bind the data to the viewholder. It make sure the data isn't null before displaying data to the viewholder.
        /// This will avoid the app from crashing when the data is null.
        /// </summary>
        /// <param name="viewHolder">The viewholder object to be displayed</param>
        /// <param name="document">The data of the document</param>
        /// <param name="position">The position of the document in the list</param>
        private void BindData(EvveDorSearchViewHolder viewHolder, Document document, int position)
        {
            viewHolder.CasNo.Text = string.IsNullOrEmpty(document.cas) ? "" : document.cas;
            viewHolder.ManufacturerAlias.Text = string.IsNullOrEmpty(document.manufacturer_alias) ? "" : document.manufacturer_alias;
            viewHolder.ProductName.Text = string.IsNullOrEmpty(document.product_name) ? "" : document.product_name;
            // ToShortDateString formats by the current culture; a missing date shows as empty
            // text.
            viewHolder.RevisionDate.Text = document.revision_date.HasValue ? document.revision_date.Value.ToShortDateString() : "";
            // A null regulatory_format or is_ghs_sds false gives ic_pdf_sds; is_ghs_sds true gives
            // ic_pdf_ghs.
            var ghsLabel = document.regulatory_format == null ? "ic_pdf_sds" : document.regulatory_format.is_ghs_sds ? "ic_pdf_ghs" : "ic_pdf_sds";
            // The drawable is looked up by name at run time; Android returns 0 when no resource
            // has that name.
            var resourceId = myContext.Resources.GetIdentifier(ghsLabel, "drawable", myContext.PackageName);
            viewHolder.PdfIcon.SetImageResource(resourceId);

            // The handlers only receive views, so these tags are how they find the document again.
            viewHolder.PdfIconLayout.SetTag(Resource.String.library_id, document.library_id);
            viewHolder.ProductName.SetTag(Resource.String.document_id, document.document_id);
            if (CanSubmitDocument)
            {
                // Clearing the checked-change listener first stops the Checked assignment below
                // from reporting through a listener set that way on a recycled view.
                viewHolder.ItemChkbox.SetOnCheckedChangeListener(null);
                viewHolder.ItemChkbox.SetTag(Resource.String.ebinder_document_id, document.ebinder_document_id);
                viewHolder.ItemChkbox.Checked = document.selected;
                if (document.in_ebinder)
                {
                    viewHolder.InYourEbinderIconLayout.Visibility = ViewStates.Visible;
                    viewHolder.ItemChkboxLayout.Visibility = ViewStates.Invisible;
                }
                else
                {
                    viewHolder.InYourEbinderIconLayout.Visibility = ViewStates.Invisible;
                    viewHolder.ItemChkboxLayout.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Being async void, it cannot be awaited, so any exception is caught here and only hides
        /// the progress bar. In that case the event is not logged.
        /// </summary>
        public async void OnInYourEbinderClicked(CheckBox chkbox, TextView productName)
        {
            try
            {
                //Check if the user has access to trained document
                int libDocId = Convert.ToInt32(productName.GetTag(Resource.String.document_id));
                // SingleOrDefault throws if two results share a document_id, which ends in the
                // catch block.
                var currentDocument = EvveDorSearchResult.Where(x => x.document_id == libDocId).SingleOrDefault();

                // When no document matches, currentDocument is null and the code goes on to the
                // navigation branch.
                if (currentDocument != null && !currentDocument.access_to_ebinder_document_id)
                {
                    //Show dialog that access on trained document is revoked.
                    var dialog = new DialogFragmentHelper(MyContext)
                    {
                        DialogID = (int)DialogFragmentHelper.DialogEnum.AccessToTrainedDocumentRevoked
                    };
                    dialog.Show(MyContext.SupportFragmentManager, null);
                }
                else
                {
                    if (!MyContext.CheckNetworkConnectivity())
                    {
                        Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
                    }
                    else
                    {
                        MyContext.ShowProgressbar(true, "", "Loading...");

                        var ebinderDocumentId = Convert.ToInt32(chkbox.GetTag(Resource.String.ebinder_document_id));

                        if (!MyContext.CheckNetworkConnectivity())
                        {
                            Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Long).Show();
                        }
                        else
                        {
                            // The role is refreshed from the server before its permissions are
                            // read, so a revoked permission takes effect at once.
                            await myContext.UpdateUserRole();
                            DocumentSummary permissions = new DocumentSummary(myContext.CurrentUser.UserRole.permissions);

                            // Only a Viewer without document summary access is blocked; every
                            // other role goes on to the summary screen.
                            if (myContext.CurrentUser.UserRole.type == EvveDor.Mobile.Models.Role.RoleType.Viewer && !permissions.DocumentSumamryAccess)
                            {
                                Toast.MakeText(MyContext, "You have lost access to this screen. Please contact an administrator for assistance.", ToastLength.Long).Show();
                                MyContext.ShowProgressbar(false, "", "Loading...");
                                return;
                            }

                            Intent intent = new Intent(myContext, typeof(ProductSummaryActivity));
                            // The eBinder document id from the checkbox tag is passed here,
                            // whereas OnCardClick passes the library document_id.
                            intent.PutExtra("documentID", ebinderDocumentId);
                            MyContext.StartActivity(intent);
                            MyContext.ShowProgressbar(false, "", "Loading...");
                        }
                    }
                }

                //Log the event
                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = MyContext.CheckNetworkConnectivity(),
                    PageId = 28,
                    TrackingEventId = 34
                });
            }
            catch (Exception ex)
            {
                MyContext.ShowProgressbar(false, "", "Loading...");
            }
        }


        /// <summary>
        /// The document's flag and the helper's id set are updated first. The selected count is
        /// then taken over the whole list, so it also counts selections made on earlier pages.
        /// </summary>
        public void OnCheckBoxChecked(CheckBox chkbox, TextView productName)
        {
            int documentId = Convert.ToInt32(productName.GetTag(Resource.String.document_id));
            var item = EvveDorSearchResult.Where(x => x.document_id == documentId).SingleOrDefault();
            if (item != null)
            {
                item.selected = chkbox.Checked;
                EvveDorSearchFragment.AddDocumentHelper.AddRemoveDocumentIds(chkbox.Checked, item.document_id);
            }

            // For example, with three loaded documents of which two have selected set, the
            // fragment is told 2.
            int selectedCount = EvveDorSearchResult.Where(x => x.selected).Count();
            EvveDorSearchFragment.UpdateSelectedCount(selectedCount);
            // Rebinding every row redraws checkbox states; each bind clears the listener before
            // setting Checked, so this does not trigger the handler again.
            NotifyDataSetChanged();
        }

        public async Task UpdateAddedDocuments()
        {
            var searchResult = new EvveDorSearchResult();
            // Page 1 is fetched now and the scroll listener's next page is set to 2, so later
            // scrolling continues from the second page.
            EvveDorSearchFragment.SearchParam.PageNumber = 1;
            RecyclerViewScrollListener.PageNumber[RecyclerViewScrollListener.ListenerCaller.EvveDorSearch] = 2;

            searchResult = await EvveDorSearchFragment.AddDocumentHelper.GetDocuments(EvveDorSearchFragment.SearchParam);
            if (searchResult != null)
            {
                // The new results go to the filter adapter on the card fragment, not to this
                // adapter. A null result leaves both lists unchanged.
                EvveDorSearchFragment.EvveDorSearchCardFragment.EvveDorSearchFilterAdapter.RefreshDocument(searchResult.Documents);
            }
        }

        public void OnCardClick(TextView productName)
        {
            try
            {
                int documentId = Convert.ToInt32(productName.GetTag(Resource.String.document_id));
                // If no document matches, reading in_ebinder below throws and the empty catch
                // leaves the screen unchanged.
                var currentDocument = EvveDorSearchResult.Where(x => x.document_id == documentId).FirstOrDefault();

                Intent intent = new Intent(myContext, typeof(ProductSummaryActivity));
                intent.PutExtra("documentID", documentId);
                intent.PutExtra("FromEvveDorSearch", true);
                intent.PutExtra("CanSubmitDocument", CanSubmitDocument);
                intent.PutExtra("InYourEbinder", currentDocument.in_ebinder);
                // The whole document is sent as JSON so the summary screen gets the search
                // result's data along with the id.
                intent.PutExtra("DocumentDetail", JsonConvert.SerializeObject(currentDocument));

                myContext.StartActivity(intent);
                myContext.OverridePendingTransition(Resource.Animation.activity_in, Resource.Animation.slide_out);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A PDF tap works only online. It deletes any cached copy, then either asks for storage
        /// permission or starts the download.
        /// </summary>
        public void OnPdfClick(LinearLayout pdfLayout)
        {
            try
            {
                if (!MyContext.CheckNetworkConnectivity())
                {
                    Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
                }
                else
                {
                    SelectedLibraryId = pdfLayout.GetTag(Resource.String.library_id).ToString();
                    string filename = SelectedLibraryId + ".pdf";
                    // Any existing file for this library id is deleted first, so the download
                    // writes a fresh copy.
                    Java.IO.File file = new Java.IO.File(System.IO.Path.Combine(MyContext.EbinderFilesPath, filename));
                    if (file.Exists())
                        file.Delete();

                    // Runtime permission checks exist from API 23 onward; on older versions
                    // permissionsToRequest is read as it stands.
                    if ((int)Build.VERSION.SdkInt >= 23)
                    {
                        MyContext.CheckPermission();
                    }
                    if (MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.ReadExternalStorage) || MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.WriteExternalStorage))
                    {
                        // When storage permission is still needed, the request is tagged with the
                        // EvveDorSearch caller and DownloadPDF is not called here.
                        MyContext.MakePermissionRequest(true, BaseActivity.StoragePermissionRequest.EvveDorSearch, MyContext.permissionsToRequest);
                    }
                    else
                    {
                        DownloadPDF();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        #endregion
    }
}
