/*
 * Declares a selectable physical state list that takes its states through Initialize and offers
 * get-selected, reset and set-selected calls.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Documents;

namespace EvveDor.Mobile.Interfaces.Helpers.PhysicalStates
{
    public interface IPhysicalStatesHelper
    {
        IList<PhysicalState> PhysicalStatesItems { get; }

        IList<PhysicalState> GetSelected();

        void Initialize(IList<PhysicalState> physicalStates);

        void Reset();

        void SetSelected(PhysicalState item);
    }
}
