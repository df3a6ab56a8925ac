/*
 * Adds to the shared attached-file fields the details of who added the file. The JsonIgnore
 * members below exist only on the device: they are never read from JSON and never written to it.
 */
using EvveDor.Mobile.Models.AttachedFiles;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.ApprovalWorkFlow
{
	[JsonObject]
	public class ApprovalWorkflowAttachment : BaseAttachedFile
	{
		[JsonProperty]
		public int added_by_account_person_id { get; set; }
		[JsonProperty]
		public string added_by_first_name { get; set; }
		[JsonProperty]
		public string added_by_last_name { get; set; }
		[JsonProperty]
		public int approval_workflow_attachment_id { get; set; }

		[JsonIgnore]
		public bool can_remove { get; set; }
		[JsonIgnore]
		public bool manually_added { get; set; }
		[JsonIgnore]
		public byte[] manually_added_databyte { get; set; }
		[JsonIgnore]
		public Android.Net.Uri manually_added_data { get; set; }
	}
}
