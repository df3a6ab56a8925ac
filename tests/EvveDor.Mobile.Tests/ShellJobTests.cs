/*
 * Drives the signed-in app through its drawer pages on a simulated phone and checks both the
 * screen text and a fake API server's store. Phone.Do sends a command and returns the resulting
 * screen as text, which the tests search for activity headers, toasts, dialogs and switch lines.
 * Open always reopens the drawer before tapping a row. The tests pass row 3 for Settings, 4 for
 * Help, 5 for Feedback and 0 for eBinder. Each access to the server store takes its Gate lock,
 * because the server changes the store from its own threads. Local repositories are reached
 * through the App statics, so the settings and update tests read the device state directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AndroidHost;
using EvveDor.Mobile.SydneyAndroid;
using EvveDorApi;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvveDor.Mobile.Tests.PhoneSteps;
using Document = EvveDor.Mobile.Models.Documents.Document;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// The drawer's shell pages after signing in: Settings, Help, Feedback, logging out, the background
    /// update the alarm starts and the in-app alert.
    /// </summary>
    [Collection("App")]
    public class ShellJobTests
    {
        /// <summary>
        /// The user id that saved documents, feedback, sessions and dismissals are checked against
        /// after the default SignIn.
        /// </summary>
        const int ManagerId = 103;

        /// <summary>
        /// Returns the screen after the tap. Opening the drawer first means this works from any
        /// page.
        /// </summary>
        static string Open(Phone phone, int drawerRow)
        {
            phone.Do("menu home");
            return phone.Do("tap MenuContent " + drawerRow);
        }

        /// <summary>
        /// Finds the first dump line for the switch, whose text carries its checked state. First
        /// throws if the switch is not on screen.
        /// </summary>
        static string Switch(string screen, string id) => screen.Split('\n').First(l => l.Contains(id + " SwitchCompat"));

        /// <summary>
        /// Polls every 50 ms for up to 15 s and returns quietly on timeout, so a condition that
        /// never comes true shows up as a failed assert afterwards.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            var end = DateTime.UtcNow.AddSeconds(15);
            while (!condition() && DateTime.UtcNow < end) Thread.Sleep(50);
        }

        [Fact]
        public void SettingsShowsTheAccountKeepsItsSwitchesDeletesSavedContentAndOpensItsLinks()
        {
            // This test starts its own server and points the app at it through the variable, so
            // all three phone starts below talk to the same store.
            using var api = ApiServer.Start();
            Environment.SetEnvironmentVariable("EVVEDOR_API_URL", api.BaseUrl);
            try
            {
                // A unique data directory lets the second phone start reuse exactly the files the
                // first one wrote.
                var data = Path.Combine(Path.GetTempPath(), "evvedor-settings-" + Guid.NewGuid().ToString("N"));
                string wifiBefore, notifyBefore;
                using (var phone = Phone.Start(data))
                {
                    SignIn(phone);
                    var screen = Open(phone, 3);
                    Assert.Contains("== NavigationDrawerActivity \"Settings\"", screen);
                    Assert.Contains("userName TextView \"Morgan Chen\"", screen);
                    Assert.Contains("companyName TextView \"Northwind Chemical Co.\"", screen);
                    Assert.Contains("text_app_version TextView \"1.0.0.0\"", screen);
                    // The switch lines are captured before toggling so the restarted app can be
                    // compared with them.
                    wifiBefore = Switch(screen, "DownloadOnWifi");
                    notifyBefore = Switch(screen, "notificationSwitch");
                    phone.Do("check DownloadOnWifi");
                    Assert.Contains("toast: You will", phone.Do("check notificationSwitch"));

                    // A document saved on the device, and its PDF.
                    App.DocumentsRepository.SaveUserDocumentsAsync(ManagerId, new List<Document> { new Document { document_id = 5001, library_id = "LIB-1001", product_name = "Acetone" } }).Wait();
                    // The expected PDF location is files/<user id>/<library id>.pdf under the data
                    // directory. Deleting saved content must remove this file as well as the
                    // database rows.
                    var pdf = Path.Combine(data, "files", ManagerId.ToString(), "LIB-1001.pdf");
                    Directory.CreateDirectory(Path.GetDirectoryName(pdf));
                    File.WriteAllText(pdf, "%PDF-1.4");
                    // Deletion asks for confirmation first, and only the positive button clears
                    // both stores.
                    Assert.Contains("\"Are you sure you want to delete the contents of your eBinder?\"", phone.Do("tap deleteMyContent"));
                    Assert.Contains("toast: Your saved content has been deleted.", phone.Do("dialog positive"));
                    Assert.Empty(App.DocumentsRepository.GetUserDocumentsAsync(ManagerId).Result);
                    Assert.False(File.Exists(pdf));

                    Assert.Contains("browser: https://legal.vendor.example/", phone.Do("tap termsofuse"));
                    Assert.Contains("browser: https://www.vendor.example/privacy/", phone.Do("tap privacypolicy"));
                    Assert.Contains("browser: https://www.vendor.example", phone.Do("tap website"));
                    screen = phone.Do("tap Copyright");
                    Assert.Contains("== CopyrightActivity", screen);
                    Assert.Contains("ListItem TextView \"Zxing .Net Mobile\"", screen);
                    screen = phone.Do("tap softwareNameList 1");
                    Assert.Contains("== CopyrightDetailsActivity \"Sqlite\"", screen);
                    Assert.Contains("url file:///android_asset/SqliteLicense.txt", screen);
                }

                // The app starts again on the same phone: the switches are as the user left them.
                using (var phone = Phone.Start(data))
                {
                    var screen = Open(phone, 3);
                    // Each switch was toggled once, so a differing line proves the new state
                    // survived the restart.
                    Assert.NotEqual(wifiBefore, Switch(screen, "DownloadOnWifi"));
                    Assert.NotEqual(notifyBefore, Switch(screen, "notificationSwitch"));
                }

                // Signed in with the Company Link, Settings leads to it.
                using (var phone = Phone.Start())
                {
                    phone.Do("tap urlLogin");
                    // This phone starts with no data directory and signs in by typing a Company
                    // Link instead of a username.
                    phone.Do("type loginURL 7c1f3a52-4b9e-4d21-9a8e-2f5d6c8b1e40");
                    phone.Do("tap loginBtn");
                    phone.Do("tap tutorialSkip");
                    Open(phone, 3);
                    var screen = phone.Do("tap CompanyLinkLayout");
                    Assert.Contains("== CompanyLinkActivity", screen);
                }
            }
            finally
            {
                // This runs even when an assert fails, so later tests do not inherit this server's
                // address.
                Environment.SetEnvironmentVariable("EVVEDOR_API_URL", null);
            }
        }

        [Fact]
        public void EachHelpTopicOpensItsScreen()
        {
            using var phone = Phone.Start();
            SignIn(phone);
            Assert.Contains("== NavigationDrawerActivity \"Help\"", Open(phone, 4));

            // Maps each Help button id to the activity type and title its page must show.
            var topics = new Dictionary<string, string>
            {
                ["hwDownloadOptions"] = "DownloadOptionsActivity \"Download Options\"",
                ["btnLearnMenu"] = "StorageActivity \"Learn the Menu\"",
                ["btnHowViewDoc"] = "ViewingActivity \"Viewing a Document\"",
                ["btnHowSaveDoc"] = "SavingRemovingDocActivity \"Saving and Removing Documents\"",
                ["btnHowToRegisterContainer"] = "SavingRemovingActivity \"Registering a Container\"",
                ["btnHowSearch"] = "SearchingEbinderActivity \"Searching Your eBinder\"",
                ["btnHowScanToSearch"] = "ScanSearchActivity \"Scanning to Search\"",
                ["btnHowToUpdateInventory"] = "ManagingContainersActivity \"Updating Inventory\"",
                ["btnHowSort"] = "SortingYourEbinder \"Sorting Your eBinder\"",
                ["btnHowCreateSearch"] = "SearchingSDSActivity \"Searching for SDSs\"",
                ["btnHowShare"] = "SharingDocumentsActivity \"Sharing Documents\"",
                ["btnHowSharIndividualDoc"] = "SharingDocumentActivity \"Sharing a Document\"",
                ["btnHowViewInventory"] = "HelpViewInventoryActivity \"Viewing Inventory\"",
                ["btnHowCreateContainer"] = "HelpCreateContainerActivity \"Creating a Container\"",
                ["btnGenerateLabels"] = "GenerateLabelsTopicActivity \"Generating Labels\"",
            };
            foreach (var topic in topics)
            {
                // Each topic is opened and then left with back, which must return to Help, so
                // every tap starts from the same page.
                Assert.Contains("== " + topic.Value, phone.Do("tap " + topic.Key));
                Assert.Contains("== NavigationDrawerActivity \"Help\"", phone.Do("back"));
            }
        }

        [Fact]
        public void FeedbackRefusesAnEmptyMessageAndSendsAWrittenOne()
        {
            using var phone = Phone.Start();
            SignIn(phone);
            Assert.Contains("== NavigationDrawerActivity \"Feedback\"", Open(phone, 5));

            // The blank message is refused on the device, and the server store confirms that
            // nothing was posted.
            Assert.Contains("toast: The Feedback message cannot be blank.", phone.Do("tap btnSubmit"));
            lock (phone.Api.Store.Gate) Assert.Empty(phone.Api.Store.Feedbacks);

            // Category row 2 is expected to reach the server as "Feature Request".
            phone.Do("select selectCategory 2");
            phone.Do("type message The label printer jams");
            Assert.Contains("toast: Thank you for your message. Your feedback has been sent.", phone.Do("tap btnSubmit"));
            lock (phone.Api.Store.Gate)
            {
                // Single also proves that the blank attempt did not send a second record.
                var sent = (JObject)Assert.Single(phone.Api.Store.Feedbacks);
                Assert.Equal("The label printer jams", (string)sent["feedback"]);
                Assert.Equal("Feature Request", (string)sent["category"]);
                Assert.Equal(ManagerId, (int)sent["user_id"]);
            }
        }

        [Fact]
        public void LogOutReturnsToSignInForgetsTheCredentialsAndEndsTheSession()
        {
            using var phone = Phone.Start();
            SignIn(phone);
            string apiId;
            // Single fails if the user has no session or more than one, so apiId names exactly the
            // session that logging out must end.
            lock (phone.Api.Store.Gate) apiId = (string)phone.Api.Store.Sessions.Single(s => (int)s["user_id"] == ManagerId)["api_id"];
            var prefs = Path.Combine(phone.DataDirectory, "shared_prefs", "com.evvedor.eBinder_preferences.txt");
            Assert.Contains(apiId, File.ReadAllText(prefs));
            Open(phone, 3);

            Assert.Contains("\"Are you sure you want to log out of the app?", phone.Do("tap logout_button"));
            var screen = phone.Do("dialog positive");

            Assert.Contains("== HomeActivity", screen);
            // After logout the credential key is gone from the preferences file, and the next
            // assert shows the server dropped the session too.
            Assert.DoesNotContain("APIID", File.ReadAllText(prefs));
            lock (phone.Api.Store.Gate) Assert.DoesNotContain(phone.Api.Store.Sessions, s => (string)s["api_id"] == apiId);
            // Back from the home page closes the app instead of returning to the drawer, so no
            // signed-in page is left on the stack.
            Assert.Contains("== (the app is closed)", phone.Do("back"));
        }

        [Fact]
        public void TheAutoUpdateAlarmRefreshesSavedDocumentsAndSendsTheLocalEvents()
        {
            using var phone = Phone.Start();
            // SignIn's returned screen includes the alarm registration: AutoUpdateService every
            // 7200 s.
            Assert.Contains("alarm set: every 7200 s: AutoUpdateService", SignIn(phone));
            var store = phone.Api.Store;
            // The update run at sign-in has sent its events.
            WaitFor(() => { lock (store.Gate) return store.Events.Any(e => (string)e["kind"] == "events"); });
            Thread.Sleep(500);

            // Saved on the device long ago: 5001 under an old name, 5999 since gone from the eBinder.
            App.DocumentsRepository.SaveUserDocumentsAsync(ManagerId, new List<Document>
            {
                new Document { document_id = 5001, library_id = "LIB-1001", product_name = "Old acetone", download_datetime = new DateTime(2020, 1, 1) },
                new Document { document_id = 5999, library_id = "LIB-1999", product_name = "Gone", download_datetime = new DateTime(2020, 1, 1) },
            }).Wait();
            Open(phone, 3); // Settings saves a page event on the device.
            Assert.NotEmpty(App.EventRepository.GetAllEventAsync().Result);
            int sentBefore;
            // Event batches already sent are counted so that only those posted by the alarm run
            // are inspected later.
            lock (store.Gate) sentBefore = store.Events.Count(e => (string)e["kind"] == "events");

            // Firing the alarm runs the update synchronously. The document, event and local-store
            // asserts right after it depend on that.
            phone.Do("alarm");

            var saved = App.DocumentsRepository.GetUserDocumentsAsync(ManagerId).Result.ToList();
            // The server's current name replaces the one saved on the device.
            Assert.Equal("Acetone", saved.Single(d => d.UserDocumentID == 5001).ProductName);
            Assert.DoesNotContain(saved, d => d.UserDocumentID == 5999);
            lock (store.Gate)
            {
                // Skip(sentBefore) relies on the store appending batches in order, so the rest are
                // the ones from this run.
                var sent = store.Events.Where(e => (string)e["kind"] == "events").Skip(sentBefore).ToList();
                Assert.Contains(sent, e => ((JArray)e["items"]).Any());
            }
            // The local events are removed once they have been sent.
            Assert.Empty(App.EventRepository.GetAllEventAsync().Result);
        }

        [Fact]
        public void TheInAppAlertShowsTheServersMessageUntilDismissed()
        {
            using var phone = Phone.Start();
            SignIn(phone);
            // As in a new process of the app (the tests share one): no alert dismissed or shown yet.
            App.inAppAlertDismissed = false;
            App.DialogFragmentHelper = null;

            // Two minutes after the start the app asks the server for its message.
            var screen = phone.Do("timer");
            Assert.Contains("message \"Scheduled maintenance: the eBinder service is unavailable on Saturday from 02:00 to 04:00 UTC.\"", screen);

            screen = phone.Do("dialog positive");
            Assert.DoesNotContain("Scheduled maintenance", screen);
            // Dismissing reports the alert id and the user to the server.
            lock (phone.Api.Store.Gate) Assert.Contains(phone.Api.Store.AlertDismissals, d => (int)d["user_id"] == ManagerId && (int)d["mobile_message_alert_id"] == 1);

            Open(phone, 3);
            // Moving to Settings and then eBinder does not bring the dismissed alert back.
            Assert.DoesNotContain("Scheduled maintenance", Open(phone, 0));
        }
    }
}
