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
    }
}
