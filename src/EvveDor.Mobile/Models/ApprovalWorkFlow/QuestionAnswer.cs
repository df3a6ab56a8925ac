/*
 * JSON payload for one answer. option_id is nullable, and under default settings a null is written
 * as JSON null.
 */
using EvveDor.Mobile.Interfaces.ApprovalWorkFlow;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.ApprovalWorkFlow
{
	[JsonObject]
	public class QuestionAnswer : IQuestionAnswer
	{
		[JsonProperty]
		public int question_id { get; set; }
		[JsonProperty]
		public int? option_id { get; set; }
		[JsonProperty]
		public string essay_response { get; set; }
	}
}
