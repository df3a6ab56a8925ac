/*
 * A RecyclerView adapter for choosing GHS pictograms on a label. Each row shows hazard text, a
 * primary icon, an optional secondary icon and a checkbox. Checking a box sets the row's selected
 * flag, reports the new count to the owning fragment, publishes the whole list through static
 * BaseLabelActivity fields and flags the GHS container activity for refresh. As a
 * RecyclerViewTouchHelper, the adapter reorders Rows.indexing_data in place on drag, but only
 * while the fragment's ReorderPictograms text reads "edit selection". No more than four rows can
 * be selected: once four are selected, the unselected rows are disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Interfaces;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.Labels.GhsContainer;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer
{
    public class SelectGhsPictogramsAdapter : RecyclerView.Adapter, RecyclerViewTouchHelper
    {
        private GhsPictogramViewHolder GhsPictogramViewHolder { get; set; }
        private SelectGhsPictogramsFragment MyContext { get; set; }
        /// <summary>
        /// Every row uses this single view type, so GetItemViewType always returns 1.
        /// </summary>
        private static int ghsPictogram_Item = 1;

        public IndexingResult
            <LabelGhs> Rows { get; set; }

        public SelectGhsPictogramsAdapter(SelectGhsPictogramsFragment context, 
            IndexingResult<LabelGhs> rows)
        {
            MyContext = context;
            Rows = rows;
        }

        public override int ItemCount => Rows.indexing_data.Count;

        public override int GetItemViewType(int position)
        {
            return ghsPictogram_Item;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // OnCheckBoxChecked is handed to the view holder as its checkbox callback.
            return new GhsPictogramViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ghs_pictogram_list_row, parent, false), OnCheckBoxChecked);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            //Populate the row
            var itemViewHolder = holder as GhsPictogramViewHolder;
            BindLayout(itemViewHolder, position);
        }

        public void OnCheckBoxChecked(CheckBox chkbox, TextView hazardCatory)
        {
            // The row id is read back from the tag that BindLayout stores on HazardCategory under
            // the txtLabelGhsId key. SingleOrDefault throws if two rows share that id.
            int itemId = Convert.ToInt32(hazardCatory.GetTag(Resource.Id.txtLabelGhsId));
            var row = Rows.indexing_data.Where(x => x.id == itemId).SingleOrDefault();
            row.selected = chkbox.Checked;

            // The count is recomputed over every row, not adjusted by one.
            var SelectedCount = Rows.indexing_data.Where(x => x.selected).Count();

            MyContext.UpdateSelectedCount(SelectedCount);

            BaseLabelActivity.SelectedGhsPictograms = Rows.indexing_data;

            MyContext.GhsContainerContext.RequireRefresh = true;

            BaseLabelActivity.pictogramsUpdated = true;

            // A full rebind is needed because whether other rows' checkboxes are enabled depends
            // on the total selected count.
            NotifyDataSetChanged();
        }

        public void OnItemMove(int fromPosition, int toPosition)
        {
            try
            {
                // Moves are applied only in reorder mode, and ToLower makes the text comparison
                // ignore case.
                if (MyContext.ReorderPictograms.Text.ToLower() == "edit selection")
                {
                    // Adjacent swaps shift the items in between. For example, moving 1 to 3 swaps
                    // (1,2) and then (2,3), so the item from 1 ends at 3 and the items from 2 and
                    // 3 move to 1 and 2.
                    if (fromPosition < toPosition)
                    {
                        for (int i = fromPosition; i < toPosition; i++)
                        {
                            Swap(Rows.indexing_data, i, i + 1);
                        }
                    }
                    else
                    {
                        for (int i = fromPosition; i > toPosition; i--)
                        {
                            Swap(Rows.indexing_data, i, i - 1);
                        }
                    }
                    // One move notification matches the rotation that the swaps produced.
                    NotifyItemMoved(fromPosition, toPosition);
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        void Swap(IList<LabelGhs> list, int indexA, int indexB)
        {
            LabelGhs tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;

            // Each swap republishes the list and sets the refresh flags, so the label reflects the
            // new order.
            BaseLabelActivity.SelectedGhsPictograms = Rows.indexing_data;

            MyContext.GhsContainerContext.RequireRefresh = true;

            BaseLabelActivity.pictogramsUpdated = true;
        }

        /// <summary>
        /// Setting hidden to true switches every row from checkbox mode to reorder-handle mode, and
        /// false switches them back.
        /// </summary>
        public void HideShowElements(bool hide)
        {
            foreach (var item in Rows.indexing_data)
            {
                item.hidden = hide;
                NotifyDataSetChanged();
            }
        }

        private void BindLayout(GhsPictogramViewHolder holder, int position)
        {
            var item = Rows.indexing_data.ElementAtOrDefault(position);

            holder.HazardCategory.Text = item.hazard_category;
            holder.HazardCategory.SetTag(Resource.Id.txtLabelGhsId, item.id);
            holder.SignalWord.Text = item.signal_word;
            holder.HazardCode.Text = item.hazard_code;
            holder.Description.Text = item.description;

            var SelectedCount = Rows.indexing_data.Where(x => x.selected).Count();
            // For example, with 4 rows selected the flag is false, so only the selected rows stay
            // enabled through item.selected and can still be unchecked.
            var EnabledChkbox = SelectedCount < 4 ? true : false;

            // Any listener set through SetOnCheckedChangeListener is removed before Checked is
            // assigned, so binding does not run it.
            holder.ItemChkbox.SetOnCheckedChangeListener(null);
            holder.ItemChkbox.Checked = item.selected;
            // The checkbox and the reorder icon are shown in opposite states. Gone removes the
            // hidden one from the layout.
            holder.ItemChkbox.Visibility = !item.hidden ? ViewStates.Visible : ViewStates.Gone;
            holder.ReOrderIcon.Visibility = !item.hidden ? ViewStates.Gone : ViewStates.Visible;
            holder.ItemChkbox.Enabled = item.selected | EnabledChkbox;
            holder.GhsPictogramsCardBody.Enabled = item.selected | EnabledChkbox;
            // The ebinder document id is kept on the checkbox under the hdnEbDocId key.
            holder.ItemChkbox.SetTag(Resource.Id.hdnEbDocId, item.ebinder_document_id);
            // Invisible keeps the secondary icon's space when a row has no secondary class.
            holder.SecondaryIconClass.Visibility = string.IsNullOrEmpty(item.secondary_icon_class) ? ViewStates.Invisible : ViewStates.Visible;

            DetermineGhsPictogramIcon(holder, item);
        }

        private void DetermineGhsPictogramIcon(GhsPictogramViewHolder holder, LabelGhs item)
        {
            // An icon class that matches no case leaves the ImageView's current image unchanged.
            if (!string.IsNullOrEmpty(item.icon_class))
            {
                switch (item.icon_class)
                {
                    case "GhsAcid":
                        SetGhsPictogramImage(holder.IconClass, "ghs_acid");
                        break;
                    case "GhsExplosive":
                        SetGhsPictogramImage(holder.IconClass, "ghs_explosive");
                        
                        break;
                    case "GhsFlame":
                        SetGhsPictogramImage(holder.IconClass, "ghs_flame");
                        
                        break;
                    case "GhsOxidize":
                        SetGhsPictogramImage(holder.IconClass, "ghs_oxidize");
                        
                        break;
                    case "GhsGas":
                        SetGhsPictogramImage(holder.IconClass, "ghs_gas");
                        
                        break;
                    case "GhsSkull":
                        SetGhsPictogramImage(holder.IconClass, "ghs_skull");
                        
                        break;
                    case "GhsExclamation":
                        SetGhsPictogramImage(holder.IconClass, "ghs_exclamation");
                        
                        break;
                    case "GhsSilhouette":
                        SetGhsPictogramImage(holder.IconClass, "ghs_silhouette");
                        
                        break;
                    case "GhsPollution":
                        SetGhsPictogramImage(holder.IconClass, "ghs_pollution");
                        
                        break;
                }
            }

            // The secondary icon uses the same name-to-drawable mapping as the primary icon,
            // applied to SecondaryIconClass.
            if (!string.IsNullOrEmpty(item.secondary_icon_class))
            {
                switch (item.secondary_icon_class)
                {
                    case "GhsAcid":
                        SetGhsPictogramImage(holder.SecondaryIconClass, "ghs_acid");
                        break;
                    case "GhsExplosive":
                        SetGhsPictogramImage(holder.SecondaryIconClass, "ghs_explosive");

                        break;
                    case "GhsFlame":
                        SetGhsPictogramImage(holder.SecondaryIconClass, "ghs_flame");

                        break;
                    case "GhsOxidize":
                        SetGhsPictogramImage(holder.SecondaryIconClass, "ghs_oxidize");

                        break;
                    case "GhsGas":
                        SetGhsPictogramImage(holder.SecondaryIconClass, "ghs_gas");

                        break;
                    case "GhsSkull":
                        SetGhsPictogramImage(holder.SecondaryIconClass, "ghs_skull");

                        break;
                    case "GhsExclamation":
                        SetGhsPictogramImage(holder.SecondaryIconClass, "ghs_exclamation");

                        break;
                    case "GhsSilhouette":
                        SetGhsPictogramImage(holder.SecondaryIconClass, "ghs_silhouette");

                        break;
                    case "GhsPollution":
                        SetGhsPictogramImage(holder.SecondaryIconClass, "ghs_pollution");
                        break;
                }
            }
        }

        private void SetGhsPictogramImage(ImageView image, string src)
        {
            // The drawable is looked up by name at runtime in the GHS container context's package.
            // Android's GetIdentifier returns 0 when the name is not found.
            int id = MyContext.Resources.GetIdentifier(src, "drawable", MyContext.GhsContainerContext.PackageName);
            image.SetImageResource(id);
        }
    }
}
