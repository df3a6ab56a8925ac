/*
 * Supplies tutorial pages to a ViewPager from a list of fragments. A page can be added either as a
 * ready fragment or as a view-building function, which is wrapped in a TutorialPagerFragment.
 * Pages appear in the order they were added.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    public class TutorialPagerAdapter : FragmentPagerAdapter
    {
        public List<Fragment> FragmentList = new List<Fragment>();

        public TutorialPagerAdapter(FragmentManager fm) : base(fm)
        {
        }

        public void AddFragment(TutorialPagerFragment fragment)
        {
            FragmentList.Add(fragment);
        }

        public void AddFragmentView(Func<LayoutInflater, ViewGroup, Android.OS.Bundle, View> view)
        {
            // The function is stored in a new fragment, which builds its view with that function.
            FragmentList.Add(new TutorialPagerFragment(view));
        }

        public override int Count => FragmentList.Count;

        public override Fragment GetItem(int position)
        {
            // The same stored fragment instance is returned for its position each time.
            return FragmentList[position];
        }
    }
}
