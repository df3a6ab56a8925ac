/*
 * Deletes, fetches, lists and saves approval workflow attachments. Each method passes its
 * arguments unchanged to the injected attachment factory and returns that factory's task, so
 * results and errors come straight from it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.ApprovalWorkFlow;
using EvveDor.Mobile.Models.ApprovalWorkFlow;

namespace EvveDor.Mobile.Managers.ApprovalWorkflow
{
    public class ApprovalWorkflowAttachmentManager
    {
		readonly IApprovalWorkflowAttachmentFactory _ApprovalWorkflowAttachmentFactory;
		public ApprovalWorkflowAttachmentManager(IApprovalWorkflowAttachmentFactory approvalWorkflowAttachmentFactory)
		{
			_ApprovalWorkflowAttachmentFactory = approvalWorkflowAttachmentFactory;
		}

		/// <summary>
		/// The workflow ID and the whole list of attachment IDs go to the factory in one call; the
		/// factory decides what an empty list does.
		/// </summary>
		public Task Delete(int approvalWorkflowID, List<int> approvalWorkflowAttachmentIDs) => _ApprovalWorkflowAttachmentFactory.Delete(approvalWorkflowID, approvalWorkflowAttachmentIDs);
		public Task<ApprovalWorkflowAttachment> Get(int approvalWorkflowID, int approvalWorkflowAttachmentID) => _ApprovalWorkflowAttachmentFactory.Get(approvalWorkflowID, approvalWorkflowAttachmentID);
		public Task<IList<ApprovalWorkflowAttachment>> GetAll(int approvalWorkflowID) => _ApprovalWorkflowAttachmentFactory.GetAll(approvalWorkflowID);
		public Task<Guid> Save(int approvalWorkflowID, ApprovalWorkflowAttachment approvalWorkflowAttachment) => _ApprovalWorkflowAttachmentFactory.Save(approvalWorkflowID, approvalWorkflowAttachment);
    }
}
