/*
 * Forwards unit-of-measure lookups to the injected IUnitofMeasure: one call lists all units and
 * the other fetches one by id. Both return the inner task unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;

namespace EvveDor.Mobile.Managers.Containers
{
	public class UnitofMeasure
    {
		readonly IUnitofMeasure _UnitofMeasure;
        public UnitofMeasure(IUnitofMeasure unitofMeasure)
        {
            _UnitofMeasure = unitofMeasure;
        }

		//GET UOM
		public Task<ICollection<Models.Containers.UnitofMeasure>> GetUoms() => _UnitofMeasure.GetUoms();
		public Task<Models.Containers.UnitofMeasure> GetUom(int id) => _UnitofMeasure.GetUom(id);
    }
}
