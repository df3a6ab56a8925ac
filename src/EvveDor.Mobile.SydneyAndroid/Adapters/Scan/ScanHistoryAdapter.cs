/*
 * Shows scan history in a RecyclerView, grouped into sections by scan date. SetRowSection sorts
 * the results newest first and groups them into Rows by short date string, and each group then
 * takes one header position followed by its items. IsHeaderPosition, GetCardItem and
 * OnBindViewHolder all walk the groups the same way, subtracting each group's size from the
 * position until it falls inside one. Items become container or product cards depending on
 * CellType, and an empty result list shows a single no-results card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.Scan;
using ScanCellType = EvveDor.Mobile.Models.Scan.ScanResult.ScanCellType;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Scan
{
    public partial class ScanHistoryAdapter : RecyclerView.Adapter
    {
        private ViewHolder.Scan.ContainerScanViewHolder ContainerScanViewHolder { get; set; }
        public bool IsMultiScan { get; set; }
        /// <summary>
        /// Group keys; their count is the number of section headers added to ItemCount.
        /// </summary>
        public string[] Keys;
        private ScanHistoryActivity MyContext { get; set; }
        public View NullResultView { get; set; }
        private ViewHolder.Scan.ProductScanViewHolder ProductScanViewHolder { get; set; }
        /// <summary>
        /// Scan results grouped by day, keyed by the ToShortDateString text of each date.
        /// </summary>
        public Dictionary<string, List<ScanResult>> Rows { get; private set; }
        public SectionViewHolder SectionHolder { get; set; }
        public List<ScanResult> ScanResult { get; set; }

        /// <summary>
        /// View type ids returned by GetItemViewType and checked in OnCreateViewHolder.
        /// </summary>
        private static int Type_Header = 0;
        private static int Product_Item = 1;
        private static int Container_Item = 3;
        private static int Type_NullResult = 2;

        public ScanHistoryAdapter(ScanHistoryActivity context, List<ScanResult> scanResult, bool isMultiScan)
        {
            ScanResult = scanResult;
            MyContext = context;
            IsMultiScan = isMultiScan;
            Rows = new Dictionary<string, List<ScanResult>>();

            SetRowSection(ScanResult);
        }

        //Bind the ScanHistories.
        private void BindScanHistory(RecyclerView.ViewHolder holder, ScanResult scanResult)
        {
            // Container rows fill a container card, tagging the barcode with the scan ID and the
            // status with the document id; every other row is bound as a product card.
            if (scanResult.CellType == ScanCellType.Container)
            {
                var containerHolder = holder as ViewHolder.Scan.ContainerScanViewHolder;
                containerHolder.Barcode.Text = scanResult.Barcode;
                containerHolder.Barcode.SetTag(Resource.Id.Item_Key, scanResult.ID);
                containerHolder.Count.Text = scanResult.Count.ToString();
                containerHolder.Name.Text = scanResult.Name;
                containerHolder.Location.Text = scanResult.Location;
                containerHolder.Status.Text = scanResult.Status;
                containerHolder.Status.SetTag(Resource.Id.BarCodeDocumentId, scanResult.DocumentId);
                return;
            }

            var productHolder = holder as ViewHolder.Scan.ProductScanViewHolder;
            productHolder.Name.Text = scanResult.Name;
            productHolder.Name.SetTag(Resource.Id.Summary_Key, scanResult.ID);
            productHolder.Manufacturer.Text = scanResult.Manufacturer;
            // A missing revision date shows as empty text.
            productHolder.RevisionDate.Text = scanResult.RevisionDate != null ? scanResult.RevisionDate.Value.ToShortDateString() : "";
            productHolder.UPCCode.Text = scanResult.UPCCode;
        }

        public override int ItemCount
        {
            get
            {
                // One position per result plus one header per group: with 2 results on one day and
                // 1 on another, that is 3 + 2 = 5. With no results there is still 1 position, for
                // the no-results card.
                if (ScanResult.Count > 0)
                    return ScanResult.Count + Keys.Length;
                return 1;
            }
        }


        /// <summary>
        /// Example with groups of 2 and 1 items: their sizes are 3 and 2, so positions 0 and 3 are
        /// headers and positions 1, 2 and 4 are items. A position beyond all groups returns false.
        /// </summary>
        public bool IsHeaderPosition(int position)
        {
            foreach (var grouping in Rows.Keys)
            {
                int size = Rows[grouping].Count + 1;
                if (position == 0)
                {
                    return true;
                }
                if (position < size)
                {
                    return false;
                }
                position -= size;
            }
            return false;
        }

        /// <summary>
        /// Uses the same walk as IsHeaderPosition, where position - 1 is the index within the group
        /// because the header takes the first slot. Past the last group it returns 0.
        /// </summary>
        private int GetCardItem(int position)
        {
            foreach (var grouping in Rows.Keys)
            {
                int size = Rows[grouping].Count + 1;
                if (position == 0)
                {
                    return Type_Header;
                }
                if (position < size)
                {
                    //Get the card type at this position
                    var x = Rows[grouping].ElementAtOrDefault(position - 1);
                    if (x.CellType == ScanCellType.Container)//For P2 Container Row
                        return Container_Item;
                    return Product_Item;
                }
                position -= size;
            }
            return 0;
        }

        public override int GetItemViewType(int position)
        {
            if (ScanResult.Count > 0)
                return GetCardItem(position);
            return Type_NullResult;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            LayoutInflater vInflater = (LayoutInflater)MyContext.GetSystemService(Context.LayoutInflaterService);
            if (viewType == Type_Header)
            {
                return new SectionViewHolder(vInflater.Inflate(Resource.Layout.ViewCustomSection, parent, false));
            }

            if (viewType == Container_Item)
            {
                // NullResultView is cleared whenever a card holder is created and set only when
                // the no-results card is inflated.
                NullResultView = null;
                return new ViewHolder.Scan.ContainerScanViewHolder(vInflater.Inflate(Resource.Layout.ContainerScanHistoryCardView, parent, false), MyContext, MyContext.displayProductSummaryAction);
            }

            if (viewType == Product_Item)
            {
                NullResultView = null;
                return new ViewHolder.Scan.ProductScanViewHolder(vInflater.Inflate(Resource.Layout.ScanHistoryCardView, parent, false), MyContext);
            }

            NullResultView = vInflater.Inflate(Resource.Layout.NullResultCardView, parent, false);
            return new NoScanHistoryViewHolder(NullResultView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // The loop keeps running after the matching group. Position then goes negative, so
                // no later group matches a header or yields an item.
                int i = 0;
                foreach (var grouping in Rows.Keys)
                {
                    int size = Rows[grouping].Count + 1;
                    if (position == 0)
                    {
                        SectionHolder = holder as SectionViewHolder;
                        if (!IsMultiScan)
                        {
                            // The key is parsed back with Convert.ToDateTime, and a group dated
                            // today is labeled "Today". Only the first group passes true to
                            // UpdateSectionParams; in multi-scan mode every header passes true and
                            // no date text is set.
                            SectionHolder.Date.Text = Convert.ToDateTime(grouping) == DateTime.Today ? "Today" : grouping;
                            UpdateSectionParams(grouping == Rows.ElementAt(0).Key, null);
                        }
                        else
                        {
                            UpdateSectionParams(true, null);
                        }
                    }

                    if (position < size)
                    {
                        //The index is the row position
                        var scanResult = Rows[grouping].ElementAtOrDefault(position - 1);
                        // At a header position the index is -1, and ElementAtOrDefault returns
                        // null for a negative index, so nothing is bound there.
                        if (scanResult != null)
                            BindScanHistory(holder, scanResult);
                    }

                    position -= size;
                    i++;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void SetRowSection(List<ScanResult> rows)
        {
            // Sorting newest first before grouping keeps each group's items in descending date
            // order and adds the keys newest day first.
            IOrderedEnumerable<ScanResult> sortResult = rows.OrderByDescending(list => list.Date);
            Rows = new Dictionary<string, List<ScanResult>>();
            foreach (var row in sortResult)
            {
                if (Rows.ContainsKey(row.Date.ToShortDateString()))
                    Rows[row.Date.ToShortDateString()].Add(row);
                else
                    Rows.Add(row.Date.ToShortDateString(), new List<ScanResult> { row });
            }
            Keys = Rows.Keys.ToArray();
        }
    }
}
