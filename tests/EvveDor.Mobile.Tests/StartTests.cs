using AndroidHost;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// The program's start under the phone host.
    /// </summary>
    [Collection("App")]
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTheSignInScreenAndSignInOpensTheDrawer()
        {
            using var phone = Phone.Start();

            var screen = phone.Screen();
            Assert.Contains("== HomeActivity", screen);
            Assert.Contains("usernameLogin", screen);

            phone.Do("tap usernameLogin");
            phone.Do("type username manager");
            phone.Do("type password Passw0rd!");
            screen = phone.Do("tap loginBtn");

            Assert.Contains("== NavigationDrawerActivity", screen);
            Assert.Contains("Northwind Chemical Co.", screen);
        }
    }
}
