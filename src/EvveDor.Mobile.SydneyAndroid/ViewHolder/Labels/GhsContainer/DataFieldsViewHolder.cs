/*
 * Caches the views of one data-field row and forwards each checkbox tap to the listener, together
 * with the row's title view.
 */
using Android.Widget;
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.Labels.GhsContainer
{
	public class DataFieldsViewHolder : RecyclerView.ViewHolder
	{
		public View CardDivider { get; set; }
		public View TopCardDivider { get; set; }
		public RelativeLayout DataFieldsCardBody { get; private set; }
		public TextView ItemTitle { get; set; }
		public CheckBox ItemChkBox { get; set; }
		public DataFieldsViewHolder(View itemView, Action<CheckBox, TextView> checkBoxListerner) : base(itemView)
		{
			// Locate and cache view references:
			DataFieldsCardBody = itemView.FindViewById<RelativeLayout>(Resource.Id.cardView);
			ItemTitle = itemView.FindViewById<TextView>(Resource.Id.txtViewTitle);
			ItemChkBox = itemView.FindViewById<CheckBox>(Resource.Id.dataFieldsChkBox);
			CardDivider = itemView.FindViewById<View>(Resource.Id.cardViewDivider);
			TopCardDivider = itemView.FindViewById<View>(Resource.Id.topCardDivider);

			// Attached once per holder, not per bind, so rebinding a recycled holder does not
			// stack handlers. The box has already toggled when this runs.
			ItemChkBox.Click += delegate {
				checkBoxListerner(ItemChkBox, ItemTitle);
			};
		}
	}
}
