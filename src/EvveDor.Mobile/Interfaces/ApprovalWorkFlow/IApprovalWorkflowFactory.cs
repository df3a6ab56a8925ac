/*
 * Declares lookups for one approval workflow and for its submitter instructions, both keyed by
 * workflow ID.
 */
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.ApprovalWorkFlow
{
    public interface IApprovalWorkflowFactory
    {
        /// <summary>
        /// Instructions come back as a dictionary from integer keys to text.
        /// </summary>
        Task<IDictionary<int, string>> GetSubmitterInstructions(int approvalWorkflowId);

        Task<ApprovalWorkflow> Get(int approvalWorkflowId);
    }
}
