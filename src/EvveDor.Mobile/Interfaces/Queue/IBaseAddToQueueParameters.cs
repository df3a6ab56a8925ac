namespace EvveDor.Mobile.Interfaces.Queue
{
    /// <summary>
    /// The approval workflow part of a request that adds to the queue.
    /// </summary>
    public interface IBaseAddToQueueParameters
    {
    }

    /// <summary>
    /// The body of a request that adds documents to the queue.
    /// </summary>
    public interface IAddDocumentToQueueParameters : IBaseAddToQueueParameters
    {
    }
}
