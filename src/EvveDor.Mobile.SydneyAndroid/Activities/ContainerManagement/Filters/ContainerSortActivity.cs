/*
 * Lists the sort orders of the container search through a ContainerSortAdapter that is given this
 * activity. SetSelection writes a pick straight to the shared
 * ApplicationStart.SearchSortHelperManager, so the activity keeps no state and leaving needs no
 * save step; the filter screen reads the choice through GetSelectedSortItem when it resumes.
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
    /// Sort order of the container search: one of the sort items, picked with a radio button.
    /// </summary>
    [Activity(Label = "Sort", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ContainerSortActivity : BaseActivity
    {
        ListView SortList { get; set; }
        ContainerSortAdapter ContainerSortAdapter { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // A failure during setup is swallowed, which can leave the list without an adapter.
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ContainerSort);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                SortList = FindViewById<ListView>(Resource.Id.sortList);
                ContainerSortAdapter = new ContainerSortAdapter(this);
                SortList.Adapter = ContainerSortAdapter;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Public so that code holding this activity can store a pick; it takes effect at once,
        /// with no confirm step.
        /// </summary>
        public void SetSelection(SearchSortItem item)
        {
            ApplicationStart.SearchSortHelperManager.SetSelected(item);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up only closes the screen, because the pick is already stored.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
