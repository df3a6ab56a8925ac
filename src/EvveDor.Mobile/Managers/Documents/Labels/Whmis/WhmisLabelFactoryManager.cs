/*
 * Forwards a WHMIS label PDF request to the injected IWhmisLabelFactory and returns its raw
 * HttpWebResponse task unchanged, so the caller reads the PDF body.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Documents.Labels.Whmis;
using EvveDor.Mobile.Models.Documents.Labels.Whmis;

namespace EvveDor.Mobile.Managers.Documents.Labels.Whmis
{
    public class WhmisLabelFactoryManager
    {
        readonly IWhmisLabelFactory _WhmisLabelFactory;

        public WhmisLabelFactoryManager(IWhmisLabelFactory whmisLabelFactory)
        {
            _WhmisLabelFactory = whmisLabelFactory;
        }

        public Task<System.Net.HttpWebResponse> GetLabelPdf(WhmisLabelPdfParameters parameters) => _WhmisLabelFactory.GetLabelPdf(parameters);
    }
}
