/*
 * Shows one container's photo full size, using the caller, the container JSON and an optional
 * unsaved picture passed in the intent. LoadImage prefers that local picture and otherwise
 * downloads the server photo when the container has one. The change button appears only for users
 * allowed to modify containers, and it opens a ChangePhotoDialogFragment set up for the list or
 * for the form. For form callers a new picture comes back through SendImageToCaller, which hands
 * it to the form's static SelectedImageFile and closes. For the list, RequiresFresh reloads only
 * after the static RequireRefresh has been set.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;
using Container = EvveDor.Mobile.Models.Containers.Container;
using ContainerPermission = EvveDor.Mobile.Permissions.Indexing.Container;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement
{
    /// <summary>
    /// A container's photo, full size. From the list the photo is the server's and a change is
    /// uploaded at once; from the add/edit form the photo may be a picture not saved yet, and a
    /// change goes back to the form, which uploads it when the container is saved.
    /// </summary>
    [Activity(Label = "Container Photo", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ContainerImageActivity : BaseActivity
    {
        /// <summary>
        /// Read from the "LoadImageCaller" extra; a missing extra counts as ContainerManagement,
        /// the list.
        /// </summary>
        public enum Caller
        {
            ContainerManagement,
            AddNew,
            ViewModifyContainer
        }

        /// <summary>
        /// Static and shared: OnCreate and RequiresFresh clear it, so each time it is set true it
        /// triggers one reload.
        /// </summary>
        public static bool RequireRefresh { get; set; }

        Caller LoadImageCaller { get; set; }
        Container SelectedContainer { get; set; }
        MediaFile SelectedImageFile { get; set; }
        ImageView ContainerImage { get; set; }
        Button ChangePhotoButton { get; set; }

        #region Initialize

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ContainerImageView);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                LoadImageCaller = (Caller)Intent.GetIntExtra("LoadImageCaller", (int)Caller.ContainerManagement);
                // A null result becomes an empty Container, so later code can read its fields
                // without null checks.
                SelectedContainer = JsonConvert.DeserializeObject<Container>(Intent.GetStringExtra("SelectedContainer") ?? "") ?? new Container();
                string imageFile = Intent.GetStringExtra("SelectedImageFile");
                // An empty or missing extra means there is no unsaved picture.
                SelectedImageFile = string.IsNullOrEmpty(imageFile) ? null : JsonConvert.DeserializeObject<MediaFile>(imageFile);
                SupportActionBar.Title = SelectedContainer.name ?? "Container Photo";

                ContainerImage = FindViewById<ImageView>(Resource.Id.containerImageView);
                ChangePhotoButton = FindViewById<Button>(Resource.Id.addPhotoBtn);

                var permission = new ContainerPermission(CurrentUser.UserRole.permissions);
                // Shown only when the user is not a viewer and the role's permissions allow
                // modifying containers.
                ChangePhotoButton.Visibility = !CurrentUser.IsViewer && permission.CanModifyContainer ? ViewStates.Visible : ViewStates.Gone;
                ChangePhotoButton.Click += delegate { ShowChangePhoto(); };

                // Clears a value left by an earlier instance, since the flag is static.
                RequireRefresh = false;
                await LoadImage();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// True for the two add/edit form callers, whose photo changes go back to the form instead
        /// of the server.
        /// </summary>
        private bool FromForm()
        {
            return LoadImageCaller == Caller.AddNew || LoadImageCaller == Caller.ViewModifyContainer;
        }

        /// <summary>
        /// Shows the picture not saved yet, else the server's photo.
        /// </summary>
        private async Task LoadImage()
        {
            try
            {
                byte[] image = null;

                // The unsaved picture wins; if its file no longer exists, the server photo is
                // tried instead.
                if (SelectedImageFile != null && File.Exists(SelectedImageFile.Path))
                {
                    image = File.ReadAllBytes(SelectedImageFile.Path);
                }
                else if (SelectedContainer.file_identifier != null && SelectedContainer.image_status)
                {
                    // The network is checked only when a download is needed; offline, the view is
                    // left as it was.
                    if (!CheckNetworkConnectivity())
                    {
                        Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                        return;
                    }
                    ShowProgressbar(true, "", "Loading...");
                    // The inner finally hides the progress bar even when the download throws,
                    // before the WebException reaches the outer catch.
                    try
                    {
                        image = await ApplicationStart.ContainerImageHelperManager.GetImage(SelectedContainer);
                    }
                    finally
                    {
                        ShowProgressbar(false, "", "Loading...");
                    }
                }

                // Neither picture available, for example no local file and a null file_identifier:
                // the view is cleared.
                if (image == null)
                {
                    ContainerImage.SetImageBitmap(null);
                    return;
                }

                Bitmap bitmap = await BitmapFactory.DecodeByteArrayAsync(image, 0, image.Length);
                ContainerImage.SetImageBitmap(bitmap);
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Loading...");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
        }

        #endregion

        #region Change photo

        private void ShowChangePhoto()
        {
            // Uses the same test as LoadImage, so the dialog learns whether a photo is currently
            // shown.
            bool hasPhoto = SelectedImageFile != null || (SelectedContainer.file_identifier != null && SelectedContainer.image_status);

            // Form callers get the ModifyContainer mode and the unsaved file; the list caller gets
            // the ContainerImage mode.
            var dialog = FromForm()
                ? ChangePhotoDialogFragment.NewInstance(this, ChangePhotoDialogFragment.Caller.ModifyContainer, SelectedContainer, SelectedImageFile, hasPhoto)
                : ChangePhotoDialogFragment.NewInstance(this, ChangePhotoDialogFragment.Caller.ContainerImage, SelectedContainer, hasPhoto);
            dialog.Show(SupportFragmentManager, "1");
        }

        /// <summary>
        /// A picture taken or chosen for the add/edit form: it goes back to the form, which saves it with the container.
        /// </summary>
        public void SendImageToCaller(MediaFile file)
        {
            SelectedImageFile = file;

            if (LoadImageCaller == Caller.AddNew)
            {
                // The form reads this static field when it shows again and uploads the file on
                // save.
                ModifyContainerActivity.SelectedImageFile = file;
            }
            else if (LoadImageCaller == Caller.ViewModifyContainer)
            {
                EditViewContainerActivity.SelectedImageFile = file;
            }

            // Closing returns to the form; nothing is uploaded from here.
            Finish();
        }

        /// <summary>
        /// Reloads the container and its photo after the photo changed on the server.
        /// </summary>
        public async void RequiresFresh()
        {
            try
            {
                // A no-op unless something set the flag after OnCreate.
                if (!RequireRefresh)
                {
                    return;
                }
                RequireRefresh = false;
                // The list is asked to reload because the server photo changed.
                ContainerManagementFragment.RequireRefresh = true;

                // Only a saved container (id above 0) is fetched, and only online; a null answer
                // keeps the old one.
                if (CheckNetworkConnectivity() && SelectedContainer.id > 0)
                {
                    SelectedContainer = await ApplicationStart.ContainerManager.GetContainer(SelectedContainer.id) ?? SelectedContainer;
                }
                // Runs even offline, so an unsaved local picture still shows.
                await LoadImage();
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            catch (Exception) { }
        }

        #endregion

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The Up arrow closes without sending anything back to the caller.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
