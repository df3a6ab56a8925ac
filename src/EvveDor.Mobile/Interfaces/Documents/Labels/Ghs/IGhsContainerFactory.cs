/*
 * Declares two async calls: getting GHS pictograms for a document id, and getting a label PDF as a
 * raw HttpWebResponse for the caller to read and dispose.
 */
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Documents.Labels.Ghs
{
    public interface IGhsContainerFactory
    {
        Task<IndexingResult<LabelGhs>> GetGhsPictograms(int documentId);

        Task<HttpWebResponse> GetLabelPdf(GhsContainerLabelPdfParameters parameter);
    }
}
