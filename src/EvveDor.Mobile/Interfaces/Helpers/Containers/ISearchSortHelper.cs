/*
 * Declares a sort choice for container search: the sort items, the selected and default items,
 * getting the selection, a reset, and setting one item.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Helpers.Containers;

namespace EvveDor.Mobile.Interfaces.Helpers.Containers
{
    public interface ISearchSortHelper
    {
        IList<SearchSortItem> SortItems { get; }

        SearchSortItem SelectedSortItem { get; }

        SearchSortItem DefaultSortItem { get; }

        SearchSortItem GetSelected();

        void Reset();

        void SetSelected(SearchSortItem item);
    }
}
