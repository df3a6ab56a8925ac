/*
 * Forwards pressure lookups to the injected IPressure: one call lists all pressures and the other
 * fetches one by id. Both return the inner task unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;

namespace EvveDor.Mobile.Managers.Containers
{
    public class Pressure
    {
        readonly IPressure _Pressure;

        public Pressure(IPressure pressure)
        {
            _Pressure = pressure;
        }
        //GET PRESSURE
        public Task<ICollection<Models.Containers.Pressure>> GetPressures() => _Pressure.GetPressures();
        public Task<Models.Containers.Pressure> GetPressure(int id) => _Pressure.GetPressure(id);
    }
}
