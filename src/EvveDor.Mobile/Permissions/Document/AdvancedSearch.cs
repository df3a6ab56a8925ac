/*
 * Answers whether the held permission IDs allow advanced document search filtering by group (124)
 * or by product status in location (130), reusing the IDs from Documents.DocumentSearchFilter.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Queue;

namespace EvveDor.Mobile.Permissions.Document
{
    public class AdvancedSearch : UserPermissions
    {
        public AdvancedSearch(IEnumerable<int> permissions) : base(permissions) { }

        public bool ByGroup()
        {
            return HasPermission((int)Documents.DocumentSearchFilter.FilterGroups);
        }

        public bool ByStatus()
        {
            return HasPermission((int)Documents.DocumentSearchFilter.FilterProductStatusInLocation);
        }
    }
}
