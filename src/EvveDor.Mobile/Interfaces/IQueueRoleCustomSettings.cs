/*
 * Shape of per-role queue settings as seven boolean flags covering queueing of requests, uploads,
 * searches and location requests, approval, showing details when adding, and whether name and
 * email are required.
 */
namespace EvveDor.Mobile.Interfaces
{
    public interface IQueueRoleCustomSettings
    {
        bool location_requests_to_queue { get; set; }

        bool name_email_required { get; set; }

        bool requests_to_queue { get; set; }

        bool search_adds_to_queue { get; set; }

        bool show_details_when_adding_to_queue { get; set; }

        bool subject_to_approval { get; set; }

        bool uploads_to_queue { get; set; }
    }
}
