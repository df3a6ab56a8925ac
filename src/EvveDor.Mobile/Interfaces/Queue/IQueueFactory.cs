/*
 * Declares one async call that adds documents to the queue and returns a collection of results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Models.Queue;

namespace EvveDor.Mobile.Interfaces.Queue
{
    public interface IQueueFactory
    {
        Task<ICollection<QueueResult>> AddDocumentsToQueue(AddDocumentToQueueParameters parameters);
    }
}
