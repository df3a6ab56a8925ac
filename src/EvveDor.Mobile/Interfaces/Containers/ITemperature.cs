/*
 * Declares read-only lookups of container temperature values: the full collection, or one by ID.
 */
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Containers
{
    public interface ITemperature
    {
        Task<ICollection<Temperature>> GetTemperatures();

        Task<Temperature> GetTemperature(int id);
    }
}
