/*
 * Shape of a user-defined label: ID, name and description.
 */
namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    public interface IUserDefinedLabel
    {
        string description { get; set; }

        int id { get; set; }

        string name { get; set; }
    }
}
