/*
 * Search request for containers, built on BaseSearchParameters. It carries filters, id scopes,
 * date ranges, status lists, paging and sorting. No converter is attached to the nested enums
 * here, so by default Newtonsoft.Json writes them as their numbers.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Containers
{
	[JsonObject]
	public class ContainerSearchParameters : BaseSearchParameters
	{
		[JsonProperty]
		public List<ContainerSearchFilter> ContainerSearchFilters { get; set; }
		/// <summary>
		/// This attribute still applies to EbinderContainerID; the blank line after it does not
		/// detach it.
		/// </summary>
		[JsonProperty]

		public int EbinderContainerID { get; set; }
		[JsonProperty]
		public int EbinderDocumentID { get; set; }
		[JsonProperty]
		public int EbinderCollectionID { get; set; }
		[JsonProperty]
		public int EbinderLocationID { get; set; }
		[JsonProperty]
		public int EbinderCustomGroupID { get; set; }
		/// <summary>
		/// The constructor does not create the list properties, so they serialize as null until a
		/// caller assigns them.
		/// </summary>
		[JsonProperty]
		public List<int> EbinderCustomGroupIDs { get; set; }
		/// <summary>
		/// Each date bound is nullable, so an unset From or To value is sent as null rather than
		/// DateTime.MinValue.
		/// </summary>
		[JsonProperty]
		public System.DateTime? FromStartDate { get; set; }
		[JsonProperty]
		public System.DateTime? FromEndDate { get; set; }
		[JsonProperty]
		public System.DateTime? FromExpirationDate { get; set; }
		[JsonProperty]
		public int LibraryContainerStatusID { get; set; }
		[JsonProperty]
		public List<int> LibraryContainerStatusIDs { get; set; }
		[JsonProperty]
		public int PageNumber { get; set; }
		[JsonProperty]
		public int PageSize { get; set; }
		[JsonProperty]
		public int PageID { get; set; }
		[JsonProperty]
		public List<string> SearchTerms { get; set; }
		[JsonProperty]
		public string SortHow { get; set; }
		/// <summary>
		/// Every enum below starts at 1, so an unset SortField or VELSAFENSort property holds 0,
		/// which matches no named member.
		/// </summary>
		[JsonProperty]
		public SortField SortFieldID { get; set; }
		[JsonProperty]
		public SortField SortField2ID { get; set; }
		[JsonProperty]
		public VELSAFENSort VELSAFENSortID { get; set; }
		[JsonProperty]
		public System.DateTime? ToStartDate { get; set; }
		[JsonProperty]
		public System.DateTime? ToEndDate { get; set; }
		[JsonProperty]
		public System.DateTime? ToExpirationDate { get; set; }

		public ContainerSearchParameters()
		{
		}

		public enum ContainerSearchFilter
		{
			ContainerStatus = 1,
			ProductGroup = 2,
			StartDate = 3,
			EndDate = 4,
			ExpirationDate = 5,
			Location = 6,
			Product = 7
		}

		public enum SortField
		{
			Status = 1,
			ContainerName = 2,
			ContainerID = 3,
			Location = 4,
			Count = 5,
			Quantity = 6,
			CreatedBy = 7,
			ProductName = 8,
			DateCreated = 9,
			EndDate = 10,
			ExpirationDate = 11
		}

		public enum VELSAFENSort
		{
			ContainerNameASC = 1,
			ContainerNameDESC = 2,
			ProductNameASC = 3,
			ProductNameDESC = 4,
			CreatedDateASC = 5,
			CreatedDateDESC = 6,
			EndDateASC = 7,
			EndDateDESC = 8,
			ExpirationDateASC = 9,
			ExpirationDateDESC = 10
		}
	}
}
