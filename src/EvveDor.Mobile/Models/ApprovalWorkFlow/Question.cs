/*
 * One approval question as received in JSON, plus a local answer that is never serialized.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.ApprovalWorkFlow
{
	[JsonObject]
	public class ApprovalQuestion
	{
		[JsonProperty]
		public ApprovalAnswerType approval_answer_type_id { get; set; }
		[JsonProperty]
		public int approval_question_id { get; set; }
		[JsonProperty]
		public int approval_workflow_id { get; set; }
		[JsonProperty]
		public bool is_editable { get; set; }
		[JsonProperty]
		public bool is_required { get; set; }
		[JsonProperty]
		public string question_text { get; set; }
		/// <summary>
		/// This is a byte, so only question numbers from 0 to 255 fit.
		/// </summary>
		[JsonProperty]
		public byte question_number { get; set; }
		/// <summary>
		/// Starts as an empty string rather than null, so callers can read it before any answer is
		/// set.
		/// </summary>
		[JsonIgnore]
		public string answer { get; set; } = string.Empty;

        
    }
}
