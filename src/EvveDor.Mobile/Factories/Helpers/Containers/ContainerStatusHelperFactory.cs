/*
 * Tracks selection among three fixed status options with Ids 1, 2 and 3. StatusItems holds the
 * options and SelectedStatus holds references to the selected ones. SetSelected copies the
 * Selected flag onto the option with the same Id and keeps the list in step, and Reset replaces
 * both lists with fresh unselected ones.
 */
using System.Collections.Generic;
using System.Linq;
using EvveDor.Mobile.Interfaces.Helpers.Containers;
using EvveDor.Mobile.Models.Helpers.Containers;

namespace EvveDor.Mobile.Factories.Helpers.Containers
{
	public class ContainerStatusHelperFactory : IContainerStatusHelper
	{
		public const string Active = "Active";
		public const string Inactive = "Inactive";
		public const string Waste = "Waste";

		IList<FilterItem> SelectedStatus { get; set; }

		public IList<FilterItem> StatusItems { get; private set; }

		public ContainerStatusHelperFactory()
		{
			StatusItems = SetDefaultItems();
			SelectedStatus = new List<FilterItem>();
		}

		IList<FilterItem> SetDefaultItems()
		{
			return new List<FilterItem>
			{
				new FilterItem { Id = 1, Selected = false, Text = Active },
				new FilterItem { Id = 2, Selected = false, Text = Inactive },
				new FilterItem { Id = 3, Selected = false, Text = Waste },
			};
		}

		public IList<FilterItem> GetSelected()
		{
			if (SelectedStatus != null)
			{
				return SelectedStatus;
			}
			return new List<FilterItem>();
		}

		public void Reset()
		{
			StatusItems = SetDefaultItems();
			SelectedStatus = new List<FilterItem>();
		}

		public void SetSelected(FilterItem item)
		{
			var result = StatusItems.Where(x => x.Id == item.Id).FirstOrDefault();
			result.Selected = item.Selected;
			if (SelectedStatus != null)
			{
				// Removing before adding keeps each option in the list at most once, even when it
				// is selected twice in a row.
				SelectedStatus.Remove(result);
				if (item.Selected) SelectedStatus.Add(result);
			}
		}
	}
}
