/*
 * Shape of a data field entry on a custom label: a DataFieldType plus selected and disabled flags.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.CustomLabel
{
    public interface ICustomDataField
    {
        bool is_disabled { get; set; }

        bool is_selected { get; set; }

        DataFieldType type { get; set; }
    }
}
