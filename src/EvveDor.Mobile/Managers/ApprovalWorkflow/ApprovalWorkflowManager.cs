/*
 * Reads an approval workflow and its submitter instructions, keyed by int. It forwards the
 * workflow ID to the injected workflow factory and returns that factory's task as is.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.ApprovalWorkFlow;
using System.Collections.Generic;

namespace EvveDor.Mobile.Managers.ApprovalWorkflow
{
    public class ApprovalWorkflowManager
    {
		readonly IApprovalWorkflowFactory _ApprovalWorkflowFactory;
        /// <summary>
        /// There is no null check here, so a null factory fails only when a method is first called.
        /// </summary>
        public ApprovalWorkflowManager(IApprovalWorkflowFactory approvalWorkflowFactory)
        {
            _ApprovalWorkflowFactory = approvalWorkflowFactory;
        }

		public Task<IDictionary<int, string>> GetSubmitterInstructions(int approvalWorkflowId) => _ApprovalWorkflowFactory.GetSubmitterInstructions(approvalWorkflowId);
		public Task<Models.ApprovalWorkFlow.ApprovalWorkflow> Get(int approvalWorkflowId) => _ApprovalWorkflowFactory.Get(approvalWorkflowId);

    }
}
