/*
 * Saves a document to the device and removes it again, keeping the save icon and progress
 * indicator of either an e-binder card or a product summary in step with each phase. Save checks
 * disk space and the download preference, fetches the document, shows progress and starts a PDF
 * download. StopSaveProgress then stores the containers, the document and its banned-ingredient
 * count, records history and restores the icon. Delete removes the stored records and file on a
 * background task, then shows the document as not saved. StopSaveProgress reads the document Save
 * stored on the instance, so both must run on the same instance, Save first.
 */
using Android.Widget;
using EvveDor.Mobile.Managers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Database.Events;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.SydneyAndroid.Models
{
    public class DocumentsManager
	{
		private ImageButton CloudDownload { get; set; }
		private Document Document { get; set; }
		private int DocumentId { get; set; }
		private EbinderCardsFragment EbinderCardsFragment { get; set; }
		private EbinderCardViewHolder Holder { get; set; }
		private string LibraryId { get; set; }
		private BaseActivity MyContext { get; set; }
		private ProgressBar SavingProgress { get; set; }

		/// <summary>
		/// Card constructor: CloudDownload and SavingProgress stay null, so only the holder-based
		/// progress paths can be used with it.
		/// </summary>
		public DocumentsManager(BaseActivity context, EbinderCardViewHolder holder, int documentId, EbinderCardsFragment ebinderCardsFragment)
		{
			Holder = holder;
			MyContext = context;
			DocumentId = documentId;
			EbinderCardsFragment = ebinderCardsFragment;
		}

		/// <summary>
		/// Product summary constructor: Holder stays null, so only the cloud-download path of
		/// HideShowProgress can be used with it.
		/// </summary>
		public DocumentsManager(BaseActivity context, int documentId, ProgressBar savingProgress, ImageButton cloudDownload, EbinderCardsFragment ebinderCardsFragment = null, string libraryId = null)
		{
			CloudDownload = cloudDownload;
			SavingProgress = savingProgress;
			MyContext = context;
			DocumentId = documentId;
			EbinderCardsFragment = ebinderCardsFragment;
			LibraryId = libraryId;
		}

		public DocumentsManager(BaseActivity context, EbinderCardViewHolder holder, int documentId, string libraryId, EbinderCardsFragment ebinderCardsFragment)
        {
            Holder = holder;
            MyContext = context;
            DocumentId = documentId;
			LibraryId = libraryId;
			EbinderCardsFragment = ebinderCardsFragment;
        }

		public async Task Delete(PdfDownloadListener.FileDownloadCaller caller)
        {
			// Only these two callers get progress shown during deletion; an EbinderFragment caller
			// gets none here.
			if (caller == PdfDownloadListener.FileDownloadCaller.EbinderAdapter || caller == PdfDownloadListener.FileDownloadCaller.ProductSummary)
			{
				HideShowProgress(caller, true);
			}

			// The continuation runs once the background work ends, whether or not a step threw, so
			// the icon is restored even after a failed delete.
			await Task.Run(async () =>
			{
				if (caller == PdfDownloadListener.FileDownloadCaller.EbinderAdapter)
				{
					Holder.DocumentStatus = EbinderCardViewHolder.Status.removing;
				}
				await App.DocumentsRepository.DeleteUserDocumentAsync(MyContext.CUID, DocumentId);
				await App.DocumentBannedIngredientCountRepository.DeleteAsync(MyContext.CUID, DocumentId);
				new PDF(MyContext, LibraryId).DeleteFile();
				MyContext.SaveDocumentAction(DocumentId, DocumentHistoryAction.MobileDocumentHistoryActionID.DeletedFromDevice);
			}).ContinueWith(a =>
			{
				if (caller == PdfDownloadListener.FileDownloadCaller.EbinderAdapter)
				{
					Holder.ProductName.SetTag(Resource.Id.Preferences, false);
					Holder.DocumentStatus = EbinderCardViewHolder.Status.notsaved;
				}

				if (caller == PdfDownloadListener.FileDownloadCaller.EbinderAdapter || caller == PdfDownloadListener.FileDownloadCaller.ProductSummary)
				{
					HideShowProgress(caller, false, true);
				}
			});
		}


		/// <summary>
		/// Routes to the card widgets for both e-binder callers and to the summary widgets for
		/// ProductSummary; any other caller changes nothing.
		/// </summary>
		private void HideShowProgress(PdfDownloadListener.FileDownloadCaller caller, bool show, bool isRemoval = false)
		{
			switch (caller)
			{
				case PdfDownloadListener.FileDownloadCaller.EbinderAdapter:
					HideShowHolder(show, isRemoval);
					break;
				case PdfDownloadListener.FileDownloadCaller.EbinderFragment:
					HideShowHolder(show, isRemoval);
					break;
				case PdfDownloadListener.FileDownloadCaller.ProductSummary:
					HideShowCloudDownload(show, isRemoval);
					break;
			}
		}

		private async Task<List<Container>> GetDocumentContainer(int docId)
        {
			return await App.BarcodeManager.GetDocumentContainers(docId);
		}

		/// <summary>
		/// Both branches run on the UI thread. After a removal the cloud icon is shown, after a
		/// save the download icon, and the tag stores that image name so the current state can be
		/// read back from the view.
		/// </summary>
		public void HideShowCloudDownload(bool show, bool isRemoval = false)
        {
			MyContext.RunOnUiThread(() =>
			{
				if (show)
				{
					CloudDownload.Visibility = Android.Views.ViewStates.Invisible;
					SavingProgress.Visibility = Android.Views.ViewStates.Visible;
				}
				if (!show)
				{
					SavingProgress.Visibility = Android.Views.ViewStates.Gone;
					var imageName = isRemoval ? MyContext.ic_cloud : MyContext.ic_download;
					var imageID = MyContext.Resources.GetIdentifier(imageName, "drawable", MyContext.PackageName);
					CloudDownload.SetImageResource(imageID);
					CloudDownload.Visibility = Android.Views.ViewStates.Visible;
					CloudDownload.SetTag(Resource.Id.cloud_download, imageName);
				}
			});
		}

		/// <summary>
		/// Holder status is updated before the UI work: hiding sets saved or notsaved from
		/// isRemoval, showing sets saving.
		/// </summary>
		public void HideShowHolder(bool show, bool isRemoval = false)
        {
			if (!show)
			{
				Holder.DocumentStatus = isRemoval ? EbinderCardViewHolder.Status.notsaved : EbinderCardViewHolder.Status.saved;
				Holder.ProductName.SetTag(Resource.Id.Preferences, !isRemoval);
			}
			else
			{
				Holder.DocumentStatus = EbinderCardViewHolder.Status.saving;
			}

			var savingOrRemoving = true;
			// During a bulk download or removal, views change only while this holder is still
			// saving or removing. Example: downloadingDocuments true, show false, isRemoval false
			// gives status saved, so savingOrRemoving is false and the icon and progress stay as
			// they were.
			if (MyContext.downloadingDocuments || MyContext.removingDocuments)
			{
				savingOrRemoving = Holder.DocumentStatus == EbinderCardViewHolder.Status.saving || Holder.DocumentStatus == EbinderCardViewHolder.Status.removing;
			}

			MyContext.RunOnUiThread(() =>
			{
				if (show && savingOrRemoving)
				{
					Holder.Download.Visibility = Android.Views.ViewStates.Invisible;
					Holder.SaveRemoveProgress.Visibility = Android.Views.ViewStates.Visible;
				}
				if (!show && savingOrRemoving)
				{
					Holder.SaveRemoveProgress.Visibility = Android.Views.ViewStates.Gone;
					var imageName = isRemoval ? MyContext.ic_cloud : MyContext.ic_download;
					var imageID = MyContext.Resources.GetIdentifier(imageName, "drawable", MyContext.PackageName);
					Holder.Download.SetImageResource(imageID);
					Holder.Download.Visibility = Android.Views.ViewStates.Visible;
					Holder.Download.SetTag(Resource.Id.table, imageName);
				}
			});
		}

		public async Task Save(PdfDownloadListener.FileDownloadCaller caller)
		{
			// The space check runs first, so nothing is fetched or shown when storage is short.
			if (!MyContext.InternalSpaceAvailable())
			{
				Toast.MakeText(MyContext, "You do not have sufficient disk space to complete this request. The document was not saved to the device.", ToastLength.Long).Show();
				return;
			}
			// A true result blocks the download and leads to the WiFi-only message.
			if (!await MyContext.GetDownloadOption())
			{
				Document = await MyContext.GetDocumentToSave(DocumentId);
				if (Document != null)
				{
					HideShowProgress(caller, true);

					MyContext.downloadingDocument = true;
					// LibraryId is taken from the fetched document so the PDF download targets
					// that document's file.
					LibraryId = Document.library_id;

					new PDF(MyContext, LibraryId).DownloadPDF(caller, true);
				}
			}
			else
			{
				Toast.MakeText(MyContext, "Your current settings are to download over WiFi only. To change this preference, go to Settings.", ToastLength.Long).Show();
			}
		}

		public async Task StopSaveProgress(PdfDownloadListener.FileDownloadCaller caller)
		{
			// Clears the flag that Save set before starting the download.
			MyContext.downloadingDocument = false;
			try
			{
				// Containers are attached before the save so they are stored with the document.
				Document.DocumentContainer = await GetDocumentContainer(Document.document_id);
				await App.DocumentsRepository.SaveUserDocumentAsync(MyContext.CUID, Document);
				await MyContext.SaveDocumentBannedIngredientCount(Document);
				MyContext.SaveDocumentAction(DocumentId, DocumentHistoryAction.MobileDocumentHistoryActionID.DownloadedToDevice);
				HideShowProgress(caller, false);
			}
			catch (Exception)
			{
				MyContext.RunOnUiThread(() =>
				{
					Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Short).Show();
				});
				HideShowProgress(caller, false, true);
			}
		}
	}
}
