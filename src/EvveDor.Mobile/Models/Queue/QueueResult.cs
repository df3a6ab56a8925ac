/*
 * Ids returned for a queued document: its library document, its queue entry and the queue.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.Queue
{
    public class QueueResult
    {
        public int library_document_id { get; set; }
        public int queue_document_id { get; set; }
        public int queue_id { get; set; }
    }
}
