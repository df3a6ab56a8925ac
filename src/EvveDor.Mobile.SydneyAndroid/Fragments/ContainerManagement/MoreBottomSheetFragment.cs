/*
 * Shows a bottom sheet of container actions: delete, clone, move, change status, and add to or
 * remove from a collection. It acts on either one given container or the current multi-selection
 * of the screen that opened it. When Container is null, the selection is read from that screen's
 * adapter, which is found by casting MyContext or the content_frame fragment according to
 * DialogCaller. The same DialogCaller is translated into each target activity's own caller enum.
 * Action visibility follows the user's container permission, whether a single item is selected,
 * and the caller; move visibility is settled asynchronously after a site-approval lookup.
 * DialogCaller, SingleItemSelected, Container and Collection are saved and restored across
 * recreation.
 */
#region USING DIRECTIVES
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomSheet;
using EvveDor.Mobile.Permissions.Document;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Containers.Collections;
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
using EvveDor.Mobile.Helpers.DocumentApproval;
#endregion

namespace EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement
{
    public class MoreBottomSheetFragment : BottomSheetDialogFragment
    {
        /// <summary>
        /// ShowStatusSheet converts this to ChangeStatusSheetFragment.Caller by numeric value, so
        /// the order of the values here must match that enum.
        /// </summary>
        public enum Caller
        {
            ContainerManagement, ScanResultHistory, Collection, BarcodeSearch
        };

        /// <summary>
        /// Kept as fields because SetMoveActionVisibility completes after OnCreateView has returned
        /// and needs both.
        /// </summary>
        TextView move;
        Permissions.Indexing.Container containerPermission;
        public Container Container { get; set; }
        public Collection Collection { get; set; }
        Caller DialogCaller { get; set; }
        /// <summary>
        /// Clone shows only when this is true. The approval lookup that can reveal move runs only
        /// when it is false.
        /// </summary>
        public bool SingleItemSelected { get; set; }

        BaseActivity MyContext { get; set; }

        /// <summary>
        /// Used by Android on recreation; OnCreate then restores the other properties from the
        /// saved bundle.
        /// </summary>
        public MoreBottomSheetFragment() { }

        /// <summary>
        /// advanced container list
        /// </summary>
        /// <param name="context"></param>
        /// <param name="singleItemSelected"></param>
        public MoreBottomSheetFragment(BaseActivity context, Caller dialogCaller, Container container, bool singleItemSelected)
        {
            MyContext = context;
            DialogCaller = dialogCaller;
            Container = container;
            SingleItemSelected = singleItemSelected;
        }

        public MoreBottomSheetFragment(BaseActivity context, Caller dialogCaller, Collection collection, Container container, bool singleItemSelected)
        {
            MyContext = context;
            DialogCaller = dialogCaller;
            Container = container;
            SingleItemSelected = singleItemSelected;
            this.Collection = collection;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps the activity given to the constructor; after recreation, it falls back to the
            // hosting activity.
            MyContext = MyContext ?? (Activity as BaseActivity);
            if (savedInstanceState != null)
            {
                // The enum was saved as its int value and is cast back here.
                DialogCaller = (Caller)savedInstanceState.GetInt("DialogCaller");
                SingleItemSelected = savedInstanceState.GetBoolean("SingleItemSelected");
                // A missing key falls back to "null", which Json.NET deserializes to null. A null
                // Container was also saved as "null", so both cases restore as no container
                // instead of throwing.
                Container = JsonConvert.DeserializeObject<Container>(savedInstanceState.GetString("Container") ?? "null");
                Collection = JsonConvert.DeserializeObject<Collection>(savedInstanceState.GetString("Collection") ?? "null");
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("DialogCaller", (int)DialogCaller);
            outState.PutBoolean("SingleItemSelected", SingleItemSelected);
            outState.PutString("Container", JsonConvert.SerializeObject(Container));
            outState.PutString("Collection", JsonConvert.SerializeObject(Collection));
        }

        /// <summary>
        /// Started without await from OnCreateView. For a multi-selection with modify permission
        /// and a live connection, it asks whether site-specific approval applies and sets move's
        /// visibility from the answer. It also hides the progress bar that OnCreateView showed, on
        /// every path including a WebException.
        /// </summary>
        private async void SetMoveActionVisibility()
        {
            try
            {
                if (!SingleItemSelected && containerPermission.CanModifyContainer)
                {
                    if(MyContext.CheckNetworkConnectivity())
                    {
                        bool isSubject = await new ApprovalHelper().SubjectToSiteSpecificApproval(MyContext.APIID, MyContext.APIKEY);
                        // For example, a true result gives Gone and false gives Visible. This can
                        // override OnCreateView's choice only when CanModifyContainer is true, so
                        // move is never shown to a user without modify permission.
                        move.Visibility = isSubject ? ViewStates.Gone : ViewStates.Visible;
                    }
                }

                MyContext.ShowProgressbar(false, "", "");
            }
            catch (WebException we)
            {
                // Hides the bar before handing the WebException to the shared handler.
                MyContext.ShowProgressbar(false, "", "");

                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(MyContext, we);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.layout_sheet_container_more_actions, container, false);

            TextView delete = view.FindViewById<TextView>(Resource.Id.txtDelete);
            TextView clone = view.FindViewById<TextView>(Resource.Id.txtClone);
            move = view.FindViewById<TextView>(Resource.Id.txtMove);
            TextView status = view.FindViewById<TextView>(Resource.Id.txtStatus);
            TextView addToCollection = view.FindViewById<TextView>(Resource.Id.txtAddToCollection);
            TextView removeFromCollection = view.FindViewById<TextView>(Resource.Id.txtRemoveFromCollection);
            View dividerMove = view.FindViewById<View>(Resource.Id.viewDivider2);
            // The divider beside move is hidden regardless of move's final visibility.
            dividerMove.Visibility = ViewStates.Gone;

            // Shown before any action is set up; SetMoveActionVisibility hides it again.
            MyContext.ShowProgressbar(true, "", "");
            containerPermission = new Permissions.Indexing.Container(MyContext.CurrentUser.UserRole.permissions);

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

            status.Click += delegate
            {
                ShowStatusSheet();
            };

            addToCollection.Click += delegate
            {
                AddToCollection();
            };

            removeFromCollection.Click += delegate
            {
                RemoveContainerFromCollection();
            };

            // Hiding is only visual. Delete, clone and move re-check permission when tapped;
            // status and the collection actions do not.
            if (!containerPermission.CanModifyContainer)
            {
                delete.Visibility = ViewStates.Gone;
                move.Visibility = ViewStates.Gone;
                status.Visibility = ViewStates.Gone;
            }

            // Not awaited, so the lines below run before the approval lookup finishes.
            SetMoveActionVisibility();
            // For example, with two items selected clone is Gone even when the user may modify
            // containers.
            clone.Visibility = SingleItemSelected && containerPermission.CanModifyContainer ? ViewStates.Visible : ViewStates.Gone;

            // The Collection caller swaps Add to Collection for Remove from Collection; every
            // other caller keeps Add.
            if (DialogCaller == Caller.Collection)
            {
                addToCollection.Visibility = ViewStates.Gone;
            }
            else
            {
                removeFromCollection.Visibility = ViewStates.Gone;
            }

            return view;
        }

        /// <summary>
        /// With a given Container, returns just its id. Otherwise it reads the caller's adapter
        /// selection, so the list is empty when nothing is selected.
        /// </summary>
        List<int> GetSelectedContainerIds()
        {
            List<int> selectedContainerIds = new List<int>();

            if (Container == null)
            {
                // Only the ContainerManagement case uses this fragment; the other callers keep
                // their selection on the activity itself.
                Fragment fragment = MyContext.SupportFragmentManager.FindFragmentById(EvveDor.Mobile.SydneyAndroid.Resource.Id.content_frame);

                switch (this.DialogCaller)
                {
                    case Caller.ContainerManagement:
                        List<Container> selectedContainers = ((ContainerManagementFragment)fragment).ContainerManagementAdapter.GetSelected();
                        if (selectedContainers != null && selectedContainers.Count > 0)
                        {
                            selectedContainerIds = selectedContainers.Select(x => x.id).ToList();
                        }
                        break;

                    case Caller.ScanResultHistory:
                    // Barcode search results are also held by ScanResultsHistoryActivity, so both
                    // callers share this branch; ScanResult exposes its id as ID.
                    case Caller.BarcodeSearch:

                        List<ScanResult> scanResultContainers = ((ScanResultsHistoryActivity)MyContext).ScanResultsHistoryAdapter.GetSelectedContainers();
                        if (scanResultContainers != null && scanResultContainers.Count > 0)
                        {
                            selectedContainerIds = scanResultContainers.Select(x => x.ID).ToList();
                        }
                        break;

                    case Caller.Collection:
                        List<Container> selectedCollectionContainers = ((CollectionActivity)MyContext).ContainerManagementAdapter.GetSelected();
                        if (selectedCollectionContainers != null && selectedCollectionContainers.Count > 0)
                        {
                            selectedContainerIds = selectedCollectionContainers.Select(x => x.id).ToList();
                        }
                        break;
                }
            }
            else
            {
                selectedContainerIds.Add(Container.id);
            }

            return selectedContainerIds;
        }

        /// <summary>
        /// Builds Container objects from scan results by copying the id, document id, barcode,
        /// location and the two dates. No other Container field is set here.
        /// </summary>
        List<Container> ConvertHistoryContainer(List<ScanResult> scanResultContainers)
        {
            List<Container> selectedContainers = new List<Container>();

            foreach (var scanResult in scanResultContainers)
            {
                Container selectedcontainer = new Container
                {
                    id = scanResult.ID,
                    document_id = scanResult.DocumentId,
                    barcode = scanResult.Barcode,
                    location_name = scanResult.Location,
                    start_date = scanResult.ContainerStartDate,
                    move_date = scanResult.ContainerMoveDate
                };

                selectedContainers.Add(selectedcontainer);
            }

            return selectedContainers;
        }

        /// <summary>
        /// Follows the same selection rules as GetSelectedContainerIds but returns whole
        /// containers, which are serialized for the move screen. History and barcode results are
        /// converted first.
        /// </summary>
        List<Container> GetSelectedContainers()
        {
            List<Container> selectedContainers = new List<Container>();

            //if container is null, get the selected container from the list; otherwise, add the current container
            if (Container == null)
            {
                Fragment fragment = MyContext.SupportFragmentManager.FindFragmentById(EvveDor.Mobile.SydneyAndroid.Resource.Id.content_frame);

                switch (this.DialogCaller)
                {
                    case Caller.ContainerManagement:

                        List<Container> containerManagementSelectedContainers = ((ContainerManagementFragment)fragment).ContainerManagementAdapter.GetSelected();
                        if (containerManagementSelectedContainers != null && containerManagementSelectedContainers.Count > 0)
                        {
                            // Inserting at index 0 into the still-empty list keeps the adapter's
                            // selection order.
                            selectedContainers.InsertRange(0, containerManagementSelectedContainers);
                        }
                        break;

                    case Caller.Collection:
                        List<Container> collectionSelectedContainers = ((CollectionActivity)MyContext).ContainerManagementAdapter.GetSelected();
                        if (collectionSelectedContainers != null && collectionSelectedContainers.Count > 0)
                        {
                            selectedContainers.InsertRange(0, collectionSelectedContainers);
                        }
                        break;

                    case Caller.ScanResultHistory:
                    case Caller.BarcodeSearch:

                        List<ScanResult> scanResultContainers = ((ScanResultsHistoryActivity)MyContext).ScanResultsHistoryAdapter.GetSelectedContainers();
                        if (scanResultContainers != null && scanResultContainers.Count > 0)
                        {
                            selectedContainers.InsertRange(0, ConvertHistoryContainer(scanResultContainers));
                        }
                        break;
                }
            }
            else
            {
                selectedContainers.Add(Container);
            }

            return selectedContainers;
        }

        /// <summary>
        /// Scan history and barcode search map to the same ModifyContainerActivity caller, while
        /// GetMoveContainerCaller keeps them apart. The default branch is reached only by values
        /// outside the enum.
        /// </summary>
        ModifyContainerActivity.Caller GetModifyContainerCaller()
        {
            switch (this.DialogCaller)
            {
                case Caller.ContainerManagement:
                    return ModifyContainerActivity.Caller.ContainerManagement;

                case Caller.Collection:
                    return ModifyContainerActivity.Caller.Collection;

                case Caller.ScanResultHistory:
                case Caller.BarcodeSearch:
                    return ModifyContainerActivity.Caller.ScanResultsAndHistoryController;

                default:
                    return ModifyContainerActivity.Caller.None;
            }
        }

        /// <summary>
        /// Clones a single container: after the permission check it takes the first selected id, so
        /// a selection of [12, 15] clones 12. An empty selection returns without dismissing the
        /// sheet; a refused permission still dismisses it.
        /// </summary>
        private async void OpenCloneContainer()
        {
            var canModify = await MyContext.CheckModifyContainerPermission();
            if (canModify)
            {
                var selectedContainerIds = GetSelectedContainerIds();

                if (selectedContainerIds.Count < 1)
                {
                    return;
                }

                Intent modifyContainer = new Intent(MyContext, typeof(ModifyContainerActivity));
                modifyContainer.PutExtra("SelectedContainerId", selectedContainerIds[0]);
                modifyContainer.PutExtra("ModifyType", (int)ModifyContainerActivity.ModifyType.Clone);
                modifyContainer.PutExtra("ActivityCaller", (int)GetModifyContainerCaller());

                MyContext.StartActivity(modifyContainer);
            }

            this.Dismiss();
            Dispose();
        }

        ContainerMoveActivity.Caller GetMoveContainerCaller()
        {
            switch (this.DialogCaller)
            {
                case Caller.ContainerManagement:
                    return ContainerMoveActivity.Caller.ContainerManagement;

                case Caller.Collection:
                    return ContainerMoveActivity.Caller.Collection;

                case Caller.ScanResultHistory:
                    return ContainerMoveActivity.Caller.ScanHistory;
                case Caller.BarcodeSearch:
                    return ContainerMoveActivity.Caller.BarcodeSearchResults;

                default:
                    return ContainerMoveActivity.Caller.None;
            }
        }

        /// <summary>
        /// The id list only confirms that something is selected. The extras carry full containers
        /// as JSON, which is a one-element array when Container is set.
        /// </summary>
        private async void OpenMoveContainer()
        {
            var canModify = await MyContext.CheckModifyContainerPermission();
            if (canModify)
            {
                var selectedContainerIds = GetSelectedContainerIds();

                if (selectedContainerIds.Count < 1)
                {
                    return;
                }

                Intent moveContainer = new Intent(MyContext, typeof(ContainerMoveActivity));
                moveContainer.PutExtra("SelectedContainers", JsonConvert.SerializeObject(GetSelectedContainers()));
                moveContainer.PutExtra("ActivityCaller", (int)GetMoveContainerCaller());

                MyContext.StartActivity(moveContainer);
            }

            this.Dismiss();
            Dispose();
        }

        AddToCollectionActivity.Caller GetAddToCollectionCaller()
        {
            switch(this.DialogCaller)
            {
                case Caller.ContainerManagement:
                    return AddToCollectionActivity.Caller.ContainerManagement;

                case Caller.Collection:
                    return AddToCollectionActivity.Caller.Collection;

                case Caller.ScanResultHistory:
                case Caller.BarcodeSearch:
                    return AddToCollectionActivity.Caller.ScanResultsAndHistoryController;

                default:
                    return AddToCollectionActivity.Caller.None;
            }
        }

        /// <summary>
        /// Runs without a permission check. The ids go to AddToCollectionActivity as a JSON array,
        /// such as [12,15], or [] when nothing is selected.
        /// </summary>
        void AddToCollection()
        {
            var selectedContainerIds = GetSelectedContainerIds();

            Intent addToCollection = new Intent(MyContext, typeof(AddToCollectionActivity));
            addToCollection.PutExtra("SelectedContainerIds", JsonConvert.SerializeObject(selectedContainerIds));
            addToCollection.PutExtra("ActivityCaller", (int)GetAddToCollectionCaller());
            // Started from the fragment rather than MyContext, and before Dismiss, while the sheet
            // is still attached.
            StartActivity(addToCollection);

            Dismiss();
            Dispose();
        }

        /// <summary>
        /// Typed as BottomSheetDialogFragment, so callers must cast to reach this class's
        /// properties.
        /// </summary>
        public static BottomSheetDialogFragment NewInstance(BaseActivity context, Caller caller, Container container, bool singleItemSelected)
        {
            var fragment = new MoreBottomSheetFragment(context, caller, container, singleItemSelected);
            return fragment;
        }

        public static BottomSheetDialogFragment NewInstance(BaseActivity context, Caller caller, Collection collection, Container container, bool singleItemSelected)
        {
            var fragment = new MoreBottomSheetFragment(context, caller, collection, container, singleItemSelected);
            return fragment;
        }

        /// <summary>
        /// Only permitted users proceed. The sheet is dismissed first, then the caller's delete
        /// warning is raised with Container, which is null when the sheet was opened for a
        /// multi-selection.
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
                        // Sets the static refresh flag before the warning, whatever the user then
                        // chooses.
                        ContainerManagementFragment.RequireRefresh = true;
                        ((ContainerManagementFragment)fragment).ShowDeleteWarning(Container);
                        break;

                    case Caller.ScanResultHistory:
                    case Caller.BarcodeSearch:
                        ((ScanResultsHistoryActivity)MyContext).ShowDeleteWarning();
                        break;

                    case Caller.Collection:
                        ((CollectionActivity)MyContext).ShowDeleteWarning(Container);
                        break;
                }
            }
        }

        /// <summary>
        /// Always dismisses, but only the Collection caller gets a removal warning; OnCreateView
        /// hides this action for every other caller.
        /// </summary>
        void RemoveContainerFromCollection()
        {
            Dismiss();
            Dispose();

            Fragment fragment = MyContext.SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);

            if (this.DialogCaller == Caller.Collection)
                ((CollectionActivity)MyContext).ShowRemoveFromCollectionWarning(Container);
        }

        /// <summary>
        /// Dismisses this sheet and opens the status sheet for Container, converting DialogCaller
        /// by its numeric value. The tag "1" names the new fragment in the fragment manager.
        /// </summary>
        void ShowStatusSheet()
        {
            Dismiss();
            Dispose();
            var fragment = ChangeStatusSheetFragment.NewInstance(MyContext, (ChangeStatusSheetFragment.Caller)(DialogCaller), Container);
            fragment.Show(MyContext.SupportFragmentManager, "1");
        }
    }
}
