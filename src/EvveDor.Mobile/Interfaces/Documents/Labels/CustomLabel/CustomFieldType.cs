/*
 * Kinds of input a custom label field can take; numbering starts at 1, so 0 matches no named
 * member.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.CustomLabel
{
    public enum CustomFieldType
    {
        Textbox = 1,
        Textarea,
        Dropdown,
        RadioButtonGroup,
        CheckboxGroup
    }
}
