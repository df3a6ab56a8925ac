/*
 * Decides what a user may do from search: access it, see the alternate option, assign to locations
 * or ebinders, and follow queue rules. Permission checks use the list given at construction. The
 * queue rules read flags from a QueueRoleCustomSettings object and treat a null object as every
 * flag off.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Queue.Settings;

namespace EvveDor.Mobile.Permissions.EvveDorSearch
{
    public class EvveDorSearchPermission : UserPermissions
    {
        public enum EvveDorSearch
        {
            Access90 = 313,
            AssignToLocations90 = 543,
            AssignToEbinder90 = 542,
        }

        public enum ViewerEvveDorsearch
        {
            ShowEvveDorSearchAlternateOption90 = 324
        }
        public EvveDorSearchPermission(IEnumerable<int> permissions) : base(permissions) { }
        public bool Access()
        {
            return HasPermission((int)EvveDorSearch.Access90);
        }

        public bool ShowEvveDorSearchAlternateOption()
        {
            return HasPermission((int)ViewerEvveDorsearch.ShowEvveDorSearchAlternateOption90);
        }

        /// <summary>
        /// True when permission 542 is held or when the option is SubmitDocuments, so that option
        /// grants this even without 542; CanSubmitToEbinder, by contrast, checks only the option.
        /// </summary>
        public bool AddToEbinder(Settings.Settings.AddDocumentsOptions option)
        {
            return HasPermission((int)EvveDorSearch.AssignToEbinder90) || option == Settings.Settings.AddDocumentsOptions.SubmitDocuments;
        }

        public bool AddToLocation()
        {
            return HasPermission((int)EvveDorSearch.AssignToLocations90);
        }

        /// <summary>
        /// This and the next two settings readers return false on null settings instead of
        /// throwing.
        /// </summary>
        public bool RequiresApproval(QueueRoleCustomSettings settings)
        {
            if (settings == null)
            {
                return false;
            }
            return settings.subject_to_approval;
        }

        public bool DisplayViewerInformation(QueueRoleCustomSettings settings)
        {
            if (settings == null)
            {
                return false;
            }
            return settings.show_details_when_adding_to_queue;
        }

        public bool RequireNameEmail(QueueRoleCustomSettings settings)
        {
            if (settings == null)
            {
                return false;
            }
            return settings.name_email_required;
        }

        public bool CanSubmitToEbinder(Settings.Settings.AddDocumentsOptions option)
        {
            return option == Settings.Settings.AddDocumentsOptions.SubmitDocuments;
        }
    }
}
