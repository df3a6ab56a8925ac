/*
 * Menu-item expand listener whose callbacks both return true, so the search action view is allowed
 * to expand and collapse. The layout passed in is stored.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Java.Lang;
using System;

namespace EvveDor.Mobile.SydneyAndroid.Listeners.Scan
{
    public class SearchViewExplandListener : Java.Lang.Object, MenuItemCompat.IOnActionExpandListener
    {
        private readonly LinearLayout _layout;

        public SearchViewExplandListener(LinearLayout layout)
        {
            _layout = layout;
        }

        public bool OnMenuItemActionCollapse(IMenuItem item)
        {
            return true;
        }

        public bool OnMenuItemActionExpand(IMenuItem item)
        {
            return true;
        }
    }
}
