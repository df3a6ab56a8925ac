/*
 * Lists the company's product groups, each with a check box, for the container search filter. The
 * adapter fills the list from the activity alone. SetSelection passes a toggled group to the
 * product groups helper on ApplicationStart, so this activity keeps no selection state of its own.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Adapters.Groups;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Groups
{
    /// <summary>
    /// Product groups filter of the container search: the company's groups, each with a check box.
    /// </summary>
    [Activity(Label = "Product Groups", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ProductGroupsActivity : BaseActivity
    {
        ListView GroupsList { get; set; }
        ProductGroupsAdapter ProductGroupsAdapter { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ProductGroups);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                GroupsList = FindViewById<ListView>(Resource.Id.productGroupList);
                // The adapter is given only the activity, so the list's contents come from the
                // adapter itself.
                ProductGroupsAdapter = new ProductGroupsAdapter(this);
                GroupsList.Adapter = ProductGroupsAdapter;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This is public so code holding the activity can record a selection, which is stored in
        /// the shared helper rather than here.
        /// </summary>
        public void SetSelection(EvveDor.Mobile.Models.Groups item)
        {
            ApplicationStart.ProductGroupsHelperManager.SetSelected(item);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
