/*
 * Declares one async call that turns OSHA label PDF parameters into a raw HttpWebResponse.
 */
using EvveDor.Mobile.Models.Documents.Labels.Osha;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Documents.Labels.Osha
{
    public interface IOshaLabelFactory
    {
        Task<HttpWebResponse> GetLabelPdf(OshaLabelPdfParameters parameter);
    }
}
