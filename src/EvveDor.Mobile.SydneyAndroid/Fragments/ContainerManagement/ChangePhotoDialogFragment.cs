/*
 * A bottom-sheet dialog that lets the user take a photo, pick one, or delete the image of a
 * container, with the hosting BaseActivity passed in at construction. TakePhoto and ChoosePhoto
 * first settle runtime permissions through the activity. Once permission is settled, OpenPhotos or
 * OpenCamera get a MediaFile from ContainerImageHelperManager. That file is either handed straight
 * back to the host activity (ModifyContainer caller) or uploaded by SaveImage, after which
 * EndSaveTask flags and refreshes the screen named by DialogCaller. The takePicture flag and the
 * activity's waitingForPermission flag carry state between the permission request and
 * OnRequestPermissionsResult.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomSheet;
using Plugin.Media.Abstractions;
using System;
using System.IO;
using System.Net;
using Android.Widget;
using Android.Views;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Helpers;


namespace EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement
{
    public class ChangePhotoDialogFragment : BottomSheetDialogFragment
    {
        public EvveDor.Mobile.Models.Containers.Container Container { get; set; }
        /// <summary>
        /// Records which button started the flow so OnRequestPermissionsResult can resume it: true
        /// leads to OpenPhotos, false to OpenCamera.
        /// </summary>
        public bool takePicture = true;
        /// <summary>
        /// Decides where a chosen image goes: ModifyContainer gets the file back unsaved, every
        /// other value uploads it and then drives EndSaveTask.
        /// </summary>
        private Caller DialogCaller { get; set; }
        private BaseActivity MyContext { get; set; }
        public bool ShowDelete { get; set; }
        /// <summary>
        /// A pending image that has not been uploaded; when set, DeletePhoto only clears it locally
        /// instead of calling the server.
        /// </summary>
        private MediaFile SelectedImageFile { get; set; }

        /// <summary>
        /// Leaves MyContext null, which makes OnCreate dismiss the sheet.
        /// </summary>
        public ChangePhotoDialogFragment()
        {

        }

        public ChangePhotoDialogFragment(BaseActivity context, Caller dialogCaller, EvveDor.Mobile.Models.Containers.Container container, bool showDelete)
        {
            MyContext = context;
            DialogCaller = dialogCaller;
            Container = container;
            ShowDelete = showDelete;
        }

        /// <summary>
        /// Used when the host already holds an unsaved image, so the delete option can discard that
        /// file instead of the stored one.
        /// </summary>
        public ChangePhotoDialogFragment(BaseActivity context, Caller dialogCaller, EvveDor.Mobile.Models.Containers.Container container, MediaFile file, bool showDelete)
        {
            MyContext = context;
            DialogCaller = dialogCaller;
            Container = container;
            SelectedImageFile = file;
            ShowDelete = showDelete;
        }
        /// <summary>
        /// Every action dereferences MyContext, so a fragment created without it closes itself
        /// immediately rather than showing buttons that cannot work.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (MyContext == null)
            {
                DismissAllowingStateLoss();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Only acts when TakePhoto or ChoosePhoto set waitingForPermission, and clears the
            // flag first so a repeated callback does not reopen the picker.
            if (MyContext.waitingForPermission)
            {
                MyContext.waitingForPermission = false;

                // Walks permissions and grantResults in parallel by index; only the first camera
                // or storage entry found decides the outcome, and later entries are not examined.
                for (int i = 0; i < permissions.Length; i++)
                {
                    var permission = permissions[i];

                    if ((permission == Android.Manifest.Permission.Camera) || (permission == Android.Manifest.Permission.WriteExternalStorage) || (permission == Android.Manifest.Permission.ReadExternalStorage))
                    {
                        var grantResult = grantResults[i];

                        // For example, a result of [Camera: Granted, WriteExternalStorage: Denied]
                        // opens the picker on the first entry and breaks before the denial is
                        // seen.
                        if (grantResult == Android.Content.PM.Permission.Denied)
                        {
                            Toast.MakeText(MyContext, MyContext.storagePermissionmessage, ToastLength.Short).Show();
                            return;
                        }
                        else
                        {
                            // Resumes the flow chosen by the button: TakePhoto set this to true,
                            // ChoosePhoto to false.
                            if (takePicture)
                                OpenPhotos();
                            else OpenCamera();

                            break;
                        }
                            
                    }
                }


            }
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            var v = inflater.Inflate(Resource.Layout.change_photo_dialog, container, false);

            var TextViewDelete = v.FindViewById<TextView>(Resource.Id.text_delete_photo);
            var TextViewTakePhotoCa = v.FindViewById<TextView>(Resource.Id.text_take_photo);
            var TextViewChooseFromGallery = v.FindViewById<TextView>(Resource.Id.text_choose_from_gallery);

            // The delete row is shown only when the creator passed showDelete as true.
            TextViewDelete.Visibility = !ShowDelete ? ViewStates.Gone : ViewStates.Visible;

            TextViewTakePhotoCa.Click += (a, b) =>
            {
                TakePhoto();
            };

            TextViewChooseFromGallery.Click += (a, b) =>
            {
                ChoosePhoto();
            };

            TextViewDelete.Click += (a, b) =>
            {
                DeletePhoto();
            };

            return v;
        }
        
        /// <summary>
        /// Thin factory over the constructor; no Bundle arguments are set, so the values live only
        /// in this instance.
        /// </summary>
        public static ChangePhotoDialogFragment NewInstance(BaseActivity context, Caller caller, EvveDor.Mobile.Models.Containers.Container container, bool showDelete)
        {
            var fragment = new ChangePhotoDialogFragment(context, caller, container, showDelete);

            return fragment;
        }
        public static ChangePhotoDialogFragment NewInstance(BaseActivity context, Caller caller, EvveDor.Mobile.Models.Containers.Container container, MediaFile selectedImageFile, bool showDelete)
        {
            var fragment = new ChangePhotoDialogFragment(context, caller, container, selectedImageFile, showDelete);

            return fragment;
        }

        /// <summary>
        /// async void, so exceptions cannot reach a caller; both catch blocks exist to turn the
        /// progress bar off on any failure.
        /// </summary>
        private async void DeletePhoto()
        {
            if (MyContext.CheckNetworkConnectivity())
            {
                try
                {
                    // A pending local image is discarded by sending null to the host activity,
                    // with no server call and no permission check.
                    if (SelectedImageFile != null)
                    {
                        SelectedImageFile = null;
                        SendImageToCaller(SelectedImageFile);
                    }
                    else
                    {
                        // The sheet is closed before the network work so the progress bar shows on
                        // the activity itself.
                        Dismiss();
                        Dispose();

                        MyContext.ShowProgressbar(true, "", "Deleting");

                        // reload the current user so we add the image to the correct user.  this is because the user may NOT be associated with the main/active account
                        await MyContext.UpdateUserRole();
                        // check that we have container permission
                        var conPerm = new Permissions.Indexing.Container(MyContext.CurrentUser.UserRole.permissions);

                        // When the role lacks container modification rights, the progress bar is
                        // hidden and the delete request is never sent.
                        if (!conPerm.CanModifyContainer)
                        {
                            Toast.MakeText(MyContext, "You do not have access to this feature.  Please contact your administrator for assistance.", ToastLength.Short).Show();
                            MyContext.ShowProgressbar(false, "", "Deleting");
                            return;
                        }

                        // Delete the image
                        await ApplicationStart.ContainerManager.DeleteContainerImage(Container.id);

                        MyContext.ShowProgressbar(false, "", "Deleting");

                        // the way this works is that after we leave this fragment, we need to refresh the page
                        // before the leave operation begins completes, we set the require refresh for the previous activity
                        // and when user arrives back at the page, the page will refresh itself based on the boolean

                        ContainerImageActivity.RequireRefresh = true;
                        // Only a ContainerImageActivity host is refreshed immediately; other hosts
                        // rely on the static RequireRefresh flag.
                        if (MyContext != null && MyContext is ContainerImageActivity)
                        {
                            ((ContainerImageActivity)MyContext).RequiresFresh();
                        }
                        
                    }
                }
                catch (WebException exc)
                {
                    // Web failures are also passed to ExceptionHandler with the activity, while
                    // other exceptions only hide the progress bar.
                    MyContext.ShowProgressbar(false, "", "Deleting");
                    var handler = new ExceptionHandler();
                    handler.HandleException(MyContext, exc);
                }
                catch (Exception)
                {
                    MyContext.ShowProgressbar(false, "", "Deleting");
                }
            }
            else
            {
                Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
            }
            
        }

        /// <summary>
        /// Closes the sheet, then dispatches on the runtime type of MyContext:
        /// ContainerImageActivity receives SendImageToCaller, ModifyContainerActivity and
        /// EditViewContainerActivity receive ReloadImage, and any other host type gets nothing.
        /// </summary>
        private void SendImageToCaller(MediaFile file)
        {
            Dismiss();
            Dispose();

            if (MyContext != null && MyContext is ContainerImageActivity)
            {
                ((ContainerImageActivity)MyContext).SendImageToCaller(file);
            }
            else if (MyContext != null && MyContext is ModifyContainerActivity)
            {
                ((ModifyContainerActivity)MyContext).ReloadImage(file);
            }
            else if (MyContext != null && MyContext is EditViewContainerActivity)
            {
                ((EditViewContainerActivity)MyContext).ReloadImage(file);
            }
        }

        /// <summary>
        /// Reached from TakePhoto directly or after a granted permission with takePicture true; the
        /// helper's result, possibly null, flows to either SendImageToCaller or SaveImage.
        /// </summary>
        private async void OpenPhotos()
        {
            var photo = await ApplicationStart.ContainerImageHelperManager.TakePhoto(Container);

            if (DialogCaller == Caller.ModifyContainer)
            {
                SendImageToCaller(photo);
            }
            else
            {
                SaveImage(photo);
            }
        }

        /// <summary>
        /// Runs only after a successful upload from SaveImage. ModifyContainer falls to the default
        /// branch, but SaveImage is never reached for that caller because OpenPhotos and OpenCamera
        /// route it to SendImageToCaller.
        /// </summary>
        private void EndSaveTask()
        {
            switch (DialogCaller)
            {
                case Caller.ContainerImage:
                    ContainerImageActivity.RequireRefresh = true;

                    if(MyContext != null && MyContext is ContainerImageActivity)
                    {
                        ((ContainerImageActivity)MyContext).RequiresFresh();
                    }
                    break;
                case Caller.ContainerManagement:
                    // For the management screen, the refresh target is the fragment in
                    // content_frame rather than the activity, and its OnStart is called directly
                    // after setting the flag.
                    var fragment = MyContext.SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);
                    if(fragment != null && fragment is ContainerManagementFragment)
                    {
                        ContainerManagementFragment.RequireRefresh = true;
                        ((ContainerManagementFragment)fragment).OnStart();
                    }
                    break;
                case Caller.Collection:
                    CollectionActivity.RequireRefresh = true;
                    if (MyContext != null && MyContext is CollectionActivity)
                    {
                        ((CollectionActivity)MyContext).RequiresFresh();
                    }
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Uploads the file for the container: it checks the network, closes the sheet, refreshes
        /// the user role, checks modify rights, reads the file bytes, then adds or edits the server
        /// image and calls EndSaveTask.
        /// </summary>
        private async void SaveImage(MediaFile file)
        {
            if (MyContext.CheckNetworkConnectivity())
            {
                try
                {
                    // Dismissed before the null check, so a cancelled pick (null file) simply
                    // closes the sheet with nothing saved.
                    Dismiss();
                    Dispose();

                    if (file != null)
                    {
                        MyContext.ShowProgressbar(true, "", "Saving");

                        // reload the current user so we add the image to the correct user.  this is because the user may NOT be associated with the main/active account
                        await MyContext.UpdateUserRole();
                        // check that we have container permission
                        var conPerm = new Permissions.Indexing.Container(MyContext.CurrentUser.UserRole.permissions);

                        if (!conPerm.CanModifyContainer)
                        {
                            Toast.MakeText(MyContext, "You do not have access to this feature.  Please contact your administrator for assistance.", ToastLength.Short).Show();
                            MyContext.ShowProgressbar(false, "", "Deleting");
                            return;
                        }

                        // Only the last path segment is sent as the file name; for example, a path
                        // of /storage/pics/IMG_1.jpg gives IMG_1.jpg.
                        var uri = new Uri(file.Path);
                        string fileName = Path.GetFileName(uri.LocalPath);

                        // The whole image is read into memory and sent as one byte array, and the
                        // MIME type is always set to image/jpeg regardless of the file.
                        byte[] imageData = System.IO.File.ReadAllBytes(file.Path);

                        var imageParam = new ContainerImageParameters();
                        imageParam.container_image_attachment = new ContainerImageAttachment();
                        imageParam.ebinder_container_id = Container.id;
                        imageParam.ebinder_document_id = Container.document_id;
                        imageParam.ebinder_location_id = Container.location_id;
                        imageParam.image_databyte = imageData;
                        imageParam.container_image_attachment.file_name = fileName;
                        imageParam.container_image_attachment.mime_type = "image/jpeg";


                        // A new image is added only when the container has neither a file
                        // identifier nor a set image_status; either one switches to editing the
                        // existing image.
                        if (!Container.file_identifier.HasValue && !Container.image_status)
                        {
                            // Upload the image
                            await ApplicationStart.ContainerManager.AddContainerImage(imageParam);
                        }
                        else
                        {
                            // For example, a file_identifier that is null with image_status true
                            // still edits, sending Guid.Empty as file_id along with the existing
                            // description.
                            var file_id = Container.file_identifier.HasValue ? Container.file_identifier.Value : Guid.Empty;
                            imageParam.container_image_attachment.file_id = file_id;
                            imageParam.container_image_attachment.description = Container.image_description;
                            // Upload the image
                            await ApplicationStart.ContainerManager.EditContainerImage(imageParam);
                        }


                        MyContext.ShowProgressbar(false, "", "Saving");

                        // the way this works is that after we leave this fragment, we need to refresh the page
                        // before the leave operation begins completes, we set the require refresh for the previous activity
                        // and when user arrives back at the page, the page will refresh itself based on the boolean
                        EndSaveTask();
                    }
                }
                catch (WebException exc)
                {
                    // As in DeletePhoto, web errors go to ExceptionHandler and any other exception
                    // just ends the progress display.
                    MyContext.ShowProgressbar(false, "", "Saving");
                    var handler = new ExceptionHandler();
                    handler.HandleException(MyContext, exc);
                }
                catch (Exception)
                {
                    MyContext.ShowProgressbar(false, "", "Saving");
                }
            }
            else
            {
                Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Reached from ChoosePhoto, or after a grant with takePicture false; it uses the helper's
        /// ChoosePhoto and routes the result exactly as OpenPhotos does.
        /// </summary>
        private async void OpenCamera()
        {
            var photo = await ApplicationStart.ContainerImageHelperManager.ChoosePhoto(Container);

            if (DialogCaller == Caller.ModifyContainer)
            {
                SendImageToCaller(photo);
            }
            else
            {
                SaveImage(photo);
            }
        }

        /// <summary>
        /// Sets takePicture before any permission request so OnRequestPermissionsResult knows to
        /// resume with OpenPhotos.
        /// </summary>
        private void TakePhoto()
        {
            takePicture = true;

            // The activity's permission checks run only on API 23 and above, where runtime
            // permissions exist.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
            {
                MyContext.CheckPermission();
                MyContext.CheckCameraPermission(false);
            }
            // If the activity's permissionsToRequest list holds camera or storage permission, a
            // request with code 101 is issued and the picker waits for OnRequestPermissionsResult;
            // otherwise it opens at once.
            if (MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.Camera) ||
                MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.ReadExternalStorage) ||
                MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.WriteExternalStorage))
            {
                MyContext.waitingForPermission = PlatformChecks.RequestPermissions(MyContext, MyContext.permissionsToRequest.ToArray(), 101);
            }
            else
            {
                OpenPhotos();
            }
        }

        private void ChoosePhoto()
        {
            // Sets takePicture to false so a granted permission resumes with OpenCamera.
            takePicture = false;

            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
            {
                MyContext.CheckPermission();
                MyContext.CheckCameraPermission(false);
            }
            // Same permission gate as TakePhoto, with OpenCamera as the path taken when nothing
            // needs requesting.
            if (MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.Camera) ||
                MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.ReadExternalStorage) ||
                MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.WriteExternalStorage))
            {
                MyContext.waitingForPermission = PlatformChecks.RequestPermissions(MyContext, MyContext.permissionsToRequest.ToArray(), 101);
            }
            else
            {
                OpenCamera();
            }
        }
        /// <summary>
        /// Identifies which screen opened the dialog; only ModifyContainer changes the save path,
        /// and ContainerImage, ContainerManagement and Collection select the refresh done in
        /// EndSaveTask.
        /// </summary>
        public enum Caller
        {
            ContainerImage,
            ContainerManagement,
            ModifyContainer,
            Collection
        }
    }
}
