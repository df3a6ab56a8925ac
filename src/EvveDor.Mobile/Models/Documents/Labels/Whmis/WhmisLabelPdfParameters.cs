/*
 * Label PDF request whose indexing data are WHMIS entries; it adds no members of its own.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels.Whmis;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.Whmis
{
    public class WhmisLabelPdfParameters : PdfParameters<LabelWhmis>, IWhmisLabelPdfParameters
    {
        
    }
}
