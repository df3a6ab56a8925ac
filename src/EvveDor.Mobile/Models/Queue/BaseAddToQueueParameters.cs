/*
 * Fields shared by add-to-queue requests: the approval workflow id and the submission question
 * answers and responses.
 */
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.Queue
{
    [JsonObject]
    public class BaseAddToQueueParameters : Interfaces.Queue.IBaseAddToQueueParameters
    {
        [JsonProperty]
        public int approval_workflow_id { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them directly and they
        /// serialize as empty arrays.
        /// </summary>
        [JsonProperty]
        public List<QuestionAnswer> submission_question_answers { get; set; } = new List<QuestionAnswer>();

        [JsonProperty]
        public List<QuestionResponse> submission_question_response { get; set; } = new List<QuestionResponse>();
    }
}
