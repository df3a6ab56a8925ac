/*
 * Forwards temperature lookups to the injected ITemperature: one call lists all temperatures and
 * the other fetches one by id. Both return the inner task unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;

namespace EvveDor.Mobile.Managers.Containers
{
	public class Temperature
    {
		readonly ITemperature _Temperature;

        public Temperature(ITemperature temperature)
        {
            _Temperature = temperature;
        }

		//GET TEMPERATURE
		public Task<ICollection<Models.Containers.Temperature>> GetTemperatures() => _Temperature.GetTemperatures();
		public Task<Models.Containers.Temperature> GetTemperature(int id) => _Temperature.GetTemperature(id);
	}
}
