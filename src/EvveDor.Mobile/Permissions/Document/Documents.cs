/*
 * Maps document access and search-category permission IDs to boolean checks over the permission
 * list given at construction. Most checks are a single HasPermission lookup. CanViewDocument also
 * reads the role of the static CurrentUser, so its answer depends both on this instance's list and
 * on whoever is set as the current user.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Queue;

namespace EvveDor.Mobile.Permissions.Document
{
    public class Documents : UserPermissions
    {
        public enum Document
        {
            Access90 = 101,
            ViewProductColumn90 = 196,
            ViewCASColumn90 = 196
        }

        public enum DocumentSearchCategory
        {
            SearchCategoryManufacturer = 531,
            SearchCategoryProductName = 532,
            SearchCategoryProductCode = 533,
            SearchCategoryCustomField1 = 538,
            SearchCategoryCustomField2 = 539
        }

        /// <summary>
        /// Filter IDs shared with AdvancedSearch, which casts these same members instead of
        /// defining its own.
        /// </summary>
        public enum DocumentSearchFilter
        {
            FilterGroups = 124,
            FilterProductStatusInLocation = 130
        }

        public Documents(IEnumerable<int> permissions) : base(permissions) { }

        /// <summary>
        /// Checks ID 101 in this instance's list; CanViewDocument builds on it.
        /// </summary>
        public bool Access()
        {
            return HasPermission((int)Document.Access90);
        }

        public bool CanViewDocument
        {
            get
            {
                // Only these four roles are gated by Access (ID 101). Any other role type returns
                // true without consulting the permission list. For example, a Manager without 101
                // gets false, while a role outside these four gets true.
                if (CurrentUser.UserRole.type == Models.Role.RoleType.Viewer ||
                    CurrentUser.UserRole.type == Models.Role.RoleType.AccountAdministrator ||
                    CurrentUser.UserRole.type == Models.Role.RoleType.Administrator ||
                    CurrentUser.UserRole.type == Models.Role.RoleType.Manager)
                {
                    if (!Access())
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool CanViewProductNameCateogry()
        {
            return HasPermission((int)DocumentSearchCategory.SearchCategoryProductName);
        }

        public bool CanViewProductCodeCategory()
        {
            return HasPermission((int)DocumentSearchCategory.SearchCategoryProductCode);
        }

        public bool CanViewManufacturerCategory()
        {
            return HasPermission((int)DocumentSearchCategory.SearchCategoryManufacturer);
        }

        public bool CanViewCustomOneCategory()
        {
            return HasPermission((int)DocumentSearchCategory.SearchCategoryCustomField1);
        }

        public bool CanViewCustomTwoCategory()
        {
            return HasPermission((int)DocumentSearchCategory.SearchCategoryCustomField2);
        }
    }
}
