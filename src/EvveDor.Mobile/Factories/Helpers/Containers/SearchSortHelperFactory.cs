/*
 * Holds the ten sort choices for container search and tracks which one is selected, starting with
 * "Container Name A-Z". The constructor builds the list and records its flagged entry as
 * DefaultSortItem, while SelectedSortItem stays null until Reset or SetSelected runs. Reset builds
 * new item objects, so items kept from an earlier list are no longer members of SortItems.
 */
using System.Collections.Generic;
using System.Linq;

using EvveDor.Mobile.Interfaces.Helpers.Containers;
using EvveDor.Mobile.Models.Helpers.Containers;

namespace EvveDor.Mobile.Factories.Helpers.Containers
{
    public class SearchSortHelperFactory : ISearchSortHelper
    {
        #region Constants

        /// <summary>
        /// These strings are both the display text and the values that a caller can match against
        /// SelectedSortItem.Text.
        /// </summary>
        public const string ContainerNameAZ = "Container Name A-Z";
        public const string ContainerNameZA = "Container Name Z-A";
        public const string ProductNameAZ = "Product Name A-Z";
        public const string ProductNameZA = "Product Name Z-A";
        public const string CreatedDateAscending = "Created Date Ascending";
        public const string CreatedDateDescending = "Created Date Descending";
        public const string EndDateAscending = "End Date Ascending";
        public const string EndDateDescending = "End Date Descending";
        public const string ExpirationDateAscending = "Expiration Date Ascending";
        public const string ExpirationDateDescending = "Expiration Date Descending";

        #endregion

        #region ISearchSortHelper

        public IList<SearchSortItem> SortItems { get; private set; }
        public SearchSortItem SelectedSortItem { get; private set; }
        public SearchSortItem DefaultSortItem { get; private set; }

        #endregion

        public SearchSortHelperFactory()
        {
            SortItems = GetDefaultSortItems();
            DefaultSortItem = GetSelected();
        }

        #region Methods

        /// <summary>
        /// Ids run from 1 to 10 in display order, and only Id 1 starts with Selected set.
        /// </summary>
        private IList<SearchSortItem> GetDefaultSortItems()
        {
            return new List<SearchSortItem>()
            {
                new SearchSortItem(){ Id = 1, Selected = true, Text = ContainerNameAZ},
                new SearchSortItem(){ Id = 2, Selected = false, Text = ContainerNameZA},
                new SearchSortItem(){ Id = 3, Selected = false, Text = ProductNameAZ},
                new SearchSortItem(){ Id = 4, Selected = false, Text = ProductNameZA},
                new SearchSortItem(){ Id = 5, Selected = false, Text = CreatedDateAscending},
                new SearchSortItem(){ Id = 6, Selected = false, Text = CreatedDateDescending},
                new SearchSortItem(){ Id = 7, Selected = false, Text = EndDateAscending},
                new SearchSortItem(){ Id = 8, Selected = false, Text = EndDateDescending},
                new SearchSortItem(){ Id = 9, Selected = false, Text = ExpirationDateAscending},
                new SearchSortItem(){ Id = 10, Selected = false, Text = ExpirationDateDescending}
            };
        }

        /// <summary>
        /// Returns the first flagged item, or null if none is flagged.
        /// </summary>
        public SearchSortItem GetSelected()
        {
            return SortItems.Where(x => x.Selected).FirstOrDefault();
        }

        /// <summary>
        /// Puts the list and default back to their starting state and, unlike the constructor, also
        /// sets SelectedSortItem to the default.
        /// </summary>
        public void Reset()
        {
            SortItems = GetDefaultSortItems();
            DefaultSortItem = SortItems.Where(x => x.Selected).FirstOrDefault();
            SelectedSortItem = DefaultSortItem;
        }

        /// <summary>
        /// For this to work, one item in SortItems must already be flagged and item.Id must appear
        /// in the list; otherwise FirstOrDefault returns null and the assignment throws. item may
        /// be a separate object with a matching Id: both end up flagged, and SelectedSortItem
        /// refers to the object that was passed in.
        /// </summary>
        public void SetSelected(SearchSortItem item)
        {
            SortItems.Where(x => x.Selected).FirstOrDefault().Selected = false;
            item.Selected = true;
            SortItems.Where(x => x.Id == item.Id).FirstOrDefault().Selected = item.Selected;
            SelectedSortItem = item;
        }

        #endregion
    }
}
