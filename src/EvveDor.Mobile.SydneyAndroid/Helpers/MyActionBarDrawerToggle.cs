/*
 * Runs the base drawer toggle behaviour, then raises DrawerOpened or DrawerClosed so subscribers
 * can react to the drawer's state.
 */
using System;
using Android.App;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// The drawer toggle of the action bar, raising events when the drawer opens or closes.
    /// </summary>
    public class MyActionBarDrawerToggle : ActionBarDrawerToggle
    {
        public event EventHandler DrawerOpened;

        public event EventHandler DrawerClosed;

        public MyActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
            : base(activity, drawerLayout, openDrawerContentDescRes, closeDrawerContentDescRes)
        {
        }

        public override void OnDrawerOpened(View drawerView)
        {
            // The base call runs first, so the toggle's own handling is done before handlers run.
            base.OnDrawerOpened(drawerView);
            DrawerOpened?.Invoke(this, EventArgs.Empty);
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            // Invoked only when there is at least one subscriber.
            DrawerClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
