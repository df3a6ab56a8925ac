/*
 * Fetches the question data for one approval workflow from the web API. The constructor gives the
 * service its own ServiceClient holding the token's API id and key. Get builds the path from the
 * workflow id.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.ApprovalWorkFlow;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.ApprovalWorkflow
{
    public class ApprovalQuestionService : BaseService, IApprovalQuestionFactory
    {
        public ApprovalQuestionService(IToken token)
        {
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        public async Task<ApprovalWorkflowQuestionData> Get(int approvalWorkflowId)
        {
            // A workflow id of 42 gives approval_questions/42.
            string methodPath = $"approval_questions/{approvalWorkflowId}";
            var response = await Task.Run(() => ServiceClient.MakeRequest<ApprovalWorkflowQuestionData>(methodPath, null, true));
            return response;
        }
    }
}
