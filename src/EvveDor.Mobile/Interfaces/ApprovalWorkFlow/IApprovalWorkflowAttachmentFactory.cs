/*
 * Declares asynchronous delete, fetch-one, fetch-all and save operations for approval workflow
 * attachments, each scoped by the owning workflow's integer ID.
 */
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.ApprovalWorkFlow
{
    public interface IApprovalWorkflowAttachmentFactory
    {
        /// <summary>
        /// Several attachments can be removed in one call by passing their IDs as a list.
        /// </summary>
        Task Delete(int approvalWorkflowID, List<int> approvalWorkflowAttachmentIDs);

        Task<ApprovalWorkflowAttachment> Get(int approvalWorkflowID, int approvalWorkflowAttachmentID);

        Task<IList<ApprovalWorkflowAttachment>> GetAll(int approvalWorkflowID);

        /// <summary>
        /// Save yields a Guid, while Get and Delete identify attachments by integer ID, so the
        /// value returned here is not what they take.
        /// </summary>
        Task<Guid> Save(int approvalWorkflowID, ApprovalWorkflowAttachment approvalWorkflowAttachment);
    }
}
