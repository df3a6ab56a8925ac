/*
 * Declares container type lookups, all of them or one by ID, plus adding a type from a name
 * string.
 */
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Containers
{
    public interface ITypes
    {
        Task<EvveDor.Mobile.Models.Containers.Types> AddContainerType(string containerType);

        Task<ICollection<Types>> GetTypes();

        /// <summary>
        /// Takes an int, so it overloads object.GetType rather than replacing it.
        /// </summary>
        Task<Types> GetType(int id);
    }
}
