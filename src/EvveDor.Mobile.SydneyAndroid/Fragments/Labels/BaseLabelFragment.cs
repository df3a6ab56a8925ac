/*
 * Extends BaseFragment with two settable slots, a GhsContainerActivity and a Toolbar; nothing here
 * assigns them, so both stay null until other code sets them.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels.GhsContainer;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.WebServices;
using Newtonsoft.Json;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.Labels
{
    public class BaseLabelFragment : BaseFragment
    {
        /// <summary>
        /// Android recreates fragments through a public parameterless constructor, so this one must
        /// remain.
        /// </summary>
        public BaseLabelFragment()
        {
        }

        public GhsContainerActivity GhsContainerContext { get; set; }
        public Toolbar NextToolbar { get; set; }
    }
}
