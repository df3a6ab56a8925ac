/*
 * Builds a sectioned Android list in which every section contributes one title row followed by its
 * cells, and hands the cell rows to a ListViewItemAdapter. Each position lookup walks the sections
 * in dictionary key order, subtracting each section's size (cells plus one title row) until the
 * position falls inside one. Title rows are drawn here. For a cell row, the section key is written
 * into the item adapter's Header property before its GetView is called with an index counted from
 * that section's first cell. Count comes from the item adapter, so both adapters must hold the
 * same sections and cell counts for positions to line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using Java.Lang;
using static EvveDor.Mobile.SydneyAndroid.Adapters.Container.ListViewHeaderAdapter;
using static EvveDor.Mobile.Helpers.BannedDocumentSourceHelper;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Container
{
    public class ListViewHeaderAdapter : BaseAdapter
    {
        /// <summary>
        /// View type of every title row; cell types are numbered from one above it, so it must stay
        /// the lowest value.
        /// </summary>
        private const int TypeSectionHeader = 0;
        /// <summary>
        /// Text shown in the second text view of the Container Data title; null or empty shows
        /// nothing.
        /// </summary>
        public string ListHeaderValue { get; set; }
        private ListViewItemAdapter ListViewItemAdapter { get; set; }
        private ArrayAdapter<string> Headers { get; set; }
        /// <summary>
        /// Sections keyed by name, filled only through AddSection; keys are compared with Header
        /// enum names when titles are drawn.
        /// </summary>
        private Dictionary<string, List<ListViewCell>> HeaderItems { get; set; }
        private BaseActivity MyContext { get; set; }
        /// <summary>
        /// Decides whether title rows look up banned-source information on a
        /// ProductSummaryActivity.
        /// </summary>
        private AdapterOwner Owner { get; set; }

        public enum AdapterOwner
        {
            ProductSummary,
            ProductDetails,
            ContainerDetails,
            EvvedorSearch
        }
        
        public enum Header
        {
            ContainerData,
            TierIIData,
            ProductDetails,
            SDSInformation,
            Activity,
            OtherVersions
        }

        /// <summary>
        /// Leaves ListHeaderValue null, so a Container Data title shows an empty second line until
        /// the property is set.
        /// </summary>
        public ListViewHeaderAdapter(BaseActivity context, ListViewItemAdapter cAdapter, AdapterOwner owner)
        {
            MyContext = context;
            HeaderItems = new Dictionary<string, List<ListViewCell>>();
            Headers = new ArrayAdapter<string>(MyContext, Resource.Layout.list_item_cell_container_title);
            ListViewItemAdapter = cAdapter;
            Owner = owner;
        }

        public ListViewHeaderAdapter(BaseActivity context, ListViewItemAdapter cAdapter, string listHeaderValue, AdapterOwner owner)
        {
            MyContext = context;
            Owner = owner;
            HeaderItems = new Dictionary<string, List<ListViewCell>>();
            Headers = new ArrayAdapter<string>(MyContext, Resource.Layout.list_item_cell_container_title);
            ListViewItemAdapter = cAdapter;
            ListHeaderValue = listHeaderValue;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated section name, so each section can be added once; the
        /// same section must also exist in the item adapter's dictionary.
        /// </summary>
        public void AddSection(string section, List<ListViewCell> adapter)
        {
            Headers.Add(section);
            HeaderItems.Add(section, adapter);
        }

        /// <summary>
        /// Returning false makes the ListView ask IsEnabled for each row, which keeps title rows
        /// unclickable.
        /// </summary>
        public override bool AreAllItemsEnabled()
        {
            return false;
        }

        /// <summary>
        /// The item adapter counts one extra row per section for its title, matching the walk
        /// below.
        /// </summary>
        public override int Count => ListViewItemAdapter.Count;

        /// <summary>
        /// With sections A (2 cells) and B (3 cells): 0 gives "A", 1 and 2 give cells 0 and 1 of A,
        /// 3 gives "B" (3 minus size 3 leaves 0), and 4 gives cell 0 of B. A position past the end
        /// returns null.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            foreach (var key in HeaderItems.Keys)
            {
                var size = HeaderItems[key].Count + 1;
                if (position == 0) return new Java.Lang.String(key);
                if (position < size) return ListViewItemAdapter.GetItem(position - 1);
                position -= size;
            }
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Cell types are shifted by one plus the item adapter's type count for each earlier
        /// section; with a count of 1, cells in the first section get type 1 and cells in the
        /// second get type 2. A position past the end gives -1.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var typeOffset = TypeSectionHeader + 1;
            foreach (var key in HeaderItems.Keys)
            {
                var size = HeaderItems[key].Count + 1;
                if (position == 0) return TypeSectionHeader;
                if (position < size) return typeOffset + ListViewItemAdapter.GetItemViewType(position - 1);
                position -= size;
                typeOffset += ListViewItemAdapter.ViewTypeCount;
            }
            return -1;
        }

        /// <summary>
        /// Title rows are inflated fresh on every call rather than reusing convertView, since
        /// either of two layouts may be returned.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup container)
        {
            try
            {
                var headerPos = 0;
                foreach (var key in HeaderItems.Keys)
                {
                    var size = HeaderItems[key].Count + 1;

                    TextView headerTitle = null;
                    TextView headerText = null;

                    if (position == 0)
                    {
                        // The cast below throws when MyContext is not a ProductSummaryActivity,
                        // and the catch then turns the row into a blank view.
                        var bannedDocumentSourceAccess = Owner == AdapterOwner.ProductSummary || Owner == AdapterOwner.ProductDetails;
                        var bannedSource = new Tuple<bool, string>(false, string.Empty);
                        ProductSummaryActivity pSummaryContext = null;
                        if (bannedDocumentSourceAccess)
                        {
                            pSummaryContext = (ProductSummaryActivity)MyContext;
                            // Item1 says whether the banned-source note applies, and Item2 holds
                            // its text.
                            bannedSource = SetBannedIconAndText(pSummaryContext.DocumentDetail, pSummaryContext.BannedDocumentIngredientCount, pSummaryContext.CurrentUser);
                        }

                        // The note layout sets no second text view, so it is chosen only for the
                        // Product Details title, which never writes headerText.
                        if (key == Header.ProductDetails.ToString() && bannedDocumentSourceAccess && bannedSource.Item1)
                        {
                            convertView = LayoutInflater.FromContext(MyContext).Inflate(Resource.Layout.list_item_cell_note_header_title, container, false);
                            headerTitle = convertView.FindViewById<TextView>(Resource.Id.header1_textview);
                            convertView.FindViewById<TextView>(Resource.Id.header_sub_title).Text = bannedSource.Item2;
                        }
                        else
                        {
                            convertView = LayoutInflater.FromContext(MyContext).Inflate(Resource.Layout.list_item_cell_container_title, container, false);
                            headerTitle = convertView.FindViewById<TextView>(Resource.Id.header1_textview);
                            headerText = convertView.FindViewById<TextView>(Resource.Id.header2_textview);
                        }

                        // Keys that match no Header name keep the layout's default title text.
                        if (key == Header.ContainerData.ToString())
                        {
                            headerText.Visibility = ViewStates.Visible;
                            headerText.Text = string.IsNullOrEmpty(ListHeaderValue) ? "" : ListHeaderValue;
                            headerTitle.Text = "Container Data";
                        }
                        if (key == Header.TierIIData.ToString())
                        {
                            headerTitle.Text = "Tier II Data";
                        }
                        if (key == Header.Activity.ToString())
                        {
                            headerTitle.Text = "Activity";
                        }
                        if (key == Header.ProductDetails.ToString())
                        {
                            headerTitle.Text = "Product Details";
                        }
                        if (key == Header.SDSInformation.ToString())
                        {
                            headerTitle.Text = "SDS Information";
                        }
                        if (key == Header.OtherVersions.ToString())
                        {
                            headerTitle.Text = "Other Versions";
                        }
                        return convertView;
                    }
                    // Cell row: position is already counted from this section's title, so one is
                    // subtracted for the title row.
                    if (position < size)
                    {
                        // Must be set before GetView, since the item adapter looks up its cells by
                        // this key.
                        ListViewItemAdapter.Header = key;
                        return ListViewItemAdapter.GetView(position - 1, convertView, container);
                    }
                    position -= size;
                    headerPos++;
                }
            }
            catch (System.Exception)
            {
                // Any failure while drawing a row yields an empty placeholder view instead of
                // crashing the list.
                return new View(MyContext);
            }
            // Reached when the position lies beyond the last section.
            return new View(MyContext);
        }

        /// <summary>
        /// Title rows report type 0 and so are disabled; anything else, including an out-of-range
        /// -1, counts as enabled.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            return GetItemViewType(position) != TypeSectionHeader;
        }

        /// <summary>
        /// One type for titles plus the item adapter's type count for every section, matching the
        /// offsets produced by GetItemViewType.
        /// </summary>
        public override int ViewTypeCount =>
            1 + HeaderItems.Values.Sum(adapter => ListViewItemAdapter.ViewTypeCount);
    }
}
