/*
 * Shows eBinder data in a RecyclerView supplied by the caller rather than inflated by this
 * fragment. The three-argument constructor stores the activity, the recycler and the parent
 * EbinderFragment. After the activity is created, InitRecyclerView wraps MyContext.EbinderData in
 * an EbinderAdapter, wraps that in an EbinderFilterAdapter, and attaches that to the recycler with
 * a custom layout manager and a scroll listener. When built with the parameterless constructor,
 * nothing is bound.
 */
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using System;

namespace EvveDor.Mobile.SydneyAndroid.Fragments
{
    public class EbinderCardsFragment : BaseFragment
    {
        RecyclerView.LayoutManager EbinderLayoutManager { get; set; }
        public EbinderAdapter EbinderAdapter { get; set; }
        public EbinderFilterAdapter EbinderFilterAdapter { get; set; }
        RecyclerView EbinderRecycler { get; set; }
        public EbinderFragment EbinderFragment { get; set; }

        public EbinderCardsFragment()
        {

        }

        public EbinderCardsFragment(NavigationDrawerActivity context, RecyclerView ebinderRecycler, EbinderFragment ebinderFragment)
        {
            base.MyContext = context;
            EbinderRecycler = ebinderRecycler;
            this.EbinderFragment = ebinderFragment;
        }

        /// <summary>
        /// Any exception from base setup or recycler binding is caught and dropped here, so the
        /// fragment stays up with its list unbound.
        /// </summary>
        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnActivityCreated(savedInstanceState);
                InitRecyclerView();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs only when both the parent fragment and the recycler were passed in. The recycler
        /// shows the filter adapter, not the inner EbinderAdapter.
        /// </summary>
        void InitRecyclerView()
        {
            if (this.EbinderFragment != null && EbinderRecycler != null)
            {
                EbinderAdapter = new EbinderAdapter(MyContext, MyContext.EbinderData, this.EbinderFragment);
                EbinderFilterAdapter = new EbinderFilterAdapter(MyContext, EbinderAdapter, this);
                EbinderLayoutManager = new MyLinearLayoutManager(base.Activity, this.EbinderFragment, MyLinearLayoutManager.Caller.Ebinder);

                // A null item animator turns off change animations. HasFixedSize tells the
                // recycler that adapter changes do not alter its own size.
                EbinderRecycler.SetItemAnimator(null);
                EbinderRecycler.HasFixedSize = true;
                EbinderRecycler.SetLayoutManager(EbinderLayoutManager);
                EbinderRecycler.AddOnScrollListener(new RecyclerViewScrollListener(MyContext, EbinderFilterAdapter, RecyclerViewScrollListener.ListenerCaller.Ebinder));
                EbinderRecycler.SetAdapter(EbinderFilterAdapter);
            }
        }
    }
}
