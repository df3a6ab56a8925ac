/*
 * Binds container records to ListView rows and, when a row is tapped, checks connectivity and the
 * user's container permission before opening the edit screen for that container. GetView fills
 * five text views from the Containers entry at the given position. OnListItemClick has the
 * AdapterView item-click signature and relies on the owning ContainersActivity for its progress
 * bar, connectivity check, role refresh, current user and SavedDoc flag. When the device is
 * offline, the edit screen opens only if the activity's SavedDoc is true; otherwise a toast is
 * shown.
 */
using Android.Content;
using Android.Widget;
using System;
using Android.Views;
using Android;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Inventory.Container;
using Toast = Android.Widget.Toast;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Container
{
    public class ContainersAdapter : BaseAdapter
    {

        /// <summary>
        /// GetView and the click handler read this list by index, and Count reads it directly, so
        /// it must not be null once the adapter is attached.
        /// </summary>
        public List<EvveDor.Mobile.Models.Containers.Container> Containers { get; set; }

        /// <summary>
        /// The owning activity, used to inflate rows, start the edit screen, and show toasts and
        /// the progress bar.
        /// </summary>
        private ContainersActivity MyContext { get; set; }

        public ContainersAdapter(ContainersActivity context, List<EvveDor.Mobile.Models.Containers.Container> containers)
        {
            MyContext = context;
            Containers = containers;
        }
        public override int Count
        {
            get { return Containers.Count; }
        }

        /// <summary>
        /// Navigates to the container edit view screen.
        /// </summary>
        private async Task DisplayContainersScreen(int docId, int containerId)
        {
            var intentContainersActivity = new Intent(MyContext, typeof(EditViewContainerActivity));
            // The edit screen gets the container id under "SelectedContainerId" and the Inventory
            // caller code, cast to int, under "ActivityCaller".
            intentContainersActivity.PutExtra("SelectedContainerId", containerId);
            intentContainersActivity.PutExtra("ActivityCaller", (int)App.ActivityCallers.Inventory);
            MyContext.StartActivity(intentContainersActivity);
        }

        public override long GetItemId(int position)
        {
            // The row id is the position itself, so ids change whenever the list order changes.
            return position;
        }

        public override int GetItemViewType(int position)
        {
            return base.GetItemViewType(position);
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return "";
        }

        public override View GetView(int position, View convertView, ViewGroup container)
        {
            if (convertView == null)
            { // No view to re-use, create new
                // Inflating with attachToRoot false lets the ListView attach the row itself.
                convertView = LayoutInflater.FromContext(MyContext)
                    .Inflate(Resource.Layout.container_list_row, container, false);
            }

            var convertViewName = convertView.FindViewById<TextView>(Resource.Id.txtContainerName);
            var convertViewMaterial = convertView.FindViewById<TextView>(Resource.Id.txtMaterialName);
            var convertViewBarcode = convertView.FindViewById<TextView>(Resource.Id.txtContainerBarcode);
            var convertViewStatus = convertView.FindViewById<TextView>(Resource.Id.txtContainerStatus);
            var convertViewDate = convertView.FindViewById<TextView>(Resource.Id.txtContainerExpDate);


            // For a null entry the text views are not assigned, so the row shows whatever text it
            // already held.
            if (Containers[position] != null)
            {
                convertViewName.Text = string.IsNullOrEmpty(Containers[position].name) ? "" : Containers[position].name;
                // The material text view shows the container's quantity value.
                convertViewMaterial.Text = string.IsNullOrEmpty(Containers[position].quantity) ? "" : Containers[position].quantity;
                convertViewBarcode.Text = string.IsNullOrEmpty(Containers[position].barcode) ? "" : Containers[position].barcode;
                convertViewStatus.Text = string.IsNullOrEmpty(Containers[position].ContainerStatus) ? "" : Containers[position].ContainerStatus;
                // The expiration date is formatted with the current culture's short date pattern,
                // and is left blank when there is no value.
                convertViewDate.Text = Containers[position].expiration_date.HasValue ? Containers[position].expiration_date.Value.ToShortDateString() : "";
            }

            return convertView;
        }

        public async void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The progress bar is shown before any work and hidden again in both catch blocks and
            // at the end.
            MyContext.ShowProgressbar(true, "", "Searching...");

            try
            {
   
                if (MyContext.CheckNetworkConnectivity())
                {

                    // The role is refreshed first so that the permissions built on the next line
                    // come from UserPermissions.CurrentUser's current role.
                    await MyContext.UpdateUserRole();

                    var permissions = new global::EvveDor.Mobile.Permissions.Indexing.Container(UserPermissions.CurrentUser.UserRole.permissions);

                    if (permissions.Access)
                    {
                        // Container properties are loaded only while ContainerPressures is still
                        // null.
                        if (App.BarcodeManager.ContainerPressures == null)
                        {
                            await App.BarcodeManager.GetContainerProperties();
                        }

                        await DisplayContainersScreen(Containers[e.Position].document_id, Containers[e.Position].id);
                    }
                    else
                    {
                        // Viewers get a short notice, while every other role type is also told to
                        // contact an administrator.
                        if (MyContext.CurrentUser.UserRole.type == Role.RoleType.Viewer)
                        {
                            Toast.MakeText(MyContext, "You are not authorized to view information for containers.", ToastLength.Long).Show();
                        }
                        else
                        {
                            Toast.MakeText(MyContext, "You are not authorized to view information about containers. Please contact your administrator for assistance.", ToastLength.Long).Show();
                        }
                    }
                }
                else
                {
                    // Offline, the edit screen opens only when the activity reports a saved
                    // document.
                    if (MyContext.SavedDoc)
                    {
                        await DisplayContainersScreen(Containers[e.Position].document_id, Containers[e.Position].id);
                    }
                    else
                    {
                        Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Long).Show();
                    }

                }
            }
            catch (System.Net.WebException webEx)
            {
                // A WebException hides the progress bar and is passed to ExceptionHandler. Any
                // other exception shows a generic retry toast.
                MyContext.ShowProgressbar(false, "", "Searching...");
                var exceptionHandler = new Helpers.ExceptionHandler();
                exceptionHandler.HandleException(MyContext, webEx, null, null, null, null);
            }
            catch (Exception ex)
            {
                Toast.MakeText(MyContext, "Something went wrong. Please try again.", ToastLength.Long).Show();
                MyContext.ShowProgressbar(false, "", "Searching...");
            }

            // This runs after either catch block as well, so the progress bar is hidden on every
            // path.
            MyContext.ShowProgressbar(false, "", "Searching...");
        }
    }
}
