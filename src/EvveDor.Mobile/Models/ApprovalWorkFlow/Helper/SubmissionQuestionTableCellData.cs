/*
 * Carries the data for one cell of a submission question table. Each constructor sets CellSection
 * plus its own mix of attachment, question, multiple-choice options and answer type. Properties
 * the chosen constructor does not set keep their defaults, so readers must check which ones are
 * filled for the section.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Models.ApprovalWorkFlow.Helper
{
    public class SubmissionQuestionTableCellData
    {
        public ApprovalWorkflowAttachment ApprovalWorkflowAttachment { get; set; }
        public ApprovalQuestion ApprovalQuestion { get; set; }
        public List<QuestionOption> MultipleChoiceOptions { get; set; }
        public ApprovalAnswerType ApprovalAnswerType { get; set; }
        public Section CellSection { get; set; }
        /// <summary>
        /// None is the first member with no explicit value, so it is 0 and the default for a
        /// Section.
        /// </summary>
        public enum Section
        {
            None,
            AttachedFiles,
            Questions
        }
        /// <summary>
        /// A bare null as the second argument matches both this and the next constructor and will
        /// not compile; cast it to pick one.
        /// </summary>
        public SubmissionQuestionTableCellData(Section section, ApprovalWorkflowAttachment attachment)
        {
            CellSection = section;
            ApprovalWorkflowAttachment = attachment;
        }
        public SubmissionQuestionTableCellData(Section section, ApprovalQuestion question)
        {
            CellSection = section;
            ApprovalQuestion = question;
        }
        public SubmissionQuestionTableCellData(Section section, ApprovalQuestion question, List<QuestionOption> multipleChoiceOptions)
        {
            CellSection = section;
            ApprovalQuestion = question;
            MultipleChoiceOptions = multipleChoiceOptions;
        }
        /// <summary>
        /// Sets no question, so ApprovalQuestion stays null.
        /// </summary>
        public SubmissionQuestionTableCellData(Section section, List<QuestionOption> multipleChoiceOptions, ApprovalAnswerType type)
        {
            CellSection = section;
            MultipleChoiceOptions = multipleChoiceOptions;
            ApprovalAnswerType = type;
        }
        public SubmissionQuestionTableCellData(Section section, List<QuestionOption> multipleChoiceOptions, ApprovalQuestion question, ApprovalAnswerType type)
        {
            CellSection = section;
            MultipleChoiceOptions = multipleChoiceOptions;
            ApprovalQuestion = question;
            ApprovalAnswerType = type;
        }
        public SubmissionQuestionTableCellData(Section section, ApprovalQuestion question, ApprovalAnswerType type)
        {
            CellSection = section;
            ApprovalQuestion = question;
            ApprovalAnswerType = type;
        }
    }
}
