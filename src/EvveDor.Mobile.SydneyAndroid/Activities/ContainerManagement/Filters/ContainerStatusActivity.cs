/*
 * Lists the status choices of the container search through a ContainerStatusAdapter that is given
 * this activity. SetSelection passes each toggled item straight to the shared
 * ApplicationStart.ContainerStatusHelperManager. The filter screen later reads GetSelected from
 * that manager to show the joined status texts and to count the status filter.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models.Helpers.Containers;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Filters;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Filters
{
    /// <summary>
    /// Status filter of the container search: Active, Inactive, Waste, each with a check box.
    /// </summary>
    [Activity(Label = "Status", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ContainerStatusActivity : BaseActivity
    {
        ListView StatusList { get; set; }
        ContainerStatusAdapter ContainerStatusAdapter { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // A failure during setup is swallowed, which can leave the list empty.
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ContainerStatus);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                StatusList = FindViewById<ListView>(Resource.Id.containerStatusList);
                ContainerStatusAdapter = new ContainerStatusAdapter(this);
                StatusList.Adapter = ContainerStatusAdapter;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Hands the item to the manager as soon as it is toggled, so closing the screen keeps the
        /// change with no save step.
        /// </summary>
        public void SetSelection(FilterItem item)
        {
            ApplicationStart.ContainerStatusHelperManager.SetSelected(item);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up simply finishes, because every change has already been stored.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
