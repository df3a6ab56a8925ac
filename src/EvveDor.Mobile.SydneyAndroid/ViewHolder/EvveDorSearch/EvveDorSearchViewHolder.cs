/*
 * Caches the views of one search result card and wires taps to callbacks that receive views, not
 * positions. The card tap passes ProductName, both PDF views pass the PDF layout, and the checkbox
 * and ebinder views pass the checkbox together with ProductName. The checkbox and ebinder views
 * are looked up and wired only when adapter.CanSubmitDocument is true at construction; otherwise
 * those four properties stay null, so binding code must check them before use.
 */
using System;

using Android.Views;
using Android.Widget;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Adapters.DraraNiaSearch;


namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.EvveDorSearch
{
	public class EvveDorSearchViewHolder : RecyclerView.ViewHolder
	{
		public TextView CasNo { get; set; }
		public TextView CasNoField { get; set; }
		public ImageButton InYourEbinderIcon { get; set; }
		public LinearLayout InYourEbinderIconLayout { get; set; }
		public LinearLayout ItemChkboxLayout { get; set; }
		public CheckBox ItemChkbox { get; set; }
		public RelativeLayout EvveDorSearchCardView { get; private set; }
		public TextView ManufacturerAlias { get; set; }
		public LinearLayout PdfIconLayout { get; set; }
		public ImageButton PdfIcon { get; set; }
		public TextView ProductName { get; set; }
		public TextView RevisionDate { get; set; }
		public TextView RevisionDateField { get; set; }

		public EvveDorSearchViewHolder(EvveDorSearchAdapter adapter, View itemView, Action<LinearLayout> pdfListener, Action<TextView> cardClick, Action<CheckBox, TextView> checkBoxListerner, Action<CheckBox, TextView> inYourEbinderListener) : base(itemView)
		{
			// Locate and cache view references:
			EvveDorSearchCardView = itemView.FindViewById<RelativeLayout>(Resource.Id.cardView);
			CasNo = itemView.FindViewById<TextView>(Resource.Id.lblCasNo);
			CasNoField = itemView.FindViewById<TextView>(Resource.Id.casNo);
			ManufacturerAlias = itemView.FindViewById<TextView>(Resource.Id.companyName);
			ProductName = itemView.FindViewById<TextView>(Resource.Id.productName);
			RevisionDate = itemView.FindViewById<TextView>(Resource.Id.lblRevisionDate);
			RevisionDateField = itemView.FindViewById<TextView>(Resource.Id.revisionDate);
			PdfIcon = itemView.FindViewById<ImageButton>(Resource.Id.pdfIcon);
			PdfIconLayout = itemView.FindViewById<LinearLayout>(Resource.Id.pdfIconLayout);

			// Read once per holder, so existing holders keep their wiring if the flag changes
			// later.
			if (adapter.CanSubmitDocument)
			{
				ItemChkbox = itemView.FindViewById<CheckBox>(Resource.Id.itemCheckbox);
				ItemChkboxLayout = itemView.FindViewById<LinearLayout>(Resource.Id.itemCheckboxLayout);
				InYourEbinderIcon = itemView.FindViewById<ImageButton>(Resource.Id.inYourEbinderIcon);
				InYourEbinderIconLayout = itemView.FindViewById<LinearLayout>(Resource.Id.inYourEbinderIconLayout);

				// The icon and its surrounding layout call the same listener, so a tap on either
				// area has the same effect.
				InYourEbinderIconLayout.Click += (sender, e) =>
				{
					inYourEbinderListener(ItemChkbox, ProductName);
				};

				InYourEbinderIcon.Click += (sender, e) =>
				{
					inYourEbinderListener(ItemChkbox, ProductName);
				};

				// By the time Click runs, the box has already toggled, so the listener sees the
				// new Checked value.
				ItemChkbox.Click += (sender, e) =>
				{
					checkBoxListerner(ItemChkbox, ProductName);
				};
			}

			// Like the ebinder views, both the PDF layout and the PDF icon report the layout, so
			// the callback always gets the same view type.
			PdfIconLayout.Click += (sender, e) =>
			{
				pdfListener(PdfIconLayout);
			};

			PdfIcon.Click += (sender, e) =>
			{
				pdfListener(PdfIconLayout);
			};

			// The card tap hands over only the ProductName view, so the callback has to work out
			// the row from that view.
			itemView.Click += (sender, e) =>
			{
				cardClick(ProductName);
			};
		}
	}
}
