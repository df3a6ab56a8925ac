/*
 * Handles sign-in, domain checks, user lookup and session end against the server's auth and users
 * paths. ValidateDomain and ValidateUser read the Domain, Username, CompanyGuid and
 * EmployeeUsername state inherited from BaseService and fill it in when needed. ValidateUser
 * obtains a token, then uses its api_id and api_key to fetch the user and their role, and
 * publishes the result to UserPermissions.CurrentUser. The methods that take credentials write
 * them onto the shared ServiceClient, so later calls on the instance reuse them.
 */
using Microsoft.AppCenter.Crashes;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Domain;
using EvveDor.Mobile.Models.Users;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.Permissions.Document;
using System;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class UserService : BaseService
    {
        #region Properties

        /// <summary>
        /// Holds the last reply from ValidateDomain so callers can read it again later.
        /// </summary>
        public DomainSSOResponse DomainResult { get; set; }
        #endregion

        #region Constructor

        public UserService() => ServiceClient = new ServiceClient();
        #endregion

        #region Public Methods

        /// <summary>
        /// Sends a DELETE to "auth/" with the given credentials. The raw HttpWebResponse is
        /// returned for the caller to inspect.
        /// </summary>
        public async Task<HttpWebResponse> EndUserSession(string apiId, string apiKey)
        {
            var methodPath = "auth/";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            var response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, null, true, "DELETE", "eBinder App"));

            return response;
        }

        public async Task<Models.User> GetMe(string apiId, string apiKey)
        {
            var methodPath = "users/me";

            Models.User response = null;

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            response = await Task.Run(() => ServiceClient.MakeRequest<Models.User>(methodPath, null, true, "GET", "eBinder App"));
            return response;
        }

        public async Task<Models.User> GetUser(int id, string apiId, string apiKey)
        {
            // The id is placed straight into the path, for example id 7 gives "users/7".
            var methodPath = $"users/{id}";

            Models.User response = null;
            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            response = await Task.Run(() => ServiceClient.MakeRequest<Models.User>(methodPath, null, true, "GET", "eBinder App"));
            return response;
        }

        public async Task<DomainSSOResponse> ValidateDomain(string domain)
        {
            // The domain argument is used only when no Domain is stored yet. Once a Domain is set,
            // later calls ignore the argument and validate the stored value.
            if (string.IsNullOrEmpty(Domain))
            {
                await SetEnvironmentAndDomain(domain);
            }

            DomainRequest domainRequest = new DomainRequest(Domain);

            DomainResult = await Task.Run(() => DomainResult = ServiceClient.MakeRequest<DomainSSOResponse>("auth/domain", domainRequest, false, "POST", "eBinder App"));
            return DomainResult;
        }

        /// <summary>
        /// usernameSet controls setup. If it is false, environment state is built either from
        /// companyGuid (with url) or from the username. If it is true, only Username is stored, so
        /// the domain and company state must already be in place from an earlier call.
        /// </summary>
        public async Task<Models.Token> ValidateUser(string username, string password, string companyGuid = null, string url = "", bool usernameSet = false)
        {
            var methodPath = "auth";

            Models.Token response = null;

            if (!usernameSet)
            {
                if (!string.IsNullOrEmpty(companyGuid))
                {
                    await SetCompanyGuidAndEnviroment(companyGuid, url);
                }
                else
                {
                    await SetEnvironmentandUsername(username);
                }
            }
            else
            {
                Username = username;
            }

            // The request takes username, company_guid and domain from inherited state, not from
            // the arguments. A null or empty EmployeeUsername is sent as an empty string.
            var parameters = new
            {
                password,
                username = Username,
                employee_username = !string.IsNullOrEmpty(EmployeeUsername) ? EmployeeUsername : "",
                company_guid = CompanyGuid,
                domain = Domain
            };

            response = await Task.Run(() => ServiceClient.MakeRequest<Models.Token>(methodPath, parameters, false, "POST", "eBinder App"));

            CurrentUser = new Models.Users.User();
            CurrentUser.Me = new Models.User();
            CurrentUser.UserRole = new Role();

            RolesService rolesService = new RolesService();

            CurrentUser.ApiId = response.api_id;
            CurrentUser.ApiKey = response.api_key;

            // GetMe writes the new token's credentials onto the shared client. Requests made on
            // this instance afterward run as the signed-in user.
            CurrentUser.Me = await GetMe(response.api_id, response.api_key);
            // CUID holds the user id only for sign-ins without a company GUID. For example, no
            // companyGuid and Me.id 42 gives CUID 42. Any non-empty companyGuid gives 0.
            response.CUID = string.IsNullOrEmpty(companyGuid) ? CurrentUser.Me.id : 0;

            CurrentUser.UserRole = await rolesService.GetRole(CurrentUser.Me.role_id, response.api_id, response.api_key);
            CurrentUser.IsViewer = CurrentUser.UserRole.type == Role.RoleType.Viewer;

            // The user is published globally before the document access check, so permission
            // checks elsewhere see this user even when access is refused below.
            UserPermissions.CurrentUser = CurrentUser;

            var documents = new Permissions.Document.Documents(CurrentUser.UserRole.permissions);

            // When access is missing, the token is still returned with Message filled in. Callers
            // must check Message to detect the refusal. Administrators and account administrators
            // get the longer text that points to role setup.
            if (!documents.Access())
            {
                response.Message = CurrentUser.UserRole.type == Role.RoleType.Administrator
                                            ||
                                   CurrentUser.UserRole.type == Role.RoleType.AccountAdministrator
                                             ? "Sorry, you do not have access to the ebinder, Please contact your Account Administrator or go to Manage Roles under setup in the websites and update your ebinder options."
                                             : "Sorry, you do not have access to the ebinder, Please contact your Account Administrator for assistance.";
            }

            return response;
        }
        #endregion
    }
}
