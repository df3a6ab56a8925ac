/*
 * Caches the views of one print option card and, on a tap of the card body, passes PrintIcon to
 * the click callback.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.Labels.GhsContainer
{
	public class PrintOptionsViewHolder : RecyclerView.ViewHolder
	{
		public RelativeLayout DiagramCardBody { get; private set; }
		public FrameLayout DiagramCardBodyFrame { get; set; }

		public ImageView PrintIcon { get; set; }

		public PrintOptionsViewHolder(View itemView, Action<ImageView> itemClick) : base(itemView)
		{
			// Locate and cache view references:
			DiagramCardBody = itemView.FindViewById<RelativeLayout>(Resource.Id.cardView);
			PrintIcon = itemView.FindViewById<ImageView>(Resource.Id.printIcon);
			DiagramCardBodyFrame = itemView.FindViewById<FrameLayout>(Resource.Id.cardViewFrame);

			// Only taps on the cardView body reach the callback, and PrintIcon itself gets no
			// handler of its own.
			DiagramCardBody.Click += delegate {
				itemClick(PrintIcon);
			};
		}
	}
}
