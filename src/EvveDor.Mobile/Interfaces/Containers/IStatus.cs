/*
 * Declares read-only lookups of container status values: the full collection, or one by ID.
 */
using EvveDor.Mobile.Models.Containers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Containers
{
    public interface IStatus
    {
        Task<ICollection<Status>> GetStatuses();

        Task<Status> GetStatus(int id);
    }
}
