/*
 * Base class holding a permission ID list and an optional settings list, which it checks with LINQ
 * membership and intersection. CurrentUser, ApiId and ApiKey are static, so every subclass
 * instance sees the same current user. Assigning CurrentUser changes the answers of role-based and
 * header-based checks everywhere.
 */
using System.Collections.Generic;
using System.Linq;
using EvveDor.Mobile.Models.Users;

namespace EvveDor.Mobile.Permissions
{
    public class UserPermissions
    {
        /// <summary>
        /// Starts as a default-constructed User instead of a null reference.
        /// </summary>
        public static User CurrentUser
        {
            get; set;
        } = new User();
        private readonly IEnumerable<int> CurrentUserPermissions;
        private readonly IEnumerable<int> CurrentUserSettings;

        public static string ApiId { get; set; }
        public static string ApiKey { get; set; }

        public UserPermissions(IEnumerable<int> permissions)
        {
            CurrentUserPermissions = permissions;
        }

        public UserPermissions(IEnumerable<int> permissions, IEnumerable<int> settings)
        {
            CurrentUserPermissions = permissions;
            CurrentUserSettings = settings;
        }

        public bool HasPermission(int permission) => CurrentUserPermissions.Contains(permission);
        /// <summary>
        /// True when any ID in the argument is held; an empty argument gives false.
        /// </summary>
        public bool HasAtLeastOnePermission(IEnumerable<int> permissions) => CurrentUserPermissions.Intersect(permissions).Count() > 0;
        public bool HasAllPermissions(IEnumerable<int> permissions) => CurrentUserPermissions.Intersect(permissions).Count() == permissions.Count();
        /// <summary>
        /// Settings checks need the two-argument constructor; with the one-argument form
        /// CurrentUserSettings is null and LINQ throws ArgumentNullException.
        /// </summary>
        public bool HasSetting(int setting) => CurrentUserSettings.Contains(setting);
        public bool HasAtLeastOneSetting(IEnumerable<int> settings) => CurrentUserSettings.Intersect(settings).Count() > 0;
        public bool HasAllSettings(IEnumerable<int> settings) => CurrentUserSettings.Intersect(settings).Count() == settings.Count();
        /// <summary>
        /// Returns true at the first header setting whose id matches and whose assigned equals
        /// true; no match, or an empty header, gives false.
        /// </summary>
        public static bool IsHeaderOptionAssigned(Indexing.DocumentSummary.ProductSummarySettings90 id)
        {
            foreach (Models.Settings setting in CurrentUser.DocumentHeader)
            {
                if (setting.id == (int)id && setting.assigned == true)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
