using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class PasswordService : BaseService
    {
        public PasswordService() => ServiceClient = new ServiceClient();

        /// <summary>
        /// Asks the server to send the user a link to reset the password.
        /// </summary>
        public async Task<HttpWebResponse> RequestPasswordReset(string username)
        {
            var methodPath = "auth/password_reset";

            await SetEnvironmentandUsername(username);

            var parameters = new
            {
                username = Username,
                employee_username = !string.IsNullOrEmpty(EmployeeUsername) ? EmployeeUsername : ""
            };

            return await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, false, "POST", "eBinder App"));
        }

        /// <summary>
        /// Changes the user's password (Models.Password); a weak one is refused with the PasswordHelper error codes.
        /// </summary>
        public async Task<HttpWebResponse> ChangePassword(string username, string currentPassword, string newPassword)
        {
            var methodPath = "auth/password";

            await SetEnvironmentandUsername(username);

            var parameters = new Models.Password
            {
                Username = Username,
                CurrentPassword = currentPassword,
                NewPassword = newPassword
            };

            return await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, false, "PUT", "eBinder App"));
        }
    }
}
