/*
 * Binds a RecyclerView of product documents for ProductsActivity, where the user picks one product
 * with a radio button, opens its details, or opens its PDF. An empty list is shown as a single
 * placeholder row through a separate view type. While binding, each card stores the document id
 * and library id as view tags. The click callbacks handed to EbinderCardViewHolder read those tags
 * back to find the document in EbinderData. Selection lives on each document's own selected flag,
 * which OnRadioBtnChecked keeps to one document and GetSelected reads.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Activity = Android.App.Activity;
using Console = System.Console;
using IOPath = System.IO.Path;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder
{
    public class ProductSearchAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        private EvveDor.Mobile.Models.Documents.Document document;

        private EvveDor.Mobile.SydneyAndroid.Models.DocumentsManager DocumentManager { get; set; }
        public List<EvveDor.Mobile.Models.Documents.Document> EbinderData { get; set; }
        private View ItemView { get; set; }

        private int SelectedItemPosition { get; set; }

        public ProductsActivity MyContext { get; set; }

        private int SelectedDocumentId { get; set; }

        private string SelectedLibraryId { get; set; }

        private ImageButton SelectedDoumentIcon { get; set; }

        private ProgressBar SelectedProgressBar { get; set; }

        /// <summary>
        /// View type codes: Type_Item for a product card, Type_NullResult for the placeholder shown
        /// when the list is empty.
        /// </summary>
        private static int Type_Item = 1;

        private static int Type_NullResult = 2;

        /// <summary>
        /// Holds only the most recently created card holder; each call to OnCreateViewHolder
        /// replaces it.
        /// </summary>
        private EbinderCardViewHolder EbinderCardViewHolder { get; set; }

        public ProductSearchAdapter(ProductsActivity context, ICollection<EvveDor.Mobile.Models.Documents.Document> ebinderData)
        {
            MyContext = context;   
            EbinderData = ebinderData.ToList();
            document = new EvveDor.Mobile.Models.Documents.Document();
        }

        public void AddDocument(ICollection<EvveDor.Mobile.Models.Documents.Document> documents)
        {
            foreach (var doc in documents)
            {
                EbinderData.Add(doc);
            }
            // Posting the refresh through RunOnUiThread lets this be called after a load that
            // finished on another thread.
            MyContext.RunOnUiThread(() => NotifyDataSetChanged());
        }

        public void RefreshDocument(ICollection<EvveDor.Mobile.Models.Documents.Document> documents)
        {
            var oldCount = EbinderData.Count;
            // Replaces the list instead of clearing it, so the collection passed in is copied into
            // a new list object.
            EbinderData = new List<EvveDor.Mobile.Models.Documents.Document>();
            foreach (var document in documents)
            {
                EbinderData.Add(document);
            }

            MyContext.RunOnUiThread(() => NotifyDataSetChanged());
        }


        public override int GetItemViewType(int position)
        {
            if (EbinderData != null && EbinderData.Count == 0)
                return Type_NullResult;

            return Type_Item;
        }

        public override int ItemCount
        {
            get
            {
                // Reports one item for an empty list so the placeholder row from GetItemViewType
                // has a slot; for example, zero documents gives a count of 1, and position 0 gets
                // Type_NullResult.
                if (EbinderData != null && EbinderData.Count == 0)
                    return 1;

                return EbinderData.Count;
            }
        }


        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == Type_NullResult)
            {
                return new GenericNullResultViewholder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.null_product_list, parent, false));
            }

            ItemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ebinder_product_item, parent, false);

            // The callbacks are bound once per holder and receive views, not positions, so they
            // rely on the tags set in BindCardText to identify the document.
            EbinderCardViewHolder = new EbinderCardViewHolder(ItemView,
                (LinearLayout linearLayout, CheckBox chkbox) => OnPdfClick(linearLayout, chkbox), null,
                null,
                (CheckBox cb) => OnCardItemClick(cb), (RadioButton btn, TextView textView) => OnRadioBtnChecked(btn, textView)
                );

            EbinderCardViewHolder.EbinderCardView.SetBackgroundColor(Color.White);
            EbinderCardViewHolder.ItemChkLayout.SetBackgroundColor(Color.White);
            return EbinderCardViewHolder;

        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // The placeholder row needs no binding, so only real cards reach BindCardText.
            if (EbinderData != null && EbinderData.Count > 0)
            {
                EbinderCardViewHolder viewHolder = holder as EbinderCardViewHolder;               
                var document = EbinderData.ElementAt<EvveDor.Mobile.Models.Documents.Document>(position);
                BindCardText(viewHolder, document, position);
            }
        }
        private void BindCardText(EbinderCardViewHolder viewHolder, EvveDor.Mobile.Models.Documents.Document document, int position)
        {
            try
            {

                viewHolder.CasNo.Text = document.cas;
                viewHolder.ManufacturerAlias.Text = document.manufacturer_alias;
                viewHolder.ProductName.Text = document.product_name;
                viewHolder.RevisionDate.Text = document.revision_date.HasValue ? document.revision_date.Value.ToShortDateString() : "";

                viewHolder.SaveRemoveProgress.Visibility = ViewStates.Gone;
                var pdfIconName = string.Empty;

                if (document.regulatory_format != null)
                {
                    // GHS-format documents get the GHS PDF icon; a document with no regulatory
                    // format falls back to the plain SDS icon. The icon is looked up by drawable
                    // name at runtime.
                    pdfIconName = document.regulatory_format.is_ghs_sds ? "ic_pdf_ghs" : "ic_pdf_sds";
                }
                else
                {
                    pdfIconName = "ic_pdf_sds";

                }

                int pdfIconResId = MyContext.Resources.GetIdentifier(pdfIconName, "drawable", MyContext.PackageName);

                viewHolder.PdfIcon.SetImageResource(pdfIconResId);
                viewHolder.Download.Visibility = ViewStates.Invisible;
                // These tags are how the click handlers find the document: the PDF layout carries
                // the library id, and the radio, the hidden checkbox and the banned icon carry the
                // document id.
                viewHolder.PdfIconLayout.SetTag(Resource.String.pdf_icon_tag, document.library_id);
                viewHolder.ItemChkbox.Visibility = ViewStates.Gone;
                viewHolder.ItemRadio.Visibility = ViewStates.Visible;
                var chkbox = MyContext.CardData.FirstOrDefault(x => x.Key == document.document_id);
                // The radio state comes from the document's selected flag, so rebinding after a
                // selection change redraws every visible row consistently.
                viewHolder.ItemRadio.Checked = document.selected;
                viewHolder.ItemRadio.SetTag(Resource.String.selected_ebinder_radio_tag, document.document_id);
                viewHolder.ItemChkbox.SetTag(Resource.String.selected_ebinder_card_tag, document.document_id);
                viewHolder.BannedIcon.SetTag(Resource.String.selected_ebinder_banned_tag, document.document_id);

                var isBanned = BannedDocumentSourceHelper.SetBannedIcon(document, MyContext.CurrentUser);
                viewHolder.BannedIcon.Visibility = isBanned ? ViewStates.Visible : ViewStates.Gone;

                viewHolder.CasNo.SetTextColor(Resources.Color.TextHeaderColor);
                viewHolder.ManufacturerAlias.SetTextColor(Resources.Color.TextHeaderColor);
                viewHolder.RevisionDate.SetTextColor(Resources.Color.TextHeaderColor);
            }
            catch (Exception ex)
            {

            }
        }

        public void OnCardItemClick(CheckBox chkbox)
        {
            MyContext.ShowProgressbar(true, "", "Loading...");
            try
            {
                // The document id is read from the checkbox tag even though the checkbox is
                // hidden; BindCardText still sets it.
                int documentId = Convert.ToInt32(chkbox.GetTag(Resource.String.selected_ebinder_card_tag));
                var document = EbinderData.Where(x => x.document_id == documentId).FirstOrDefault();

                var intent = new Intent(MyContext, typeof(ProductDetailsActivity));
                intent.PutExtra("DocumentDetail", JsonConvert.SerializeObject(document));
                // An ActivityCaller value of 0 is reported to the details screen as the search
                // adapter, and any other value as the owner adapter.
                var caller = (int)MyContext.ActivityCaller == 0 ? ProductDetailsActivity.Caller.SearchAdapter : ProductDetailsActivity.Caller.OwnerAdapter;
                intent.PutExtra("ActivityCaller", (int)caller);

                MyContext.StartActivity(intent);
                MyContext.ShowProgressbar(false);

            }
            catch(Exception exo)
            {

            }

        }

        public void OnRadioBtnChecked(RadioButton radioBtn, TextView product)
        {
            try
            {
                int selectedId = Convert.ToInt32(radioBtn.GetTag(Resource.String.selected_ebinder_radio_tag));
                var document = EbinderData.Where(x => x.document_id == selectedId).FirstOrDefault();

                // SingleOrDefault expects at most one selected document, which holds because each
                // selection clears the previous one first.
                var prevSelected = EbinderData.Where(x => x.selected == true).SingleOrDefault();

                if(prevSelected != null)
                {
                    prevSelected.selected = false;
                }
                
                // The tapped document takes the radio's checked state. For example, with A
                // selected and B tapped, A becomes false and B true, and the full refresh below
                // unchecks A's radio on screen.
                document.selected = radioBtn.Checked;

                MyContext.ShowSelectMenu();

                NotifyDataSetChanged();



            }
            catch(Exception ex)
            {

            }
        }


        public void OnPdfClick (LinearLayout pdfLayout, CheckBox chkbox)
        {
            try
            {
                
                SelectedLibraryId = pdfLayout.GetTag(Resource.String.pdf_icon_tag).ToString();
                SelectedDocumentId = Convert.ToInt32(chkbox.GetTag(Resource.String.selected_ebinder_card_tag));
                string filePath = string.Empty;

                // The PDF file is named by library id, so library id L42 maps to L42.pdf in either
                // folder.
                var fileName = SelectedLibraryId + ".pdf";

                // When offline, or when the activity is in offline mode, only an existing copy
                // under UserFilesPath is opened; if none exists, nothing happens.
                if (!MyContext.CheckNetworkConnectivity() || MyContext.SelectedOffline)
                {
                    filePath = IOPath.Combine(MyContext.UserFilesPath, fileName);

                    var file = new Java.IO.File(filePath);


                    if (file.Exists())
                    {
                        new PDF(MyContext, SelectedLibraryId).OpenFile(filePath);
                    }

                    return;
                }
                else
                {
                    filePath = IOPath.Combine(MyContext.EbinderFilesPath, fileName);

                    var file = new Java.IO.File(filePath);
                    // Any cached copy in the eBinder folder is deleted first so the download
                    // writes a fresh file.
                    if (file.Exists())
                    {
                        file.Delete();
                    }

                    if ((int)Build.VERSION.SdkInt >= 23)
                        MyContext.CheckPermission();


                    // If storage permissions are still listed as pending after the check, the
                    // download is skipped.
                    if (MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.ReadExternalStorage) || MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.WriteExternalStorage))
                        return;


                    new PDF(MyContext, SelectedLibraryId, SelectedDocumentId).DownloadPDF(PdfDownloadListener.FileDownloadCaller.EbinderAdapter, false);

                }
            }
            catch(Exception ex)
            {

            }
        }

        public EvveDor.Mobile.Models.Documents.Document GetSelected()
        {
            EvveDor.Mobile.Models.Documents.Document document = null;

            // Returns the first selected document, or null when none is selected.
            document = EbinderData.Where(x => x.selected == true).FirstOrDefault();

            return document;
        }
    }
}
