/*
 * Shape of the document data shown on a label: name, product code, UPC code, synonyms, the unna
 * value, two custom values, the document ID and the manufacturer's contact details.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    public interface ILabelDocument
    {
        string custom_1 { get; set; }

        string custom_2 { get; set; }

        int document_id { get; set; }

        /// <summary>
        /// The address is split into three lines plus separate city, state, province, zip and
        /// country fields.
        /// </summary>
        string manufacturer_address_line_1 { get; set; }

        string manufacturer_address_line_2 { get; set; }

        string manufacturer_address_line_3 { get; set; }

        string manufacturer_city { get; set; }

        string manufacturer_country { get; set; }

        /// <summary>
        /// The emergency phone sits with the manufacturer fields and also has its own DataFieldType
        /// member.
        /// </summary>
        string manufacturer_emergency_phone { get; set; }

        string manufacturer_name { get; set; }

        string manufacturer_province { get; set; }

        string manufacturer_state { get; set; }

        string manufacturer_zip { get; set; }

        string name { get; set; }

        string product_code { get; set; }

        string synonyms { get; set; }

        string unna { get; set; }

        string upc_code { get; set; }
    }
}
