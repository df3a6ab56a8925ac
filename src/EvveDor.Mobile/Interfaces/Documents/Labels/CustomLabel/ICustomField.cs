/*
 * Shape of one custom label field: its input kind, label text, parameter name, display order,
 * required and nullable editable flags, optional character limit, and list of inputs.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Interfaces.Documents.Labels.CustomLabel
{
    public interface ICustomField
    {
        int? character_limit { get; set; }

        CustomFieldType field_type { get; set; }

        int display_order { get; set; }

        bool? editable { get; set; }

        int id { get; set; }

        IList<IInput> inputs { get; set; }

        bool is_required { get; set; }

        string label { get; set; }

        string parameter_name { get; set; }
    }
}
