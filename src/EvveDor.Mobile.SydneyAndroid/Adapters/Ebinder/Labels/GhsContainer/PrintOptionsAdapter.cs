/*
 * Drives a RecyclerView of label-sheet diagrams for the fragment that owns it, with one cell per
 * row in the count given at construction. Every cell is inflated from the layout that matches the
 * chosen Avery label size. Each bound cell stores its position as a tag on its print icon. A tap
 * reads that tag back in ItemClick, records it as SelectedPosition, rebinds every cell, writes the
 * choice into the shared BaseLabelActivity.SelectedPrintOptions and then tells the fragment. How a
 * cell is highlighted depends on the shared PrintOption value, so that value must be set before
 * the list is bound.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.Labels.GhsContainer;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer
{
    public class PrintOptionsAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        GhsPictogramViewHolder GhsPictogramViewHolder { get; set; }
        PrintOptionsFragment MyContext { get; set; }
        public int Rows { get; set; }
        LabelSize Size { get; set; }

        static readonly int diagram_Item = 1;
        /// <summary>
        /// SelectedPosition starts at 0, so the first cell counts as selected until a tap changes
        /// it.
        /// </summary>
        public int SelectedPosition { get; set; }

        public PrintOptionsAdapter(PrintOptionsFragment context, int rows, LabelSize size)
        {
            MyContext = context;
            Rows = rows;
            Size = size;
        }

        public override int ItemCount => Rows;

        /// <summary>
        /// Every cell has the same view type, so any recycled holder can serve any position.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return diagram_Item;
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView;
            // The layout depends only on the adapter's Size and never on the position; a size not
            // listed here falls back to a bare View with no children.
            switch (Size)
            {
                case LabelSize.Avery6871:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.diagram6871_item, parent, false);
                    break;

                case LabelSize.Avery5163:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.diagram5163_item, parent, false);
                    break;

                case LabelSize.Avery5168:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.diagram5168_item, parent, false);
                    break;

                case LabelSize.Avery6579:
                    itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.diagram6579_item, parent, false);
                    break;

                default:
                    itemView = new View(MyContext.GhsContainerContext);
                    break;
            }

            // ItemClick is handed to the holder as its tap callback.
            return new PrintOptionsViewHolder(itemView, ItemClick);
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as PrintOptionsViewHolder;
            BindLayout(viewHolder, position);
        }

        void BindLayout(PrintOptionsViewHolder viewHolder, int position)
        {
            // The tag is the only way ItemClick recovers this cell's position, so it is set again
            // on every bind because holders are recycled.
            viewHolder.PrintIcon.SetTag(Resource.String.print_option, position);
            
            // With PrintOption 0, only the selected cell is red and shows its icon. With any other
            // value, this branch first paints every cell white.
            if (position == SelectedPosition && BaseLabelActivity.SelectedPrintOptions.PrintOption == 0)
            {
                viewHolder.DiagramCardBodyFrame.SetBackgroundResource(Resource.Drawable.highlightred);
                viewHolder.PrintIcon.Visibility = ViewStates.Visible;
            }
            else
            {
                viewHolder.DiagramCardBodyFrame.SetBackgroundResource(Resource.Drawable.highlightwhite);
                viewHolder.PrintIcon.Visibility = ViewStates.Gone;
            }
            
            // PrintOption 1 overrides the step above: the selected cell and every later cell turn
            // red, and only the selected one shows the icon. Example: with SelectedPosition 2 and
            // 6 rows, cells 2–5 are red, cell 2 has the icon, and cells 0–1 are white.
            if (BaseLabelActivity.SelectedPrintOptions.PrintOption == 1)
            {
                if (position > SelectedPosition || SelectedPosition == position)
                {
                    viewHolder.DiagramCardBodyFrame.SetBackgroundResource(Resource.Drawable.highlightred);

                    if (SelectedPosition == position)
                    {
                        viewHolder.PrintIcon.Visibility = ViewStates.Visible;
                        return;
                    }
                    viewHolder.PrintIcon.Visibility = ViewStates.Gone;
                    return;
                }
                viewHolder.DiagramCardBodyFrame.SetBackgroundResource(Resource.Drawable.highlightwhite);
                viewHolder.PrintIcon.Visibility = ViewStates.Gone;
            }
        }

        public void ItemClick(ImageView printIcon)
        {
            // The tag holds the boxed position stored in BindLayout; Convert turns it back into an
            // int.
            var position = Convert.ToInt32(printIcon.GetTag(Resource.String.print_option));

            SelectedPosition = position;
            // Every cell is rebound, because in PrintOption 1 mode a new selection changes the
            // colour of all later cells, not just the old and new ones.
            NotifyDataSetChanged();

            // In PrintOption 1 mode the stored Index is -1 instead of a single cell, which matches
            // the range highlight above; in any other mode the tapped position becomes the index.
            if (BaseLabelActivity.SelectedPrintOptions.PrintOption == 1)
                BaseLabelActivity.SelectedPrintOptions.Index = -1;
            else
                BaseLabelActivity.SelectedPrintOptions.Index = position;
            
            // The fragment is told last, once the shared options already hold the new index.
            MyContext.NotifySelectionUpdated();
        }
    }
}
