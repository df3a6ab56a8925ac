/*
 * Fetches an approval workflow and its submitter instructions from the API server. Each is a
 * signed GET run on the thread pool through Task.Run. The token's API id and key are set on the
 * client once, in the constructor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.ApprovalWorkFlow;

namespace EvveDor.Mobile.WebServices.ApprovalWorkflow
{
    public class ApprovalWorkflowService : BaseService, IApprovalWorkflowFactory
    {
        public ApprovalWorkflowService(IToken token)
        {
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        public async Task<Models.ApprovalWorkFlow.ApprovalWorkflow> Get(int approvalWorkflowId)
        {
            string methodPath = $"approval_workflow/{approvalWorkflowId}";
            return await Task.Run(() => ServiceClient.MakeRequest<Models.ApprovalWorkFlow.ApprovalWorkflow>(methodPath, null, true));
        }

        public async Task<IDictionary<int, string>> GetSubmitterInstructions(int approvalWorkflowId)
        {
            string methodPath = $"approval_workflow/{approvalWorkflowId}/submitter_instructions";
            // The JSON object's property names must parse as ints to fill the dictionary. An empty
            // body gives null.
            return await Task.Run(() => ServiceClient.MakeRequest<Dictionary<int, string>>(methodPath, null, true));
        }
    }
}
