/*
 * Declares container search filters: the filter items, clearing them, building the filter data,
 * cancelling selections, and initializing search parameters from a page number and term.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Helpers.Containers;

namespace EvveDor.Mobile.Interfaces.Helpers.Containers
{
    public interface ISearchFilterHelper
    {
        IList<SearchFilterItem> FilterItems { get; }

        void ClearFilters();

        void CreateFilterData();

        void CancelSelectedFilters();

        void InitSearchParams(int pageNumber, string searchTerm);
    }
}
