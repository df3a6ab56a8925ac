/*
 * Holds questions and their options, each nested two levels deep in int-keyed dictionaries. JSON
 * object keys are strings, and Newtonsoft.Json converts them to and from int.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.ApprovalWorkFlow
{
	[JsonObject]
	public class ApprovalWorkflowQuestionData
	{
		[JsonProperty]
		public IDictionary<int, Dictionary<int, IList<QuestionOption>>> options { get; set; }
		[JsonProperty]
		public IDictionary<int, Dictionary<int, ApprovalQuestion>> questions { get; set; }
	}
}
