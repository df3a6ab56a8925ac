/*
 * Describes a document search sent as JSON: terms, which field to search, archive and location
 * filters, group, paging and sort order. The constructor sets defaults, so a new instance searches
 * all categories with ArchivedStatus set to ActiveOrArchived and sorts by product name ascending.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents
{
    [JsonObject]
    public class SearchParameters
    {
        [JsonProperty]
        public string SearchTerm { get; set; }
        [JsonProperty]
        public string[] SearchTerms { get; set; }
        [JsonProperty]
        public SearchField SearchFieldID { get; set; }
        [JsonProperty]
        public string ArchivedStatus { get; set; }
        [JsonProperty]
        public int LocationID { get; set; }
        [JsonProperty]
        public int LocationStatus { get; set; }
        [JsonProperty]
        public int GroupID { get; set; }
        [JsonProperty]
        public int PageSize { get; set; }
        [JsonProperty]
        public int PageNumber { get; set; }
        [JsonProperty]
        public SortField SortFieldID { get; set; }
        /// <summary>
        /// The initializer runs before the constructor body, which leaves this property alone, so a
        /// new instance sends 29 (Ebinder) unless a caller changes it.
        /// </summary>
        [JsonProperty]
        public DocumentUpdateSource DocumentUpdateSourceId { get; set; } = DocumentUpdateSource.Ebinder;

        public SearchParameters()
        {
            SearchTerm = "";
            SearchTerms = new string[] { };
            SearchFieldID = SearchField.AllCategories;
            // ArchivedStatus takes one of the three string constants below; the default,
            // ActiveOrArchived, is the empty string.
            ArchivedStatus = ActiveOrArchived;
            LocationID = 0;
            LocationStatus = 0;
            GroupID = 0;
            PageSize = int.MinValue;
            // PageNumber starts at 1.
            PageNumber = 1;
            SortFieldID = SortField.ProductDisplayNameAsc;
        }

        /// <summary>
        /// Constants are static, so Newtonsoft leaves them out of the serialized object; the sort
        /// texts are display strings kept apart from the SortField enum, e.g. the text "Product
        /// Name A - Z" beside the enum value 2.
        /// </summary>
        public const string Active = "A";
        public const string Archived = "R";
        public const string ActiveOrArchived = "";
        public const string ProductDisplayNameAsc = "Product Name A - Z";
        public const string ProductDisplayNameDesc = "Product Name Z - A";
        public const string RevisionDateAsc = "Revision Date Ascending";
        public const string RevisionDateDesc = "Revision Date Descending";
        public const string CompanyNameAsc = "Manufacturer A - Z";
        public const string CompanyNameDesc = "Manufacturer Z - A";

        // Location Status
        public const string All = "All";
        public const string InUse = "In Use";
        public const string NotInUse = "Not in Use";
        
        public enum DocumentLocationStatus
        {
            All = -1,
            Active = 1,
            Inactive = 2
        }

        public enum DocumentUpdateSource
        {
            Ebinder = 29,
            ContainerFilter = 30
        }

        /// <summary>
        /// Active and AllNotArchived both equal 1, and Archived and ArchivedOnly both equal 3, so
        /// each pair compares equal and cannot be told apart once stored or sent as a number.
        /// </summary>
        public enum EbinderDocumentStatus
        {
            Active = 1,
            Deleted = 2,
            Archived = 3,
            AllNotArchived = 1,
            ArchivedOnly = 3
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
            CustomModule = 7,
            EvveDorSearch = 8
        }

        /// <summary>
        /// NotSet is -1; the constructor picks ProductDisplayNameAsc (2) instead.
        /// </summary>
        public enum SortField
        {
            NotSet = -1,
            DateCreated = 1,
            ProductDisplayNameAsc = 2,
            ProductDisplayNameDesc = 3,
            CompanyNameAsc = 4,
            CompanyNameDesc = 5,
            CasAsc = 6,
            CasDesc = 7,
            RevisionDateAsc = 8,
            RevisionDateDesc = 9,
            DateCreatedAsc = 10,
            DateCreatedDesc = 11,

        }

        /// <summary>
        /// Status numbers All, InUse and NotInUse 0 to 2, whereas DocumentLocationStatus gives All
        /// the value -1, so the two enums cannot be swapped by casting.
        /// </summary>
        public enum Status
        {
            All = 0,
            InUse = 1,
            NotInUse = 2
        }

    }
}
