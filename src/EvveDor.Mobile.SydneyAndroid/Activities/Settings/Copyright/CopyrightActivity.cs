using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Adapters;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Settings.Copyright
{
    /// <summary>
    /// Because orientation and screen-size changes are declared as handled, Android does not
    /// recreate the activity on rotation, so OnCreate and its view event do not run again.
    /// </summary>
    [Activity(Label = "Copyright", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CopyrightActivity : BaseActivity
    {

        ListView SoftwareNameList { get; set; }
        SingleItemListAdapter SingleItemListAdapter { get; set; }

        /// <summary>
        /// Expects SoftwareNameList to be set already; if it is null, the adapter assignment
        /// throws, and OnCreate's catch skips the view event.
        /// </summary>
        void InitData()
        {

        

            var tmp = CopyrightHelper.AndroidSoftwareNames;


            SingleItemListAdapter = new SingleItemListAdapter(this, tmp,
                SingleItemListAdapter.Caller.Copyright);
            SoftwareNameList.Adapter = SingleItemListAdapter;

        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.CopyrightActivity);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                SoftwareNameList = FindViewById<ListView>(Resource.Id.softwareNameList);

                InitData();
                App.EventRepository.SaveEventAsync(
                    new EventTracker
                    {
                        datetime = DateTime.UtcNow,
                        Online = CheckNetworkConnectivity(),
                        PageId = (int)Pages.Copyright,
                        TrackingEventId = (int)TrackingEvents.ViewCopyright
                    });
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// The up arrow closes the screen; other items go to the base handler.
        /// </summary>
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
