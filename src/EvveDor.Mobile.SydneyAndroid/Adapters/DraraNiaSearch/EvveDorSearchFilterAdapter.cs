/*
 * Wraps EvveDorSearchAdapter to put a filter header at position 0 and, when there are no results,
 * a single empty-result row after it. The item count, view types and result-row bindings come from
 * the inner adapter with positions shifted by one. The header shows chips for active
 * revision-date, regulatory-format and sort settings taken from the search fragment. Removing a
 * chip updates the fragment's state and reruns the search from page one, while the filter popup
 * opens a dialog that is given this adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;

using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;

using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.EvveDorSearch;
using EvveDor.Mobile.Permissions.Document;

using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using EvveDor.Mobile.SydneyAndroid.ViewHolder.EvveDorSearch;

using Newtonsoft.Json;
using SearchParameters = EvveDor.Mobile.Models.EvveDorSearch.SearchParameters;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.DraraNiaSearch
{
    public class EvveDorSearchFilterAdapter : RecyclerView.Adapter
    {
        #region vars

        /// <summary>
        /// Type_Item is 1, so the viewType - 1 passed to the inner adapter is 0, which it ignores.
        /// </summary>
        private static int Type_Header = 0;
        private static int Type_Item = 1;
        private static int Type_NullResult = 2;
        private int headerSize = 1;
        /// <summary>
        /// Number of empty-result rows shown when the inner list is empty; RefreshDocument sets it
        /// to 1 on empty input.
        /// </summary>
        public int nullResultSize = 1;

        #endregion

        #region properties

        private AdvancedSearch AdvancedSearch { get; set; }
        private DialogFragmentHelper DialogFragmentHelper { get; set; }
        public EvveDorSearchViewHolder EvveDorSearchViewHolder { get; set; }
        public EvveDorSearchCardFragment EvveDorSearchCardFragment { get; set; }
        private EvveDorSearchAdapter EvveDorSearchAdapter { get; set; }
        private PopupMenu FiltersMenu { get; set; }
        private View ItemView { get; set; }
        public NavigationDrawerActivity MyContext { get; set; }
        public View NullResultView { get; set; }
        public EvveDorSearchFilterViewHolder EvveDorSearchFilterViewHolder { get; set; }

        #endregion

        #region constructors

        public EvveDorSearchFilterAdapter(NavigationDrawerActivity context, EvveDorSearchAdapter baseAdapter, EvveDorSearchCardFragment evveDorSearchCardFragment)
        {
            MyContext = context;
            EvveDorSearchAdapter = baseAdapter;
            EvveDorSearchCardFragment = evveDorSearchCardFragment;
        }

        #endregion

        #region methods

        /// <summary>
        /// The inner adapter notifies itself, but this adapter must be notified too because its
        /// count and positions derive from the inner list.
        /// </summary>
        public void AddDocument(ICollection<Document> documents)
        {
            EvveDorSearchAdapter.AddDocument(documents);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Each chip is shown only while the fragment reports that filter or sort as active;
        /// visibility changes run on the UI thread.
        /// </summary>
        private void BindEbinderFilterLayout()
        {
            MyContext.RunOnUiThread(() =>
            {
                EvveDorSearchFilterViewHolder.RevisionDateFilterLayout.Visibility = (EvveDorSearchCardFragment.EvveDorSearchFragment.HasFilter("date") ? ViewStates.Visible : ViewStates.Gone);
                EvveDorSearchFilterViewHolder.RegFormatFilterLayout.Visibility = (EvveDorSearchCardFragment.EvveDorSearchFragment.HasFilter("regulatoryformats") ? ViewStates.Visible : ViewStates.Gone);
                EvveDorSearchFilterViewHolder.SortByFilterLayout.Visibility = (EvveDorSearchCardFragment.EvveDorSearchFragment.SortFieldSelected ? ViewStates.Visible : ViewStates.Gone);
            });
        }

        
        /// <summary>
        /// Marks the search as manual before starting again from page 1.
        /// </summary>
        private void DoSearch()
        {
            MyContext.RunOnUiThread(async () =>
            {
                MyContext.manualSearch = true;
                await EvveDorSearchCardFragment.EvveDorSearchFragment.Search(1);
            });
        }

        public void RefreshDocument(ICollection<Document> documents)
        {
            if(documents.Count <= 0)
            {
                nullResultSize = 1;
            }
            this.NotifyDataSetChanged();
            EvveDorSearchAdapter.RefreshDocument(documents);
        }

        #endregion

        #region overrides

        #region GetItemCount

        public override int ItemCount
        {
            get
            {
                // With 5 results this gives 6 rows; with none it gives the header plus
                // nullResultSize, normally 2.
                return EvveDorSearchAdapter.ItemCount  > 0 ? EvveDorSearchAdapter.ItemCount + headerSize  : headerSize + nullResultSize;
            }
        }

        #endregion

        #region IsHeaderPosition

        public bool IsHeaderPosition(int positon)
        {
            return positon == 0;
        }

        #endregion

        #region GetItemViewType

        /// <summary>
        /// Position 0 is always the header; any other position is a result row when results exist,
        /// or the empty-result row otherwise.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return EvveDorSearchAdapter.ItemCount > 0
                ? IsHeaderPosition(position)
                ? Type_Header
                : Type_Item
                : IsHeaderPosition(position)
                ? Type_Header
                : Type_NullResult;
        }

        #endregion

        #region OnCreateViewHolder

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = (LayoutInflater)MyContext.GetSystemService(Context.LayoutInflaterService);
            if (viewType == Type_Header)
            {
                return new EvveDorSearchFilterViewHolder(inflater.Inflate(Resource.Layout.evvedor_search_filter_menu_item, parent, false)
                    , OnSelectFilterClick, RemoveRevisionDateFilter, RemoveRegulatoryFormatFilter, RemoveSortBy);
            }
            else if (viewType == Type_Item)
            {
                // NullResultView is cleared once result rows are created and holds the
                // empty-result view otherwise.
                NullResultView = null;
                return EvveDorSearchAdapter.OnCreateViewHolder(parent, viewType - 1);
            }
            else
            {
                NullResultView = inflater.Inflate(Resource.Layout.nullresult_itemview, parent, false);
                // The holder is told its owner is EvveDorSearch and is given this adapter.
                return new NullResultViewholder(NullResultView, MyContext, NullResultViewholder.HolderOwner.EvveDorSearch, this);
            }
        }

        #endregion

        #region OnBindViewHolder 

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (IsHeaderPosition(position))
            {
                // The header holder is kept so BindEbinderFilterLayout and the filter callbacks
                // can reach its views, so those callbacks need the header to have been bound
                // first.
                EvveDorSearchFilterViewHolder = holder as EvveDorSearchFilterViewHolder;
                BindEbinderFilterLayout();
            }

            int count = EvveDorSearchAdapter.ItemCount;
            // Position p maps to inner position p - 1, so position 1 binds the first document; the
            // empty-result row needs no binding here.
            if (!IsHeaderPosition(position) && count > 0)
            {
                EvveDorSearchAdapter.OnBindViewHolder(holder, (position - 1));
            }
     
        }

        #endregion

        public void OnSelectFilterClick()
        {
            // The button stays disabled while the old popup is dismissed and disposed and a new
            // one is built, so only one popup exists at a time.
            EvveDorSearchFilterViewHolder.SelectFilter.Enabled = false;
            if (FiltersMenu != null)
            {
                FiltersMenu.Dismiss();
                FiltersMenu.Dispose();
            }


            FiltersMenu = new PopupMenu(MyContext, EvveDorSearchFilterViewHolder.SelectFilter);
            FiltersMenu.Inflate(Resource.Menu.evvedor_search_filter);

            // The handler belongs to the new popup only; each menu id opens a dialog with the
            // matching DialogID, and the dialog is given this adapter.
            FiltersMenu.MenuItemClick += (sender, e) =>
            {
                try
                {
                    switch (e.Item.ItemId)
                    {
                        case Resource.Id.regulatoryformat_filter:
                            {
                                DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                                DialogFragmentHelper.DialogID = (int)DialogFragmentHelper.DialogEnum.EvveDorSearchRegulatoryFormatFilter;
                                DialogFragmentHelper.EvveDorSearchFilterAdapter = this;

                                DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
                                break;
                            }
                        case Resource.Id.sort_filter:
                            {
                                DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                                DialogFragmentHelper.DialogID = (int)DialogFragmentHelper.DialogEnum.EvveDorSearchSortBy;
                                DialogFragmentHelper.EvveDorSearchFilterAdapter = this;

                                DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
                                break;
                            }
                        case Resource.Id.revisiondate_filter:
                            {
                                DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                                DialogFragmentHelper.DialogID = (int)DialogFragmentHelper.DialogEnum.EvveDorSearchRevisionDateFilter;
                                DialogFragmentHelper.EvveDorSearchFilterAdapter = this;

                                DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {

                }

            };


            FiltersMenu.Show();
            // Show returns right away, so the button is enabled again while the popup is still
            // open.
            EvveDorSearchFilterViewHolder.SelectFilter.Enabled = true;
        }

        /// <summary>
        /// The chip is hidden at once, before the new search results arrive.
        /// </summary>
        public void RemoveRevisionDateFilter()
        {
            EvveDorSearchFilterViewHolder.RevisionDateFilterLayout.Visibility = ViewStates.Gone;
            EvveDorSearchCardFragment.EvveDorSearchFragment.RemoveFilter("date");
            DoSearch();
        }

        public void RemoveRegulatoryFormatFilter()
        {
            EvveDorSearchFilterViewHolder.RegFormatFilterLayout.Visibility = ViewStates.Gone;
            EvveDorSearchCardFragment.EvveDorSearchFragment.RemoveFilter("regulatoryformats");
            DoSearch();
        }

        /// <summary>
        /// Sorting is reset to ProductNameAsc both in the saved setting and on the fragment, and
        /// the sort flag is cleared before the search reruns.
        /// </summary>
        public void RemoveSortBy()
        {
            EvveDorSearchCardFragment.EvveDorSearchFragment.SortFieldSelected = false;
            MyContext.SaveEvveDorSearchSortBy(SearchParameters.SortField.ProductNameAsc);
            EvveDorSearchCardFragment.EvveDorSearchFragment.SortFieldId = SearchParameters.SortField.ProductNameAsc;
            EvveDorSearchFilterViewHolder.SortByFilterLayout.Visibility = ViewStates.Gone;
            DoSearch();
        }

        #endregion

    }
}
