/*
 * Wraps two calls to a remote label API: one fetches GHS pictograms for a document by id with a
 * GET, the other posts label settings and returns the HTTP response for a label PDF. The
 * constructor builds the ServiceClient from the token's API id and key, and both methods use that
 * client. Each MakeRequest call runs on the thread pool through Task.Run.
 */
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Interfaces.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;

namespace EvveDor.Mobile.WebServices.Documents.Labels.Ghs
{
    public class GhsContainerService : BaseService, IGhsContainerFactory
    {
        public GhsContainerService(IToken token)
        {
            ServiceClient = new ServiceClient
            {
                APIID = token.ApiId,
                APIKey = token.ApiKey
            };
        }

        public async Task<IndexingResult<LabelGhs>> GetGhsPictograms(int documentId)
        {
            // For example, documentId 42 gives "document/42/ghs_container_label/pictograms"; the
            // request sends a null body.
            var methodPath = "document/" + documentId + "/ghs_container_label/pictograms";

            var response = await Task.Run(() => ServiceClient.MakeRequest<IndexingResult<LabelGhs>>(methodPath, null, true, "GET", "eBinder App"));

            return response;
        }

        public async Task<HttpWebResponse> GetLabelPdf(GhsContainerLabelPdfParameters parameter)
        {
            var methodPath = "document/ghs_container_label";

            // The anonymous object holds just these eight fields, under their existing names.
            var parameters = new
            {
                data_fields = parameter.data_fields,
                ebinder_documents = parameter.ebinder_documents,
                ebinder_label_id = parameter.ebinder_label_id,
                font_size = parameter.font_size,
                indexing_data = parameter.indexing_data,
                quantity = parameter.quantity,
                size = parameter.size,
                start_index = parameter.start_index
            };

            // The type argument asks for the HttpWebResponse itself rather than a parsed model.
            var response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, "POST", "eBinder App"));

            return response;
        }
    }
}
