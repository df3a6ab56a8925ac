/*
 * Shows a list of collections as cards in a RecyclerView, or a single placeholder row when the
 * list is null or empty. ItemCount, GetCardViewType and OnBindViewHolder each repeat the same
 * has-data test, and they must agree: with no data the count is 1, the type is NoCollections and
 * binding does nothing. Tapping a card serializes that collection to JSON and starts
 * CollectionActivity with it under the "SelectedCollection" extra. ReloadData swaps in a new list
 * and triggers a full rebind.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Containers.Collections;
using Newtonsoft.Json;
using Collection = EvveDor.Mobile.Models.Containers.Collections.Collection;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Content;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Helpers;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Collections
{
    public class CollectionsAdapter : RecyclerView.Adapter
    {
        public List<Collection> Collections { get; set; }
        public CollectionsActivity MyContext { get; set; }

        public CollectionsAdapter(CollectionsActivity context, List<Collection> collections)
        {
            this.MyContext = context;
            this.Collections = collections;
        }

        /// <summary>
        /// The enum values 0 and 1 are the integers returned as RecyclerView view types.
        /// </summary>
        enum ItemCardViewType
        {
            NoCollections,
            CollectionCard,
        }

        public override int GetItemViewType(int position)
        {
            return GetCardViewType(position);
        }

        public override int ItemCount
        {
            get
            {
                {
                    if (Collections != null && Collections.Count > 0)
                    {
                        return Collections.Count;
                    }
                    // One row is kept for the placeholder so that the empty state is still drawn.
                    return 1;
                }
            }
        }

        /// <summary>
        /// The type depends only on whether data exists, not on position, so every row in one list
        /// has the same type.
        /// </summary>
        private int GetCardViewType(int position)
        {
            //Data
            if (Collections != null && Collections.Count > 0)
            {
                return (int)ItemCardViewType.CollectionCard;
            }
            //No Data
            return (int)ItemCardViewType.NoCollections;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == (int)ItemCardViewType.CollectionCard)
            {
                View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.collections_card_item, parent, false);

                // Only card holders get the click callback, so the placeholder row never reaches
                // OnItemClick.
                var collectionsViewHolder = new CollectionsCardViewholder(view, OnItemClick);

                return collectionsViewHolder;
            }
            else
            {
                View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.generic_null_result, parent, false);

                var genericNullResultViewHolder = new GenericNullResultViewholder(view);

                return genericNullResultViewHolder;

            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        { 
            // The placeholder row needs no binding.
            if (Collections != null && Collections.Count > 0)
            {
                var collectionsHeaderItem = Collections[position];
                var collectionsCardViewholder = viewHolder as CollectionsCardViewholder;

                BindData(collectionsCardViewholder, collectionsHeaderItem);
            }
        }

        void BindData(CollectionsCardViewholder holder, Collection collection)
        {
            holder.CollectionName.Text = collection?.collection_name ?? "";
            holder.Description.Text = collection?.description ?? "";

            // The description line is collapsed when it is empty, so cards without a description
            // take less height.
            holder.Description.Visibility = string.IsNullOrEmpty(holder.Description.Text) ? ViewStates.Gone : ViewStates.Visible;

            holder.TotalContainerCount.Text = collection.total_container_count.ToString();
            var userFirstName = collection?.created_by_first_name ?? "";
            var userlastName = collection?.created_by_last_name ?? "";
            // With both names missing, the text is a single space.
            holder.CreatedBy.Text = userFirstName + " " + userlastName;
            // Dates use the current culture's short format, and a missing date shows as empty
            // text.
            holder.DateCreated.Text = collection.date_created.HasValue ? collection.date_created.Value.ToShortDateString() : "";

        }

        private void OnItemClick(ViewHolderEventArgs args)
        {
            // args.Position indexes Collections directly, matching the one-to-one row mapping used
            // in OnBindViewHolder.
            var selectedCollectionItem = Collections[args.Position];

            if (selectedCollectionItem != null)
            {
                Intent intent = new Intent(MyContext, typeof(CollectionActivity));

                // The whole collection goes through Json.NET into the intent, so the started
                // activity receives it as a JSON string under the "SelectedCollection" key.
                var selectedCollectionSerialized = JsonConvert.SerializeObject(selectedCollectionItem);

                intent.PutExtra("SelectedCollection", selectedCollectionSerialized);

                MyContext.StartActivity(intent);
            }
        }

        public void ReloadData(List<Collection> collections)
        {
            this.Collections = new List<Collection>();

            this.Collections = collections;

            // Recomputes the count and view types, which also switches between the placeholder and
            // the cards.
            NotifyDataSetChanged();

        }

        public void OnItemMove(int fromPosition, int toPosition)
        {
        }

        public void OnItemDismiss(int position)
        {
           
        }
    }
}
