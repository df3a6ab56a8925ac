/*
 * Declares an empty interface; it requires nothing of its implementers.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels.Osha
{
    public interface IOshaLabelPdfParameters
    {
    }
}
