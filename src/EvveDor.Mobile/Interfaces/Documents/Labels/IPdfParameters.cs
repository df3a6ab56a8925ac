/*
 * Generic parameter set that bundles a label ID, a LabelSize, data fields, label documents, a
 * start index, and indexing data whose element type T is fixed by the implementer.
 */
using EvveDor.Mobile.Models.Documents.Labels;
using System.Collections.Generic;

namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    public interface IPdfParameters<T>
    {
        IList<DataField> data_fields { get; set; }

        IList<LabelDocument> ebinder_documents { get; set; }

        int ebinder_label_id { get; set; }

        IList<T> indexing_data { get; set; }

        LabelSize size { get; set; }

        int start_index { get; set; }
    }
}
