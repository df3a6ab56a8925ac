/*
 * Runs the app's UserService sign-in against a local API server that each test instance starts and
 * points the service client at through an environment variable.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using EvveDorApi;
using EvveDor.Mobile.Permissions;
using EvveDor.Mobile.WebServices;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// Sign-in through the app's UserService against the API stand-in.
    /// </summary>
    [Collection("App")]
    public class UserServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own server, which
        /// Dispose stops.
        /// </summary>
        readonly ApiServer api = ApiServer.Start();

        public UserServiceTests()
        {
            Environment.SetEnvironmentVariable(ServiceClient.ServerAddressVariable, api.BaseUrl);
        }

        public void Dispose()
        {
            // Clearing the variable keeps later tests from reaching this server after it stops.
            Environment.SetEnvironmentVariable(ServiceClient.ServerAddressVariable, null);
            api.Dispose();
        }

        [Fact]
        public async Task SignInStoresTheUserAndTheRole()
        {
            var token = await new UserService().ValidateUser("manager", "Passw0rd!");

            Assert.False(string.IsNullOrEmpty(token.api_key));
            Assert.Equal(103, token.CUID);
            // CurrentUser is shared static state; the App collection keeps these tests from
            // running in parallel with others using it.
            Assert.Equal(103, UserPermissions.CurrentUser.Me.id);
            Assert.NotEmpty(UserPermissions.CurrentUser.UserRole.permissions);
            Assert.Null(token.Message);
        }

        [Fact]
        public async Task WrongPasswordIsRefusedAndUserWithoutEbinderGetsTheMessage()
        {
            // A refused password surfaces as a WebException holding the 401 response, not as a
            // token with a message.
            var error = await Assert.ThrowsAsync<WebException>(() => new UserService().ValidateUser("manager", "wrong"));
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)error.Response).StatusCode);

            var token = await new UserService().ValidateUser("searchonly", "Passw0rd!");
            Assert.StartsWith("Sorry, you do not have access to the ebinder", token.Message);
        }
    }
}
