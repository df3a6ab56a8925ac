/*
 * Shape of one question with its number, text, response text and nullable response ID.
 */
namespace EvveDor.Mobile.Interfaces.ApprovalWorkFlow
{
    public interface IQuestionResponse
    {
        int id { get; set; }

        int number { get; set; }

        string question { get; set; }

        string response { get; set; }

        int? response_id { get; set; }
    }
}
