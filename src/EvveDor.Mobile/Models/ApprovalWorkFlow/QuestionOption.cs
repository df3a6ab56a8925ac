/*
 * One selectable option of a question. selected is local UI state: JsonIgnore keeps it out of
 * JSON, and it stays false until code sets it.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.ApprovalWorkFlow
{
	[JsonObject]
	public class QuestionOption
	{
		[JsonProperty]
		public int approval_question_id { get; set; }
		[JsonProperty]
		public int approval_question_option_id { get; set; }
		[JsonProperty]
		public string description { get; set; }
		[JsonProperty]
		public int display_order { get; set; }
		[JsonProperty]
		public byte question_number { get; set; }

		[JsonIgnore]
		public bool selected { get; set; } = false;
	}
}
