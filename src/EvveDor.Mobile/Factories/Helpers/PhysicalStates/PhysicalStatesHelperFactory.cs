/*
 * Tracks which physical states are selected. Initialize either adopts a given list, recording the
 * states already marked selected, or, when given null, loads states from BarcodePropertiesManager.
 * The load happens only if the current user's role grants PhysicalProperties access, and any
 * exception leaves an empty list. Selections are matched by id and stored as the instances held in
 * PhysicalStatesItems.
 */
using System.Collections.Generic;
using System.Linq;
using EvveDor.Mobile.Interfaces.Helpers.PhysicalStates;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Indexing;

namespace EvveDor.Mobile.Factories.Helpers.PhysicalStates
{
	public class PhysicalStatesHelperFactory : IPhysicalStatesHelper
	{
        public IList<PhysicalState> PhysicalStatesItems { get; private set; }

        private IList<PhysicalState> SelectedPhysicalStates { get; set; } 

		public PhysicalStatesHelperFactory()
		{
			SelectedPhysicalStates = new List<PhysicalState>();
		}

		/// <summary>
		/// Being async void, callers cannot await the load or see its exceptions.
		/// </summary>
		public async void Initialize(IList<PhysicalState> physicalStates)
		{
			if (physicalStates != null)
			{
				PhysicalStatesItems = physicalStates;
				if (PhysicalStatesItems == null) return;
				foreach (var physicalState in PhysicalStatesItems)
				{
					// Each item is matched to itself, so every item whose selected flag is true is
					// added to SelectedPhysicalStates.
					SetSelected(physicalState);
				}
			}
			else
			{
				try
				{
					await GetPhysicalStates();
				}
				catch (System.Exception)
				{
					PhysicalStatesItems = new List<PhysicalState>();
				}
			}
		}

		async System.Threading.Tasks.Task<IList<PhysicalState>> GetPhysicalStates()
		{
			PhysicalStatesItems = new List<PhysicalState>();
			Permissions.Indexing.PhysicalProperties physicalProperties = new Permissions.Indexing.PhysicalProperties(UserPermissions.CurrentUser.UserRole.permissions, UserPermissions.CurrentUser.UserRole.settings);
			if (physicalProperties.Access)
			{
				var result = await ApplicationStart.BarcodePropertiesManager.GetPhysicalStates ();
				if (result != null) 
				{
					PhysicalStatesItems = result.ToList ();
				}
			}
			return PhysicalStatesItems;
		}

		/// <summary>
		/// Returns states sorted by name, or null rather than an empty list when nothing is
		/// selected.
		/// </summary>
		public IList<PhysicalState> GetSelected()
		{
			if (SelectedPhysicalStates != null && SelectedPhysicalStates.Count > 0)
			{
				return SelectedPhysicalStates.OrderBy(x => x.name).ToList();
			}
			return null;
		}

		public void Reset()
		{
			if (PhysicalStatesItems == null) return;
            SelectedPhysicalStates = new List<PhysicalState>();
			foreach (var physicalState in PhysicalStatesItems)
			{
				physicalState.selected = false;
			}
		}

		public void SetSelected(PhysicalState item)
		{
			var result = PhysicalStatesItems?.FirstOrDefault(x => x.id == item.id);
			if (result == null) return;
			result.selected = item.selected;
			if (SelectedPhysicalStates == null) return;
			// The old entry is found by id rather than reference, so a different instance with the
			// same id still replaces it.
			var itemToRemove = SelectedPhysicalStates.FirstOrDefault(x => x.id == item.id);
			if (itemToRemove != null) SelectedPhysicalStates.Remove(itemToRemove);
			if (item.selected) SelectedPhysicalStates.Add(result);
		}
	}
}
