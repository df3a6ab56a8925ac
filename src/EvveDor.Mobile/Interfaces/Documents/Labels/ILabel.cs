/*
 * Minimal label shape exposing only the product name.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    public interface ILabel
    {
        string product_name { get; set; }
    }
}
