/*
 * Drives a RecyclerView of containers, and picks one of four row layouts for each row: a checkbox
 * card, an image card, a plain card, or a single empty-result card when there are no containers.
 * Binding fills each card from its container and looks up unit and status names in
 * App.BarcodeManager's lists. Thumbnails load asynchronously and are applied only if the image
 * view's tag still holds the same container id. Taps on a card, image or add-photo button come
 * back through view holder callbacks, which check permissions and open the detail screen, the
 * image screen or the change-photo dialog. Row selection is kept in each container's selected
 * flag.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Helpers.Sqlite;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.ContainerManagement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement
{
    using Container = EvveDor.Mobile.Models.Containers.Container;

    public class ContainerManagementAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Supplied by the owner and handed unchanged to every card view holder, so checkbox
        /// changes go straight to the owner.
        /// </summary>
        private Action<ViewHolderEventArgs> OnCheckBoxChecked;
        /// <summary>
        /// Decides which caller value is sent to the detail activity and to the change-photo
        /// dialog.
        /// </summary>
        private Caller AdapterCaller { get; set; }
        /// <summary>
        /// Rows map one to one onto this list; an empty list shows one placeholder row instead.
        /// </summary>
        public List<EvveDor.Mobile.Models.Containers.Container> Containers { get; set; }
        public BaseActivity MyContext { get; set; }
        /// <summary>
        /// When true, every container row uses the checkbox card, whatever its image state.
        /// </summary>
        public bool LoadCheckboxView { get; set; }

        public ContainerManagementAdapter(BaseActivity context, List<EvveDor.Mobile.Models.Containers.Container> containers, bool loadCheckboxView, Action<ViewHolderEventArgs> onChkboxClick, Caller caller)
        {
            this.MyContext = context;
            this.LoadCheckboxView = loadCheckboxView;
            this.Containers = containers;
            this.OnCheckBoxChecked = onChkboxClick;
            this.AdapterCaller = caller;
        }

        public override int GetItemViewType(int position)
        {
            return GetCardViewType(position);
        }

        public override int ItemCount
        {
            get
            {
                // An empty or null list still reports one row, so the placeholder is shown; for
                // example, 0 containers gives 1 row.
                if (this.Containers != null && this.Containers.Count > 0) 
                    return this.Containers.Count;
                else
                    return 1;
            }
        }

        public enum Caller { ContainerManagement = 0, Collection = 1 }

        /// <summary>
        /// Checks run in order: an empty list gives NullResult, then checkbox mode gives Checkbox,
        /// then a container with a file_identifier and a true image_status gives Image, otherwise
        /// NoImage. For example, file_identifier set but image_status false gives NoImage. A null
        /// entry outside checkbox mode falls through to Checkbox.
        /// </summary>
        private int GetCardViewType(int position)
        {
            if (this.Containers.Count == 0)
                return (int)ItemCardViewType.NullResult;
            var container = this.Containers[position];

            if (this.LoadCheckboxView)
                return (int)ItemCardViewType.Checkbox;

            if (container != null)
            {
                if (container.file_identifier != null && container.image_status)
                    return (int)ItemCardViewType.Image;
                else
                    return (int)ItemCardViewType.NoImage;
            }

            return (int)ItemCardViewType.Checkbox;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView;

            // The placeholder gets its own holder type; the other three layouts share
            // ContainerManagementCardViewHolder with the same four callbacks, and BindData
            // null-checks ContainerImage.
            if (viewType == (int)ItemCardViewType.NullResult)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemNullResult, parent, false);
                return new GenericNullResultViewholder(itemView);
            }
            else if (viewType == (int)ItemCardViewType.Checkbox)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemCheckboxCard, parent, false);
            }
            else if (viewType == (int)ItemCardViewType.Image)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemImageCard, parent, false);
            }
            else
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemContainerCard, parent, false);
            }

            return new ContainerManagementCardViewHolder(itemView, OnItemClick, OnImageClick, OnAddPhotoClick, OnCheckBoxChecked);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            // With an empty list the only row is the placeholder, which has no container to bind
            // and is not a card holder.
            if (this.Containers.Count > 0)
            {
                var container = this.Containers[position];
                var holder = viewHolder as ContainerManagementCardViewHolder;
                BindData(holder, container);
            }
        }

        /// <summary>
        /// Fire-and-forget: the thumbnail bytes are decoded into container.android_image, which
        /// caches the bitmap so later binds skip the download. Any failure is swallowed and leaves
        /// the view as it was.
        /// </summary>
        public async void BeginDownloadingImage(Container container, Android.Widget.ImageView imageView)
        {
            try
            {
                byte[] imageByteArray = null;

                // The await resumes off the UI thread, which is why the bitmap is set through
                // RunOnUiThread.
                imageByteArray = await ApplicationStart.ContainerImageHelperManager.GetImageThumbnail(container);
                container.android_image = await Android.Graphics.BitmapFactory.DecodeByteArrayAsync(imageByteArray, 0, imageByteArray.Length);

                ((Android.App.Activity)this.MyContext).RunOnUiThread(() =>
                {
                    // UI is on main thread
                    if (imageView.GetTag(Resource.Id.ItemViewTag)?.ToString() == container.id.ToString())
                        imageView.SetImageBitmap(container.android_image);
                });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills every text field first, then handles either the checkbox state or the image state.
        /// Any exception stops the binding and leaves the rest of the fields as they were.
        /// </summary>
        void BindData(ContainerManagementCardViewHolder holder, Container container)
        {
            try
            {
                holder.ContainerName.Text = container?.name;
                holder.BarcodeId.Text = container.barcode.ToString();
                holder.ExpirationDate.Text = container.expiration_date != null ? container.expiration_date.Value.ToShortDateString() : "";
                // An unknown unit id or a missing unit list gives an empty suffix, so quantity 5
                // shows as "5 L" when the unit is found and as "5 " when it isn't.
                var uom = App.BarcodeManager.ContainerUoms != null ? App.BarcodeManager.ContainerUoms.Where(x => x.id == container.uom).FirstOrDefault() : null;
                var quantityUom = uom?.name ?? "";
                holder.Quantity.Text = container?.quantity + " " + quantityUom;
                var containerStatus = App.BarcodeManager.ContainerStatuses != null ? App.BarcodeManager.ContainerStatuses.Where(x => x.id == container.status).FirstOrDefault() : null;
                var status = containerStatus != null ? containerStatus.name : "";
                // The count is passed through Convert.ToInt64 before the status name is appended.
                holder.ContainerStatus.Text = Convert.ToInt64(container.count).ToString() + " " + status;
                
                if (this.LoadCheckboxView)
                {
                    // Removing the listener first means that setting Checked below for this
                    // recycled view raises no change event.
                    holder.ItemChkbox.SetOnCheckedChangeListener(null);
                    // The container id in the tag lets the checkbox handler tell which container
                    // it belongs to.
                    holder.ItemChkbox.SetTag(Resource.Id.ItemViewTag, container.id);
                    holder.ItemChkbox.Checked = container.selected;
                }
                else
                {
                    // The tag is set before any download starts, so a late thumbnail can see that
                    // this view now shows a different container.
                    holder.ContainerImage?.SetTag(Resource.Id.ItemViewTag, container.id);
                    if (container.file_identifier != null && container.image_status)
                    {
                        // Downloads only when nothing is cached; once android_image is set,
                        // rebinding reuses it.
                        if (container.android_image == null)
                        {
                            BeginDownloadingImage(container, holder.ContainerImage);
                        }
                    }
                    else
                    {
                        // Viewers and users without modify permission get "No Photo" as the button
                        // text instead of an add-photo prompt.
                        var permission = new EvveDor.Mobile.Permissions.Indexing.Container(MyContext.CurrentUser.UserRole.permissions);
                        if (MyContext.CurrentUser.IsViewer || !permission.CanModifyContainer)
                        {
                            holder.AddPhotoBtn.Text = "No Photo";
                        }
                    }

                    if (holder.ContainerImage != null)
                    {
                        // Runs even when android_image is null, which clears a recycled view's old
                        // picture while the download is pending.
                        holder.ContainerImage.SetImageBitmap(container.android_image);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        
        /// <summary>
        /// Swaps in the new list and mode, then redraws every row, so view types are chosen again.
        /// </summary>
        public void ReloadData(List<EvveDor.Mobile.Models.Containers.Container> containers, bool loadCheckboxView)
        {
            this.Containers = new List<EvveDor.Mobile.Models.Containers.Container>();
            this.Containers = containers;
            this.LoadCheckboxView = loadCheckboxView;
            this.NotifyDataSetChanged();
        }

        /// <summary>
        /// Redraws all rows after in-place changes such as SelectAll, which updates flags only.
        /// </summary>
        public void Reload()
        {
            this.NotifyDataSetChanged();
        }

        private void OnItemClick(ViewHolderEventArgs args)
        {
            // The position comes from the holder's event args and indexes straight into
            // Containers.
            var container = this.Containers[args.Position];

            if (container != null)
            {
                CheckContainerPermission(container);
            }
        }

        /// <summary>
        /// Fire-and-forget. When offline it only shows a toast; when online it shows progress,
        /// awaits UpdateUserRole, and reads permissions from
        /// Permissions.UserPermissions.CurrentUser before deciding.
        /// </summary>
        private async void CheckContainerPermission(Container container)
        {
            try
            {
                if (this.MyContext.CheckNetworkConnectivity())
                {
                    this.MyContext.ShowProgressbar(true, "", "Loading...");
                    await MyContext.UpdateUserRole();
                    var permission = new EvveDor.Mobile.Permissions.Indexing.Container(Permissions.UserPermissions.CurrentUser.UserRole.permissions);
                    if (permission.Access)
                    {
                        // Container properties are fetched only while ContainerPressures is still
                        // null, so the fetch happens once and later opens skip it.
                        if (App.BarcodeManager.ContainerPressures == null)
                            await App.BarcodeManager.GetContainerProperties();

                        OpenContainerDetails(container);
                    }
                    else
                    {
                        // Viewers get a shorter message; other roles are also told to contact
                        // their administrator.
                        if (this.MyContext.CurrentUser.UserRole.type == EvveDor.Mobile.Models.Role.RoleType.Viewer)
                            Android.Widget.Toast.MakeText(this.MyContext, "You are not authorized to view information for containers.", Android.Widget.ToastLength.Long).Show();
                        else
                            Android.Widget.Toast.MakeText(this.MyContext, "You are not authorized to view information about containers. Please contact your administrator for assistance.", Android.Widget.ToastLength.Long).Show();
                    }
                }
                else
                {
                    Android.Widget.Toast.MakeText(this.MyContext, "This option is not available while you are offline.", Android.Widget.ToastLength.Long).Show();
                }
            }
            catch (System.Net.WebException webEx)
            {
                this.MyContext.ShowProgressbar(false, "", "Searching...");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this.MyContext, webEx);
            }
            catch (Exception ex)
            {
                Android.Widget.Toast.MakeText(this.MyContext, "Something went wrong. Please try again.", Android.Widget.ToastLength.Long).Show();
                this.MyContext.ShowProgressbar(false, "", "Searching...");
            }
            // Reached after success and after either handled exception, so the progress bar is
            // hidden on every handled path.
            this.MyContext.ShowProgressbar(false, "", "Loading...");
        }

        private void OpenContainerDetails(Container container)
        {
            // Collection maps to ContainerManagementOutbox; every other caller value maps to
            // ContainerManagement.
            var caller = (AdapterCaller == Caller.ContainerManagement) ? EditViewContainerActivity.Caller.ContainerManagement : EditViewContainerActivity.Caller.ContainerManagementOutbox;
            var intent = new Android.Content.Intent(MyContext, typeof(EditViewContainerActivity));
            intent.PutExtra("SelectedContainerId", container.id);
            // The caller travels as its int value, alongside the container id.
            intent.PutExtra("ActivityCaller", (int)caller);
            MyContext.StartActivity(intent);
        }

        /// <summary>
        /// The image screen opens only for containers with an image, but the tracking event is
        /// saved for every tap that gets past the lookup.
        /// </summary>
        private void OnImageClick(ViewHolderEventArgs args)
        {
            try
            {
                var container = this.Containers[args.Position];

                if (container != null)
                {
                    if (container.file_identifier != null && container.image_status)
                    {
                        var intent = new Android.Content.Intent(MyContext, typeof(ContainerImageActivity));
                        // The whole container is sent as a JSON string rather than by id.
                        intent.PutExtra("SelectedContainer", Newtonsoft.Json.JsonConvert.SerializeObject(container));
                        MyContext.StartActivity(intent);
                    }
                }

                // The save is not awaited, so the tap handler returns at once.
                App.EventRepository.SaveEventAsync(new EvveDor.Mobile.Models.EventTracker()
                {
                    datetime = DateTime.UtcNow,
                    Online = this.MyContext.CheckNetworkConnectivity(),
                    PageId = (int)Event_PageId.ContainerEditView,
                    TrackingEventId = (int)Event_TrackingEventId.ViewContainerManagementDetailImage
                });
            }
            catch (Exception ex)
            {
            }
        }

        private void OnAddPhotoClick(ViewHolderEventArgs args)
        {
            try
            {
                var permission = new EvveDor.Mobile.Permissions.Indexing.Container(MyContext.CurrentUser.UserRole.permissions);

                // Without modify permission the tap does nothing, but the event below is still
                // logged.
                if (permission.CanModifyContainer)
                {
                    var container = this.Containers[args.Position];
                    ShowActions(container);
                }

                App.EventRepository.SaveEventAsync(new EvveDor.Mobile.Models.EventTracker()
                {
                    datetime = DateTime.UtcNow,
                    Online = this.MyContext.CheckNetworkConnectivity(),
                    PageId = (int)Event_PageId.ContainerEditView,
                    TrackingEventId = (int)Event_TrackingEventId.TapContainerManagementAddPhoto
                });
            }
            catch (Exception ex)
            {
            }
        }

        private void ShowActions(Container container)
        {
            // Collection maps to the dialog's Collection caller; every other value maps to
            // ContainerManagement.
            var caller = (AdapterCaller == Caller.ContainerManagement) ? ChangePhotoDialogFragment.Caller.ContainerManagement : ChangePhotoDialogFragment.Caller.Collection; 
            // The last argument tells the dialog whether the container already has an image, using
            // the same test as GetCardViewType.
            ChangePhotoDialogFragment dialog = ChangePhotoDialogFragment.NewInstance(MyContext, caller, container, container.file_identifier != null && container.image_status);
            dialog.Show(this.MyContext.SupportFragmentManager, "1");
        }

        public void SelectAll(bool selected)
        {
            // Changes flags only; the owner must call Reload for the checkboxes to update on
            // screen.
            this.Containers.ForEach(x => x.selected = selected);
        }

        public int GetTotal()
        {
            return this.Containers.Count;
        }

        public List<Container> GetSelected()
        {
            // Returns a new list holding the containers whose selected flag is true; an empty
            // result means nothing is selected.
            return this.Containers.FindAll(x => x.selected == true);
        }

        /// <summary>
        /// The int values 0 to 3 are the view type ids returned by GetItemViewType.
        /// </summary>
        private enum ItemCardViewType { Checkbox, Image, NoImage, NullResult }
    }
}
