/*
 * Requests a WHMIS label PDF by posting layout and data choices to document/whmis_label. It
 * mirrors the OSHA service but leaves out the hazard rating and symbol fields. The constructor
 * copies the token's credentials into a new ServiceClient used by GetLabelPdf.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Interfaces.Documents.Labels.Whmis;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.Whmis;
using EvveDor.Mobile.WebServices.Documents.Labels.Osha;
using System;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Documents.Labels.Whmis
{
    public class WhmisLabelService : BaseService, IWhmisLabelFactory
    {
        public WhmisLabelService(IToken token)
        {
            ServiceClient = new ServiceClient();

            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        public async Task<HttpWebResponse> GetLabelPdf(WhmisLabelPdfParameters parameter)
        {
            string methodPath = $"document/whmis_label";


            // Each key is copied one to one from the parameter object, and a property of that
            // object not listed here is not sent.
            var parameters = new
            {
                data_fields = parameter.data_fields,
                ebinder_documents = parameter.ebinder_documents,
                ebinder_label_id = parameter.ebinder_label_id,
                font_size = parameter.font_size,
                indexing_data = parameter.indexing_data,
                size = parameter.size,
                start_index = parameter.start_index

            };


            // Task.Run keeps the blocking POST off the caller's thread. The response is returned
            // open, for the caller to read and dispose.
            var response = await Task.Run(() => { return ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, "POST", "eBinder App"); });
            return response;
        }
    }
}
