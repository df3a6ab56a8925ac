/*
 * Draws the cells of one section at a time for the sectioned list. The caller sets Header to a
 * section key and passes a position counted from that section's first cell. Rows of the Other
 * Versions section show a previous document version with its date and its archive and PDF icons.
 * Tapping one of these rows either hands the version to the product summary screen or reloads that
 * screen for the version's document and library ids. Every other row shows the cell's Title and
 * Value.
 */
using Android.Content;
using Android.Graphics;
using Java.Lang;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using static EvveDor.Mobile.SydneyAndroid.Adapters.Container.ListViewHeaderAdapter;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using Console = System.Console;
using Exception = System.Exception;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Container
{
    public class ListViewItemAdapter : BaseAdapter
    {
        /// <summary>
        /// Same section keys and cell lists that the header adapter walks; they must match for
        /// positions to agree.
        /// </summary>
        private Dictionary<string, List<ListViewCell>> HeaderItems { get; set; }
        public string Header { get; set; }
        private BaseActivity MyContext { get; set; }

        /// <summary>
        /// Set only by the second constructor, and needed by Other Versions rows for permissions,
        /// the package name and reloading.
        /// </summary>
        private ProductSummaryActivity ProductSummaryContext { get; set; }

        public ListViewItemAdapter(BaseActivity context, Dictionary<string, List<ListViewCell>> headerItems)
        {
            MyContext = context;
            HeaderItems = headerItems;
        }

        public ListViewItemAdapter(BaseActivity context, ProductSummaryActivity pContext, Dictionary<string, List<ListViewCell>> headerItems)
        {
            MyContext = context;
            ProductSummaryContext = pContext;
            HeaderItems = headerItems;
        }

        /// <summary>
        /// Counts every cell plus one title row per section; for example, sections of 2 and 3 cells
        /// give 7.
        /// </summary>
        public override int Count => HeaderItems.Values.Sum(adapter => adapter.Count) + HeaderItems.Count;
        
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            return base.GetItemViewType(position);
        }

        /// <summary>
        /// Always returns an empty string, whatever the position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return new String("");
        }
        
        public override View GetView(int position, View convertView, ViewGroup container)
        {
            // Throws if Header is not a section key or if the position is outside that section.
            var item = HeaderItems[Header].ElementAt(position);
            if (item != null)
            {
                if (item.Header == ListViewHeaderAdapter.Header.OtherVersions)
                {
                    convertView = LayoutInflater.FromContext(MyContext).Inflate(Resource.Layout.list_item_cell_other_version, container, false);
                    ImageView isArchived = convertView.FindViewById<ImageView>(Resource.Id.iv_archive);
                    ImageView expandAction = convertView.FindViewById<ImageView>(Resource.Id.iv_expand);
                    ImageView sdsPDFView = convertView.FindViewById<ImageView>(Resource.Id.iv_pdf);
                    TextView cellDate = convertView.FindViewById<TextView>(Resource.Id.cell_date);
                    // A version with no revision date leaves the date blank.
                    cellDate.Text = item.PreviousVersion.revision_date != null ? item.PreviousVersion.revision_date.Value.ToShortDateString() : "";
                    isArchived.Visibility = item.PreviousVersion.is_archived ? ViewStates.Visible : ViewStates.Invisible;
                    // The PDF icon is shown only when the screen allows submitting documents and
                    // in_ebinder is set.
                    sdsPDFView.Visibility = (ProductSummaryContext.CanSubmitDocument && item.PreviousVersion.in_ebinder) ? ViewStates.Visible : ViewStates.Invisible;
                    
                    // GHS-format versions get the GHS icon; a missing regulatory_format falls back
                    // to the SDS icon.
                    var icPDFString = item.PreviousVersion.regulatory_format != null && item.PreviousVersion.regulatory_format.is_ghs_sds
                        ? "ic_pdf_ghs"
                        : "ic_pdf_sds";
                    // Resolves the drawable by name at runtime; an unknown name yields id 0.
                    int resId = MyContext.Resources.GetIdentifier(icPDFString, "drawable", ProductSummaryContext.PackageName);
                    expandAction.SetImageResource(resId);
                    // A new view is inflated on each call, so this handler never stacks on a
                    // reused view.
                    convertView.Click += async (a, b) =>
                    {   
                        // When the screen was reached from a search, the version is passed to
                        // UpdatePreviousVersions; otherwise the screen's ids are replaced and
                        // LoadData reloads it.
                        if (ProductSummaryContext.FromEvveDorSearch)
                        {   
                            ProductSummaryContext.UpdatePreviousVersions(item.PreviousVersion);
                        }
                        else
                        {
                            ProductSummaryContext.documentId = item.PreviousVersion.document_id;
                            ProductSummaryContext.libraryId = item.PreviousVersion.library_id;
                            await ProductSummaryContext.LoadData();
                        }
                    };

                }
                else
                {
                    convertView = LayoutInflater.FromContext(MyContext).Inflate(Resource.Layout.list_item_cell_info, container, false);
                    TextView cellHeadingTextView = convertView.FindViewById<TextView>(Resource.Id.cell_heading);
                    TextView cellTextTextView = convertView.FindViewById<TextView>(Resource.Id.cell_text);
                    cellHeadingTextView.Text = HeaderItems[Header].ElementAt(position).Title;
                    cellTextTextView.Text = HeaderItems[Header].ElementAt(position).Value;
                }
            }
            return convertView;
        }
    }
}
