/*
 * Shows one container for viewing and editing, loading it from the server when online or from the
 * local store when offline. OnCreate reads the caller and container id from the intent.
 * LoadContainer then fetches the container, its inventory records and its product, and builds
 * ModifyContainerForm around them. The form calls ToggleOptionsMenuItem on each change, and the
 * photo screen hands a picture back through the static SelectedImageFile, which OnResume and
 * ReloadImage pick up. Save and DeleteContainer run only online and re-check the permission after
 * refreshing the user role. Both then flag the container lists for refresh, and either reload the
 * container or close the screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.Helpers.ContainerManagement.Containers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Helpers.ContainerManagement;
using Plugin.Media.Abstractions;
using Container = EvveDor.Mobile.Models.Containers.Container;
using ContainerPermission = EvveDor.Mobile.Permissions.Indexing.Container;
using Document = EvveDor.Mobile.Models.Documents.Document;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers
{
    using Locations = EvveDor.Mobile.Models.Locations;

    /// <summary>
    /// One container: the add/edit form (ModifyContainerForm) filled from the server, with its photo
    /// and inventory records. Changing a field shows Save (PUT of the container, its inventory
    /// records and its photo); More opens the details sheet (delete, clone, move, product details).
    /// </summary>
    [Activity(Label = "Container Details", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class EditViewContainerActivity : BaseActivity
    {
        /// <summary>
        /// Intents pass the caller as an int extra, so each member's position is its value.
        /// Reordering the members changes what an existing sender means.
        /// </summary>
        public enum Caller
        {
            Inventory,
            ContainerManagement,
            ContainerManagementOutbox,
            ContainerLookup,
            BarcodeSearch,
            ScanHistory
        }

        /// <summary>The container's location.</summary>
        public static Locations SelectedLocation { get; set; }
        /// <summary>A picture taken or chosen for the container, not uploaded yet.</summary>
        public static MediaFile SelectedImageFile { get; set; }

        /// <summary>
        /// Rebuilt on every load around the current Container. It supplies the custom field labels
        /// and is passed to ContainerFormValues.CopyTo on Save.
        /// </summary>
        public ModifyContainerHelper ModifyContainerHelper { get; private set; }
        /// <summary>True once the user changed something: Save is shown.</summary>
        public bool InEditMode { get; set; }

        /// <summary>
        /// Read from the intent in OnCreate; it is Inventory when the extra is missing.
        /// </summary>
        Caller ActivityCaller { get; set; }
        /// <summary>
        /// Null until LoadContainer finds it. Save, delete and the More sheet all work on this
        /// instance.
        /// </summary>
        Container Container { get; set; }
        /// <summary>
        /// Online, this is replaced by the server's records on each load. Offline it stays the list
        /// it was, which is empty on a first load. The form gets this same list, and Save sends it.
        /// </summary>
        IList<InventoryDataRecord> InventoryDataRecords { get; set; } = new List<InventoryDataRecord>();
        ModifyContainerForm ModifyContainerForm { get; set; }
        /// <summary>
        /// Set by OnCreateOptionsMenu, which may run before or after LoadContainer ends.
        /// UpdateSaveItem is called from both and uses null checks, so either order works.
        /// </summary>
        IMenu OptionsMenu { get; set; }
        /// <summary>
        /// The picture last shown from SelectedImageFile. OnResume compares the two by reference to
        /// spot a new pick.
        /// </summary>
        MediaFile ShownImageFile { get; set; }
        /// <summary>
        /// False while loading and whenever offline, so form changes made then never count as
        /// edits.
        /// </summary>
        bool Loaded { get; set; }

        #region Initialize

        /// <summary>
        /// async void: the awaited load finishes after OnCreate returns, so menu creation and
        /// OnResume can happen before Container is set.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ContainerDetails);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", (int)Caller.Inventory);
                // Cleared so that a picture left over from an earlier container screen is not
                // treated as a new pick for this one.
                SelectedImageFile = null;

                ShowProgressbar(true, "", "Loading...");
                // A missing SelectedContainerId extra gives id 0, which is looked up like any
                // other id.
                await LoadContainer(Intent.GetIntExtra("SelectedContainerId", 0));
                ShowProgressbar(false, "", "Loading...");
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Loading...");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Loading...");
            }
        }

        private async Task LoadContainer(int containerId)
        {
            // Cleared first, so ToggleOptionsMenuItem ignores any change events the form raises
            // while its fields are set below.
            Loaded = false;
            bool online = CheckNetworkConnectivity();
            // Optional document id. Offline it selects the saved row; online it selects the
            // product, falling back to the container's own document_id when it is 0.
            int documentId = Intent.GetIntExtra("documentid", 0);

            // Container statuses are fetched once and kept on BarcodeManager; offline this step is
            // skipped.
            if (online && App.BarcodeManager.ContainerStatuses == null)
            {
                await App.BarcodeManager.GetContainerProperties();
            }

            Container = online ? await App.BarcodeManager.GetContainer(containerId, false) : await GetSavedContainer(containerId, documentId);
            // If the container is not found, online or offline, a message appears and the screen
            // closes. OnCreate still hides the progress bar afterwards.
            if (Container == null)
            {
                Toast.MakeText(this, "This container could not be found.", ToastLength.Short).Show();
                Finish();
                return;
            }
            SupportActionBar.Title = Container.name;

            if (online)
            {
                InventoryDataRecords = (await App.BarcodeManager.GetContainerInventory(containerId))?.ToList() ?? new List<InventoryDataRecord>();
            }

            ModifyContainerHelper = new ModifyContainerHelper(Container, APIID, APIKEY, App.BarcodeManager);
            Document document;
            if (online)
            {
                // Only online: offline the helper is built but never initialized.
                await ModifyContainerHelper.Initialize();
                document = await App.BarcodeManager.GetDocument(documentId > 0 ? documentId : Container.document_id, false, false);
            }
            else
            {
                // Offline only the product name is known, taken from the local documents store. It
                // is null when no row is found.
                document = new Document { product_name = (await App.DocumentsRepository.GetDocumentAsync(CUID, Container.document_id))?.ProductName };
            }
            // Stored in the static SelectedLocation. The name falls back to ContainerLocationName
            // when location_name is null.
            SelectedLocation = new Locations { id = Container.location_id, name = Container.location_name ?? Container.ContainerLocationName };

            var permission = new ContainerPermission(CurrentUser.UserRole.permissions);
            ModifyContainerForm = new ModifyContainerForm(this, Container, InventoryDataRecords, permission);
            ModifyContainerForm.GetViewElement();
            ModifyContainerForm.SetLayoutFieldsValue(document, SelectedLocation, false);
            ModifyContainerForm.EnableDisableLayoutFields(true, false);
            ModifyContainerForm.BindImageClickEvent(false);
            ModifyContainerForm.customFieldOneLayout.Hint = ModifyContainerHelper.Custom1;
            ModifyContainerForm.customFieldTwoLayout.Hint = ModifyContainerHelper.Custom2;
            await ModifyContainerForm.LoadImage();

            // After every load nothing is counted as shown and edit mode is off, so UpdateSaveItem
            // hides Save.
            ShownImageFile = null;
            InEditMode = false;
            // Offline the saved container is only shown: changes never bring up Save.
            Loaded = online;
            UpdateSaveItem();
        }

        /// <summary>
        /// Offline: the container saved with its document, as the offline scan found it
        /// (ContainerData), else its row in SQLite.
        /// </summary>
        private async Task<Container> GetSavedContainer(int containerId, int documentId)
        {
            // The offline scan's container is used only when its id matches. For example,
            // ContainerData with id 5 and a containerId of 7 falls through to SQLite.
            Container scanned = EvveDor.Mobile.Managers.Containers.Container.ContainerData;
            if (scanned != null && scanned.id == containerId)
            {
                return scanned;
            }

            // The saved row gives the barcode, and the container is then read by barcode and
            // matched on id. Null comes back when either lookup finds nothing.
            var saved = await App.DocumentContainerRepository.GetContainerAsync(CUID, documentId, containerId);
            return saved == null ? null : (await App.DocumentContainerRepository.GetContainerByBarcodeAsync(CUID, saved.Barcode))?.FirstOrDefault(c => c.id == containerId);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The photo screen hands a new picture back through SelectedImageFile.
            if (Loaded && ShownImageFile != SelectedImageFile)
            {
                ReloadImage(SelectedImageFile);
            }
        }

        #endregion

        #region Edit

        /// <summary>
        /// Called by the form on each change: once loaded, a change shows Save.
        /// </summary>
        public void ToggleOptionsMenuItem()
        {
            if (!Loaded)
            {
                return;
            }

            InEditMode = true;
            UpdateSaveItem();
        }

        private void UpdateSaveItem()
        {
            var permission = new ContainerPermission(CurrentUser.UserRole.permissions);
            // Save shows only when something changed, the user is not a viewer and the role may
            // modify containers; all three must hold.
            OptionsMenu?.FindItem(Resource.Id.save)?.SetVisible(InEditMode && !CurrentUser.IsViewer && permission.CanModifyContainer);
        }

        /// <summary>
        /// A picture taken or chosen for the container: shown now, uploaded on Save.
        /// </summary>
        public async void ReloadImage(MediaFile file)
        {
            try
            {
                // Both are set to the same file, so the next OnResume sees no new pick and does
                // not reload it again.
                SelectedImageFile = file;
                ShownImageFile = file;

                // A null or missing file leaves the current picture on screen, yet the call below
                // still counts it as a change.
                if (file != null && File.Exists(file.Path))
                {
                    byte[] image = File.ReadAllBytes(file.Path);
                    Bitmap bitmap = await BitmapFactory.DecodeByteArrayAsync(image, 0, image.Length);
                    ModifyContainerForm.containerImage.SetImageBitmap(bitmap);
                    ModifyContainerForm.AddPhotoLayoutView.Visibility = ViewStates.Gone;
                    ModifyContainerForm.containerImageLayout.Visibility = ViewStates.Visible;
                }
                ToggleOptionsMenuItem();
            }
            catch (Exception) { }
        }

        private async Task Save()
        {
            // Checked before the progress bar appears, so an offline tap only gets a message.
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            try
            {
                ShowProgressbar(true, "", "Saving");

                // The role is refreshed before the check, so a permission removed since the role
                // was last loaded blocks the save. The finally block still hides the progress bar.
                await UpdateUserRole();
                if (!new ContainerPermission(CurrentUser.UserRole.permissions).CanModifyContainer)
                {
                    Toast.MakeText(this, "You do not have access to this feature.  Please contact your administrator for assistance.", ToastLength.Short).Show();
                    return;
                }

                // Captured before CopyTo writes the form's values into Container; comparing
                // afterwards tells whether the status changed.
                int loadedStatus = Container.status;
                ContainerFormValues.CopyTo(ModifyContainerForm, ModifyContainerHelper, Container);
                // The container is saved first; inventory and photo follow only if this call
                // returns without throwing.
                await App.BarcodeManager.ModifyContainer(Container);

                // A status change adds (or drops) the zero record dated at the end date.
                if (ModifyContainerForm.InventoryDataChanged || Container.status != loadedStatus)
                {
                    await ApplicationStart.ContainerManager.UpdateInventoryData(Container.id, InventoryDataRecords);
                }

                if (SelectedImageFile != null && File.Exists(SelectedImageFile.Path))
                {
                    ContainerImageParameters imageParameters = ContainerFormValues.ImageParameters(Container, SelectedImageFile);
                    // A container that already has a file id or an image flag gets its image
                    // edited, reusing the old file id and description. The file id is Guid.Empty
                    // when only the flag is set. Otherwise a new image is added.
                    if (Container.file_identifier.HasValue || Container.image_status)
                    {
                        imageParameters.container_image_attachment.file_id = Container.file_identifier ?? Guid.Empty;
                        imageParameters.container_image_attachment.description = Container.image_description;
                        await ApplicationStart.ContainerManager.EditContainerImage(imageParameters);
                    }
                    else
                    {
                        await ApplicationStart.ContainerManager.AddContainerImage(imageParameters);
                    }
                    // Cleared only after an upload, so a failed upload leaves the pick in place
                    // for the next Save.
                    SelectedImageFile = null;
                }

                RefreshCallers();
                Toast.MakeText(this, "Container saved.", ToastLength.Short).Show();

                // Reloading resets the form to the server's values and ends edit mode, which hides
                // Save.
                await LoadContainer(Container.id);
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            catch (Exception)
            {
                Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Short).Show();
            }
            finally
            {
                ShowProgressbar(false, "", "Saving");
            }
        }

        private void RefreshCallers()
        {
            // Both lists are flagged, whichever screen opened this one.
            ContainerManagementFragment.RequireRefresh = true;
            CollectionActivity.RequireRefresh = true;
        }

        #endregion

        #region Delete

        public void ShowDeleteWarning()
        {
            // A new helper replaces any previous one on App. Its reference to this activity lets
            // the dialog reach back to it.
            App.DialogFragmentHelper = new DialogFragmentHelper(this);
            App.DialogFragmentHelper.DialogID = 44;
            App.DialogFragmentHelper.EditViewContainerActivity = this;
            App.DialogFragmentHelper.Show(SupportFragmentManager, null);
        }

        /// <summary>
        /// Dialog click handler, with the same offline and permission gates as Save.
        /// </summary>
        public async void DeleteContainer(object sender, DialogClickEventArgs e)
        {
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            try
            {
                ShowProgressbar(true, "", "Deleting");

                await UpdateUserRole();
                if (!new ContainerPermission(CurrentUser.UserRole.permissions).CanModifyContainer)
                {
                    ShowProgressbar(false, "", "Deleting");
                    Toast.MakeText(this, "You do not have access to this feature.  Please contact your administrator for assistance.", ToastLength.Short).Show();
                    return;
                }

                // The container is deleted before its image. If the first call throws, the image
                // call never runs and the screen stays open.
                await ApplicationStart.ContainerManager.DeleteContainer(Container.id);
                await ApplicationStart.ContainerManager.DeleteContainerImage(Container.id);
                ShowProgressbar(false, "", "Deleting");

                RefreshCallers();
                Toast.MakeText(this, "Container deleted.", ToastLength.Short).Show();
                Finish();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Deleting");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Deleting");
            }
        }

        #endregion

        #region Menu

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.container_action, menu);
            OptionsMenu = menu;
            // The load may already be finished here, so the Save item's state is applied now as
            // well.
            UpdateSaveItem();
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
                case Resource.Id.save:
                    // Not awaited: Save catches its own errors and hides the progress bar itself.
                    _ = Save();
                    return true;
                case Resource.Id.more_actions:
                    // Ignored until the container has loaded.
                    if (Container != null)
                    {
                        ContainerDetailsBottomSheetFragment.NewInstance(this, ContainerDetailsBottomSheetFragment.Caller.ViewEditContainer, Container)
                            .Show(SupportFragmentManager, "1");
                    }
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        #endregion
    }
}
