/*
 * Declares one asynchronous lookup that returns the question data for an approval workflow, keyed
 * by its integer ID.
 */
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.ApprovalWorkFlow
{
    public interface IApprovalQuestionFactory
    {
        Task<ApprovalWorkflowQuestionData> Get(int approvalWorkflowID);
    }
}
