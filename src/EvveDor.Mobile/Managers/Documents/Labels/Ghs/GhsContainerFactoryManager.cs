/*
 * Forwards GHS label requests to the injected IGhsContainerFactory. Pictograms for a document come
 * back wrapped in an IndexingResult, and a PDF request returns the raw HttpWebResponse, so the
 * caller reads the body itself. Both tasks pass through unchanged.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;

namespace EvveDor.Mobile.Managers.Documents.Labels.Ghs
{
    public class GhsContainerFactoryManager
    {
        readonly IGhsContainerFactory _GhsContainerFactory;

        public GhsContainerFactoryManager(IGhsContainerFactory ghsContainerFactory)
        {
            _GhsContainerFactory = ghsContainerFactory;
        }

        public Task<IndexingResult<LabelGhs>> GetGhsPictograms(int documentId) => _GhsContainerFactory.GetGhsPictograms(documentId);
        public Task<System.Net.HttpWebResponse> GetLabelPdf(GhsContainerLabelPdfParameters parameters) => _GhsContainerFactory.GetLabelPdf(parameters);
    }
}
