/*
 * Starts the app on the phone host and reads its screen dump, checking that a fresh start shows
 * the sign-in activity and field, and that signing in reaches the drawer activity.
 */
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

            // SignIn returns the new screen dump, so the checks below look at the screen after
            // sign-in.
            screen = PhoneSteps.SignIn(phone);

            Assert.Contains("== NavigationDrawerActivity", screen);
            Assert.Contains("Northwind Chemical Co.", screen);
        }
    }
}
