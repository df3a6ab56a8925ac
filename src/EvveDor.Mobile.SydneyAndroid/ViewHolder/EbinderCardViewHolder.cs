/*
 * Holds the cached views of one eBinder document card and turns taps on them into calls to the
 * callbacks given to the constructor. Each callback receives views rather than a position, so the
 * caller reads and changes row state through them. For example, both a card tap and a PDF tap hand
 * over the item checkbox. The PDF and card handlers are always attached. The download, checkbox
 * and radio handlers are attached only when their callbacks are non-null.
 */
using System;

using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder
{
	public class EbinderCardViewHolder : RecyclerView.ViewHolder
	{
		/// <summary>
		/// The Status values are only declared here. This class sets DocumentStatus once, to
		/// unsaved, and leaves any later change to callers through the public setter.
		/// </summary>
		public enum Status
		{
			saved,
			unsaved,
			notsaved,
			saving,
			removing
		}

		public ImageView BannedIcon { get; set; }
		public TextView CasNo { get; set; }
		public Status DocumentStatus { get; set; }
		public ImageButton Download { get; set; }
		public RelativeLayout EbinderCardView { get; private set; }
		public CheckBox ItemChkbox { get; set; }
		public LinearLayout ItemChkLayout { get; set; }
		public RadioButton ItemRadio { get; set; }
		public TextView ManufacturerAlias { get; set; }
		public ImageButton PdfIcon { get; set; }
		public LinearLayout PdfIconLayout { get; set; }
		public TextView ProductName { get; set; }
		public TextView RevisionDate { get; set; }
		public ProgressBar SaveRemoveProgress { get; set; }

		public EbinderCardViewHolder(View itemView, Action<LinearLayout, CheckBox> pdfListener, Action<ImageButton, CheckBox, ProgressBar, LinearLayout> cloudListener,
			Action<CheckBox, TextView> checkBoxListener, Action<CheckBox> cardClick, Action<RadioButton, TextView> radioListener = null) : base(itemView)
		{
			// Locate and cache view references:
			EbinderCardView = itemView.FindViewById<RelativeLayout>(Resource.Id.ebinderCard);
			CasNo = itemView.FindViewById<TextView>(Resource.Id.casNo);
			ManufacturerAlias = itemView.FindViewById<TextView>(Resource.Id.manufacturerAlias);
			ProductName = itemView.FindViewById<TextView>(Resource.Id.productName);
			RevisionDate = itemView.FindViewById<TextView>(Resource.Id.revisionDate);
			PdfIcon = itemView.FindViewById<ImageButton>(Resource.Id.pdfIcon);
			PdfIconLayout = itemView.FindViewById<LinearLayout>(Resource.Id.pdfIconLayout);
			Download = itemView.FindViewById<ImageButton>(Resource.Id.download);
			SaveRemoveProgress = itemView.FindViewById<ProgressBar>(Resource.Id.saveRemoveProgress);
			ItemChkbox = itemView.FindViewById<CheckBox>(Resource.Id.ebinderItemChk);
			ItemChkLayout = itemView.FindViewById<LinearLayout>(Resource.Id.ebinderItemChkLayout);
			ItemRadio = itemView.FindViewById<RadioButton>(Resource.Id.ebinderItemRadio);
			BannedIcon = itemView.FindViewById<ImageView>(Resource.Id.bannedIcon);

			DocumentStatus = Status.unsaved;

			// The layout and the icon both call pdfListener with the same two views, so a tap on
			// either has the same effect.
			PdfIconLayout.Click += (sender, e) =>
			{
				pdfListener(PdfIconLayout, ItemChkbox);
			};

			PdfIcon.Click += (sender, e) =>
			{
				pdfListener(PdfIconLayout, ItemChkbox);
			};

			// A null callback means the control gets no handler from this holder. The lambdas read
			// the properties at tap time, so reassigning a property later changes which view is
			// passed.
			if (cloudListener != null)
			{
				Download.Click += (sender, e) =>
				{
					cloudListener(Download, ItemChkbox, SaveRemoveProgress, PdfIconLayout);
				};
			}

			if (checkBoxListener != null)
			{
				ItemChkbox.Click += (sender, e) =>
				{
					checkBoxListener(ItemChkbox, ProductName);
				};
			}

			if (radioListener != null)
			{
				ItemRadio.Click += (sender, e) =>
				{
					radioListener(ItemRadio, ProductName);
				};
			}

			itemView.Click += (sender, e) =>
			{
				cardClick(ItemChkbox);
			};
		}
	}
}
