/*
 * Shows a bottom sheet offering Active, Inactive and Waste statuses for containers, opened from
 * one of several screens that Caller identifies. NewInstance supplies the host activity and the
 * caller. OnCreateView hides the options that the current user's permissions rule out, asking the
 * host whether its selection includes inactive containers. Tapping an option rechecks the modify
 * permission on the host, dismisses the sheet and forwards the chosen status to the matching host
 * screen, which performs the update.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomSheet;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using System;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement
{
    public class ChangeStatusSheetFragment : BottomSheetDialogFragment
    {
        /// <summary>
        /// Identifies which screen opened the sheet. Both status routing and the inactive-selection
        /// check switch on it and cast MyContext to that screen's type.
        /// </summary>
        public enum Caller
        {
            ContainerManagement,
            ScanResultHistory,
            Collection,
            BarcodeSearch
        }

        public Container Container { get; set; }
        private Caller DialogCaller { get; set; }
        private BaseActivity MyContext { get; set; }

        public ChangeStatusSheetFragment()
        {
            
        }
        public ChangeStatusSheetFragment(BaseActivity context, Caller dialogCaller, Container container)
        {
            MyContext = context;
            DialogCaller = dialogCaller;
            Container = container;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ContainerStatus_BottomSheet, container, false);

            TextView activeTextView = view.FindViewById<TextView>(Resource.Id.active_textview);
            TextView inactiveTextView = view.FindViewById<TextView>(Resource.Id.inactive_textview);
            TextView wasteTextView = view.FindViewById<TextView>(Resource.Id.waste_textview);

            activeTextView.Click += (sender, e) =>
            {
                UpdateStatus(ContainerStatus.Active);
            };

            inactiveTextView.Click += (sender, e) =>
            {
                UpdateStatus(ContainerStatus.Inactive);
            };

            wasteTextView.Click += (sender, e) =>
            {
                UpdateStatus(ContainerStatus.Waste);
            };
            // Without a host, as when the sheet is recreated through the parameterless
            // constructor, the permission and caller checks cannot run, so the sheet closes
            // itself. Dismissing while allowing state loss avoids an error if the host's state has
            // already been saved.
            if (MyContext == null)
            {
                DismissAllowingStateLoss();
                return view;
            }
            bool hasSelectedInactiveContainers = HasSelectedInactiveContainers();
            Permissions.Indexing.Container containerPermissions = new Permissions.Indexing.Container(MyContext.CurrentUser.UserRole.permissions);
            // Active is hidden when the user cannot modify containers, or when the selection
            // includes inactive containers and the user lacks the mark-active permission. Inactive
            // and Waste depend only on the modify permission.
            if (!containerPermissions.CanModifyContainer || (hasSelectedInactiveContainers && !containerPermissions.CanMarkContainerActive))
            {
                activeTextView.Visibility = ViewStates.Gone;
            }
            if (!containerPermissions.CanModifyContainer)
            {
                inactiveTextView.Visibility = ViewStates.Gone;
                wasteTextView.Visibility = ViewStates.Gone;
            }

            return view;
        }

        public static ChangeStatusSheetFragment NewInstance(BaseActivity context, Caller caller, Container container)
        {
            return new ChangeStatusSheetFragment(context, caller, container);
        }

        /// <summary>
        /// Declared async void because it runs from click handlers. The permission check is
        /// awaited, and nothing happens when it returns false.
        /// </summary>
        private async void UpdateStatus(ContainerStatus containerStatus)
        {
            if(await MyContext.CheckModifyContainerPermission())
            {
                this.Dismiss();
                this.Dispose();
                
                switch (DialogCaller)
                {
                    case Caller.ContainerManagement:
                        {
                            var Fragment = ((FragmentActivity)MyContext).SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);
                            // The refresh flag is set before the update is handed to the fragment
                            // shown in the content frame.
                            ContainerManagementFragment.RequireRefresh = true;
                            ((ContainerManagementFragment)Fragment).UpdateStatus(this.Container, containerStatus);
                            break;
                        }
                    // Barcode search and scan history both route to ScanResultsHistoryActivity,
                    // whose UpdateStatus takes only the status, so the Container property is not
                    // passed.
                    case Caller.BarcodeSearch:
                    case Caller.ScanResultHistory:
                        {
                            ((ScanResultsHistoryActivity)(MyContext)).UpdateStatus(containerStatus);
                            break;
                        }
                    case Caller.Collection:
                        {
                            ((CollectionActivity)(MyContext)).UpdateStatus(this.Container, containerStatus);
                            break;
                        }
                }
            }
            
        }
        /// <summary>
        /// Asks the host whether any selected container is Inactive. The default branch returns
        /// true, which keeps Active hidden unless the user can mark containers active.
        /// </summary>
        private bool HasSelectedInactiveContainers()
        {
            switch (DialogCaller)
            {
                case Caller.ContainerManagement:
                    {
                        return ((ContainerManagementFragment)((FragmentActivity)MyContext).SupportFragmentManager.FindFragmentById(Resource.Id.content_frame)).SelectedContainersHaveStatus(ContainerStatus.Inactive);
                    }
                case Caller.BarcodeSearch:
                case Caller.ScanResultHistory:
                    {
                        return ((ScanResultsHistoryActivity)(MyContext)).SelectedContainersHaveStatus(ContainerStatus.Inactive);
                    }
                case Caller.Collection:
                    {
                        return ((CollectionActivity)(MyContext)).SelectedContainersHaveStatus(ContainerStatus.Inactive);
                    }
                default:
                    {
                        return true;
                    }
            }
        }

    }
}
