/*
 * Forwards a request to add documents to a queue to the IQueueFactory given to the constructor and
 * returns its task of results unawaited.
 */
using EvveDor.Mobile.Interfaces.Queue;
using EvveDor.Mobile.Models.Queue;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Managers.Queue
{
    public class QueueManager
    {
        private readonly IQueueFactory _QueueFactory;

        public QueueManager(IQueueFactory queueFactory)
        {
            _QueueFactory = queueFactory;
        }

        public Task<ICollection<QueueResult>> AddDocumentsToQueue(AddDocumentToQueueParameters parameters)
        {
            return _QueueFactory.AddDocumentsToQueue(parameters);
        }
    }
}
