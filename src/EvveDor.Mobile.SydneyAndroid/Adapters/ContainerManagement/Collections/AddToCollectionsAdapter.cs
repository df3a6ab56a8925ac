/*
 * Lists collections as RecyclerView cards for adding containers to a collection, and falls back to
 * one placeholder row when the list is null or empty. ItemCount, GetCardViewType and
 * OnBindViewHolder all use the same null-or-empty test, so the placeholder row is created with its
 * own holder and never bound. Tapping a card raises ItemClick and then looks the collection up by
 * position. If the device is online, it sends the activity's selected container ids to that
 * collection, shows a toast, refreshes the previous activity and finishes the current one. Any
 * failure hides the progress indicator, and web errors also go to ExceptionHandler.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models.Containers.Collections;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using static AndroidX.RecyclerView.Widget.RecyclerView;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.ContainerManagement.Collections;
using Android.Widget;
using Android.OS;
using System.Net;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Collections
{
    public class AddToCollectionsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// A null or empty list produces the single placeholder row, and ReloadData replaces the
        /// whole reference.
        /// </summary>
        public List<EvveDor.Mobile.Models.Containers.Collections.Collection> Collections { get; set; }
        /// <summary>
        /// Raised on every card tap, before the add request is started.
        /// </summary>
        public event EventHandler<EvveDor.Mobile.SydneyAndroid.Helpers.ViewHolderEventArgs> ItemClick;
        /// <summary>
        /// Supplies the network check, progress indicator, selected container ids, toast context
        /// and Finish used by AddCollection.
        /// </summary>
        public AddToCollectionActivity MyContext { get; set; }

        public AddToCollectionsAdapter(AddToCollectionActivity context, List<EvveDor.Mobile.Models.Containers.Collections.Collection> collections)
        {
            this.MyContext = context;
            this.Collections = collections;
        }

        public override int GetItemViewType(int position)
        {
            return (int)GetCardViewType(position);
        }

        /// <summary>
        /// Returns 1 when there is nothing to show, so the placeholder appears; for example, 0
        /// collections gives 1 row of type NoCollections, and 3 collections give 3 cards.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (this.Collections != null && Collections.Count > 0)
                {
                    return (int)this.Collections.Count;
                }
                return 1;
            }
        }

        /// <summary>
        /// The position is ignored, so every row gets the same type, decided only by whether the
        /// list has any items.
        /// </summary>
        int GetCardViewType(int position)
        {
            if (this.Collections != null && Collections.Count > 0)
            {
                return (int)ItemCardViewType.CollectionCard;
            }
            return (int)ItemCardViewType.NoCollections;
        }

        /// <summary>
        /// Only CollectionCard holders are wired to OnItemClick, so the placeholder row cannot
        /// trigger AddCollection.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == (int)ItemCardViewType.CollectionCard)
            {
                var cardContainerViewholder = new CollectionsCardViewholder(LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.cardcontainercollection, parent, false), OnItemClick);
                return cardContainerViewholder;
            }
            else
            {
                var genericViewholder = new GenericNullResultViewholder(LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.cellgenericlistnullresultsnormal, parent, false)); ;
                return genericViewholder;
            }

        }

        /// <summary>
        /// This guard mirrors GetCardViewType, so when it passes the holder was created as a
        /// CollectionsCardViewholder and the cast yields a usable holder.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (this.Collections != null && Collections.Count > 0)
            {
                EvveDor.Mobile.Models.Containers.Collections.Collection collection = this.Collections[(int)position];
                CollectionsCardViewholder holder = viewHolder as CollectionsCardViewholder;
                BindData(holder, collection);
            }
        }

        void BindData(CollectionsCardViewholder holder, EvveDor.Mobile.Models.Containers.Collections.Collection collection)
        {
            holder.CollectionName.Text = collection?.collection_name ?? "";
            holder.Description.Text = collection?.description ?? "";
            // Hides an empty description so it leaves no blank line in the card.
            holder.Description.Visibility = string.IsNullOrEmpty(holder.Description.Text) ? ViewStates.Gone : ViewStates.Visible;
            holder.TotalContainerCount.Text = collection.total_container_count.ToString();

            var firstName = collection?.created_by_first_name ?? "";
            var lastName = collection?.created_by_last_name ?? "";
            // If only one name part is present the text keeps the space, for example a first name
            // with no last name ends in a trailing space.
            holder.CreatedBy.Text = $"{firstName} {lastName}";
            // ToShortDateString formats with the current culture, and a missing date leaves the
            // field empty.
            holder.DateCreated.Text = collection.date_created.HasValue ? collection.date_created.Value.ToShortDateString() : "";
        }

        /// <summary>
        /// Keeps the caller's list instance, so later changes to that list show up after the next
        /// notify; NotifyDataSetChanged recomputes ItemCount and rebinds every row.
        /// </summary>
        public void ReloadData(List<EvveDor.Mobile.Models.Containers.Collections.Collection> collections)
        {
            this.Collections = new List<EvveDor.Mobile.Models.Containers.Collections.Collection>();
            this.Collections = collections;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// args.Position indexes Collections directly, which holds because clicks only come from
        /// card rows, and those exist only while the list is non-empty.
        /// </summary>
        void OnItemClick(EvveDor.Mobile.SydneyAndroid.Helpers.ViewHolderEventArgs args)
        {
            ItemClick?.Invoke(this, args);
            var collection = this.Collections[args.Position];
            AddCollection(collection);
        }

        /// <summary>
        /// Runs as async void from the click handler, so nothing awaits it and errors must be
        /// handled inside.
        /// </summary>
        async void AddCollection(EvveDor.Mobile.Models.Containers.Collections.Collection collection)
        {
            if (MyContext.CheckNetworkConnectivity())
            {
                try
                {
                    // On success the indicator is not hidden here; the activity is finished
                    // instead.
                    MyContext.ShowProgressbar(true, "", "Saving");
                    if (collection != null)
                    {
                        await ApplicationStart.CollectionManager.AddEditCollectionContainer(collection.ebinder_collection_id, MyContext.SelectedContainerIds);
                        Toast.MakeText(MyContext, "Added to collection.", ToastLength.Short).Show();
                        // Called before Finish, while this activity is still alive.
                        MyContext.RefreshPreviousActivity();
                        MyContext.Finish();
                    }
                }
                catch (WebException wex)
                {
                    // Both handlers hide the indicator; a WebException is also passed to
                    // ExceptionHandler with the activity, while other exceptions end silently.
                    MyContext.ShowProgressbar(false, "", "Saving");
                    ExceptionHandler webExceptionHandler = new ExceptionHandler();
                    webExceptionHandler.HandleException(MyContext, wex);
                }
                catch (Exception)
                {
                    MyContext.ShowProgressbar(false, "", "Saving");
                }
            }
            else
            {
                // Offline, nothing is sent and no progress indicator is shown.
                Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// These values are returned as RecyclerView view types, so OnCreateViewHolder compares
        /// against them.
        /// </summary>
        enum ItemCardViewType
        {
            NoCollections = 0,
            CollectionCard = 1,
        }

    }
}
