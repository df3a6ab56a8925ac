/*
 * Fetches the question data for one approval workflow. It passes the workflow ID to the injected
 * question factory and returns that factory's task unchanged, with no caching or checks.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.ApprovalWorkFlow;
using EvveDor.Mobile.Models.ApprovalWorkFlow;

namespace EvveDor.Mobile.Managers.ApprovalWorkflow
{
    public class ApprovalQuestionManager
    {
		readonly IApprovalQuestionFactory _ApprovalQuestionFactory;
		public ApprovalQuestionManager(IApprovalQuestionFactory approvalQuestionFactory)
		{
			_ApprovalQuestionFactory = approvalQuestionFactory;
		}

		public Task<ApprovalWorkflowQuestionData> Get(int approvalWorkflowID) => _ApprovalQuestionFactory.Get(approvalWorkflowID);
    }
}
