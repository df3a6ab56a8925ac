/*
 * Shows a bottom sheet of actions for a single container: delete, clone, move and open its product
 * details. The Caller value records which screen opened the sheet, and it decides whose delete
 * warning appears. Clone and move hand the container to an editing or move activity through intent
 * extras. Delete, clone and move first await the activity's modify-container check; product
 * details checks connectivity and document-view permission instead. The activity passed in
 * supplies the user, network state and progress bar; after recreation, the hosting activity
 * supplies them.
 */
#region USING DIRECTIVES
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomSheet;
using EvveDor.Mobile.Permissions.Document;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Activities.Scan;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using Newtonsoft.Json;
using System.Net;
#endregion

namespace EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement.Containers
{
    public class ContainerDetailsBottomSheetFragment : BottomSheetDialogFragment
    {
        /// <summary>
        /// DeleteContainer switches on this value and casts the activity or content fragment to the
        /// matching type, so each value must come from a screen of that type. BarcodeSearch and
        /// ModifyContainer have no delete case, so deleting from those callers only dismisses the
        /// sheet.
        /// </summary>
        public enum Caller
        {
            ContainerManagement, ScanResultHistory, BarcodeSearch, Collection, ViewEditContainer, ModifyContainer
        };

        public Container Container { get; set; }
        Caller DialogCaller { get; set; }

        BaseActivity MyContext { get; set; }

        /// <summary>
        /// Lets Android recreate the fragment. On that path MyContext is recovered in OnCreate,
        /// while Container and DialogCaller keep their defaults.
        /// </summary>
        public ContainerDetailsBottomSheetFragment() { }

        /// <summary>
        /// container details
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        public ContainerDetailsBottomSheetFragment(BaseActivity context, Caller dialogCaller, Container container)
        {
            MyContext = context;
            DialogCaller = dialogCaller;
            Container = container;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // MyContext is null only after recreation through the parameterless constructor. The
            // hosting activity must then be a BaseActivity, or MyContext stays null.
            if (MyContext == null)
                MyContext = Activity as BaseActivity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.bottom_sheet_more, container, false);

            TextView delete = view.FindViewById<TextView>(Resource.Id.txtDelete);
            TextView clone = view.FindViewById<TextView>(Resource.Id.txtClone);
            TextView move = view.FindViewById<TextView>(Resource.Id.txtMove);
            TextView productDetails = view.FindViewById<TextView>(Resource.Id.txtProductDetails);

            // Hiding the modifying actions is only visual; each of their handlers re-checks
            // permission asynchronously before acting.
            Permissions.Indexing.Container containerPermission = new Permissions.Indexing.Container(MyContext.CurrentUser.UserRole.permissions);

            if (!containerPermission.CanModifyContainer)
            {
                delete.Visibility = ViewStates.Gone;
                clone.Visibility = ViewStates.Gone;
                move.Visibility = ViewStates.Gone;
            }

            //client events      
            delete.Click += delegate
            {
                DeleteContainer();
            };

            clone.Click += delegate
            {
                OpenCloneContainer();
            };

            move.Click += delegate
            {
                OpenMoveContainer();
            };

            productDetails.Click += delegate
            {
                OpenProductDetails();
            };

            return view;
        }

        public static ContainerDetailsBottomSheetFragment NewInstance(BaseActivity context, Caller caller, Container container)
        {
            var fragment = new ContainerDetailsBottomSheetFragment(context, caller, container);
            return fragment;
        }

        /// <summary>
        /// Started from the fragment rather than MyContext, so it needs the fragment still
        /// attached; OpenProductDetails calls it before Dismiss.
        /// </summary>
        void OpenProductSummary(int documentId)
        {
            Intent productSummaryIntent = new Intent(MyContext, typeof(ProductSummaryActivity));
            productSummaryIntent.PutExtra("IsScannedDocument", true);
            productSummaryIntent.PutExtra("documentID", documentId);
            StartActivity(productSummaryIntent);
        }

        /// <summary>
        /// When offline, shows a toast and returns early, leaving the sheet open. When online, it
        /// shows a progress bar and checks for a locally stored copy of the document. If still
        /// online and the user may view documents, it fetches the document and opens the summary
        /// only when the result is non-null.
        /// </summary>
        async void OpenProductDetails()
        {
            try
            {
                if (!MyContext.CheckNetworkConnectivity())
                {
                    Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
                    return;
                }

                MyContext.ShowProgressbar(true, "", "Loading...");

                // Looked up before the second connectivity check, so a locally stored copy can
                // still be opened if the connection drops while this call is awaited.
                bool docFromHistory = await App.DocumentsRepository.GetDocumentAsync(MyContext.CUID, Container.document_id) != null;

                // Checked again because the awaited lookup above gives connectivity time to change
                // since the first check.
                if (MyContext.CheckNetworkConnectivity())
                {
                    // Permissions come from the shared UserPermissions.CurrentUser, not from
                    // MyContext.CurrentUser as in OnCreateView.
                    Documents permission = new Documents(Permissions.UserPermissions.CurrentUser.UserRole.permissions);

                    if (permission.CanViewDocument)
                    {
                        // The fetched document only confirms that the document exists; the summary
                        // receives just its ID.
                        var document = await App.BarcodeManager.GetDocument(Container.document_id, false, true);

                        if (document != null)
                            OpenProductSummary(Container.document_id);
                    }
                    else
                        Toast.MakeText(MyContext, "You are not authorized to view product information. Please contact your account administrator for assistance", ToastLength.Short).Show();
                }
                else if (docFromHistory)
                {
                    OpenProductSummary(Container.document_id);
                }
                else
                {
                    Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
                }
            }
            catch (WebException we)
            {
                // Only WebException is handled here; after the shared handler runs, control falls
                // through to the dismissal below.
                MyContext.ShowProgressbar(false, "", "Loading...");

                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(MyContext, we);
            }

            // Reached on every path except the offline early return, so the sheet closes whether
            // or not the summary opened.
            Dismiss();
            Dispose();
            MyContext.ShowProgressbar(false, "", "Loading...");
        }

        /// <summary>
        /// After the awaited permission check, opens ModifyContainerActivity in clone mode for this
        /// container's id. The sheet is dismissed whether or not permission was granted.
        /// </summary>
        private async void OpenCloneContainer()
        {
            var canModify = await MyContext.CheckModifyContainerPermission();
            if (canModify)
            {
                Intent modifyContainer = new Intent(MyContext, typeof(ModifyContainerActivity));
                modifyContainer.PutExtra("SelectedContainerId", Container.id);
                modifyContainer.PutExtra("ModifyType", (int)ModifyContainerActivity.ModifyType.Clone);
                modifyContainer.PutExtra("ActivityCaller", (int)ModifyContainerActivity.Caller.ContainerDetailsFragment);
                MyContext.StartActivity(modifyContainer);
            }

            Dismiss();
            Dispose();
        }

        private async void OpenMoveContainer()
        {
            var canModify = await MyContext.CheckModifyContainerPermission();
            if (canModify)
            {
                // ContainerMoveActivity receives a JSON list of containers, so the single
                // container is wrapped in a one-item list and serialized as a one-element array.
                List<Container> selectedContainers = new List<Container>();

                selectedContainers.Add(Container);

                Intent moveContainer = new Intent(MyContext, typeof(ContainerMoveActivity));
                moveContainer.PutExtra("SelectedContainers", JsonConvert.SerializeObject(selectedContainers));
                moveContainer.PutExtra("ActivityCaller", (int)ContainerMoveActivity.Caller.ContainerDetailsFragment);
                MyContext.StartActivity(moveContainer);
            }

            Dismiss();
            Dispose();
        }

        /// <summary>
        /// Unlike clone and move, this dismisses the sheet only when permission is granted. It then
        /// looks up the fragment in content_frame, which only the ContainerManagement case uses.
        /// </summary>
        private async void DeleteContainer()
        {
            var canModify = await MyContext.CheckModifyContainerPermission();
            if (canModify)
            {
                Dismiss();
                Dispose();

                Fragment fragment = MyContext.SupportFragmentManager.FindFragmentById(EvveDor.Mobile.SydneyAndroid.Resource.Id.content_frame);

                switch (this.DialogCaller)
                {
                    case Caller.ContainerManagement:
                        // Sets the static refresh flag before the warning is shown, whatever the
                        // user then answers.
                        ContainerManagementFragment.RequireRefresh = true;
                        ((ContainerManagementFragment)fragment).ShowDeleteWarning(Container);
                        break;

                    // These casts assume MyContext is the activity type matching the caller; a
                    // mismatched Caller throws InvalidCastException.
                    case Caller.ScanResultHistory:
                        ((ScanResultsHistoryActivity)MyContext).ShowDeleteWarning();
                        break;

                    case Caller.Collection:
                        ((CollectionActivity)MyContext).ShowDeleteWarning(Container);
                        break;

                    case Caller.ViewEditContainer:
                        ((EditViewContainerActivity)MyContext).ShowDeleteWarning();
                        break;
                }
            }
        }
    }
}
