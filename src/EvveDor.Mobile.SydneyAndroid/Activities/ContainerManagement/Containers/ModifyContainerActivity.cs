/*
 * Creates a container, either new with default values or as a copy of an existing one, and works
 * only online. OnCreate reads the mode and caller from the intent. LoadContainer builds the
 * starting container and ModifyContainerHelper, and InitForm fills ModifyContainerForm. The
 * product picker, location picker and photo screen write to the static SelectedDocument,
 * SelectedLocation and SelectedImageFile, and OnResume copies those into the form. The Create item
 * is enabled only when the required fields are filled. It opens a confirmation dialog whose Save
 * handler posts the container, then its photo and inventory records, and closes the screen.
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
using EvveDor.Mobile.SydneyAndroid.Helpers.ContainerManagement;
using Plugin.Media.Abstractions;
using Container = EvveDor.Mobile.Models.Containers.Container;
using ContainerPermission = EvveDor.Mobile.Permissions.Indexing.Container;
using Document = EvveDor.Mobile.Models.Documents.Document;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers
{
    using Locations = EvveDor.Mobile.Models.Locations;

    /// <summary>
    /// Creates a container, new or as a clone of another one: the add/edit form (ModifyContainerForm)
    /// with product, location, type, size, unit, dates, owner, photo and inventory records. Create
    /// warns (dialog 47) that the product is added to the location, then saves the container, its
    /// photo and its inventory records.
    /// </summary>
    [Activity(Label = "Create Container", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ModifyContainerActivity : BaseActivity
    {
        /// <summary>
        /// Sent as the int extra ModifyType, so each member's position is its value; a missing
        /// extra means Create.
        /// </summary>
        public enum ModifyType
        {
            Create,
            CreateAndDisable,
            Clone
        }

        /// <summary>
        /// Sent as the int extra ActivityCaller. Only ContainerManagement and Collection lead
        /// RefreshCaller to flag a list.
        /// </summary>
        public enum Caller
        {
            None,
            ContainerManagement,
            Collection,
            ScanResultsAndHistoryController,
            ContainerDetailsFragment
        }

        /// <summary>The product picked for the container (set by the product picker).</summary>
        public static Document SelectedDocument { get; set; }
        /// <summary>The location picked for the container (set by the location picker).</summary>
        public static Locations SelectedLocation { get; set; }
        /// <summary>The picture to upload with the container once it is created.</summary>
        public static MediaFile SelectedImageFile { get; set; }

        public ModifyType ModifyOption { get; private set; }
        public Caller ActivityCaller { get; private set; }
        public ModifyContainerHelper ModifyContainerHelper { get; private set; }
        /// <summary>
        /// Built by InitForm and null until then, or for good when the load failed. The menu,
        /// OnResume and photo code check it for null.
        /// </summary>
        public ModifyContainerForm modifyContainerForm { get; private set; }

        Container Container { get; set; }
        /// <summary>
        /// Empty for a new container; for a clone it holds at most the source's first record.
        /// </summary>
        IList<InventoryDataRecord> InventoryDataRecords { get; set; } = new List<InventoryDataRecord>();
        IMenu OptionsMenu { get; set; }
        /// <summary>
        /// The file the form last displayed. ShowSelectedImage compares it with SelectedImageFile
        /// by reference to skip decoding the same picture twice.
        /// </summary>
        MediaFile ShownImageFile { get; set; }
        /// <summary>
        /// True while a create is in flight. It blocks a second Save and keeps Create disabled.
        /// </summary>
        bool Saving { get; set; }

        #region Initialize

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.CreateContainer);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                ModifyOption = (ModifyType)Intent.GetIntExtra("ModifyType", (int)ModifyType.Create);
                ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", (int)Caller.None);
                SupportActionBar.Title = ModifyOption == ModifyType.Clone ? "Clone Container" : "Create Container";
                // Cleared so that a picture picked on an earlier screen is not uploaded with this
                // container.
                SelectedImageFile = null;

                // Offline the screen closes at once, before anything is loaded.
                if (!CheckNetworkConnectivity())
                {
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                    Finish();
                    return;
                }

                ShowProgressbar(true, "", "Loading...");
                await LoadContainer();
                // Null only when the cloned container could not be fetched, in which case
                // LoadContainer has already called Finish.
                if (Container != null)
                {
                    InitForm();
                }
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

        /// <summary>
        /// The container to start from: a copy of the cloned one (with a new name), or a new active container.
        /// </summary>
        private async Task LoadContainer()
        {
            // Container statuses are fetched once and kept on BarcodeManager.
            if (App.BarcodeManager.ContainerStatuses == null)
            {
                await App.BarcodeManager.GetContainerProperties();
            }

            if (ModifyOption == ModifyType.Clone)
            {
                int containerId = Intent.GetIntExtra("SelectedContainerId", 0);
                Container = await App.BarcodeManager.GetContainer(containerId, false);
                if (Container == null)
                {
                    Finish();
                    return;
                }
                // The copy keeps the source's fields but records where it came from and drops the
                // photo link, so the clone starts with no image.
                Container.cloned_from_ebinder_container_id = Container.id;
                Container.file_identifier = null;
                Container.image_status = false;

                // Only the first inventory record is copied; for example, a source with three
                // records gives the clone one.
                InventoryDataRecords = (await App.BarcodeManager.GetContainerInventory(containerId))?.Take(1).ToList() ?? new List<InventoryDataRecord>();

                // The clone's product and location prefill the static picks. For a new container,
                // these static picks are left untouched here.
                SelectedDocument = await App.BarcodeManager.GetDocument(Container.document_id, false, false);
                SelectedLocation = new Locations { id = Container.location_id, name = Container.location_name };
            }
            else
            {
                // A new container starts as one active unit, dated today.
                Container = new Container
                {
                    count = 1,
                    status = (int)ContainerStatus.Active,
                    start_date = DateTime.Today
                };
            }

            ModifyContainerHelper = new ModifyContainerHelper(Container, APIID, APIKEY, App.BarcodeManager);
            await ModifyContainerHelper.Initialize();

            if (ModifyOption == ModifyType.Clone)
            {
                // Renamed only after the helper exists, because the new name comes from its
                // CloneContainerName.
                Container.name = ModifyContainerHelper.CloneContainerName(Container.name);
            }
        }

        private void InitForm()
        {
            var permission = new ContainerPermission(CurrentUser.UserRole.permissions);
            modifyContainerForm = new ModifyContainerForm(this, Container, InventoryDataRecords, permission);
            modifyContainerForm.GetViewElement();
            modifyContainerForm.SetLayoutFieldsValue(SelectedDocument, SelectedLocation, ModifyOption == ModifyType.Clone);
            modifyContainerForm.EnableDisableLayoutFields(false, ModifyOption == ModifyType.CreateAndDisable);
            modifyContainerForm.BindImageClickEvent(true);
            modifyContainerForm.customFieldOneLayout.Hint = ModifyContainerHelper.Custom1;
            modifyContainerForm.customFieldTwoLayout.Hint = ModifyContainerHelper.Custom2;
            // Runs after the form exists, since ShowSelectedImage does nothing while the form is
            // null.
            ShowSelectedImage();
            // Sets the Create item's state for the prefilled values; before the menu exists this
            // does nothing.
            ToggleCreateButtonItem();
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // The product and location pickers and the photo screen hand their picks back through the static properties.
                if (modifyContainerForm != null)
                {
                    modifyContainerForm.productName.Text = SelectedDocument?.product_name ?? "";
                    modifyContainerForm.locationName.Text = SelectedLocation?.name ?? "";
                    // Ancestors are shown as a path, so "Site | Building" becomes "Site >
                    // Building". With no picked location or no ancestors, the helper text is
                    // empty.
                    modifyContainerForm.locationNameLayout.HelperText = SelectedLocation?.location_ancestors?.Replace(" | ", " > ") ?? "";
                    ShowSelectedImage();
                    // Re-evaluated because a returned pick may complete the required fields.
                    ToggleCreateButtonItem();
                }
            }
            catch (Exception) { }
        }

        #endregion

        #region Photo

        /// <summary>
        /// A picture taken or chosen in the photo sheet: it is shown now and uploaded when the container is created.
        /// </summary>
        public void ReloadImage(MediaFile file)
        {
            SelectedImageFile = file;
            ShowSelectedImage();
        }

        private async void ShowSelectedImage()
        {
            try
            {
                // Skipped when the form is not built yet or the same file object is already shown,
                // so repeated OnResume calls do not decode the picture again.
                if (modifyContainerForm == null || ShownImageFile == SelectedImageFile)
                {
                    return;
                }
                ShownImageFile = SelectedImageFile;

                // With no pick, or a file no longer on disk, the image is cleared and the
                // add-photo view comes back.
                if (SelectedImageFile == null || !File.Exists(SelectedImageFile.Path))
                {
                    modifyContainerForm.containerImage.SetImageBitmap(null);
                    modifyContainerForm.containerImageLayout.Visibility = ViewStates.Gone;
                    modifyContainerForm.AddPhotoLayoutView.Visibility = ViewStates.Visible;
                    return;
                }

                byte[] image = File.ReadAllBytes(SelectedImageFile.Path);
                Bitmap bitmap = await BitmapFactory.DecodeByteArrayAsync(image, 0, image.Length);
                modifyContainerForm.containerImage.SetImageBitmap(bitmap);
                modifyContainerForm.AddPhotoLayoutView.Visibility = ViewStates.Gone;
                modifyContainerForm.containerImageLayout.Visibility = ViewStates.Visible;
            }
            catch (Exception) { }
        }

        #endregion

        #region Create

        private bool RequiredFieldsFilled()
        {
            ModifyContainerForm form = modifyContainerForm;
            // The type must match one of the helper's ContainerTypes by exact name. Typed text
            // such as "Drum" fails when no type has that name, and so does a null types list.
            return form != null
                && !string.IsNullOrWhiteSpace(form.containerName.Text)
                && !string.IsNullOrWhiteSpace(form.productName.Text)
                && !string.IsNullOrWhiteSpace(form.locationName.Text)
                && ModifyContainerHelper.ContainerTypes != null
                && ModifyContainerHelper.ContainerTypes.Any(x => x.name == form.containerType.Text)
                && !string.IsNullOrWhiteSpace(form.containerSize.Text)
                && !string.IsNullOrWhiteSpace(form.containerUom.Text);
        }

        /// <summary>
        /// Create is enabled once the required fields are filled.
        /// </summary>
        public void ToggleCreateButtonItem()
        {
            IMenuItem createItem = OptionsMenu?.FindItem(Resource.Id.save);
            // Disabled while saving, whatever the fields hold.
            createItem?.SetEnabled(!Saving && RequiredFieldsFilled());
        }

        private void ShowCreateWarning()
        {
            // Checked again on tap, so the confirmation opens only when every required field is
            // filled.
            if (!RequiredFieldsFilled())
            {
                Toast.MakeText(this, "Please fill in the required fields.", ToastLength.Short).Show();
                return;
            }

            // A new helper replaces any previous one on App. It holds this activity, whose Save
            // and Dismiss serve as its button handlers.
            App.DialogFragmentHelper = new DialogFragmentHelper(this);
            App.DialogFragmentHelper.DialogID = 47;
            App.DialogFragmentHelper.ModifyContainerActivity = this;
            App.DialogFragmentHelper.Show(SupportFragmentManager, null);
        }

        /// <summary>
        /// "Create" of dialog 47: saves the container, then its photo and inventory records.
        /// </summary>
        public async void Save(object sender, DialogClickEventArgs e)
        {
            // Guards against a second tap while the first create is still running.
            if (Saving)
            {
                return;
            }

            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            try
            {
                Saving = true;
                ToggleCreateButtonItem();
                ShowProgressbar(true, "", "Saving");

                // The role is refreshed before the check. A denied user returns here, and the
                // finally block re-enables Create.
                await UpdateUserRole();
                if (!new ContainerPermission(CurrentUser.UserRole.permissions).CanModifyContainer)
                {
                    Toast.MakeText(this, "You do not have access to this feature.  Please contact your administrator for assistance.", ToastLength.Short).Show();
                    return;
                }

                // Form values go into Container first; the picked product and location then
                // override the ids. Each id keeps the container's own value when nothing was
                // picked.
                ContainerFormValues.CopyTo(modifyContainerForm, ModifyContainerHelper, Container);
                Container.document_id = SelectedDocument?.document_id ?? Container.document_id;
                Container.location_id = SelectedLocation?.id ?? Container.location_id;
                // The first inventory record's weight becomes the container's. With no records,
                // the weight is null and not custom.
                InventoryDataRecord initial = InventoryDataRecords.FirstOrDefault();
                Container.weight_in_pounds = initial?.weight_in_pounds;
                Container.custom_weight_in_pounds = initial?.is_weight_custom ?? false;

                Container created = ModifyOption == ModifyType.Clone
                    ? await ApplicationStart.ContainerManager.CloneContainer(Container)
                    : await ApplicationStart.ContainerManager.AddContainer(Container);

                // A null result or an id of 0 counts as failure, and nothing else is uploaded.
                if (created == null || created.id == 0)
                {
                    Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Short).Show();
                    return;
                }

                // The image and inventory calls use created, whose id is the new container's. If
                // either call throws, the catch shows an error and the screen stays open, even
                // though the container was already returned as created.
                if (SelectedImageFile != null && File.Exists(SelectedImageFile.Path))
                {
                    await ApplicationStart.ContainerManager.AddContainerImage(ContainerFormValues.ImageParameters(created, SelectedImageFile));
                }

                if (InventoryDataRecords.Count > 0)
                {
                    await ApplicationStart.ContainerManager.UpdateInventoryData(created.id, InventoryDataRecords);
                }

                RefreshCaller();
                // Cleared only on success, so a failed attempt keeps the picture for a retry.
                SelectedImageFile = null;
                Toast.MakeText(this, "Container created.", ToastLength.Short).Show();
                Finish();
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
                // Runs on every exit, including the permission and id-0 returns, so Create becomes
                // usable again.
                Saving = false;
                ShowProgressbar(false, "", "Saving");
                ToggleCreateButtonItem();
            }
        }

        /// <summary>
        /// "Cancel" of dialog 47: back to the form.
        /// </summary>
        public void Dismiss(object sender, DialogClickEventArgs e)
        {
            App.DialogFragmentHelper?.Dismiss();
        }

        private void RefreshCaller()
        {
            // Only the list that opened this screen is flagged; other callers, None included, flag
            // nothing.
            switch (ActivityCaller)
            {
                case Caller.ContainerManagement:
                    ContainerManagementFragment.RequireRefresh = true;
                    break;
                case Caller.Collection:
                    CollectionActivity.RequireRefresh = true;
                    break;
            }
        }

        #endregion

        #region Menu

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.modify_container_toolbar, menu);
            OptionsMenu = menu;
            // The form may already be loaded, so Create's state is set as soon as the item exists.
            ToggleCreateButtonItem();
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
                    // Tapping Create only opens the confirmation; Save runs from the dialog.
                    ShowCreateWarning();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        #endregion
    }
}
