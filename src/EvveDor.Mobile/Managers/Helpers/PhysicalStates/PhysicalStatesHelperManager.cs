/*
 * Implements IPhysicalStatesHelper by forwarding each member to another IPhysicalStatesHelper
 * given to the constructor, so it can stand anywhere the interface is expected. The item list,
 * initializing, selection and reset all act on the inner helper's state, and this class stores
 * nothing else.
 */
using EvveDor.Mobile.Interfaces.Helpers.PhysicalStates;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using System.Collections.Generic;

namespace EvveDor.Mobile.Managers.Helpers.PhysicalStates
{
    public class PhysicalStatesHelperManager : IPhysicalStatesHelper
    {
        private readonly IPhysicalStatesHelper _IPhysicalStatesHelper;
        /// <summary>
        /// Read through on each access, so whatever list the inner helper holds at that moment is
        /// returned.
        /// </summary>
        public IList<PhysicalState> PhysicalStatesItems => _IPhysicalStatesHelper.PhysicalStatesItems;


        public PhysicalStatesHelperManager(IPhysicalStatesHelper physicalStatesHelper)
        {
            _IPhysicalStatesHelper = physicalStatesHelper;
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        /// <returns></returns>
        public IList<PhysicalState> GetSelected()
        {
            return _IPhysicalStatesHelper.GetSelected();
        }

        public void Initialize(IList<PhysicalState> physicalStates)
        {
            _IPhysicalStatesHelper.Initialize(physicalStates);
        }

        public void Reset()
        {
            _IPhysicalStatesHelper.Reset();
        }

        public void SetSelected(PhysicalState item)
        {
            _IPhysicalStatesHelper.SetSelected(item);
        }
    }
}
