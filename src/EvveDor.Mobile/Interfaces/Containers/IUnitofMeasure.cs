/*
 * Declares read-only lookups of container units of measure: the full collection, or one by ID.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Containers
{
    public interface IUnitofMeasure
    {
        Task<ICollection<Models.Containers.UnitofMeasure>> GetUoms();

        Task<Models.Containers.UnitofMeasure> GetUom(int id);
    }
}
