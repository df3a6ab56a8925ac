/*
 * Options for a product search request: term, category, paging, narrowing filters, sort and viewer
 * flags, serialized with Json.NET. The string constants are labels for sort choices, revision-date
 * ranges and regulatory formats, plus the two direction strings that GetSortHow returns. A
 * SortField value is turned into SortFieldID by GetSelectedSortField or GetSelectedSortField90,
 * and into SortHow by GetSortHow. The nested enums give the numeric codes for languages, formats,
 * date ranges, applications, categories and sort fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.EvveDorSearch
{
    [JsonObject]
    public class SearchParameters
    {
        public const string ProductDisplayNameAsc = "Product Name A - Z";
        public const string ProductDisplayNameDesc = "Product Name Z - A";
        public const string RevisionDateAsc = "Revision Date Ascending";
        public const string RevisionDateDesc = "Revision Date Descending";
        public const string ManufacturerAsc = "Manufacturer A - Z";
        public const string ManufacturerDesc = "Manufacturer Z - A";
        public const string Relevancy = "Relevancy";

        /// <summary>
        /// Labels for revision-date age ranges, one for each RevisionDateField member except None,
        /// plus NotDetermined.
        /// </summary>
        public const string LessThan1Year = "Less Than 1 Year";
        public const string LessThan2Year = "Less Than 2 Years";
        public const string LessThan3Year = "Less Than 3 Years";
        public const string LessThan4Year = "Less Than 4 Years";
        public const string LessThan5Year = "Less Than 5 Years";
        public const string NotDetermined = "Not Determined";
        
        /// <summary>
        /// Labels for regulatory formats, each matching a RegulatoryFormatField member of the same
        /// meaning.
        /// </summary>
        public const string CanadianWHMIS = "Canadian WHMIS";
        public const string EUMSDS = "EU MSDS";
        public const string GHSMSDS = "GHS SDS";
        public const string Other = "Other";
        public const string USANSI = "US ANSI";

        /// <summary>
        /// The only values GetSortHow returns.
        /// </summary>
        public const string SortAsc = "asc";
        public const string SortDesc = "desc";

        /// <summary>
        /// Nullable, so it stays null until a caller assigns a code such as those in
        /// SearchApplicationId (7 or 8).
        /// </summary>
        [JsonProperty]
        public int? ApplicationId { get; set; }

        /// <summary>
        /// Defaults to all categories (1).
        /// </summary>
        [JsonProperty]
        public SearchCategoryID CategoryID { get; set; } = SearchCategoryID.AllCategories;

        [JsonProperty]
        public bool IsRealViewer { get; set; }

        [JsonProperty]
        public bool ManualSearch { get; set; }

        /// <summary>
        /// Not initialized, so it is null until a caller assigns a list.
        /// </summary>
        [JsonProperty]
        public List<NarrowFilters> NarrowFilters { get; set; }

        [JsonProperty]
        public int PageSize { get; set; }

        [JsonProperty]
        public int PageNumber { get; set; }

        [JsonProperty]
        public bool ReturnNarrowResults { get; set; }

        [JsonProperty]
        public bool ReturnOnlyMostRecentVersions { get; set; }

        [JsonProperty]
        public string SearchTerm { get; set; }

        [JsonProperty]
        public int SearchSuggestID { get; set; }

        /// <summary>
        /// Set from one SortField through the mapping methods below, together with SortHow, which
        /// holds the direction.
        /// </summary>
        [JsonProperty]
        public SortFieldValue SortFieldID { get; set; }

        [JsonProperty]
        public string SortHow { get; set; }

        /// <summary>
        /// Maps a sort choice to its column and ignores direction, so the Asc and Desc of a field
        /// give the same value. For example, RevisionDateDesc (8) gives RevisionDate (5).
        /// </summary>
        public SortFieldValue GetSelectedSortField(SortField field)
        {
            switch (field)
            {
                case SortField.ProductNameAsc:
                case SortField.ProductNameDesc:
                    return SortFieldValue.ProductName;

                case SortField.ManufacturerNameAsc:
                case SortField.ManufacturerNameDesc:
                    return SortFieldValue.ManufacturerName;

                case SortField.RevisionDateAsc:
                case SortField.RevisionDateDesc:
                    return SortFieldValue.RevisionDate;

                // Reached for NotSet, Relevancy, CAS, ProductCode and Language. It returns 1, the
                // same number as SortFieldValue.Relevancy.
                default:
                    return SortFieldValue.ProductName;
            }
        }

        /// <summary>
        /// Maps a sort choice to a number that already includes the direction, so the result is
        /// read by value and not by member name. For example, RevisionDateDesc gives
        /// RevisionDateDesc (9).
        /// </summary>
        public SortFieldValue GetSelectedSortField90(SortField field)
        {
            switch (field)
            {
                // ManufacturerName is 2, the same number as SortFieldValue.ProductNameAsc.
                case SortField.ProductNameAsc:
                    return SortFieldValue.ManufacturerName;

                // ProductCode is 4, the same number as SortFieldValue.ManufacturerAsc.
                case SortField.ManufacturerNameAsc:
                    return SortFieldValue.ProductCode;

                // RevisionDate is 5, the same number as SortFieldValue.ManufacturerDesc.
                case SortField.ManufacturerNameDesc:
                    return SortFieldValue.RevisionDate;

                case SortField.RevisionDateAsc:
                    return SortFieldValue.RevisionDateAsc;

                case SortField.RevisionDateDesc:
                    return SortFieldValue.RevisionDateDesc;

                // CAS is 3, the same number as SortFieldValue.ProductNameDesc.
                case SortField.ProductNameDesc:
                    return SortFieldValue.CAS;

                // NotSet, Relevancy, CAS, ProductCode and Language give 1, which is also
                // SortFieldValue.Relevancy.
                default:
                    return SortFieldValue.ProductName;
            }
        }

        /// <summary>
        /// Gives the direction for SortHow. Any field without a direction, including Relevancy, CAS
        /// and NotSet, sorts ascending.
        /// </summary>
        public string GetSortHow(SortField field)
        {
            switch (field)
            {
                case SortField.ProductNameAsc:
                case SortField.ManufacturerNameAsc:
                case SortField.RevisionDateAsc:
                    return SortAsc;

                case SortField.ProductNameDesc:
                case SortField.ManufacturerNameDesc:
                case SortField.RevisionDateDesc:
                    return SortDesc;

                default:
                    return SortAsc;
            }
        }

        /// <summary>
        /// Codes run one after another from 101 to 137.
        /// </summary>
        public enum LanguageID
        {
            English = 101,
            Spanish = 102,
            French = 103,
            German = 104,
            Flemish = 105,
            Chinese = 106,
            Dutch = 107,
            Greek = 108,
            Italian = 109,
            Japanese = 110,
            Korean = 111,
            Malay = 112,
            Norwegian = 113,
            Polish = 114,
            Portuguese = 115,
            Romanian = 116,
            Russian = 117,
            Swedish = 118,
            Turkish = 119,
            Czech = 120,
            Arabic = 121,
            Finnish = 122,
            Danish = 123,
            Hungarian = 124,
            Slovak = 125,
            Lithuanian = 126,
            Latvian = 127,
            Slovenian = 128,
            Serbian = 129,
            Croatian = 130,
            Estonian = 131,
            Bulgarian = 132,
            Ukrainian = 133,
            Other = 134,
            ChineseTraditional = 135,
            Tamil = 136,
            Hindi = 137,
        }

        /// <summary>
        /// None (-1) is kept apart from NotDetermined (0). The other codes match the format label
        /// constants.
        /// </summary>
        public enum RegulatoryFormatField
        {
            None = -1,
            NotDetermined = 0,
            CanadaWhmis = 1,
            EuMsds = 2,
            GhsMsds = 3,
            Other = 4,
            UsAnsi = 5
        }

        /// <summary>
        /// Numbered implicitly: None is 0 and each range adds one, so LessThanFiveYears is 5.
        /// </summary>
        public enum RevisionDateField
        {
            None = 0,
            LessThanOneYear,
            LessThanTwoYears,
            LessThanThreeYears,
            LessThanFourYears,
            LessThanFiveYears,
        }

        public enum SearchApplicationId
        {
            SdsChemApp2iOS = 7,
            SdsChemApp2Android = 8,
        }

        public enum SearchCategoryID
        {
            AllCategories = 1,
            ProductName = 2,
            ProductCode = 3,
            Manufacturer = 4,
            ManufacturerGroup = 5,
            Cas = 6,
        }

        /// <summary>
        /// CAS, ProductCode and Language (5, 6, 9) have no Asc/Desc pair, so every mapping method
        /// sends them to its default.
        /// </summary>
        public enum SortField
        {
            NotSet = -1,
            Relevancy = 0,
            ProductNameAsc = 1,
            ProductNameDesc = 2,
            ManufacturerNameAsc = 3,
            ManufacturerNameDesc = 4,
            CAS = 5,
            ProductCode = 6,
            RevisionDateAsc = 7,
            RevisionDateDesc = 8,
            Language = 9
        }

        /// <summary>
        /// Two numberings share this enum: column codes 1-6 and direction-bearing codes 1-9. As a
        /// result several names have one value: ProductName and Relevancy are both 1, and CAS and
        /// ProductNameDesc are both 3. Equal values compare equal, and ToString may show either
        /// name.
        /// </summary>
        public enum SortFieldValue
        {
            ProductName = 1,
            ManufacturerName = 2,
            CAS = 3,
            ProductCode = 4,
            RevisionDate = 5,
            Language = 6,
            Relevancy = 1,
            ProductNameAsc = 2,
            ProductNameDesc = 3,
            ManufacturerAsc = 4,
            ManufacturerDesc = 5,
            CasAsc = 6,
            CasDesc = 7,
            RevisionDateAsc = 8,
            RevisionDateDesc = 9
        }
    }
}
