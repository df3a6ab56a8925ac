/*
 * Exposes the current user's API id, key and user id, reading UserPermissions.CurrentUser on every
 * access instead of storing them.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Permissions;

namespace EvveDor.Mobile.Factories
{
    public class TokenFactory : IToken
    {
		public string ApiId
		{
			get {
                return UserPermissions.CurrentUser.ApiId;
			}
		}

		public string ApiKey
		{
			get {
                return UserPermissions.CurrentUser.ApiKey;
			}
		}

		public int CUID
		{
			get {
                return UserPermissions.CurrentUser.Me.id;
			}
		}
    }
}
