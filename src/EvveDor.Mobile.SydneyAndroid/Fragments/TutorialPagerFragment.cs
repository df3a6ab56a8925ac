/*
 * Hosts one tutorial page whose view comes from a delegate given to the constructor. OnCreateView
 * calls that delegate, or returns null if none was given, such as after recreation through the
 * parameterless constructor.
 */
using System;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;

namespace EvveDor.Mobile.SydneyAndroid.Fragments
{
    /// <summary>
    /// Fragment that displays the view built by the supplied factory
    /// </summary>
    public class TutorialPagerFragment : Fragment
    {
        private Func<LayoutInflater, ViewGroup, Bundle, View> TutorialView { get; set; }

        public TutorialPagerFragment()
        {

        }

        public TutorialPagerFragment(Func<LayoutInflater, ViewGroup, Bundle, View> view)
        {
            this.TutorialView = view;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.TutorialView?.Invoke(inflater, container, savedInstanceState);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Retaining the instance across configuration changes keeps the delegate, which cannot
            // be stored in the bundle.
            RetainInstance = true;
            base.OnSaveInstanceState(outState);
        }
    }
}
