/*
 * Builds the result list for a search screen. When the activity is ready, it wires a RecyclerView
 * passed in from the parent search fragment to a search adapter over the given documents. That
 * adapter is wrapped in a filter adapter, and the filter adapter is what the view actually shows.
 * The parent fragment, context and results must come through the four-argument constructor before
 * OnActivityCreated runs. The parameterless constructor leaves them unset, and setup is then
 * skipped because the recycler is null.
 */
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Permissions.EvveDorSearch;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Adapters.DraraNiaSearch;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.Models;
using Org.Json;
using System.Collections.Generic;

namespace EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch
{
    public class EvveDorSearchCardFragment : BaseFragment
    {
        /// <summary>
        /// Set in InitRecyclerView to a MyLinearLayoutManager tied to the parent search fragment
        /// and tagged with the EvveDorSearch caller.
        /// </summary>
        RecyclerView.LayoutManager EvveDorSearchLayoutManager
        {
            get;
            set;
        }

        public EvveDorSearchAdapter EvveDorSearchAdapter
        {
            get;
            set;
        }

        public EvveDorSearchFilterAdapter EvveDorSearchFilterAdapter
        {
            get;
            set;
        }

        public RecyclerView EvveDorSearchRecycler
        {
            get;
            set;
        }

        public EvveDorSearchFragment EvveDorSearchFragment
        {
            get;
            set;
        }

        List<Document> EvveDorSearchResult
        {
            get;
            set;
        }


        

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor. An instance
        /// built this way has no recycler, context or results, so InitRecyclerView does nothing.
        /// </summary>
        public EvveDorSearchCardFragment() { }


        public EvveDorSearchCardFragment(NavigationDrawerActivity context, RecyclerView evvedorSearchRecycler, EvveDorSearchFragment evvedorSearchFragment, List<Document> searchResult)
        {
            MyContext = context;
            EvveDorSearchRecycler = evvedorSearchRecycler;
            this.EvveDorSearchFragment = evvedorSearchFragment;
            EvveDorSearchResult = searchResult;
        }



        private void InitRecyclerView()
        {
            if (!(this.EvveDorSearchRecycler is null))
            {
                // Submission is allowed by default when there is no current user or the user has
                // no role.
                var canSubmitDocument = true;
                if (MyContext.CurrentUser != null && MyContext.CurrentUser.UserRole != null)
                {
                    var permission = new EvveDorSearchPermission(MyContext.CurrentUser.UserRole.permissions);
                    
                    // Only viewers are checked against their role permissions for the parent's
                    // add-documents option; every other user may submit.
                    canSubmitDocument = MyContext.CurrentUser.IsViewer ? permission.CanSubmitToEbinder(this.EvveDorSearchFragment.AddDocumentsOption) : true;
                }

                this.EvveDorSearchAdapter = new EvveDorSearchAdapter(this.MyContext,
                                                                          this.EvveDorSearchResult,
                                                                          this.EvveDorSearchFragment,canSubmitDocument);

                // The filter adapter wraps the search adapter and receives this fragment. It, not
                // the search adapter, is the one attached to the RecyclerView and to the scroll
                // listener below.
                this.EvveDorSearchFilterAdapter = new EvveDorSearchFilterAdapter(this.MyContext,
                                                                          this.EvveDorSearchAdapter,
                                                                          this);

                this.EvveDorSearchLayoutManager = new MyLinearLayoutManager(this.Activity,
                                                          (BaseFragment)this.EvveDorSearchFragment,
                                                          MyLinearLayoutManager.Caller.EvveDorSearch);


                this.EvveDorSearchRecycler.SetItemAnimator(new DefaultItemAnimator());

                // Tells the RecyclerView that item changes do not alter its own size, so it can
                // skip measuring itself again on each change.
                this.EvveDorSearchRecycler.HasFixedSize = true;

                this.EvveDorSearchRecycler.SetLayoutManager(this.EvveDorSearchLayoutManager);

                this.EvveDorSearchRecycler.AddOnScrollListener(new RecyclerViewScrollListener(this.MyContext,
                                                 this.EvveDorSearchFilterAdapter,
                                                 RecyclerViewScrollListener.ListenerCaller.EvveDorSearch));


                //Assign adapter to RecyclerView
                this.EvveDorSearchRecycler.SetAdapter(this.EvveDorSearchFilterAdapter);

            }
        }


        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Setup waits until the activity exists because the layout manager is built from
            // this.Activity.
            InitRecyclerView();

          
        }
    }
}
