/*
 * A question paired with its response as a JSON object. response_id may be null, while id and
 * number stay 0 when the JSON omits them.
 */
using EvveDor.Mobile.Interfaces.ApprovalWorkFlow;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.ApprovalWorkFlow
{
	[JsonObject]
	public class QuestionResponse : IQuestionResponse
	{
		[JsonProperty]
		public int id { get; set; }
		[JsonProperty]
		public int number { get; set; }
		[JsonProperty]
		public string question { get; set; }
		[JsonProperty]
		public string response { get; set; }
		[JsonProperty]
		public int? response_id { get; set; }
	}
}
