/*
 * Declares one async call that turns WHMIS label PDF parameters into a raw HttpWebResponse.
 */
using EvveDor.Mobile.Models.Documents.Labels.Whmis;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Documents.Labels.Whmis
{
    public interface IWhmisLabelFactory
    {
        Task<HttpWebResponse> GetLabelPdf(WhmisLabelPdfParameters parameter);
    }
}
