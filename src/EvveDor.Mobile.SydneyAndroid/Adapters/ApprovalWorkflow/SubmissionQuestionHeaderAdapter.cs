/*
 * Merges rows grouped by section into one list with a header row before each section, handing row
 * positions to a wrapped SubmissionQuestionsAdapter. GetItem, GetItemViewType and GetView all walk
 * Rows in the dictionary's enumeration order. Each section counts as its row count plus one header
 * position, and that size is subtracted until the position falls inside a section. For example,
 * with 3 rows in the first section, position 0 is its header, positions 1 to 3 map to wrapped
 * index 0 to 2, and position 4 becomes the next section's header. The attached-files header
 * carries a button that opens the system document picker through the owning activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using EvveDor.Mobile.Models.ApprovalWorkFlow.Helper;
using EvveDor.Mobile.SydneyAndroid.Activities.ApprovalWorkFlow;
using EvveDor.Mobile.SydneyAndroid.Adapters.ApprovalWorkflow;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ApprovalWorkflow
{
    public class SubmissionQuestionHeaderAdapter : BaseAdapter<string>
    {
        const int TypeSectionHeader = 0;
        public bool DocumentExplorerOpen = false;
        /// <summary>
        /// Request code passed to StartActivityForResult; the picked document comes back to the
        /// activity's result callback under this code.
        /// </summary>
        const int OpenRequestCode = 41;

        private SubmissionQuestionsAdapter ListViewItemAdapter { get; set; }
        
        public Dictionary<SubmissionQuestionTableCellData.Section, List<SubmissionQuestionTableCellData>> Rows { get; set; }

        SubmissionQuestionsActivity MyContext { get; set; }

        SubmissionQuestionTableCellData.Section[] Keys { get; set; }


        public SubmissionQuestionHeaderAdapter(SubmissionQuestionsActivity context, SubmissionQuestionsAdapter viewAdapter, Dictionary<SubmissionQuestionTableCellData.Section, List<SubmissionQuestionTableCellData>> rows)
        {
            MyContext = context;
            ListViewItemAdapter = viewAdapter;
            this.Rows = rows;
        }

        public override bool AreAllItemsEnabled()
        {
            return false;
        }

        public override int Count => ListViewItemAdapter.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            // Get the section whose section header is at the given position
            foreach (var key in Rows.Keys)
            {
                var rowsInKey = Rows[key];
                // One extra position for the section header.
                int thisSection = rowsInKey.Count + 1;
                if (position == 0)
                {
                    return GetSectionValue(key);
                }
                if (position < thisSection)
                {
                    // The index passed down is relative to the current section, because the sizes
                    // of earlier sections were already subtracted.
                    return ListViewItemAdapter.GetItem(position - 1);
                }
                else
                {
                    position -= thisSection;
                }
            }
            // Positions past the last section yield null.
            return null;
        }

        public override string this[int position]
        {
            // The indexer returns an empty string for every position.
            get { return ""; }
        }

        /// <summary>
        /// Any section other than AttachedFiles is labelled "Questions".
        /// </summary>
        private string GetSectionValue(SubmissionQuestionTableCellData.Section section)
        {
            //Translate enum values into strings
            if (section == SubmissionQuestionTableCellData.Section.AttachedFiles) return "Attached Files";
            return "Questions";
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            // Row view types are shifted past the header type, and by the wrapped adapter's
            // ViewTypeCount for each earlier section, so each section's rows get their own range.
            // For example, if the wrapped adapter has 2 types, first-section rows get 1 or 2 and
            // second-section rows get 3 or 4.
            int typeOffset = TypeSectionHeader + 1;
            foreach (var key in Rows.Keys)
            {
                var rowsInKey = Rows[key];
                int sectionSize = rowsInKey.Count + 1;
                if (position == 0)
                {
                    return TypeSectionHeader;
                }
                if (position < sectionSize)
                {
                    return typeOffset + ListViewItemAdapter.GetItemViewType(position - 1);
                }
                else
                {
                    position -= sectionSize;
                    typeOffset += ListViewItemAdapter.ViewTypeCount;
                }
            }
            // -1 for positions past the last section.
            return -1;
        }

        public override View GetView(int position, View convertView, ViewGroup container)
        {
            int i = 0;
            foreach (var key in Rows.Keys)
            {
                var rows = Rows[key];
                int foundRows = rows.Count + 1;
                if (position == 0)
                {
                    if (convertView == null)
                    {
                        convertView = LayoutInflater.FromContext(MyContext).Inflate(Resource.Layout.multi_select_list_view_header_layout, container, false);
                    }
                    var txtSectionHeaderLabel = convertView.FindViewById<TextView>(Resource.Id.txtSectionHeaderLabel);
                    var txtNoLearningContent = convertView.FindViewById<TextView>(Resource.Id.txtNoLearningContent);
                    var txtOpenDocument = convertView.FindViewById<Button>(Resource.Id.txtOpenDocument);
                    if (key == SubmissionQuestionTableCellData.Section.AttachedFiles)
                    {
                        txtOpenDocument.Visibility = ViewStates.Visible;
                            txtSectionHeaderLabel.Text = "Attached Files";
                            // The no-content label is hidden only when the section has more than
                            // one row.
                            txtNoLearningContent.Visibility = (rows != null) && (rows.Count > 1) ? ViewStates.Gone : ViewStates.Visible;
                            // Removing before adding keeps a single subscription on a recycled
                            // header view, so a click runs the handler once however many times the
                            // header was bound.
                            txtOpenDocument.Click -= OpenDocument_Click;
                            txtOpenDocument.Click += OpenDocument_Click;
                    }
                    else
                    {
                        txtSectionHeaderLabel.Text = "Questions";
                        txtOpenDocument.Visibility = ViewStates.Gone;
                        txtNoLearningContent.Visibility = ViewStates.Gone;
                    }
                    return convertView;
                }
                if (position < foundRows)
                {
                    // delegate rest of requests to the wrapped adapter
                    ListViewItemAdapter.Header = key;
                    // Header is set just before delegating so the wrapped adapter sees the current
                    // section's key during this GetView call.
                    return ListViewItemAdapter.GetView(position - 1, convertView, container);
                }
                else
                {
                    position -= foundRows;
                }
                i++;
            }
            // Positions past the last section get an empty view.
            return new View(MyContext);
        }

        public override bool IsEnabled(int position)
        {
            // Header rows report type 0 and are therefore disabled; because AreAllItemsEnabled
            // returns false, the list asks this for each position.
            return this.GetItemViewType(position) != TypeSectionHeader;
        }

        /*
         * This is the total number of viewtypes, this combining of adapters cant be reusing so each
         * viewtype for this adapter needs to be unique, and number of possible types has to be equal
         * to the maximum number of viewtypes available in all combined adapters
         */
        public override int ViewTypeCount => 1 + Rows.Values.Sum(adapter => ListViewItemAdapter.ViewTypeCount);

        private void OpenDocument_Click(object sender, EventArgs e)
        {
            // While the flag is true, further clicks are ignored; nothing in this class sets it
            // back to false.
            if (!DocumentExplorerOpen)
            {
                this.DocumentExplorerOpen = true;

                var intent = new Intent(Intent.ActionOpenDocument);
                intent.AddCategory(Intent.CategoryOpenable);

                intent.SetType("*/*");

                MyContext.StartActivityForResult(intent, OpenRequestCode);
            }
        }
    }
}
