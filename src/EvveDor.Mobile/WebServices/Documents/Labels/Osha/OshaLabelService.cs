/*
 * Requests an OSHA label PDF by posting the caller's layout and data choices to
 * document/osha_label. The constructor copies the token's credentials into a new ServiceClient.
 * GetLabelPdf then sends the parameters on a thread-pool thread and returns the raw HTTP response.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Interfaces.Documents.Labels.Osha;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.Osha;
using System;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Documents.Labels.Osha
{
    public class OshaLabelService : BaseService, IOshaLabelFactory
    {
        public OshaLabelService(IToken token)
        {
            ServiceClient = new ServiceClient();

            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }


        public async Task<HttpWebResponse> GetLabelPdf(OshaLabelPdfParameters parameter)
        {
            string methodPath = $"document/osha_label";


            // The property names are the keys handed to MakeRequest, so they must keep this exact
            // snake_case spelling. This set adds hazard_ratings and hazard_symbol_types to the
            // fields the WHMIS request sends.
            var parameters = new
            {
                data_fields = parameter.data_fields,
                ebinder_documents = parameter.ebinder_documents,
                ebinder_label_id = parameter.ebinder_label_id,
                font_size = parameter.font_size,
                indexing_data = parameter.indexing_data,
                size = parameter.size,
                start_index = parameter.start_index,
                hazard_ratings = parameter.hazard_ratings,
                hazard_symbol_types = parameter.hazard_symbol_types

            };


            // The HttpWebResponse is returned undisposed, so the caller reads its body and
            // disposes it.
            var response = await Task.Run(() => { return ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, "POST", "eBinder App"); });
            return response;
        }
    }
}
