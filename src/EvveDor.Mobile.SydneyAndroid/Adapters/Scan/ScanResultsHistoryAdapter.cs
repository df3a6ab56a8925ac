/*
 * Groups scan results into date sections and shows them in a RecyclerView as one flat list, where
 * each section is a header row followed by its results. SetRowSection sorts the results newest
 * first, then fills Rows, keyed by short date string, and Keys, which holds the same keys in the
 * same order. ItemCount, IsHeaderPosition, GetCardItem and OnBindViewHolder all find a row the
 * same way: they walk the sections in order and subtract each section's length plus one header.
 * With no results a single placeholder row is shown. Selection is the Selected flag on each
 * container result; the handlers flip it, refresh the header text and toolbar through the owning
 * activity, and redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.Scan;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models.Scan;
using Android.Views;
using Android.Widget;
using ZXing;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using ScanCellType = EvveDor.Mobile.Models.Scan.ScanResult.ScanCellType;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Scan
{
    public class ScanResultsHistoryAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type codes shared by GetItemViewType and OnCreateViewHolder. They must stay
        /// distinct, and any code other than header, container or product creates the placeholder
        /// row.
        /// </summary>
        private static int Type_Header = 0;
        private static int Product_Item = 1;
        private static int Container_Item = 3;
        private static int Type_NullResult = 2;

        ContainerScanViewHolder ContainerScanViewHolder { get; set; }

        public ScanResultsHistoryActivity MyContext { get; private set; }

        /// <summary>
        /// Holds the placeholder row while it is the view being shown; it is cleared whenever a
        /// real result row is created.
        /// </summary>
        public View NullResultView { get; set; }

        ProductScanViewHolder ProductScanViewHolder { get; set; }

        public SectionViewHolder SectionHolder { get; set; }


        /// <summary>
        /// The flat result list; Rows and Keys are always rebuilt from it, so ItemCount can add its
        /// count to the section count.
        /// </summary>
        public List<ScanResult> ScanResult { get; set; }


        public string[] Keys;

        public Dictionary<string, List<ScanResult>> Rows { get; private set; } = new Dictionary<string, List<ScanResult>>();


        public ScanResultsHistoryAdapter(ScanResultsHistoryActivity context, List<ScanResult> scanResult)
        {
            ScanResult = scanResult;
            MyContext = context;
            Rows = new Dictionary<string, List<ScanResult>>();
            SetRowSection(ScanResult);
        }

        #region Methods

        /// <summary>
        /// Fills a recycled holder from one result. The holder's class must match the result's
        /// CellType, which GetCardItem guarantees by choosing the view type from that same
        /// CellType.
        /// </summary>
        private void BindScanHistory(RecyclerView.ViewHolder holder, ScanResult scanResult, int section)
        {
            if (scanResult.CellType == ScanCellType.Container)
            {
                ContainerScanViewHolder = holder as ContainerScanViewHolder;

                ContainerScanViewHolder.Barcode.Text = scanResult.Barcode;
                ContainerScanViewHolder.Barcode.SetTag(Resource.Id.ContainerScanHistoryBarcode, scanResult.ID);
                ContainerScanViewHolder.Count.Text = scanResult.Count.ToString();
                ContainerScanViewHolder.Name.Text = scanResult.Name;

                ContainerScanViewHolder.Location.Text = scanResult.Location;

                ContainerScanViewHolder.Status.Text = scanResult.Status;
                ContainerScanViewHolder.Status.SetTag(Resource.Id.ContainerScanHistoryStatus, scanResult.DocumentId);

                // The listener is removed first, so setting Checked from the data below is not
                // reported as if the user had tapped the box.
                ContainerScanViewHolder.ItemChkbox.SetOnCheckedChangeListener(null);
                // The container ID and, below, the section index are stored on the views so
                // OnCheckBoxChecked can find the result and its section when the box is tapped.
                ContainerScanViewHolder.ItemChkbox.SetTag(2131558760, scanResult.ID);
                ContainerScanViewHolder.ItemChkbox.Checked = scanResult.Selected;

                ContainerScanViewHolder.Name.SetTag(2131558783, section);

            }
            else
            {
                ProductScanViewHolder = holder as ProductScanViewHolder;
                ProductScanViewHolder.Name.Text = scanResult.Name;
                ProductScanViewHolder.Name.SetTag(Resource.Id.ProductScanHistoryName, scanResult.ID);
                ProductScanViewHolder.Manufacturer.Text = scanResult.Manufacturer;
                // An empty string is written when there is no date, so a recycled row does not
                // keep an older product's date.
                ProductScanViewHolder.RevisionDate.Text = scanResult.RevisionDate.HasValue ? scanResult.RevisionDate.Value.ToShortDateString() : "";
                ProductScanViewHolder.UPCCode.Text = scanResult.UPCCode;
            }
        }

        public override int ItemCount
        {
            get
            {
                // One row per result plus one header per section. For example, sections of 2 and 3
                // results give 5 + 2 = 7 rows.
                if (ScanResult.Count > 0)
                {
                    //set +1 header for all rows
                    return ScanResult.Count + Keys.Length;
                }
                else
                {
                    // A single row for the no-history placeholder.
                    return 1;
                }
            }
        }

        /// <summary>
        /// Walks the sections subtracting each section's span. For example, with sections of 2 and
        /// 3 results, position 3 fails the first span of 3, becomes 0 in the second section, and is
        /// a header.
        /// </summary>
        public bool IsHeaderPosition(int position)
        {
            foreach (var rowKey in Rows.Keys)
            {
                //each section include row count + 1 Header
                var rowItemCount = Rows[rowKey].Count + 1;

                if (position == 0)
                    return true;
                else if (position < rowItemCount)
                    return false;

                position -= rowItemCount;
            }
            return false;
        }

        /// <summary>
        /// Maps a flat position to a view type the same way IsHeaderPosition does. With spans of 3
        /// and 4, position 4 becomes 1 in the second section, which is its first result, and the
        /// type follows that result's CellType.
        /// </summary>
        private int GetCardItem(int position)
        {
            foreach (var rowKey in Rows.Keys)
            {
                //each section include row count + 1 for Header
                var rowItemCount = Rows[rowKey].Count + 1;

                if (position == 0)
                {
                    return Type_Header; //header
                }
                else if (position < rowItemCount)
                {
                    //array index start at zero - account for header by -1
                    var carditemtype = Rows[rowKey].ElementAtOrDefault(position-1);
                    if (carditemtype.CellType == ScanCellType.Container)
                    {
                        return Container_Item;
                    }
                    else
                    {
                        return Product_Item;
                    }
                }

                position -= rowItemCount;

            }
            return 0;
        }

        public override int GetItemViewType(int position)
        {
            // An empty list has only the placeholder row, whatever the position.
            if (ScanResult.Count <= 0)
            {
                return Type_NullResult;
            }
            else
            {
                return GetCardItem(position);
            }

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated rows are created against the parent only for layout parameters and are not
            // attached, because the RecyclerView attaches them itself.
            var inflater = (LayoutInflater)MyContext.GetSystemService("layout_inflater");
            if (viewType == Type_Header)
            {
                // Header rows get OnSelectAllClick; container rows get the activity's summary
                // action and OnCheckBoxChecked, so taps come back into this adapter.
                return new SectionViewHolder(inflater.Inflate(Resource.Layout.row_scan_history_container, parent, false), MyContext, OnSelectAllClick);
            }
            else if (viewType == Container_Item)
            { //container list
                NullResultView = null;
                return new ContainerScanViewHolder(inflater.Inflate(Resource.Layout.row_scan_container, parent, false), MyContext, MyContext.displayProductSummaryAction, OnCheckBoxChecked);
            }
            else if (viewType == Product_Item)
            {
                NullResultView = null;
                return new ProductScanViewHolder(inflater.Inflate(Resource.Layout.row_scan_product, parent, false), MyContext);
            }
            else
            {
                NullResultView = inflater.Inflate(Resource.Layout.no_scanhistory_container, parent, false);
                return new NoScanHistoryViewHolder(NullResultView);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // Finds the section that holds the position with the same subtraction as
                // GetCardItem; Keys[i] and Rows.Keys at index i name the same section.
                for (var i = 0; i <= Rows.Keys.Count - 1; i++)
                {
                    int rowCount = Rows[Keys[i]].Count + 1;
                    var rowKey = Rows.Keys.ElementAtOrDefault(i);
                    if (position == 0)
                    {
                        SectionHolder = holder as SectionViewHolder;
                        // When the activity was not opened from scan history, the header shows the
                        // activity's multi-scan count instead of the date, for example "1 Result"
                        // or "3 Results".
                        if (MyContext.ActivityCaller != ScanResultsHistoryActivity.Caller.ScanHistory)
                        {
                            var sText = MyContext.multiScanResult.Count > 1 ? "Results" : "Result";
                            SectionHolder.Date.Text = MyContext.multiScanResult.Count.ToString() + " " + sText;
                        }
                        else
                            SectionHolder.Date.Text = rowKey;

                        SectionHolder.SelectAllBtn.Text = GetHeaderSubTitleText(i);
                        // The section index is stored on the button and read back by
                        // OnSelectAllClick.
                        SectionHolder.SelectAllBtn.SetTag(2131558719, i);
                    }
                    else if (position < rowCount)
                    {
                        // Once a row has been bound, position is negative, so later sections fall
                        // into this branch with a negative index. ElementAtOrDefault then returns
                        // null and nothing more is bound.
                        if (Rows[rowKey].ElementAtOrDefault(position - 1) != null)
                            BindScanHistory(holder, Rows[rowKey].ElementAtOrDefault(position - 1), i);
                    }

                    position -= rowCount;
                }
            }
            catch (Exception)
            {
                //do nothing for now
            }
        }
        #endregion


        #region events

        /// <summary>
        /// Reads the section index tagged in OnBindViewHolder, lets the activity change the
        /// selection, and redraws every row so the header and checkboxes agree.
        /// </summary>
        void OnSelectAllClick(Button selectBtn)
        {
            var sectionId = Convert.ToInt32(selectBtn.GetTag(2131558719));
            MyContext.SelectAllSection(sectionId);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Finds the tapped container by the ID tagged on its checkbox, searching every section.
        /// Selected is flipped rather than copied from the box, so it stays correct only because
        /// BindScanHistory set Checked from Selected.
        /// </summary>
        void OnCheckBoxChecked(CheckBox chkbox, TextView name)
        {
            var containerId = Convert.ToInt32(chkbox.GetTag(2131558760));
            var sectionId = Convert.ToInt32(name.GetTag(2131558783));

            var scanRes =
                (from x in Rows
                from x2 in x.Value                 
                select x2).ToList();

            if (scanRes != null)
            {
                var selist = scanRes.Where(x => x.ID == containerId);
                var changesItem = selist.FirstOrDefault();
                if (changesItem != null && changesItem.CellType == ScanCellType.Container)
                {
                    changesItem.Selected = !changesItem.Selected;
                    UpdateSectionSelectAll(sectionId);
                }
                else
                {
                    NotifyDataSetChanged();
                }
            }
        }

        /// <summary>
        /// Other callers use only section 0. If fewer containers are selected than exist, all are
        /// selected; otherwise all are cleared. For example, 2 of 3 selects all, while 3 of 3
        /// clears all.
        /// </summary>
        public void SelectAll()
        {
            if (MyContext.ActivityCaller != ScanResultsHistoryActivity.Caller.ScanHistory)
            {
                var selected = GetSelectedSection(0).Count < GetSectionTotal(0);
                SelectAllSection(selected, 0);
                MyContext.UpdateSelectAll();
            }
            else
            {
                MyContext.SelectAllSection(0);
            }

            MyContext.HideShowActionToolbar();
            NotifyDataSetChanged();
        }

        public void UpdateSectionSelectAll(int section)
        {
            // Only section 0's label lives on the activity's HeaderButton; other section headers
            // get their text from GetHeaderSubTitleText when the redraw below binds them.
            if (section == 0)
            {
                string btnText = "Select All";
                if (GetSectionTotal(section) == GetSelectedSection(section).Count)
                    btnText = "Deselect All";
                else
                    btnText = "Select All";

                MyContext.HeaderButton.Text = btnText;
            }

            MyContext.HideShowActionToolbar();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The source of the new list depends on which screen opened the activity. On failure, only
        /// the progress bar is hidden and the current rows stay in place.
        /// </summary>
        public async Task ReloadData(bool showLoading)
        {
            try
            {
                List<ScanResult> result = new List<ScanResult>();
                MyContext.ShowProgressbar(true, "", "Loading...");

                switch (MyContext.ActivityCaller)
                {
                    case EvveDor.Mobile.SydneyAndroid.Activities.Scan.ScanResultsHistoryActivity.Caller.BarcodeSearch:
                        result =
                            await App.BarcodeManager.ManualBarcodesSearch(MyContext.Searchterm);
                        break;

                    case EvveDor.Mobile.SydneyAndroid.Activities.Scan.ScanResultsHistoryActivity.Caller.ScanHistory:
                        result =
                            await ApplicationStart.ScanHistoryManager.GetHistory(
                                MyContext.CurrentUser.Me.id);
                        break;

                    case EvveDor.Mobile.SydneyAndroid.Activities.Scan.ScanResultsHistoryActivity.Caller.MultiScan:
                        // With no barcodes, result stays the empty list, so the placeholder row is
                        // shown.
                        if (MyContext.Barcodes != null)
                            result =
                                await App.BarcodeManager.ProcessMultiScan(MyContext.Barcodes);
                        break;

                    case EvveDor.Mobile.SydneyAndroid.Activities.Scan.ScanResultsHistoryActivity.Caller.ProductSummary:
                        result =
                            await App.BarcodeManager.GetContainersByDocument(MyContext.DocumentId);
                        break;

                    case EvveDor.Mobile.SydneyAndroid.Activities.Scan.ScanResultsHistoryActivity.Caller.SingleScan:
                        if (MyContext.Barcodes != null)
                        {
                            // Only the first barcode is processed. Its Value, when found in
                            // ContainerFormat, selects the container manager's list; otherwise the
                            // document manager's list is used. A null list becomes an empty one.
                            var bc = MyContext.Barcodes.ElementAt(0);
                            await App.BarcodeManager.ProcessSingleScan(bc.Key, bc.Value);
                            result = ScanningOption.ContainerFormat.Contains(bc.Value)
                                ? EvveDor.Mobile.Managers.Containers.Container.Containers
                                : EvveDor.Mobile.Managers.Documents.Document.Documents;
                            result = result ?? new List<ScanResult>();
                        }
                        break;
                }


                // ScanResult and the sections are replaced together because ItemCount depends on
                // both. Selection is cancelled before the redraw.
                ScanResult = result;
                SetRowSection(result);

                MyContext.CancelSelection();
                NotifyDataSetChanged();
                MyContext.ShowProgressbar(false, "", "Loading...");
            }
            catch (Exception)
            {
                MyContext.ShowProgressbar(false, "", "Loading...");
            }
        }
        #endregion

        private void SetRowSection(List<ScanResult> rows)
        {
            // Sorting newest first before grouping puts both the sections and the results inside
            // each section in descending date order.
            List<ScanResult> sortedRows = (from list in rows orderby list.Date descending select list).ToList();
            Rows = new Dictionary<string, List<ScanResult>>();

            foreach (ScanResult onerow in sortedRows)
            {
                //create new setion based on date only
                var shortDateTime = onerow.Date.ToShortDateString();

                if (Rows.ContainsKey(shortDateTime))
                {
                    Rows[shortDateTime].Add(onerow);
                }
                else
                {
                    Rows.Add(shortDateTime, new List<ScanResult>() { onerow });
                }
            }

            // Keys is rebuilt each time so that section indexes used by the selection methods
            // match the new Rows.
            Keys = Rows.Keys.ToArray();
        }

        public void ToggleSelection(ScanResult container, int section)
        {
            container.Selected = !container.Selected;
            UpdateSectionSelectAll(section);
        }

        /// <summary>
        /// A section with no containers compares 0 with 0 and shows "Deselect All".
        /// </summary>
        public string GetHeaderSubTitleText(int section)
        {
            if (GetSectionTotal(section) == GetSelectedSection(section).Count)
                return "Deselect All";
            else
                return "Select All";
        }


        #region Sections Selection

        /// <summary>
        /// Only container results carry a selection; product rows are never changed or counted by
        /// these methods.
        /// </summary>
        public void SelectAllContainers(bool selected)
        {
            if (Rows != null && Rows.Count > 0)
            {
                var containers = (from x in Rows
                    from x2 in x.Value
                    where x2.CellType == ScanCellType.Container
                    select x2).ToList();

                containers.ForEach(x => x.Selected = selected);
            }
        }

        /// <summary>
        /// The section index must be within Keys. An empty Rows is guarded and leaves nothing
        /// changed.
        /// </summary>
        public void SelectAllSection(bool selected, int section)
        {
            if (Rows != null && Rows.Count > 0)
            {
                var containers = (from x in Rows[Keys[section]]
                    where x.CellType == ScanCellType.Container
                    select x).ToList();

                containers.ForEach(x => x.Selected = selected);
            }
        }

        public int GetTotalContainers()
        {
            if (Rows != null && Rows.Count > 0)
            {
                return (from x in Rows
                        from x2 in x.Value
                        where x2.CellType == ScanCellType.Container
                        select x2).ToList().Count;
            }
            else
                return 0;
        }

        /// <summary>
        /// Counts only containers in one section. This is the total that the Select All and
        /// Deselect All labels compare against the selected count.
        /// </summary>
        public int GetSectionTotal(int section)
        {
            if (Rows != null && Rows.Count > 0)
            {
                return (from x in Rows[Keys[section]]
                        where x.CellType == ScanCellType.Container
                        select x).ToList().Count;
            }
            else
                return 0;
        }

        /// <summary>
        /// Returns the selected containers from every section, in section order, or an empty list
        /// when there are no rows.
        /// </summary>
        public List<ScanResult> GetSelectedContainers()
        {
            if (Rows != null && Rows.Count > 0)
            {
                return (from x in Rows
                        from x2 in x.Value
                        where x2.CellType == ScanCellType.Container
                        select x2).ToList().FindAll(x => x.Selected);
            }
            else
                return new List<ScanResult>();
        }

        public List<ScanResult> GetSelectedSection(int section)
        {
            if (Rows != null && Rows.Count > 0)
            {
                return (from x in Rows[Keys[section]]
                        where x.CellType == ScanCellType.Container
                        select x).ToList().FindAll(x => x.Selected);
            }
            else
                return new List<ScanResult>();
        }

        public List<ScanResult> GetDeselectedContainers()
        {
            if (Rows != null && Rows.Count > 0)
            {
                return (from x in Rows
                        from x2 in x.Value
                        where x2.CellType == ScanCellType.Container
                        select x2).ToList().FindAll(x => !x.Selected);
            }
            else
                return new List<ScanResult>();
        }

        public List<ScanResult> GetDeselectedSection(int section)
        {
            if (Rows != null && Rows.Count > 0)
            {
                return (from x in Rows[Keys[section]]
                        where x.CellType == ScanCellType.Container
                        select x).ToList().FindAll(x => !x.Selected);
            }
            else
                return new List<ScanResult>();
        }

        #endregion

    }
}
