/*
 * Forwards an OSHA label PDF request to the injected IOshaLabelFactory and returns its raw
 * HttpWebResponse task unchanged, so the caller reads the PDF body.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Documents.Labels.Osha;
using EvveDor.Mobile.Models.Documents.Labels.Osha;

namespace EvveDor.Mobile.Managers.Documents.Labels.Osha
{
    public class OshaLabelFactoryManager
    {
        readonly IOshaLabelFactory _OshaLabelFactory;

        public OshaLabelFactoryManager(IOshaLabelFactory oshaLabelFactory)
        {
            _OshaLabelFactory = oshaLabelFactory;
        }

        public Task<System.Net.HttpWebResponse> GetLabelPdf(OshaLabelPdfParameters parameters) => _OshaLabelFactory.GetLabelPdf(parameters);
    }
}
