/*
 * Declares read-only lookups of container pressure values: the full collection, or one by ID.
 */
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Containers
{
    public interface IPressure
    {
        Task<ICollection<Pressure>> GetPressures();

        Task<Pressure> GetPressure(int id);
    }
}
