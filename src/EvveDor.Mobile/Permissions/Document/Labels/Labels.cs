/*
 * Checks whether the supplied permission IDs include the label access permission, ID 282, through
 * HasPermission.
 */
using System.Collections.Generic;

namespace EvveDor.Mobile.Permissions.Document.Labels
{
    public class Labels : UserPermissions
    {
        public enum Label
        {
            Access = 282
        }

        public Labels(IEnumerable<int> permissions) : base(permissions) { }

        public bool Access()
        {
            return HasPermission((int)Label.Access);
        }
    }
}
