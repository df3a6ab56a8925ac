/*
 * Lists document locations, indenting each one by its level. Each row shows an active or inactive
 * icon and a container marker. GetView reads everything from DocumentLocations. OnListItemClick is
 * an item-click handler that uses the owning InventoryActivity for connectivity, saved-document
 * state, the document id and the current user. When the user taps an active, assigned location, it
 * refreshes the role if the device is online. It then opens the containers screen, but only if the
 * container permission grants access.
 */
using Android.Graphics;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Inventory.Container;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using static EvveDor.Mobile.Models.Role;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.Permissions;
using Container = EvveDor.Mobile.Permissions.Indexing.Container;

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    public class InventoryAdapter : BaseAdapter<string>
    {
        /// <summary>
        /// This list is public so the owner can replace it. Count and every row read from it
        /// directly.
        /// </summary>
        public List<DocumentLocation> DocumentLocations { get; set; }
        InventoryActivity Owner { get; set; }

        /// <summary>
        /// These are drawable names, not resource ids. They are turned into ids at bind time with
        /// GetIdentifier.
        /// </summary>
        string ic_active = "ic_active";
        string ic_inactive = "ic_inactive";

        public InventoryAdapter(InventoryActivity owner, List<DocumentLocation> documentLocations)
        {
            Owner = owner;
            DocumentLocations = documentLocations;
        }

        public override int Count => DocumentLocations.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return DocumentLocations.ElementAt(position).name;
        }

        public override long GetItemId(int position)
        {
            return position;
        }


        public override string this[int position] => DocumentLocations.ElementAt(position).name;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.list_item_inventory_row_image, parent, false);
            }
            var locationName = convertView.FindViewById<TextView>(Resource.Id.location_name_listview);
            var activeImage = convertView.FindViewById<ImageView>(Resource.Id.active_img_listview);
            var assignedImage = convertView.FindViewById<ImageView>(Resource.Id.assigned_img_listview);

            locationName.Text = DocumentLocations.ElementAt(position).name;
            var activeImg = DocumentLocations.ElementAt(position).is_active ? ic_active : ic_inactive;
            // GetIdentifier looks up the name among the package's drawables and returns 0 when no
            // drawable has that name.
            int activeImageResource = Owner.Resources.GetIdentifier(activeImg, "drawable", Owner.PackageName);
            activeImage.SetImageResource(activeImageResource);

            // The flag is copied into a local so it can be overridden for display without changing
            // the model.
            var _has_container = DocumentLocations.ElementAt(position).has_container;
            // A Viewer without container access never sees the container marker, even when the
            // location has containers.
            if (Owner.CurrentUser.UserRole.type == RoleType.Viewer && new EvveDor.Mobile.Permissions.Indexing.Container(UserPermissions.CurrentUser.UserRole.permissions).Access == false)
            {
                _has_container = false;
            }
            ViewGroup.MarginLayoutParams locationLayout = (ViewGroup.MarginLayoutParams)locationName.LayoutParameters;
            // The row is reset to normal weight first, because a reused view may still be bold
            // from a level-1 row.
            locationName.SetTypeface(locationName.Typeface, TypefaceStyle.Normal);
            // The active icon's visibility follows `assigned`, while its image follows
            // `is_active`. Invisible keeps the icon's space, so the text stays aligned.
            activeImage.Visibility = DocumentLocations.ElementAt(position).assigned ? ViewStates.Visible : ViewStates.Invisible;           
            assignedImage.Visibility = _has_container ? ViewStates.Visible : ViewStates.Invisible;
            if (DocumentLocations.ElementAt(position).level == 1)
            {
                // The margin is 40 + level×20 − 20: level 1 gives 40, and level 3 gives 80. Both
                // branches compute the same margin; they differ only in font weight.
                locationLayout.LeftMargin = 40 + (DocumentLocations.ElementAt(position).level * 20) - 20;
                locationName.Left = locationLayout.LeftMargin;
                locationName.SetTypeface(null, TypefaceStyle.Bold);
            }
            else
            {
                
                locationLayout.LeftMargin = 40 + (DocumentLocations.ElementAt(position).level * 20) - 20;
                locationName.Left = locationLayout.LeftMargin;
                locationName.SetTypeface(null, TypefaceStyle.Normal);
            }

            return convertView;
        }

        /// <summary>
        /// The method is async void so it matches the ItemClick event handler signature.
        /// </summary>
        public async void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
           
            var item = DocumentLocations.ElementAt(e.Position);
            // Tapping a row that is not both active and assigned does nothing.
            if (item.is_active && item.assigned)
            {
                // When offline, the tap is blocked with a toast unless the document was saved.
                // With a saved document it continues using the permissions already loaded.
                if (!Owner.CheckNetworkConnectivity())
                {
                    if (Owner.SavedDoc == false)
                    {
                        Toast.MakeText(Owner, "This option is not available while you are offline.", ToastLength.Long).Show();
                        return;
                    }
                }
                if (Owner.CheckNetworkConnectivity())
                {
                    try
                    {
                        // If the role refresh fails, the exception is swallowed and the check
                        // below uses the previously loaded permissions.
                        await Owner.UpdateUserRole();
                    }
                    catch (Exception)
                    {
                        //Not an issue
                    }
                }

                // Permissions are read after the refresh so they reflect the updated role.
                var container = new EvveDor.Mobile.Permissions.Indexing.Container(UserPermissions.CurrentUser.UserRole.permissions);
                new EvveDor.Mobile.Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);

                if (container.Access)
                {
                    // The containers screen receives the document id, location id and name, and
                    // the saved-document flag.
                    var intent = new Android.Content.Intent(Owner, typeof(ContainersActivity));
                    intent.PutExtra("documentid", Owner.DocumentId);
                    intent.PutExtra("locationid", item.id);
                    intent.PutExtra("locationName", item.name);
                    intent.PutExtra("savedDoc", Owner.SavedDoc);
                    Owner.StartActivity(intent);
                }
                else
                {

                    // Viewers without access are silently ignored. Every other role gets an
                    // explanatory toast.
                    if (Owner.CurrentUser.UserRole.type != RoleType.Viewer)
                    {
                        Toast.MakeText(Owner, "You are not authorized to view information about containers. Please contact your administrator for assistance.", ToastLength.Long).Show();
                    }
                }
            }
        }
    }
}
