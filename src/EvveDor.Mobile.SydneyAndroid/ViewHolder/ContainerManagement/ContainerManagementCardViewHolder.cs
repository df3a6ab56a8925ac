/*
 * Caches the views of one container card and routes four kinds of tap to separate callbacks: the
 * row, the image, the add-photo button and the checkbox. Each callback gets the row view and its
 * adapter position, read at tap time. OnItemSelected and OnItemCleared switch the row background
 * between light gray and transparent, and the caller decides when to invoke them.
 */
using System;

using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;

using EvveDor.Mobile.SydneyAndroid.Helpers;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder.ContainerManagement
{
	public class ContainerManagementCardViewHolder : RecyclerView.ViewHolder
	{
		public Button AddPhotoBtn { get; set; }
		public TextView BarcodeIdTitle { get; set; }
		public TextView BarcodeId { get; set; }
		public ImageView ContainerImage { get; set; }
		public TextView ContainerName { get; set; }
		public TextView ContainerStatusTitle { get; set; }
		public TextView ContainerStatus { get; set; }
		public RelativeLayout ContainerCardView { get; private set; }
		public CardView ContainerCard { get; set; }
		public TextView ExpirationDate { get; set; }
		public TextView ExpirationDateTitle { get; set; }
		public CheckBox ItemChkbox { get; set; }
		public TextView QuantityTitle { get; set; }
		public TextView Quantity { get; set; }

		public ContainerManagementCardViewHolder(View itemView, Action<ViewHolderEventArgs> clickListener, 
			Action<ViewHolderEventArgs> onImageClick, Action<ViewHolderEventArgs> onAddPhotoClick, Action<ViewHolderEventArgs> onChkboxClick) : base(itemView)
		{
			// Locate and cache view references:
			ContainerCardView = itemView.FindViewById<RelativeLayout>(Resource.Id.cardView);
			ContainerCard = itemView.FindViewById<CardView>(Resource.Id.containerCard);
			ContainerName = itemView.FindViewById<TextView>(Resource.Id.name);
			ContainerStatusTitle = itemView.FindViewById<TextView>(Resource.Id.statusTitle);
			ContainerStatus = itemView.FindViewById<TextView>(Resource.Id.status);
			BarcodeIdTitle = itemView.FindViewById<TextView>(Resource.Id.barcodeIdTitle);
			BarcodeId = itemView.FindViewById<TextView>(Resource.Id.barcodeId);
			QuantityTitle = itemView.FindViewById<TextView>(Resource.Id.quantityTitle);
			Quantity = itemView.FindViewById<TextView>(Resource.Id.quantity);
			ExpirationDateTitle = itemView.FindViewById<TextView>(Resource.Id.expirationDateTitle);
			ExpirationDate = itemView.FindViewById<TextView>(Resource.Id.expirationDate);
			ItemChkbox = itemView.FindViewById<CheckBox>(Resource.Id.itemChkbox);
			ContainerImage = itemView.FindViewById<ImageView>(Resource.Id.containerImage);
			AddPhotoBtn = itemView.FindViewById<Button>(Resource.Id.addPhotoBtn);

			// Wired with no null check, so a row tap is always reported, whichever optional views
			// the layout has.
			itemView.Click += (sender, e) => clickListener(new ViewHolderEventArgs { View = itemView, Position = AdapterPosition });

			// The image, button and checkbox handlers are attached only when that view exists in
			// the inflated layout, so one holder can serve layouts without them. In that case
			// their callbacks simply never fire.
			if (ContainerImage != null)
			{
				ContainerImage.Click += (sender, e) => onImageClick(new ViewHolderEventArgs { View = itemView, Position = AdapterPosition });
			}

			if (AddPhotoBtn != null)
			{
				AddPhotoBtn.Click += (sender, e) => onAddPhotoClick(new ViewHolderEventArgs { View = itemView, Position = AdapterPosition });
			}

			if (ItemChkbox != null)
			{
				// Click, not a checked-change event, is used, so setting Checked while binding
				// does not trigger the callback. When Click runs, the box has already toggled.
				ItemChkbox.Click += (sender, e) =>
				{
					onChkboxClick(new ViewHolderEventArgs { View = itemView, Position = AdapterPosition });
				};
			}
		}

		public void OnItemSelected()
		{
			// ItemView is the base class's reference to the same view passed in as itemView.
			ItemView.SetBackgroundColor(Android.Graphics.Color.LightGray);
		}

		public void OnItemCleared()
		{
			// Sets a transparent background rather than restoring whatever background the layout
			// defined.
			ItemView.SetBackgroundColor(Android.Graphics.Color.Transparent);
		}
	}
}
