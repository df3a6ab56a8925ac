/*
 * Shape of one answer: a question ID, a nullable option ID and essay response text.
 */
namespace EvveDor.Mobile.Interfaces.ApprovalWorkFlow
{
    public interface IQuestionAnswer
    {
        int question_id { get; set; }

        int? option_id { get; set; }

        string essay_response { get; set; }
    }
}
