/*
 * Drives the app's sign-in flows and navigation drawer the way a user would, from a fresh start
 * through each screen. Every test starts a Phone, sends it text commands and asserts on the
 * returned screen dump, which lists the activity name, views, toasts and dialogs. Tests also read
 * or change the API server's JSON store under its Gate lock, both to force an answer from the
 * server and to check what it recorded. The App collection makes xUnit run these tests one at a
 * time, which matters because one test sets a process-wide environment variable and another sets
 * the static ConnectivityManager.Offline flag.
 */
using System;
using System.IO;
using System.Linq;
using AndroidHost;
using EvveDorApi;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvveDor.Mobile.Tests.PhoneSteps;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// The sign-in jobs and the drawer, driven from the program's start as a user drives them.
    /// </summary>
    [Collection("App")]
    public class SignInJobTests
    {
        /// <summary>
        /// Finds a user in the store by username; First throws if no user has that name. Callers
        /// hold Store.Gate while they read or change the returned object.
        /// </summary>
        static JObject UserNamed(ApiServer api, string username) =>
            api.Store.Users.OfType<JObject>().First(u => (string)u["username"] == username);

        [Fact]
        public void FirstStartShowsTheWaysIn()
        {
            // A fresh phone has no stored session, so the start screen offers four ways to sign
            // in.
            using var phone = Phone.Start();

            var screen = phone.Screen();
            Assert.Contains("== HomeActivity", screen);
            foreach (var way in new[] { "loginBtn", "usernameLogin", "urlLogin", "qrCodeLogin" })
                Assert.Contains(way, screen);

            // The info link opens a dialog, which must be dismissed before the buttons underneath
            // respond.
            screen = phone.Do("tap whatsCompanyLink");
            Assert.Contains("The Company Link is a URL that grants access", screen);
            phone.Do("dialog positive");

            Assert.Contains("== LoginActivity", phone.Do("tap usernameLogin"));
            phone.Do("back");
            Assert.Contains("== CompanyLinkActivity", phone.Do("tap urlLogin"));
        }

        [Fact]
        public void SignInByDomain()
        {
            using var phone = Phone.Start();
            phone.Do("tap loginBtn");

            // Submitting an empty domain keeps DomainActivity open and shows a toast instead of
            // calling the server.
            var screen = phone.Do("enter domainNameTxt");
            Assert.Contains("== DomainActivity", screen);
            Assert.Contains("toast: Username and Password Fields cannot be empty.", screen);

            phone.Do("type domainNameTxt acme");
            screen = phone.Do("tap nextButton");
            Assert.Contains("== DomainActivity", screen);
            Assert.Contains("toast: Domain failed to validate.", screen);

            // A domain that signs in on its own SSO page opens that page.
            lock (phone.Api.Store.Gate)
                phone.Api.Store.Company["sso_redirect"] = "https://sso.northwind.example/login";
            phone.Do("type domainNameTxt northwind");
            Assert.Contains("browser: https://sso.northwind.example/login", phone.Do("tap nextButton"));
            lock (phone.Api.Store.Gate)
                phone.Api.Store.Company["sso_redirect"] = null;

            phone.Do("type domainNameTxt northwind");
            screen = phone.Do("tap nextButton");
            Assert.Contains("== LoginActivity", screen);
            Assert.Contains("username EditText", screen);
            Assert.Contains("password EditText", screen);
        }

        [Fact]
        public void SignInByUsernameStoresTheSessionAndTheNextStartOpensTheDrawer()
        {
            // The session lookup and preference checks below read this server's store rather than
            // phone.Api, so the phones started inside the try are expected to reach it through
            // EVVEDOR_API_URL. The finally clears the variable so later tests do not inherit it.
            using var api = ApiServer.Start();
            Environment.SetEnvironmentVariable("EVVEDOR_API_URL", api.BaseUrl);
            try
            {
                string dataDirectory;
                using (var phone = Phone.Start())
                {
                    // Saved so that a second phone can start from the same data directory after
                    // this one is disposed.
                    dataDirectory = phone.DataDirectory;

                    // A wrong password leaves LoginActivity open with an error dialog; only the
                    // password is retyped afterwards, and the username stays filled in.
                    var screen = SignIn(phone, "adam", "wrong");
                    Assert.Contains("== LoginActivity", screen);
                    Assert.Contains("The username or password is incorrect.", screen);
                    phone.Do("dialog positive");

                    phone.Do("type password Passw0rd!");
                    // The first sign-in on the phone opens the tutorial; SKIP leads to adam's home page, EvveDor Search.
                    Assert.Contains("== TutorialActivity", phone.Do("tap loginBtn"));
                    screen = phone.Do("tap tutorialSkip");
                    Assert.Contains("== NavigationDrawerActivity \"EvveDor Search\"", screen);
                }

                string apiId;
                lock (api.Store.Gate)
                    apiId = (string)api.Store.Sessions.OfType<JObject>().Single(s => (int)s["user_id"] == 102)["api_id"];
                // Joins the text of every file in shared_prefs, so the checks pass wherever the
                // app stored the api id, key and name.
                var prefs = string.Concat(Directory.GetFiles(Path.Combine(dataDirectory, "shared_prefs")).Select(File.ReadAllText));
                Assert.Contains(apiId, prefs);
                Assert.Contains("APIKEY", prefs);
                Assert.Contains("Brooks", prefs);

                // Reusing the data directory stands in for restarting the app. The stored session
                // sends it straight to the drawer, skipping HomeActivity.
                using (var again = Phone.Start(dataDirectory))
                {
                    var screen = again.Screen();
                    Assert.Contains("== NavigationDrawerActivity \"EvveDor Search\"", screen);
                    Assert.DoesNotContain("HomeActivity", screen);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("EVVEDOR_API_URL", null);
            }
        }

        [Fact]
        public void SignInByCompanyLinkAndForgotPassword()
        {
            using var phone = Phone.Start();

            // Forgot-password needs only a username. The server must record a reset for user 104
            // as well as showing the toast.
            phone.Do("tap usernameLogin");
            phone.Do("tap forgotPassword");
            phone.Do("type UpdatePasswordUsernameTextView viewer");
            var screen = phone.Do("dialog positive");
            Assert.Contains("toast: Update Password request sent.", screen);
            lock (phone.Api.Store.Gate)
                Assert.Contains(phone.Api.Store.PasswordResets.OfType<JObject>(), r => (int)r["user_id"] == 104);
            phone.Do("back");

            phone.Do("tap urlLogin");
            // A link that does not match any account gives an error dialog, not a session.
            phone.Do("type loginURL https://app.example/link/00000000-0000");
            screen = phone.Do("tap loginBtn");
            Assert.Contains("The Company Link does not match an account in the system.", screen);
            phone.Do("dialog positive");
            phone.Do("back");

            // The link's QR code.
            phone.Do("tap qrCodeLogin");
            // Scanning a known link signs in at once, and the new session is marked company_link.
            screen = phone.Do("scan https://app.example/link/7c1f3a52-4b9e-4d21-9a8e-2f5d6c8b1e40");
            Assert.Contains("== TutorialActivity", screen);
            lock (phone.Api.Store.Gate)
                Assert.Contains(phone.Api.Store.Sessions.OfType<JObject>(), s => (int)s["user_id"] == 107 && (bool)s["company_link"]);
        }

        [Fact]
        public void AgreementUpgradeAndSuspendedAnswersShowTheAppsDialogs()
        {
            using var phone = Phone.Start();
            var company = phone.Api.Store.Company;

            // Each server setting is broken for one attempt and then restored, so the following
            // step starts from a normal sign-in.
            lock (phone.Api.Store.Gate) company["subscription"]["agreement_accepted"] = false;
            var screen = SignIn(phone, "manager");
            Assert.Contains("the Subscription Agreement for this service has not been accepted", screen);
            phone.Do("dialog positive");
            lock (phone.Api.Store.Gate) company["subscription"]["agreement_accepted"] = true;

            // A min_app_version of 99.0 is above the app's version, which forces the update
            // dialog. Its negative button opens a market link.
            lock (phone.Api.Store.Gate) company["min_app_version"] = "99.0";
            screen = phone.Do("tap loginBtn");
            Assert.Contains("An update is available for this application.", screen);
            Assert.Contains("negative \"Google Play\"", screen);
            screen = phone.Do("dialog negative");
            Assert.Contains("market://details?id=", screen);
            lock (phone.Api.Store.Gate) company["min_app_version"] = "1.0.0";

            phone.Do("type username suspended");
            screen = phone.Do("tap loginBtn");
            Assert.Contains("Access to your account has been temporarily suspended.", screen);
            screen = phone.Do("dialog positive");
            Assert.Contains("== LoginActivity", screen);

            // Suspended while signed in: the next request's answer signs the user out.
            phone.Do("type username manager");
            phone.Do("tap loginBtn");
            phone.Do("tap tutorialSkip");
            // Suspending the user only in the store shows nothing until the app makes another
            // request. Opening drawer item 0 makes that request, and the suspended answer leads
            // back to HomeActivity.
            lock (phone.Api.Store.Gate) UserNamed(phone.Api, "manager")["status"] = "suspended";
            phone.Do("menu home");
            screen = phone.Do("tap MenuContent 0");
            Assert.Contains("Access to your account has been temporarily suspended.", screen);
            screen = phone.Do("dialog positive");
            Assert.Contains("== HomeActivity", screen);
        }

        [Fact]
        public void AccountAdministratorAcceptsOrDeclinesTheSubscriptionAgreement()
        {
            using var phone = Phone.Start();
            var subscription = phone.Api.Store.Company["subscription"];
            lock (phone.Api.Store.Gate) subscription["agreement_accepted"] = false;

            // For admin, an unaccepted agreement shows ACCEPT and decline choices instead of the
            // plain error dialog other users get.
            var screen = SignIn(phone, "admin");
            Assert.Contains("accept TextView \"ACCEPT\"", screen);
            // Declining returns to DomainActivity and leaves agreement_accepted false in the
            // store.
            screen = phone.Do("tap decline");
            Assert.Contains("== DomainActivity", screen);
            Assert.Contains("toast: The Subscription Agreement must be accepted before signing in.", screen);
            lock (phone.Api.Store.Gate) Assert.False((bool)subscription["agreement_accepted"]);

            phone.Do("back");
            SignIn(phone, "admin");
            // Accepting sets the flag on the server and records who accepted it, expected to be
            // 101 after admin's tap.
            screen = phone.Do("tap accept");
            Assert.Contains("== TutorialActivity", screen);
            lock (phone.Api.Store.Gate)
            {
                Assert.True((bool)subscription["agreement_accepted"]);
                Assert.Equal(101, (int)subscription["accepted_by"]);
            }
        }

        [Fact]
        public void NewHireChangesThePasswordBeforeSigningIn()
        {
            using var phone = Phone.Start();

            // newhire must change the password, so signing in opens a form with a re-enter field
            // instead of the tutorial.
            var screen = SignIn(phone, "newhire", "Welcome1!");
            Assert.Contains("reEnterPassword EditText", screen);
            phone.Do("type currentPassword Welcome1!");
            // "welcome" has 7 characters and no uppercase letter. It fails the 8-32 length rule
            // and the uppercase rule, but it does contain lowercase letters, so that rule's row is
            // absent.
            phone.Do("type newPassword welcome");
            phone.Do("type reEnterPassword welcome");
            screen = phone.Do("tap save");
            Assert.Contains("tvEightCharacter TextView \"- Between 8-32 characters.\"", screen);
            Assert.Contains("tvOneUpperCase TextView", screen);
            Assert.DoesNotContain("tvOneLowerCase", screen);
            phone.Do("dialog positive");

            // A new password equal to the current one is refused even though it meets every format
            // rule.
            phone.Do("type newPassword Welcome1!");
            phone.Do("type reEnterPassword Welcome1!");
            screen = phone.Do("tap save");
            Assert.Contains("Password Error", screen);
            Assert.Contains("The new password must differ from the current one.", screen);
            phone.Do("dialog positive");

            // Better#Pass9 has 12 characters with upper, lower, digit and symbol. Saving it
            // updates the stored password, clears must_change_password and creates a session for
            // user 108.
            phone.Do("type newPassword Better#Pass9");
            phone.Do("type reEnterPassword Better#Pass9");
            screen = phone.Do("tap save");
            Assert.Contains("== TutorialActivity", screen);
            lock (phone.Api.Store.Gate)
            {
                var user = UserNamed(phone.Api, "newhire");
                Assert.Equal("Better#Pass9", (string)user["password"]);
                Assert.False((bool)user["must_change_password"]);
                Assert.Contains(phone.Api.Store.Sessions.OfType<JObject>(), s => (int)s["user_id"] == 108);
            }
        }

        [Fact]
        public void TutorialSwipesSkipsAndFinishesIntoTheDrawer()
        {
            using var phone = Phone.Start();

            // The first sign-in on the phone opens the tutorial.
            var screen = SignIn(phone, skipTutorial: false);
            // Swiping page 0 left moves to page 1, which shows tutorialPager2.
            Assert.Contains("page 0 of 5", screen);
            screen = phone.Do("swipe tutorialproductclassespager 0 left");
            Assert.Contains("page 1 of 5", screen);
            Assert.Contains("image tutorialPager2", screen);
            screen = phone.Do("tap tutorialSkip");
            Assert.Contains("== NavigationDrawerActivity", screen);

            // A later sign-in opens the drawer.
            phone.Do("menu home");
            // Item 3 is Settings in the manager's drawer, where the logout button is.
            phone.Do("tap MenuContent 3");
            phone.Do("tap logout_button");
            Assert.Contains("== HomeActivity", phone.Do("dialog positive"));
            // This phone has already shown the tutorial, so this sign-in goes straight to the
            // drawer even with skipTutorial false.
            Assert.Contains("== NavigationDrawerActivity", SignIn(phone, skipTutorial: false));

            phone.Do("start TutorialActivity");
            // Four left swipes, from pages 0 through 3, reach page 4, the last of 5. There SKIP is
            // hidden and tutorialNavigate finishes into the drawer.
            for (int page = 0; page < 4; page++)
                screen = phone.Do("swipe tutorialproductclassespager " + page + " left");
            Assert.Contains("page 4 of 5", screen);
            Assert.DoesNotContain("tutorialSkip", screen);
            screen = phone.Do("tap tutorialNavigate");
            Assert.Contains("== NavigationDrawerActivity", screen);
        }

        [Fact]
        public void DrawerShowsTheRolesItemsOpensEachAndRefusesOfflineOrWithoutPermission()
        {
            using (var viewer = Phone.Start())
            {
                SignIn(viewer, "viewer");
                var drawer = viewer.Do("menu home");
                Assert.Contains("navBarTitle TextView \"Help\"", drawer);
                Assert.Contains("navImg ImageView image icon_help", drawer);
                // The viewer's drawer has Help but not Feedback, which the manager's drawer has at
                // index 5.
                Assert.DoesNotContain("\"Feedback\"", drawer);
            }

            using var phone = Phone.Start();
            SignIn(phone, "manager");
            var titles = new[] { "eBinder", "EvveDor Search", "Containers", "Settings", "Help", "Feedback" };
            // Opens items from last to first, so the loop ends on item 0, eBinder. The offline
            // check below relies on eBinder still being the open screen. Each open also closes the
            // drawer, so the menu is reopened every time.
            for (int i = titles.Length - 1; i >= 0; i--)
            {
                phone.Do("menu home");
                var screen = phone.Do("tap MenuContent " + i);
                Assert.Contains("== NavigationDrawerActivity \"" + titles[i] + "\"", screen);
                Assert.DoesNotContain("MenuContent", screen);
            }

            // Offline is static, so it is reset in finally so that other tests do not run offline.
            Android.Net.ConnectivityManager.Offline = true;
            try
            {
                phone.Do("menu home");
                var screen = phone.Do("tap MenuContent 2");
                Assert.Contains("toast: This option is not available while you are offline.", screen);
                Assert.Contains("== NavigationDrawerActivity \"eBinder\"", screen);
            }
            finally
            {
                Android.Net.ConnectivityManager.Offline = false;
            }

            lock (phone.Api.Store.Gate)
            {
                var role = phone.Api.Store.Roles.OfType<JObject>().Single(r => (int)r["id"] == 3);
                // Rebuilds role 3's permission array without 313. The next tap on item 1 is then
                // expected to be refused with a toast.
                role["permissions"] = new JArray(((JArray)role["permissions"]).Where(p => (int)p != 313));
            }
            var refused = phone.Do("tap MenuContent 1");
            Assert.Contains("toast: You do not have access to this feature.", refused);
        }
    }
}
