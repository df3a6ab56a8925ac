/*
 * Queues documents through a POST to the server's "queue/add_document" path, using credentials
 * taken once from an IToken when the service is built. The caller's parameter object is copied
 * into an anonymous object whose property names match the request fields. The reply is returned as
 * a collection of QueueResult.
 */
using Microsoft.AppCenter.Crashes;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Queue;
using EvveDor.Mobile.Models.Queue;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Queue
{
    public class QueueService : BaseService, IQueueFactory
    {
        #region Constructor

        /// <summary>
        /// The token's ApiId and ApiKey are copied onto a new ServiceClient here, so every request
        /// from this instance uses those values.
        /// </summary>
        public QueueService(IToken token)
        {
            ServiceClient = new ServiceClient();

            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }
        #endregion
        #region Public Methods

        public async Task<ICollection<QueueResult>> AddDocumentsToQueue(AddDocumentToQueueParameters param)
        {
            string methodPath = "queue/add_document";

            ICollection<QueueResult> response = null;

            // The property names of this anonymous object are the request field names.
            // document_Ids and location_Ids are renamed to all-lowercase document_ids and
            // location_ids; the other fields keep their names.
            var parameters = new
            {
                all_locations_selected = param.all_locations_selected,
                approval_workflow_id = param.approval_workflow_id,
                document_ids = param.document_Ids,
                email = param.email,
                first_name = param.first_name,
                is_viewer = param.is_viewer,
                last_name = param.last_name,
                location_ids = param.location_Ids,
                source_id = param.source_id,
                submission_question_answers = param.submission_question_answers,
            };

            // MakeRequest is called synchronously inside Task.Run, so the blocking request runs on
            // a thread-pool thread and the caller can await it.
            response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<QueueResult>>(methodPath, parameters, true, "POST", "eBinder App"));

            return response;
        }
        #endregion
    }
}
