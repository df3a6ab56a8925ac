/*
 * Forwards status lookups to the injected IStatus: one call lists all statuses and the other
 * fetches one by id. Both return the inner task unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Containers;
using EvveDor.Mobile.Models.Containers;

namespace EvveDor.Mobile.Managers.Containers
{
    public class Status
    {
        readonly IStatus _Status;

        public Status(IStatus status)
        {
            _Status = status;
        }

        //GET STATUS
        public Task<ICollection<Models.Containers.Status>> GetStatuses() => _Status.GetStatuses();
        public Task<Models.Containers.Status> GetStatus(int id) => _Status.GetStatus(id);
    }
}
