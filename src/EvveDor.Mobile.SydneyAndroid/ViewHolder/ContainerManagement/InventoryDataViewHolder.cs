/*
 * Caches the views of one inventory usage row and reports taps on the row and on its delete button
 * as the row's position.
 */
using System;

using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.ContainerManagement
{
	public class InventoryDataViewHolder : RecyclerView.ViewHolder
	{
		public Button DeleteButton;
		public TextView AmountRemaining { get; set; }
		public TextView UsageDate;
		public TextView WeightInPounds;
		public TextView WeightInPoundsLabel;

		public InventoryDataViewHolder(View itemView, Action<int> onItemClickListener, 
			Action<int> onDeleteClickListener) : base(itemView)
		{
			// Locate and cache view references:
			AmountRemaining = itemView.FindViewById<TextView>(Resource.Id.containerInventoryUsageValue);
			UsageDate = itemView.FindViewById<TextView>(Resource.Id.containerInventoryUseDateValue);
			WeightInPounds = itemView.FindViewById<TextView>(Resource.Id.inventoryPoundsLbl);
			WeightInPoundsLabel = itemView.FindViewById<TextView>(Resource.Id.inventoryWeightLbl);
			DeleteButton = itemView.FindViewById<Button>(Resource.Id.deleteInvBtn);

			// LayoutPosition is the position from the last layout pass, which can differ from the
			// adapter position while adapter changes are pending. The click is attached without a
			// null check, so the layout needs a deleteInvBtn view.
			DeleteButton.Click += (sender, e) => onDeleteClickListener(LayoutPosition);
			itemView.Click += (sender, e) => onItemClickListener(LayoutPosition);
		}
	}
}
