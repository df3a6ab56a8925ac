/*
 * Query options for an ebinder document search: a term or list of terms, group, location, document
 * and location status, field to search, sort and paging. It carries no JSON attributes. Its enums
 * give the numeric code for each choice.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.Nine0.Documents
{
    public class SearchParameters
    {
        public string SearchTerm { get; set; }
        public int CustomGroupId { get; set; }
        public EbinderDocumentStatus DocumentStatus { get; set; }
        public int LocationId { get; set; }
        public SortField SearchSortId { get; set; }
        public LocationStatus LocationsStatusId { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public SearchField SearchFieldId { get; set; }
        /// <summary>
        /// Neither SearchTerms nor SearchTerm is initialized, so both start null.
        /// </summary>
        public List<string> SearchTerms { get; set; }

        public enum EbinderDocumentStatus
        {
            Active = 1,
            Deleted = 2,
            Archived = 3,
        }

        /// <summary>
        /// All is -1, outside the Active and Inactive codes.
        /// </summary>
        public enum LocationStatus
        {
            All = -1,
            Active = 1,
            Inactive= 2,
        }

        public enum SearchField
        {
            AllCategories = 0,
            ProductName = 1,
            ProductCode = 2,
            Custom1 = 3,
            Custom2 = 4,
            Manufacturer = 5,
            Synonyms = 6,
            CustomModule = 7
        }

        /// <summary>
        /// Members 2-9 share names and values with EbinderSearchEvent.SortField, so a value in that
        /// range means the same in both. Date created moves to 10 and 11, and 1 is unused here.
        /// </summary>
        public enum SortField
        {
            NotSet = -1,
            DateCreatedAsc = 10,
            DateCreatedDesc = 11,
            ProductDisplayNameAsc = 2,
            ProductDisplayNameDesc = 3,
            CompanyNameAsc = 4,
            CompanyNameDesc = 5,
            CasAsc = 6,
            CasDesc = 7,
            RevisionDateAsc = 8,
            RevisionDateDesc = 9
        }
    }
}
