/*
 * Calls the API server for the attachments of an approval workflow. Each method builds a path
 * under approval_workflow_attachment/ from the workflow id and runs the blocking
 * ServiceClient.MakeRequest on the thread pool through Task.Run, so callers can await it. The
 * token's API id and key are set on the client once, in the constructor, and all four calls ask
 * for a signed request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.ApprovalWorkFlow;
using EvveDor.Mobile.Models.ApprovalWorkFlow;

namespace EvveDor.Mobile.WebServices.ApprovalWorkflow
{
    public class ApprovalWorkflowAttachmentService : BaseService, IApprovalWorkflowAttachmentFactory
    {
        public ApprovalWorkflowAttachmentService(IToken token)
        {
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        public async Task Delete(int approvalWorkflowID, List<int> approvalWorkflowAttachmentIDs)
        {
            string methodPath = $"approval_workflow_attachment/{approvalWorkflowID}";
            // The id list goes as a JSON body with the DELETE. The raw response is requested only
            // so it can be disposed at once. A status other than 2xx surfaces as a WebException
            // from the awaited task.
            await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, approvalWorkflowAttachmentIDs, true, "DELETE").Dispose());
        }

        public async Task<ApprovalWorkflowAttachment> Get(int approvalWorkflowID, int approvalWorkflowAttachmentID)
        {
            string methodPath = $"approval_workflow_attachment/{approvalWorkflowID}/{approvalWorkflowAttachmentID}";
            // With no parameters and no method given, the client sends a GET.
            return await Task.Run(() => ServiceClient.MakeRequest<ApprovalWorkflowAttachment>(methodPath, null, true));
        }

        public async Task<IList<ApprovalWorkflowAttachment>> GetAll(int approvalWorkflowID)
        {
            string methodPath = $"approval_workflow_attachment/{approvalWorkflowID}";
            return await Task.Run(() => ServiceClient.MakeRequest<List<ApprovalWorkflowAttachment>>(methodPath, null, true));
        }

        public async Task<Guid> Save(int approvalWorkflowID, ApprovalWorkflowAttachment approvalWorkflowAttachment)
        {
            string methodPath = $"approval_workflow_attachment/{approvalWorkflowID}";
            // The reply body is deserialised as a Guid. An empty body gives Guid.Empty.
            return await Task.Run(() => ServiceClient.MakeRequest<Guid>(methodPath, approvalWorkflowAttachment, true, "POST"));
        }
    }
}
