/*
 * Forwards container type work to the injected ITypes: adding a type by name, listing all types
 * and fetching one by id. Each call returns the inner task unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;

namespace EvveDor.Mobile.Managers.Containers
{
	public class Types
    {
		readonly ITypes _Types;
        public Types(ITypes type)
        {
            _Types = type;
        }
        //GET TYPES
        public Task<Models.Containers.Types> AddContainerType(string containerType) => _Types.AddContainerType(containerType);
        /// <summary>
        /// Lists Types models from GetTypes, whatever the method's name.
        /// </summary>
        public Task<ICollection<Models.Containers.Types>> GetTemperatures() => _Types.GetTypes();
		/// <summary>
		/// _Types.GetType(id) binds to the ITypes method taking an id, not to Object.GetType, which
		/// takes no arguments.
		/// </summary>
		public Task<Models.Containers.Types> GetTemperature(int id) => _Types.GetType(id);
	}
}
