/*
 * Forwards taps on navigation drawer list rows to the owning activity, which loads the fragment
 * for the tapped row. It extends Java.Lang.Object so Android can hold it as a native listener.
 */
#region using

using Android.Views;
using Android.Widget;
using Java.Lang;
using EvveDor.Mobile.SydneyAndroid.Activities;
using Object = Java.Lang.Object;

#endregion

namespace EvveDor.Mobile.SydneyAndroid.Listeners
{
    public class DrawerItemClickListener : Object, AdapterView.IOnItemClickListener
    {
        #region properties

        NavigationDrawerActivity NavigationDrawerActivity { get; set; }

        #endregion

        #region constructor window

        public DrawerItemClickListener(NavigationDrawerActivity navigationDrawerActivity)
        {
            NavigationDrawerActivity = navigationDrawerActivity;
        }

        #endregion

        #region public

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // Only the row position is passed on, so the drawer list order must match the
            // positions LoadFragment expects.
            NavigationDrawerActivity.LoadFragment(position);
        }

        #endregion
    }
}
