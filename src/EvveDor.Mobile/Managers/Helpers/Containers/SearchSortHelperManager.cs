/*
 * Fronts an ISearchSortHelper for container search sorting. The default, selected and full sort
 * item properties read through to the helper on each access, and selection, reading and reset are
 * forwarded.
 */
using EvveDor.Mobile.Interfaces.Helpers.Containers;
using EvveDor.Mobile.Models.Helpers.Containers;
using System.Collections.Generic;

namespace EvveDor.Mobile.Managers.Helpers.Containers
{
    public class SearchSortHelperManager
    {
        private readonly ISearchSortHelper _SearchSortHelper;

        public SearchSortItem DefaultSortItem => _SearchSortHelper.DefaultSortItem;
        public SearchSortItem SelectedSortItem => _SearchSortHelper.SelectedSortItem;
        public IList<SearchSortItem> SortItems => _SearchSortHelper.SortItems;

        public SearchSortHelperManager(ISearchSortHelper searchSortHelper)
        {
            _SearchSortHelper = searchSortHelper;
        }

        public SearchSortItem GetSelected()
        {
            return _SearchSortHelper.GetSelected();
        }

        public void Reset()
        {
            _SearchSortHelper.Reset();
        }

        public void SetSelected(SearchSortItem item)
        {
            // Takes one item; how it changes the selection is up to the helper.
            _SearchSortHelper.SetSelected(item);
        }
    }
}
