/*
 * Collects container search filter choices and turns them into a ContainerSearchParameters
 * request. Choices live in properties here and in the shared sort, product group and status
 * helpers on ApplicationStart. CreateFilterData copies every present choice into SearchParam and
 * sets its Applied flag. CancelSelectedFilters rolls back any choice whose flag is still false,
 * and ClearFilters wipes everything. The GetSelected methods return display text only for applied
 * filters. This class only lowers FilterCount, never below zero, or sets it to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvveDor.Mobile.Interfaces.Helpers.Containers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Helpers.Containers;

namespace EvveDor.Mobile.Factories.Helpers.Containers
{
	public class SearchFilterHelperFactory : ISearchFilterHelper
	{
		public const string Sort = "Sort";
		public const string Filters = "Filters";
		public const string Product = "Product";
		public const string Location = "Location";
		public const string ProductGroup = "Product Groups";
		public const string Status = "Status";
		public const string StartDate = "Start Date";
		public const string EndDate = "End Date";
		public const string ExpirationDate = "Expiration Date";

		/// <summary>
		/// Filter rows built by GetDefaultFilterOptions; the list is replaced only in the
		/// constructor.
		/// </summary>
		public IList<SearchFilterItem> FilterItems { get; private set; }

		/// <summary>
		/// Lowered by DecrementFilterCount and set to 0 by ClearFilters; nothing here raises it.
		/// </summary>
		public int FilterCount { get; set; }

		public Locations SelectedLocation { get; set; }

		public Document SelectedDocument { get; set; }
		
		/// <summary>
		/// Date bounds are kept as strings and parsed with Convert.ToDateTime in CreateFilterData,
		/// so they must be text the current culture can parse. A range is applied only when both
		/// its From and To strings are non-empty.
		/// </summary>
		public string SelectedFromStartDate { get; set; }
		
		public string SelectedToStartDate { get; set; }
		
		public string SelectedFromEndDate { get; set; }
		
		public string SelectedToEndDate { get; set; }
		
		public string SelectedFromExpirationDate { get; set; }
		
		public string SelectedToExpirationDate { get; set; }

		/// <summary>
		/// In this class the Applied flags become true only in CreateFilterData and false only in
		/// ClearFilters. CancelSelectedFilters uses them to tell an applied choice from one made
		/// since the last apply.
		/// </summary>
		public bool LocationFilterApplied { get; set; }
		
		public bool DocumentFilterApplied { get; set; }

		public bool SortApplied { get; set; }

		public bool GroupApplied { get; set; }

		public bool StatusApplied { get; set; }

		public bool StartDateApplied { get; set; }

		public bool EndDateApplied { get; set; }

		public bool ExpirationDateApplied { get; set; }

		/// <summary>
		/// ContainerSearchFilters lists which filter kinds are in force and must be non-null before
		/// CreateFilterData adds to it.
		/// </summary>
		public ContainerSearchParameters SearchParam { get; set; }

		/// <summary>
		/// Starts with no choices, an empty filter-kind list and page 1 with an empty search term.
		/// </summary>
		public SearchFilterHelperFactory()
		{
			FilterItems = GetDefaultFilterOptions();
			SearchParam = new ContainerSearchParameters();
			SearchParam.ContainerSearchFilters = new List<ContainerSearchParameters.ContainerSearchFilter>();
			InitSearchParams(1, "");
		}

		/// <summary>
		/// List order and Ids differ (Product is 7, Status is 1), so a row's position is not its
		/// Id.
		/// </summary>
		List<SearchFilterItem> GetDefaultFilterOptions()
		{
			return new List<SearchFilterItem>
			{
				new SearchFilterItem { Id = 7, Title = Product },
				new SearchFilterItem { Id = 6, Title = Location },
				new SearchFilterItem { Id = 2, Title = ProductGroup },
				new SearchFilterItem { Id = 1, Title = Status },
				new SearchFilterItem { Id = 3, Title = StartDate },
				new SearchFilterItem { Id = 4, Title = EndDate },
				new SearchFilterItem { Id = 5, Title = ExpirationDate },
			};
		}

		void DecrementFilterCount()
		{
			if (FilterCount > 0) FilterCount -= 1;
		}

		/// <summary>
		/// Rolls back each choice whose filter was not applied. For example, with FilterCount 3, an
		/// applied document and a location picked but not applied, only the location is cleared and
		/// FilterCount becomes 2.
		/// </summary>
		public void CancelSelectedFilters()
		{
			if (!DocumentFilterApplied)
			{
				if (SelectedDocument != null)
				{
					SelectedDocument = null;
					DecrementFilterCount();
				}
			}
			if (!LocationFilterApplied)
			{
				if (SelectedLocation != null)
				{
					SelectedLocation = null;
					DecrementFilterCount();
				}
			}
			if (!GroupApplied)
			{
				var selectedGroups = ApplicationStart.ProductGroupsHelperManager.GetSelected();
				if (selectedGroups != null && selectedGroups.Count > 0)
				{
					ApplicationStart.ProductGroupsHelperManager.Reset();	
					DecrementFilterCount();
				}
			}
			// The sort choice is reset but does not count toward FilterCount.
			if (!SortApplied)
			{
				if (ApplicationStart.SearchSortHelperManager.SelectedSortItem != null)
				{
					ApplicationStart.SearchSortHelperManager.Reset();
				}
			}
			// Here a range counts as picked when its From string alone is non-empty, and both
			// bounds are cleared together.
			if (!StartDateApplied)
			{
				if (!String.IsNullOrEmpty(SelectedFromStartDate))
				{
					SelectedFromStartDate = null;
					SelectedToStartDate = null;
					DecrementFilterCount();
				}
			}
			if (!EndDateApplied)
			{
				if (!String.IsNullOrEmpty(SelectedFromEndDate))
				{
					SelectedFromEndDate = null;
					SelectedToEndDate = null;
					DecrementFilterCount();
				}
			}
			if (!ExpirationDateApplied)
			{
				if (!String.IsNullOrEmpty(SelectedFromExpirationDate))
				{
					SelectedFromExpirationDate = null;
					SelectedToExpirationDate = null;
					DecrementFilterCount();
				}
			}
			if (!StatusApplied)
			{
				var selectedStatus = ApplicationStart.ContainerStatusHelperManager.GetSelected();
				if (selectedStatus != null && selectedStatus.Count > 0)
				{
					ApplicationStart.ContainerStatusHelperManager.Reset();	
					DecrementFilterCount();
				}
			}
		}

		/// <summary>
		/// Drops every choice and Applied flag, resets the three shared helpers and builds a fresh
		/// SearchParam sorted by ContainerNameASC, on page 1 with an empty search term.
		/// </summary>
		public void ClearFilters()
		{
			FilterCount = 0;
			SelectedDocument = null;
			SelectedLocation = null;
			SelectedFromStartDate = null;
			SelectedToStartDate = null;
			SelectedFromEndDate = null;
			SelectedToEndDate = null;
			SelectedFromExpirationDate = null;
			SelectedToExpirationDate = null;
			ApplicationStart.ProductGroupsHelperManager.Reset();
			ApplicationStart.ContainerStatusHelperManager.Reset();
			ApplicationStart.SearchSortHelperManager.Reset();
			SearchParam = new ContainerSearchParameters();
			SearchParam.ContainerSearchFilters = new List<ContainerSearchParameters.ContainerSearchFilter>();
			SearchParam.VELSAFENSortID = ContainerSearchParameters.VELSAFENSort.ContainerNameASC;
			ApplicationStart.SearchSortHelperManager.Reset();
			InitSearchParams(1, "");
			DocumentFilterApplied = false;
			LocationFilterApplied = false;
			GroupApplied = false;
			SortApplied = false;
			StartDateApplied = false;
			EndDateApplied = false;
			ExpirationDateApplied = false;
			StatusApplied = false;
		}

		/// <summary>
		/// Copies each present choice into SearchParam and marks it applied. Absent choices leave
		/// earlier values in SearchParam as they were. Each filter kind is added to
		/// ContainerSearchFilters at most once, so repeated calls do not duplicate entries.
		/// </summary>
		public void CreateFilterData()
		{
			if (SearchParam == null)
			{
				SearchParam = new ContainerSearchParameters();
				SearchParam.ContainerSearchFilters = new List<ContainerSearchParameters.ContainerSearchFilter>();
			}
			if (ApplicationStart.SearchSortHelperManager.SelectedSortItem != null)
			{
				SortApplied = true;
				// The sort item's Id is cast straight to VELSAFENSort, so sort item Ids must match
				// that enum's values.
				SearchParam.VELSAFENSortID = (ContainerSearchParameters.VELSAFENSort)ApplicationStart.SearchSortHelperManager.SelectedSortItem.Id;
			}
			if (SelectedLocation != null)
			{
				LocationFilterApplied = true;
				SearchParam.EbinderLocationID = SelectedLocation.id;
				if (!SearchParam.ContainerSearchFilters.Contains(ContainerSearchParameters.ContainerSearchFilter.Location))
				{
					SearchParam.ContainerSearchFilters.Add(ContainerSearchParameters.ContainerSearchFilter.Location);
				}
			}
			if (SelectedDocument != null)
			{
				DocumentFilterApplied = true;
				SearchParam.EbinderDocumentID = SelectedDocument.document_id;
				if (!SearchParam.ContainerSearchFilters.Contains(ContainerSearchParameters.ContainerSearchFilter.Product))
				{
					SearchParam.ContainerSearchFilters.Add(ContainerSearchParameters.ContainerSearchFilter.Product);
				}
			}
			if (ApplicationStart.ProductGroupsHelperManager.GetSelected().Count > 0)
			{
				GroupApplied = true;
				// Group ids come from each selected group's id field, in selection order.
				SearchParam.EbinderCustomGroupIDs = ApplicationStart.ProductGroupsHelperManager.GetSelected().Select(x => x.id).ToList();
				if (!SearchParam.ContainerSearchFilters.Contains(ContainerSearchParameters.ContainerSearchFilter.ProductGroup))
				{
					SearchParam.ContainerSearchFilters.Add(ContainerSearchParameters.ContainerSearchFilter.ProductGroup);
				}
			}
			if (ApplicationStart.ContainerStatusHelperManager.GetSelected().Count > 0)
			{
				StatusApplied = true;
				SearchParam.LibraryContainerStatusIDs = ApplicationStart.ContainerStatusHelperManager.GetSelected().Select(x => x.Id).ToList();
				if (!SearchParam.ContainerSearchFilters.Contains(ContainerSearchParameters.ContainerSearchFilter.ContainerStatus))
				{
					SearchParam.ContainerSearchFilters.Add(ContainerSearchParameters.ContainerSearchFilter.ContainerStatus);
				}
			}
			// With only a From value the range is skipped here, though CancelSelectedFilters would
			// still clear it.
			if (!String.IsNullOrEmpty(SelectedFromStartDate) && !String.IsNullOrEmpty(SelectedToStartDate))
			{
				StartDateApplied = true;
				// Convert.ToDateTime throws FormatException on text it cannot parse. That stops
				// the remaining filters from being copied, with StartDateApplied already set.
				SearchParam.FromStartDate = Convert.ToDateTime(SelectedFromStartDate);
				SearchParam.ToStartDate = Convert.ToDateTime(SelectedToStartDate);
				if (!SearchParam.ContainerSearchFilters.Contains(ContainerSearchParameters.ContainerSearchFilter.StartDate))
				{
					SearchParam.ContainerSearchFilters.Add(ContainerSearchParameters.ContainerSearchFilter.StartDate);
				}
			}
			if (!String.IsNullOrEmpty(SelectedFromEndDate) && !String.IsNullOrEmpty(SelectedToEndDate))
			{
				EndDateApplied = true;
				SearchParam.FromEndDate = Convert.ToDateTime(SelectedFromEndDate);
				SearchParam.ToEndDate = Convert.ToDateTime(SelectedToEndDate);
				if (!SearchParam.ContainerSearchFilters.Contains(ContainerSearchParameters.ContainerSearchFilter.EndDate))
				{
					SearchParam.ContainerSearchFilters.Add(ContainerSearchParameters.ContainerSearchFilter.EndDate);
				}
			}
			if (!String.IsNullOrEmpty(SelectedFromExpirationDate) && !String.IsNullOrEmpty(SelectedToExpirationDate))
			{
				ExpirationDateApplied = true;
				SearchParam.FromExpirationDate = Convert.ToDateTime(SelectedFromExpirationDate);
				SearchParam.ToExpirationDate = Convert.ToDateTime(SelectedToExpirationDate);
				if (!SearchParam.ContainerSearchFilters.Contains(ContainerSearchParameters.ContainerSearchFilter.ExpirationDate))
				{
					SearchParam.ContainerSearchFilters.Add(ContainerSearchParameters.ContainerSearchFilter.ExpirationDate);
				}
			}
		}

		/// <summary>
		/// Sets paging and search term, creating SearchParam if needed; filters already in
		/// SearchParam are kept. For example InitSearchParams(3, "acid") asks for page 3 with a
		/// page size of 25.
		/// </summary>
		public void InitSearchParams(int pageNumber, string searchTerm)
		{
			if (SearchParam == null)
			{
				SearchParam = new ContainerSearchParameters();
				SearchParam.ContainerSearchFilters = new List<ContainerSearchParameters.ContainerSearchFilter>();
			}
			SearchParam.PageNumber = pageNumber;
			SearchParam.PageSize = 25;
			SearchParam.SearchTerm = searchTerm;
		}

		/// <summary>
		/// Falls back to the helper's DefaultSortItem text when no sort has been picked.
		/// </summary>
		public string GetSelectedSortItem()
		{
			if (ApplicationStart.SearchSortHelperManager.SelectedSortItem != null)
			{
				return ApplicationStart.SearchSortHelperManager.SelectedSortItem.Text;
			}
			return ApplicationStart.SearchSortHelperManager.DefaultSortItem.Text;
		}

		/// <summary>
		/// Like the other display getters, returns empty text unless the choice exists and its
		/// Applied flag is set, so a pick made after the last CreateFilterData shows nothing.
		/// </summary>
		public string GetSelectedProduct()
		{
			if (SelectedDocument != null && DocumentFilterApplied)
			{
				return SelectedDocument.product_name;
			}
			return "";
		}

		/// <summary>
		/// Returns the applied location's name and ancestor_names, or ("", "") otherwise.
		/// </summary>
		public Tuple<string, string> GetSelectedLocation()
		{
			Tuple<string, string> filter = new Tuple<string, string>("", "");
			if (SelectedLocation != null && LocationFilterApplied)
			{
				return Tuple.Create(SelectedLocation.name, SelectedLocation.ancestor_names);
			}
			return filter;
		}

		/// <summary>
		/// Joins each selected group's description with ", "; groups "A" and "B" give "A, B".
		/// </summary>
		public string GetSelectedProductGroup()
		{
			var group = ApplicationStart.ProductGroupsHelperManager.GetSelected();
			if (group != null && GroupApplied)
			{
				return String.Join(", ", group.Select(x => x.description).ToList());
			}
			return "";
		}

		public string GetSelectedStatus()
		{
			var status = ApplicationStart.ContainerStatusHelperManager.GetSelected();
			if (status != null && StatusApplied)
			{
				return String.Join(", ", status.Select(x => x.Text).ToList());
			}
			return "";
		}

		/// <summary>
		/// Formats the applied range as From, " - ", To, or returns empty text.
		/// </summary>
		public string GetSelectedStartDate()
		{
			if (!String.IsNullOrEmpty(SelectedFromStartDate) && !String.IsNullOrEmpty(SelectedToStartDate) && StartDateApplied)
			{
				return SelectedFromStartDate + " - " + SelectedToStartDate;
			}
			return "";
		}

		public string GetSelectedEndDate()
		{
			if (!String.IsNullOrEmpty(SelectedFromEndDate) && !String.IsNullOrEmpty(SelectedToEndDate) && EndDateApplied)
			{
				return SelectedFromEndDate + " - " + SelectedToEndDate;
			}
			return "";
		}

		public string GetSelectedExpirationDate()
		{
			if (!String.IsNullOrEmpty(SelectedFromExpirationDate) && !String.IsNullOrEmpty(SelectedToExpirationDate) && ExpirationDateApplied)
			{
				return SelectedFromExpirationDate + " - " + SelectedToExpirationDate;
			}
			return "";
		}
	}
}
