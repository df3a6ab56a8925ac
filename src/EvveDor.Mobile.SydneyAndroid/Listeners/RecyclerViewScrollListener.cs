/*
 * Implements load-on-scroll paging: when a RecyclerView can no longer scroll down and no load is
 * running, the listener fetches the next page of results for the screen that created it and
 * appends them to that screen's adapter. OnScrolled routes to one of three async handlers
 * according to the caller. Each handler checks connectivity and whether the loaded count already
 * equals the total, shows a loading indicator, and advances a shared page counter only when items
 * arrive. When the list is complete and an offline or connecting toolbar is visible, a 120-pixel
 * bottom margin is added once.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Adapters.DraraNiaSearch;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using System;

namespace EvveDor.Mobile.SydneyAndroid.Listeners
{
    public class RecyclerViewScrollListener : RecyclerView.OnScrollListener
    {
        /// <summary>
        /// Selects which paging handler runs; ContainerManagement has no case in
        /// onScrolledToBottom, so it falls to default and scrolling loads nothing.
        /// </summary>
        public enum ListenerCaller
        {
            Ebinder = 1,
            EvveDorSearch = 2,
            ProductSearch = 3,
            ContainerManagement = 4
        }
        private ListenerCaller Caller { get; set; }

        //if using Ebinder screen =>EbinderFilterAdapter
        private RecyclerView.Adapter FilterAdapter { get; set; }

        /// <summary>
        /// Static, so it is shared by every listener instance; it holds the next page number to
        /// request for each caller, and a new listener for the same caller overwrites it.
        /// </summary>
        public static Dictionary<ListenerCaller, int> PageNumber { get; } = new Dictionary<ListenerCaller, int>();

        private BaseActivity MyContext { get; set; }

        /// <summary>
        /// Set before the request is awaited and cleared in finally, so scroll events that keep
        /// arriving at the bottom during a request do not start a second fetch.
        /// </summary>
        private bool IsLoading { get; set; }

        public RecyclerViewScrollListener(BaseActivity context, RecyclerView.Adapter filterAdapter, ListenerCaller caller)
        {
            MyContext = context;
            FilterAdapter = filterAdapter;
            // Paging restarts at page 2 for this caller. For example, ProductSearch starts at 2,
            // and the first successful load at the bottom requests page 2 and moves the counter to
            // 3.
            PageNumber[caller] = 2;
            Caller = caller;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            // CanScrollVertically(1) is false once no more content lies below. This fires on every
            // scroll event at the bottom, which is why IsLoading is checked.
            if (!recyclerView.CanScrollVertically(1) && !IsLoading)
            {
                onScrolledToBottom(recyclerView);
            }
        }

        /// <summary>
        /// Runs after the bottom is reached; any caller without a case does nothing.
        /// </summary>
        void onScrolledToBottom(RecyclerView recyclerView)
        {
            switch (Caller)
            {
                case ListenerCaller.Ebinder:
                    EbinderSearch(recyclerView);
                    break;
                case ListenerCaller.EvveDorSearch:
                    EvveDorSearch(recyclerView);
                    break;
                case ListenerCaller.ProductSearch:
                    ProductSearch(recyclerView);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// async void, so OnScrolled returns at the first await and the IsLoading flag alone keeps
        /// calls from overlapping.
        /// </summary>
        private async void ProductSearch(RecyclerView recyclerView)
        {
            RelativeLayout.LayoutParams recyclerViewParam = (RelativeLayout.LayoutParams)recyclerView.LayoutParameters;
            var adapter = ((ProductSearchAdapter)FilterAdapter);
            var isOffline = adapter.MyContext.OfflineActionToolbar.Visibility == Android.Views.ViewStates.Visible;

            // The total is compared as a string with the item count's ToString(), so a total of
            // "40" with 40 loaded items means everything is present. Requiring BottomMargin == 0
            // applies the margin only once.
            if (MyContext.totalResultCount == adapter.EbinderData.Count().ToString() && recyclerViewParam.BottomMargin == 0 && isOffline)
            {
                recyclerViewParam.BottomMargin = 120;
                recyclerView.LayoutParameters = recyclerViewParam;
            }


            // With no connection nothing is fetched and, unlike EvveDorSearch, no message is
            // shown.
            if (MyContext.CheckNetworkConnectivity())
            {
                if (MyContext.totalResultCount != adapter.EbinderData.Count().ToString())
                {
                    try
                    {
                        adapter.MyContext.LoadingDocument.Visibility = Android.Views.ViewStates.Visible;
                        IsLoading = true;
                        // Requests the current page with the search bar text; the second argument
                        // is true here and false in EbinderSearch.
                        var results = await MyContext.GetEbinderData(PageNumber[Caller], true, adapter.MyContext.SearchBar.Text);
                        // The page advances only when items came back, so an empty page is
                        // requested again on the next bottom scroll.
                        if (results.Count > 0)
                        {
                            PageNumber[Caller]++;
                            adapter.AddDocument(results);
                        }
                        adapter.MyContext.LoadingDocument.Visibility = Android.Views.ViewStates.Gone;
                    }
                    catch (System.Net.WebException ex)
                    {
                        adapter.MyContext.LoadingDocument.Visibility = Android.Views.ViewStates.Gone;
                        var handler = new ExceptionHandler();
                        handler.HandleException(MyContext, ex);
                    }
                    finally
                    {
                        IsLoading = false;
                    }
                }
            }
        }

        private async void EbinderSearch(RecyclerView recyclerView)
        {
            RelativeLayout.LayoutParams recyclerViewParam = (RelativeLayout.LayoutParams)recyclerView.LayoutParameters;
            var adapter = ((EbinderFilterAdapter)FilterAdapter);
            var isOffline = adapter.EbinderCardsFragment.EbinderFragment.OfflineActionToolbar.Visibility == Android.Views.ViewStates.Visible;
            var isConnecting = adapter.EbinderCardsFragment.EbinderFragment.ConnectionToolbar.Visibility == Android.Views.ViewStates.Visible;

            // Adds the margin when every item is loaded, the margin is still 0, the offline or
            // connecting toolbar shows, and no empty-result view exists.
            if (MyContext.totalResultCount == adapter.EbinderCardsFragment.EbinderAdapter.EbinderData.Count().ToString() && recyclerViewParam.BottomMargin == 0
                && (isOffline || isConnecting) && adapter.NullResultView == null)
            {
                recyclerViewParam.BottomMargin = 120;
                recyclerView.LayoutParameters = recyclerViewParam;
            }

            // No paging while the empty-result view is present.
            if (MyContext.CheckNetworkConnectivity() && adapter.NullResultView == null)
            {
                if (MyContext.totalResultCount != adapter.EbinderCardsFragment.EbinderAdapter.EbinderData.Count().ToString())
                {
                    try
                    {
                        adapter.EbinderCardsFragment.EbinderFragment.LoadingDocument.Visibility = Android.Views.ViewStates.Visible;

                        IsLoading = true;
                        var results = await MyContext.GetEbinderData(PageNumber[Caller], false, adapter.EbinderCardsFragment.EbinderFragment.SearchBar.Text);
                        if (results.Count > 0)
                        {
                            PageNumber[Caller]++;
                             adapter.AddDocument(results);
                            // After new items are appended, the cards adapter's selected count is
                            // refreshed, with false as the argument.
                            adapter.EbinderCardsFragment.EbinderAdapter.UpdateSelectedCount(false);
                        }
                        adapter.EbinderCardsFragment.EbinderFragment.LoadingDocument.Visibility = Android.Views.ViewStates.Gone;
                    }
                    catch (System.Net.WebException ex)
                    {
                        adapter.EbinderCardsFragment.EbinderFragment.LoadingDocument.Visibility = Android.Views.ViewStates.Gone;
                        var handler = new ExceptionHandler();
                        handler.HandleException(MyContext, ex);
                    }
                    finally
                    {
                        IsLoading = false;
                    }
                }
            }
        }

        private async void EvveDorSearch(RecyclerView recyclerView)
        {
            // Connectivity is checked first here, so the margin logic and the fetch both run only
            // online, and the else branch shows a toast instead.
            if (MyContext.CheckNetworkConnectivity())
            {
                RelativeLayout.LayoutParams recyclerViewParams = (RelativeLayout.LayoutParams)recyclerView.LayoutParameters;
                var adapter = ((EvveDorSearchFilterAdapter)FilterAdapter);
                var fragment = adapter.EvveDorSearchCardFragment.EvveDorSearchFragment;
                var evveDorAdapter = adapter.EvveDorSearchCardFragment.EvveDorSearchAdapter;
                var isConnecting = adapter.EvveDorSearchCardFragment.EvveDorSearchFragment.ConnectionToolbar.Visibility == Android.Views.ViewStates.Visible;

                // Compares integers here, using the fragment's TotalResultCount, not
                // MyContext.totalResultCount; the margin needs the connecting toolbar and no
                // empty-result view.
                if (fragment.TotalResultCount == evveDorAdapter.EvveDorSearchResult.Count() && recyclerViewParams.BottomMargin == 0 &&
                    isConnecting && adapter.NullResultView == null)
                {
                    recyclerViewParams.BottomMargin = 120;
                    recyclerView.LayoutParameters = recyclerViewParams;
                }

                if (MyContext.CheckNetworkConnectivity() && adapter.NullResultView == null && fragment.TotalResultCount != adapter.EvveDorSearchCardFragment.EvveDorSearchAdapter.EvveDorSearchResult.Count())
                {
                    try
                    {
                        fragment.LoadingDocument.Visibility = Android.Views.ViewStates.Visible;

                        // Must run before reading fragment.SearchParam, so the request carries the
                        // current page number.
                        fragment.InitSearchParams(PageNumber[Caller]);
                        IsLoading = true;
                        var results = await ApplicationStart.EvveDorSearchManager.GetDocuments(fragment.SearchParam);

                        // The response and its Documents are checked for null before counting, and
                        // the page advances only when documents arrived.
                        if (results != null && results.Documents != null && results.Documents.Count > 0)
                        {
                            PageNumber[Caller]++;
                            adapter.AddDocument(results.Documents);
                        }

                        fragment.LoadingDocument.Visibility = Android.Views.ViewStates.Gone;
                    }
                    catch (System.Net.WebException ex)
                    {
                        fragment.LoadingDocument.Visibility = Android.Views.ViewStates.Gone;
                        var handler = new ExceptionHandler();
                        handler.HandleException(MyContext, ex);
                    }
                    finally
                    {
                        IsLoading = false;
                    }
                }
            }
            else
            {
                // Shown on each bottom scroll while offline, since IsLoading is never set on this
                // path.
                Toast.MakeText(MyContext, "This option is not available while you are offline.", ToastLength.Short).Show();
            }
        }
    }
}
