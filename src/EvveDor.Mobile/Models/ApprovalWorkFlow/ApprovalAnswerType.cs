namespace EvveDor.Mobile.Models.ApprovalWorkFlow
{
    /// <summary>
    /// The kind of answer a submission question takes (approval_answer_type_id).
    /// </summary>
    public enum ApprovalAnswerType
    {
        ShortAnswer = 1,
        Paragraph = 2,
        MultipleChoice = 3
    }

    /// <summary>
    /// The process an approval workflow runs.
    /// </summary>
    public enum ProcessType
    {
    }
}
