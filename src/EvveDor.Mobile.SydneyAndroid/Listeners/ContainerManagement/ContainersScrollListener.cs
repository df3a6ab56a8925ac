using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using System;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace EvveDor.Mobile.SydneyAndroid.Listeners.ContainerManagement
{
    /// <summary>
    /// Sets the list's bottom margin when it reaches the bottom: 150 while the caller's action
    /// toolbar is visible, otherwise 0.
    /// </summary>
    public class ContainersScrollListener : OnScrollListener
    {
        public enum Caller
        {
            None,
            ContainerManagement,
            Collection
        }

        private Caller ListenerCaller { get; set; }
        private ContainerManagementAdapter ContainerManagementAdapter { get; set; }

        public ContainersScrollListener(ContainerManagementAdapter adapter, Caller caller)
        {
            ContainerManagementAdapter = adapter;
            ListenerCaller = caller;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            // CanScrollVertically(1) stays false while the list sits at the bottom, so this runs
            // on every scroll event there, not once.
            if (!recyclerView.CanScrollVertically(1)) // 1 for down
                OnScrolledToBottom(recyclerView);
        }

        private void OnScrolledToBottom(RecyclerView recyclerView)
        {
            // With a null or empty container list the margin is left unchanged.
            if (ContainerManagementAdapter.Containers != null && ContainerManagementAdapter.Containers.Count > 0)
            {
                try
                {
                    ContainerManagementAdapter.MyContext.RunOnUiThread(() =>
                    {
                        int bottomMargin = IsActionToolbarVisible() ? 150 : 0;
                        // The cast requires the RecyclerView to sit in a RelativeLayout.
                        Android.Widget.RelativeLayout.LayoutParams layoutParams = (Android.Widget.RelativeLayout.LayoutParams)recyclerView.LayoutParameters;
                        layoutParams.BottomMargin = bottomMargin;
                        recyclerView.LayoutParameters = layoutParams;
                    });
                }
                catch (Exception)
                {
                }
            }
        }

        private bool IsActionToolbarVisible()
        {
            // The toolbar belongs to the fragment in content_frame for ContainerManagement, and to
            // the activity itself for Collection.
            if (ListenerCaller == Caller.ContainerManagement)
            {
                AndroidX.Fragment.App.Fragment fragment = ContainerManagementAdapter.MyContext.SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);
                if (fragment != null && fragment is ContainerManagementFragment)
                {
                    ContainerManagementFragment containerManagementFragment = (ContainerManagementFragment)fragment;
                    if (containerManagementFragment != null)
                        return containerManagementFragment.ActionToolbar.Visibility == Android.Views.ViewStates.Visible;
                }
            }
            else if (ListenerCaller == Caller.Collection)
            {
                // For Caller.Collection the adapter's context must be a CollectionActivity, or
                // this cast throws.
                CollectionActivity collectionActivity = (CollectionActivity)ContainerManagementAdapter.MyContext;
                if (collectionActivity != null)
                    return collectionActivity.ActionToolbar.Visibility == Android.Views.ViewStates.Visible;
            }

            // Caller.None, or a different fragment in content_frame, counts as no toolbar and
            // gives a margin of 0.
            return false;
        }
    }
}
