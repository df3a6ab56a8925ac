/*
 * A RecyclerView adapter that shows a label's data fields as parent rows with a checkbox and child
 * rows with an optional icon, all backed by the fragment's TableRowItems. Checking a parent
 * changes the Hidden flags of child rows in TableRowItems and rebuilds Rows from the rows that are
 * not hidden. It then clears BaseLabelActivity.SelectedDataField and adds one DataField built from
 * the checked parent and its visible children. Dragging one child row onto another reorders Rows
 * by adjacent swaps and rebuilds that DataField, so its index fields follow the new order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Interfaces;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.Labels.GhsContainer;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels.GhsContainer
{
    /// <summary>
    /// Implementing RecyclerViewTouchHelper is how drag gestures reach OnItemMove.
    /// </summary>
    public class SelectDataFieldsAdapter : RecyclerView.Adapter, RecyclerViewTouchHelper
    {
        DataFieldsViewHolder DataFieldsViewHolder { get; set; }
        DataFieldSubItemsViewHolder DataFieldSubItemsViewHolder { get; set; }
        /// <summary>
        /// The owning fragment supplies TableRowItems, the selected-count display,
        /// GhsContainerContext and the Resources used for icon lookup.
        /// </summary>
        SelectDataFieldsFragment MyContext { get; set; }
        /// <summary>
        /// Holds only the rows currently shown. OnCheckBoxChecked replaces it with a new list, so
        /// it stops being the list passed to the constructor.
        /// </summary>
        public IList<DataFieldItem> Rows { get; set; } = new List<DataFieldItem>();
        public SelectDataFieldsAdapter(SelectDataFieldsFragment context, IList<DataFieldItem> rows)
        {
            MyContext = context;
            Rows = rows;
        }

        public override int ItemCount => Rows.Count;

        /// <summary>
        /// GetItemViewType and OnCreateViewHolder must agree on these two codes.
        /// </summary>
        private static int dataFields_Item = 1;
        private static int dataFields_Sub_Items = 2;

        /// <summary>
        /// Child rows get their own view type so they inflate the sub-item layout without a
        /// checkbox.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (Rows.ElementAtOrDefault(position).IsChild)
            {
                return dataFields_Sub_Items;
            }
            else
            {
                return dataFields_Item;
            }
        }

        /// <summary>
        /// Moves happen only when both ends are child rows. Any exception, such as a null row at an
        /// out-of-range position, is swallowed and the move is dropped.
        /// </summary>
        public void OnItemMove(int fromPosition, int toPosition)
        {
            try
            {
                if (Rows.ElementAtOrDefault(fromPosition).IsChild && Rows.ElementAtOrDefault(toPosition).IsChild)
                {
                    // The item moves one slot at a time so the rows in between shift by one. For
                    // example, from 2 to 5 swaps (2,3), (3,4) and (4,5), and the rows from 3 to 5
                    // move up to 2 to 4.
                    if (fromPosition < toPosition)
                    {
                        for (int i = fromPosition; i < toPosition; i++)
                        {
                            Swap(Rows, i, i + 1);
                        }
                    }
                    else
                    {
                        for (int i = fromPosition; i > toPosition; i--)
                        {
                            Swap(Rows, i, i - 1);
                        }
                    }
                    // The adapter is notified once, after all swaps, with the overall move.
                    NotifyItemMoved(fromPosition, toPosition);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Rows is set to the swapped list on each call. The parent found is the row whose Type
        /// equals the SubType of the item now at indexA. SetDataField then rebuilds the selected
        /// field from that parent, in the current child order. If two parents match,
        /// SingleOrDefault throws, and OnItemMove catches the exception.
        /// </summary>
        private void Swap(IList<DataFieldItem> list, int indexA, int indexB)
        {
            var tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;
            Rows = list;

            var parent = Rows.Where(x => x.HasChildren && x.Type == list[indexA].SubType).SingleOrDefault();
            SetDataField(parent);
        }

        /// <summary>
        /// Only parent rows get the OnCheckBoxChecked callback. Child rows have no checkbox
        /// handler.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if(viewType == dataFields_Sub_Items)
            {
                var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.select_datafield_subitems_card_list_row, parent, false);
                return new DataFieldSubItemsViewHolder(view);
            }
            else
            {
                var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.select_datafield_card_list_row, parent, false);
                return new DataFieldsViewHolder(view, OnCheckBoxChecked);
            }
        }

        /// <summary>
        /// The holder is cast with "as", so a view type that does not match the row's IsChild would
        /// pass null into the bind methods.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if(Rows.ElementAtOrDefault(position).IsChild)
            {
                var itemholder = holder as DataFieldSubItemsViewHolder;
                BindSubLayout(itemholder, position);
            }
            else
            {
                var itemholder = holder as DataFieldsViewHolder;
                BindLayout(itemholder, position);
            }           
        }

        /// <summary>
        /// The item id is read from the tag that BindLayout put on the title, so the tag must be
        /// set before any click.
        /// </summary>
        public void OnCheckBoxChecked(CheckBox chkbox, TextView itemTitle)
        {
            var itemId = System.Convert.ToInt32(itemTitle.GetTag(Resource.String.item_id));
            var item = Rows.Where(x => x.Id == itemId).SingleOrDefault();               
            
            item.Selected = chkbox.Checked;
            Rows.Where(x => x.Id == itemId).SingleOrDefault().Selected = chkbox.Checked;

            // The count covers only rows in Rows, that is, the visible rows before the rebuild.
            var count = Rows.Where(x => x.Selected).Count();
            MyContext.UpdateSelectedCount(count);
            
            // Hidden flags must change before the rebuild below, because the rebuild filters on
            // Hidden.
            HideShowSubItems(chkbox, item);
            
            // Rows is rebuilt from the fragment's full TableRowItems, so children that were just
            // shown reappear. SetSelectedDataField must come after this, since SetDataField
            // collects children from Rows.
            Rows = MyContext.TableRowItems.Where(x => !x.Hidden).ToList();
            SetSelectedDataField(chkbox.Checked, item);
            MyContext.GhsContainerContext.RequireRefresh = true;
            BaseLabelActivity.dataFieldUpdated = true;
            // A full rebind is needed because rows were added or removed, and other checkboxes
            // change their Enabled state.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// ProductGroups, Ppe and PrecautionaryStatements show their children when checked and hide
        /// them when unchecked. Every other type hides all children whether checked or unchecked.
        /// </summary>
        private void HideShowSubItems(CheckBox chkbox, DataFieldItem item)
        {
            if(item.Type == DataFieldType.PrecautionaryStatements  || item.Type == DataFieldType.ProductGroups || item.Type == DataFieldType.Ppe)
            {
                switch (item.Type)
                {
                    case DataFieldType.ProductGroups:
                        HideShowChilden(!chkbox.Checked, item);
                        break;
                    case DataFieldType.Ppe:
                        HideShowChilden(!chkbox.Checked, item);
                        break;
                    case DataFieldType.PrecautionaryStatements:
                        HideShowChilden(!chkbox.Checked, item);
                        break; 
                    default:
                        break;
                }
            }
            else
            {
                HideShowChilden(true, item);
            }
        }

        /// <summary>
        /// Applies to every child row in TableRowItems, not only the children of this item. With
        /// hide true, all children are hidden. With hide false, only children whose SubType equals
        /// the item's Type stay visible, and only if the item is selected. For example, checking
        /// Ppe shows the Ppe children and hides the ProductGroups children. A Custom item sets
        /// every child to hide directly.
        /// </summary>
        private void HideShowChilden(bool hide, DataFieldItem item)
        {
            foreach (var i in MyContext.TableRowItems.Where(x => x.IsChild).ToList())
            {
                if (item.Type == DataFieldType.Custom)
                {
                    i.Hidden = hide;
                }
                else
                {
                    i.Hidden = hide ? hide : !(i.SubType == item.Type && item.Selected);
                }
            }
        }

        /// <summary>
        /// Unchecking leaves no selected data field.
        /// </summary>
        private void SetSelectedDataField(bool selected, DataFieldItem item)
        {
            if (!selected)
            {
                // Should only be one datafield
                BaseLabelActivity.SelectedDataField.Clear();
                return;
            }

            SetDataField(item);
        }

        /// <summary>
        /// A null item is ignored. Index fields come from the visible child rows in Rows, in their
        /// current order, so a drag changes the saved order.
        /// </summary>
        private void SetDataField(DataFieldItem item)
        {
            if (item != null)
            {
                var df = new DataField();
                df.document_index_fields = new List<LabelIndexingModel>();
                df.type = item.Type;
                df.type_text = item.ItemTitle;
                if (item.HasChildren)
                {
                    var child = Rows.Where(x => x.IsChild && x.SubType == item.Type).ToList();
                    if(child != null)
                    {
                        foreach (var i in child)
                        {
                            var indexdf = new LabelIndexingModel();
                            indexdf.description = i.ItemTitle;
                            indexdf.ebinder_document_id = i.DocumentId;
                            indexdf.icon_class = i.IconClass;
                            indexdf.id = i.Id;
                            df.document_index_fields.Add(indexdf);
                        }
                    }
                }

                // Clearing before adding keeps at most one entry from this adapter.
                BaseLabelActivity.SelectedDataField.Clear();
                BaseLabelActivity.SelectedDataField.Add(df);
                MyContext.GhsContainerContext.RequireRefresh = true;
                BaseLabelActivity.dataFieldUpdated = true;
            }
        }

        /// <summary>
        /// A hidden child collapses both the card and its body. A missing icon uses Invisible
        /// rather than Gone, so titles stay aligned.
        /// </summary>
        private void BindSubLayout(DataFieldSubItemsViewHolder holder, int position)
        {
            var item = Rows.ElementAtOrDefault(position);
            if(item != null)
            {
                holder.ItemTitle.Text = item.ItemTitle;
                holder.ItemTitle.SetTag(Resource.String.item_id, item.Id);
                holder.DataFieldsCardBody.Visibility = item.Hidden ? ViewStates.Gone : ViewStates.Visible;
                holder.DataFieldsCard.Visibility = item.Hidden ? ViewStates.Gone : ViewStates.Visible;
                holder.IconClass.Visibility =
                    string.IsNullOrEmpty(item.IconClass) ? ViewStates.Invisible : ViewStates.Visible;

                SetIconClassImage(holder, item);
            }
        }

        /// <summary>
        /// The listener is cleared before Checked is set, so setting it here doesn't fire a
        /// listener.
        /// </summary>
        private void BindLayout(DataFieldsViewHolder holder, int position)
        {
            var item = Rows.ElementAtOrDefault(position);
            holder.ItemTitle.Text = item.ItemTitle;
            holder.ItemTitle.SetTag(Resource.String.item_id, item.Id);

            var totalChecked = Rows.Where(x => x.Selected).Count();
            holder.ItemChkBox.SetOnCheckedChangeListener(null);
            holder.ItemChkBox.Checked = item.Selected;
            // A selected box stays enabled. An unselected box is enabled only when nothing is
            // selected, so one field is chosen at a time. For example, with one row checked,
            // totalChecked is 1 and every other box is disabled until that row is unchecked.
            holder.ItemChkBox.Enabled = item.Selected ? item.Selected : totalChecked >= 1 ? false : true;
            holder.ItemChkBox.SetTag(Resource.String.tag_name, item.Id);
            // The bottom divider is hidden when the parent has at least one visible child below
            // it.
            holder.CardDivider.Visibility = (item.HasChildren && Rows.Where(x => x.IsChild && x.SubType == item.Type).Any(x => !x.Hidden)) ? ViewStates.Gone : ViewStates.Visible;

            // The top divider is shown when the row directly above is a visible child, which
            // separates this parent from the previous group.
            if (position > 0)
            {
                var prev = Rows.ElementAtOrDefault(position - 1);
                if (prev != null && prev.IsChild && !prev.Hidden)
                {
                    holder.TopCardDivider.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Maps known IconClass names to drawable resource names. An unknown name leaves the image
        /// unchanged.
        /// </summary>
        private void SetIconClassImage(DataFieldSubItemsViewHolder holder, DataFieldItem item)
        {
            if(!string.IsNullOrEmpty(item.IconClass))
            {
                switch (item.IconClass)
                {
                    case "PpeApron":
                        SetIconClassDrawable(holder.IconClass, "ppe_apron");
                        break;
                    case "PpeBoots":
                        SetIconClassDrawable(holder.IconClass, "ppe_boots");
                        break;
                    case "PpeDustMask":
                        SetIconClassDrawable(holder.IconClass, "ppe_duskmask");
                        break;
                    case "PpeFaceShield":
                        SetIconClassDrawable(holder.IconClass, "ppe_faceshield");
                        break;
                    case "PpeFullSuit":
                        SetIconClassDrawable(holder.IconClass, "ppe_fullsuit");
                        break;
                    case "PpeGloves":
                        SetIconClassDrawable(holder.IconClass, "ppe_gloves");
                        break;
                    case "PpeRespirator":
                        SetIconClassDrawable(holder.IconClass, "ppe_respirator");
                        break;
                    case "PpeSafetyGlasses":
                        SetIconClassDrawable(holder.IconClass, "ppe_safetyglasses");
                        break;
                    case "PpeScrRespirator":
                        SetIconClassDrawable(holder.IconClass, "ppe_selfcontainedrespirator");
                        break;
                    default:
                        break;
                }
            }
        }

        private void SetIconClassDrawable(ImageView image, string src)
        {                        
            // The drawable is looked up by name at run time in the container activity's package.
            // GetIdentifier returns 0 when no drawable has that name.
            var resImage = MyContext.Resources.GetIdentifier(src, "drawable", MyContext.GhsContainerContext.PackageName);
            image.SetImageResource(resImage);
        }
    }
}
