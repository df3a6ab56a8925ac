/*
 * Plain data holder that Newtonsoft.Json fills from JSON and writes back to JSON. Each property
 * name is used as its JSON key exactly as written, so renaming a property changes the JSON shape.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.ApprovalWorkFlow
{
	[JsonObject]
	public class ApprovalWorkflow
	{
		[JsonProperty]
		public string additional_notification_emails { get; set; }
		[JsonProperty]
		public int approval_workflow_id { get; set; }
		[JsonProperty]
		public int attachmentCount { get; set; }
		[JsonProperty]
		public bool has_documents_in_queue { get; set; }
		[JsonProperty]
		public int location_count { get; set; }
		[JsonProperty]
		public string location_name { get; set; }
		[JsonProperty]
		public ProcessType process_type { get; set; }
		[JsonProperty]
		public string workflow_name { get; set; }
	}
}
