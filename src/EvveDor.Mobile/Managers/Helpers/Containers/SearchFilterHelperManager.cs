/*
 * Exposes container search filter state. FilterItems and the four methods go to an
 * ISearchFilterHelper, while the count, selected location, selected document, date bounds and
 * SearchParam are stored on the manager itself. The methods here neither read nor write those
 * stored properties.
 */
using EvveDor.Mobile.Interfaces.Helpers.Containers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Helpers.Containers;
using System.Collections.Generic;

namespace EvveDor.Mobile.Managers.Helpers.Containers
{
    public class SearchFilterHelperManager
    {
        private readonly ISearchFilterHelper _SearchFilterHelper;

        public SearchFilterHelperManager(ISearchFilterHelper searchFilterHelper)
        {
            _SearchFilterHelper = searchFilterHelper;
        }

        public IList<SearchFilterItem> FilterItems => _SearchFilterHelper.FilterItems;
        /// <summary>
        /// Held here and not derived from FilterItems; it changes only when a caller sets it.
        /// </summary>
        public int FilterCount { get; set; }
        public Locations SelectedLocation { get; set; }
        public Document SelectedDocument { get; set; }
        /// <summary>
        /// Date bounds are kept as plain strings; nothing here parses them or checks their format
        /// or order.
        /// </summary>
        public string SelectedFromStartDate { get; set; }
        public string SelectedToStartDate { get; set; }
        public string SelectedFromEndDate { get; set; }
        public string SelectedToEndDate { get; set; }
        public string SelectedFromExpirationDate { get; set; }
        public string SelectedToExpirationDate { get; set; }

        /// <summary>
        /// These flags start false and, with private setters, can change only from inside this
        /// class.
        /// </summary>
        public bool LocationFilterApplied { get; private set; }
        public bool DocumentFilterApplied { get; private set; }
        public bool SortApplied { get; private set; }
        public bool GroupApplied { get; private set; }
        public bool StatusApplied { get; private set; }
        public bool StartDateApplied { get; private set; }
        public bool EndDateApplied { get; private set; }
        public bool ExpirationDateApplied { get; private set; }

        /// <summary>
        /// InitSearchParams does not assign this property; it changes only when a caller sets it.
        /// </summary>
        public ContainerSearchParameters SearchParam { get; set; }

        /// <summary>
        /// Clears the filters.
        /// </summary>
        public void ClearFilters()
        {
            _SearchFilterHelper.ClearFilters();
        }

        /// <summary>
        /// Creates the filter data.
        /// </summary>
        public void CreateFilterData()
        {
            _SearchFilterHelper.CreateFilterData();
        }

        /// <summary>
        /// Cancels the selected filters and revert back to previous selections.
        /// </summary>
        public void CancelSelectedFilters()
        {
            // Only the helper is called, so the manager's own Selected values and FilterCount are
            // not restored by this.
            _SearchFilterHelper.CancelSelectedFilters();
        }

        /// <summary>
        /// Creates the search params and populates the paging
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="searchTerm"></param>
        public void InitSearchParams(int pageNumber, string searchTerm)
        {
            _SearchFilterHelper.InitSearchParams(pageNumber, searchTerm);
        }
    }
}
