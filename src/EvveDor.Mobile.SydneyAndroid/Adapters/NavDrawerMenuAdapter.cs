/*
 * Binds the navigation drawer menu entries, each showing a title and an icon. Whether a row looks
 * selected depends on comparing its position with the hosting ListView's CheckedItemPosition. The
 * adapter therefore holds no selection state; the list's checked item alone decides the selected
 * icon and text color.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Resources;
using System;
using System.Collections.Generic;
using Color = EvveDor.Mobile.Resources.Color;

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    public class NavDrawerMenuAdapter : BaseAdapter<string>
    {
        AppCompatActivity Owner { get; set; }
        /// <summary>
        /// This list is replaced by the constructor argument, so the initial empty list only exists
        /// before construction finishes.
        /// </summary>
        public List<NavDrawerMenu> SlideMenu = new List<NavDrawerMenu>();
      
        public NavDrawerMenuAdapter(AppCompatActivity activity, List<NavDrawerMenu> menuItems)
        {
            Owner = activity;
            SlideMenu = menuItems;
        }

        public override int Count => SlideMenu.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return SlideMenu[position].Title;
        }

        public override long GetItemId(int position)
        {
            return position;

        }

        public override string this[int position] => SlideMenu[position].Title;

        public override View GetView(int position, View convertView, ViewGroup container)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.navbar_item, container, false);
                // The white background is set only when a view is inflated. Reused views keep it.
                convertView.SetBackgroundColor(Android.Graphics.Color.White);
            }

            // The container must be a ListView; any other parent makes this cast throw
            // InvalidCastException.
            var list = (ListView)container;

            var NavTitle = convertView.FindViewById<TextView>(Resource.Id.navBarTitle);
            var NavImg = convertView.FindViewById<ImageView>(Resource.Id.navImg);

            string NavImgName = position == list.CheckedItemPosition ? SlideMenu[position].SelectedTitleImage : SlideMenu[position].UnSelectedTitleImage;
            // The selected and unselected colors come from the shared Color resources and are cast
            // to the Android color type.
            Android.Graphics.Color SelectedColor = (Android.Graphics.Color)(position == list.CheckedItemPosition ? Color.NavBarSelectedText : Color.NavBarUnSelectedText);

            NavTitle.Text = SlideMenu[position].Title;
            NavTitle.SetTextColor((Android.Graphics.Color)SelectedColor);

            // The icon name is resolved at run time, so it must exactly match a drawable name in
            // the package.
            int imageResource = Owner.Resources.GetIdentifier(NavImgName, "drawable", Owner.PackageName);
            NavImg.SetImageResource(imageResource);

            return convertView;
        }
    }


}
