/*
 * Checks how BaseService reads sign-in input: a username starting with "@@" carries the
 * environment, the employee and the user, and a company link with no environment prefix selects
 * the live server. Both tests change the process-wide MyEnvironment.Environment, so they run in
 * the App collection.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.WebServices;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    [Collection("App")]
    public class BaseServiceTests
    {
        [Fact]
        public async Task UsernameCarriesTheEnvironmentAndTheEmployee()
        {
            var service = new BaseService();

            // The three bar-separated parts after "@@" map, in order, to the environment,
            // EmployeeUsername and Username.
            await service.SetEnvironmentandUsername("@@staging1|clerk|ann@example.com");

            Assert.Equal(MyEnvironment.Staging1URLV2, MyEnvironment.Environment);
            Assert.Equal("clerk", service.EmployeeUsername);
            Assert.Equal("ann@example.com", service.Username);
        }

        [Fact]
        public async Task CompanyLinkWithoutPrefixIsLive()
        {
            var service = new BaseService();

            await service.SetCompanyGuidAndEnviroment("c0ffee", "https://viewer.production.example/company/c0ffee");

            Assert.Equal(MyEnvironment.LiveURLV2, MyEnvironment.Environment);
            Assert.Equal("c0ffee", service.CompanyGuid);
        }
    }
}
