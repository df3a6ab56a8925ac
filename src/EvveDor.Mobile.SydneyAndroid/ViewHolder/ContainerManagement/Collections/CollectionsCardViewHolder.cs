/*
 * Caches the views of one collection card in a RecyclerView row, so the adapter can fill them on
 * each bind without repeated lookups. It also forwards a tap anywhere on the row to the supplied
 * listener as the row view plus its position.
 */
using System;

using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

using EvveDor.Mobile.SydneyAndroid.Helpers;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.ContainerManagement.Collections
{
	public class CollectionsCardViewholder : RecyclerView.ViewHolder
	{
		public TextView CollectionName { get; set; }
		public TextView Description { get; set; }
		public TextView TotalContainerCount { get; set; }
		public TextView CreatedBy { get; set; }
		public TextView DateCreated { get; set; }
		public RelativeLayout CollectionCardView { get; private set; }
		public AndroidX.CardView.Widget.CardView CollectionCard { get; set; }

		public CollectionsCardViewholder(View itemView, Action<ViewHolderEventArgs> clickListener) : base(itemView)
		{
			// Locate and cache view references:
			CollectionCardView = itemView.FindViewById<RelativeLayout>(Resource.Id.cardView);
			CollectionCard = itemView.FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.container_card);
			CollectionName = itemView.FindViewById<TextView>(Resource.Id.collectionName);
			Description = itemView.FindViewById<TextView>(Resource.Id.collectionDesc);
			TotalContainerCount = itemView.FindViewById<TextView>(Resource.Id.totalContainerCount);
			CreatedBy = itemView.FindViewById<TextView>(Resource.Id.createdByValue);
			DateCreated = itemView.FindViewById<TextView>(Resource.Id.dateCreatedValue);

			// AdapterPosition is read when the tap happens, not at construction, so a recycled
			// holder reports the row it currently shows. It can be -1 (NO_POSITION) while the row
			// is being removed.
			itemView.Click += (sender, e) => clickListener(new ViewHolderEventArgs { View = itemView, Position = AdapterPosition });
		}
	}
}
