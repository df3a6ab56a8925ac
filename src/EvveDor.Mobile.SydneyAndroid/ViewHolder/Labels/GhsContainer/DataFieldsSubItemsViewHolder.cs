/*
 * Caches the views of one data-field sub-item row and wires no listeners, so any click handling or
 * styling is left to the code that binds it.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.Labels.GhsContainer
{
	/// <summary>
	/// Has no access modifier, so unlike the other view holders here it is internal to this
	/// assembly.
	/// </summary>
	class DataFieldSubItemsViewHolder : RecyclerView.ViewHolder
	{
		public View TopCardDivider { get; set; }
		public RelativeLayout DataFieldsCardBody { get; private set; }
		public AndroidX.CardView.Widget.CardView DataFieldsCard { get; set; }
		public TextView ItemTitle { get; set; }
		public ImageView IconClass { get; set; }
		/// <summary>
		/// Takes no callbacks, so taps on this row are not reported through the holder.
		/// </summary>
		public DataFieldSubItemsViewHolder(View itemView) : base(itemView)
		{
			// Locate and cache view references:
			DataFieldsCardBody = itemView.FindViewById<RelativeLayout>(Resource.Id.cardView);
			ItemTitle = itemView.FindViewById<TextView>(Resource.Id.txtViewTitle);
			IconClass = itemView.FindViewById<ImageView>(Resource.Id.websiteGo);
			TopCardDivider = itemView.FindViewById<View>(Resource.Id.topCardDivider);
			DataFieldsCard = itemView.FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cardViewFrame);
		}
	}
}
