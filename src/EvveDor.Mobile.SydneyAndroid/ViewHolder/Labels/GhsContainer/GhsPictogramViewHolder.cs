/*
 * Caches the views of one pictogram row so binding code can set texts and icons directly. A
 * checkbox tap is forwarded to the listener together with the HazardCategory text view.
 */
using System;
using Android.Widget;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.Labels.GhsContainer
{
	public class GhsPictogramViewHolder : RecyclerView.ViewHolder
	{
		public TextView HazardCategory { get; set; }
		public TextView SignalWord { get; set; }
		public ImageView IconClass { get; set; }
		public ImageView SecondaryIconClass { get; set; }
		public RelativeLayout GhsPictogramsCardBody { get; private set; }
		public CheckBox ItemChkbox { get; set; }
		public TextView HazardCode { get; set; }
		public ImageView ReOrderIcon { get; set; }
		public TextView Description { get; set; }

		public GhsPictogramViewHolder(View itemView, Action<CheckBox, TextView> checkBoxListerner) : base(itemView)
		{
			// Locate and cache view references:
			GhsPictogramsCardBody = itemView.FindViewById<RelativeLayout>(Resource.Id.cardViewBody);
			HazardCategory = itemView.FindViewById<TextView>(Resource.Id.hazardCategory);
			SignalWord = itemView.FindViewById<TextView>(Resource.Id.signalWord);
			// Click is attached without a null check, so the layout needs a ghsCheckbox view.
			ItemChkbox = itemView.FindViewById<CheckBox>(Resource.Id.ghsCheckbox);
			IconClass = itemView.FindViewById<ImageView>(Resource.Id.websiteGo);
			SecondaryIconClass = itemView.FindViewById<ImageView>(Resource.Id.rgtChkIcon);
			HazardCode = itemView.FindViewById<TextView>(Resource.Id.hazardCode);
			Description = itemView.FindViewById<TextView>(Resource.Id.pictogramDesc);
			// ReOrderIcon is only cached; no handler is attached to it here.
			ReOrderIcon = itemView.FindViewById<ImageView>(Resource.Id.reOrderIcon);

			// Runs once per holder creation, so a recycled holder keeps a single handler.
			ItemChkbox.Click += delegate {
				checkBoxListerner(ItemChkbox, HazardCategory);
			};
		}
	}
}
