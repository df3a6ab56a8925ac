/*
 * Runs each scanning job from a fresh sign-in and checks the screen text that every Phone.Do
 * command returns. Each test starts its own Phone and disposes it when the test ends. When a test
 * needs server data, it reads it from phone.Api.Store while holding Store.Gate, and it copies what
 * it reads before asserting. The offline tests set the static
 * Android.Net.ConnectivityManager.Offline flag and clear it again in a finally block. They first
 * scan online and wait, because that is how the app keeps a document for later offline use. The
 * Collection("App") attribute puts these tests in one xUnit collection, so they do not run in
 * parallel with each other or with the search tests.
 */
using System.IO;
using System.Linq;
using AndroidHost;
using EvveDorApi;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// Barcode scanning, scan results and history, barcode search: each job from the program's start
    /// under the phone host (the host's `scan BARCODE` is the camera).
    /// </summary>
    [Collection("App")]
    public class ScanJobTests
    {
        /// <summary>
        /// Several tests share these barcodes. EpoxyKitUpc matches two products, so it opens a
        /// results list instead of a single summary. UnknownUpc matches nothing, so it produces the
        /// no-results toast, both online and offline.
        /// </summary>
        const string IpaUpc = "036000291452";      // eBinder document 5002, library LIB-1003
        const string AcetoneUpc = "012345678905";  // eBinder document 5001, containers NW-9001 and NW-9002
        const string EpoxyKitUpc = "079567520025"; // both parts of the epoxy kit
        const string UnknownUpc = "999999999993";

        /// <summary>
        /// Signs in with PhoneSteps.SignIn, which skips the tutorial, and fails at once unless the
        /// drawer screen follows. The caller owns the returned phone and must dispose it. The
        /// default account is "manager"; one test passes "viewer" to get a user who cannot reach a
        /// container.
        /// </summary>
        static Phone SignIn(string user = "manager")
        {
            var phone = Phone.Start();
            Assert.Contains("== NavigationDrawerActivity", PhoneSteps.SignIn(phone, user));
            return phone;
        }

        /// <summary>
        /// Reads under Store.Gate so the app's requests cannot change the store halfway through the
        /// read. DeepClone gives the assertion a snapshot that later requests cannot alter. The ?.
        /// returns null for a deleted or missing container instead of throwing.
        /// </summary>
        static JObject Container(Phone phone, int id)
        {
            lock (phone.Api.Store.Gate) return (JObject)phone.Api.Store.Container(id)?.DeepClone();
        }

        [Fact]
        public void ScanItemShowsTheOverlayWhoseButtonsOpenSearchAndHistoryAndCancel()
        {
            using var phone = SignIn();

            // Opening the scanner starts in single-scan mode: the Multi-scan switch is shown
            // unchecked.
            var screen = phone.Do("menu action_scan");
            Assert.Contains("scanner: the camera is scanning", screen);
            Assert.Contains("swScanMode SwitchCompat \"Multi-scan\" [ ]", screen);
            // FlashButton toggles the torch: the first tap turns it on and the second tap turns it
            // off again.
            Assert.Contains("scanning (scan BARCODE; back cancels), torch on", phone.Do("tap FlashButton"));
            Assert.DoesNotContain("torch on", phone.Do("tap FlashButton"));

            // Search and history each replace the scanner, and back brings it back with the camera
            // scanning again.
            screen = phone.Do("tap open_search");
            Assert.Contains("== BarcodeSearchActivity \"Barcode Search\"", screen);
            Assert.DoesNotContain("scanner:", screen);
            Assert.Contains("scanner: the camera is scanning", phone.Do("back"));

            screen = phone.Do("tap open_history");
            Assert.Contains("== ScanResultsHistoryActivity \"Scan History\"", screen);
            Assert.Contains("scanner: the camera is scanning", phone.Do("back"));

            // Cancel closes the overlay without opening anything and returns to the drawer.
            screen = phone.Do("tap cancel_action");
            Assert.DoesNotContain("scanner:", screen);
            Assert.Contains("== NavigationDrawerActivity", screen);
        }

        [Fact]
        public void ProductBarcodeOpensTheSummaryWithItsPdfSeveralOpenTheResultsUnknownGivesTheMessage()
        {
            using var phone = SignIn();

            phone.Do("menu action_scan");
            // A barcode that matches one document goes straight to that document's summary.
            var screen = phone.Do("scan " + IpaUpc);
            Assert.Contains("== ProductSummaryActivity \"Product Details\"", screen);
            Assert.Contains("product_name TextView \"Isopropyl Alcohol 70%\"", screen);
            // "wait" lets the background PDF download finish before the test searches the data
            // directory. Without it, the file check could run before the file is written.
            phone.Do("wait");
            Assert.True(Directory.EnumerateFiles(phone.DataDirectory, "LIB-1003.pdf", SearchOption.AllDirectories).Any(), "the scanned document's PDF is fetched");

            // Back returns to the drawer, so the scanner has to be opened again before each scan.
            phone.Do("back");
            phone.Do("menu action_scan");
            screen = phone.Do("scan " + EpoxyKitUpc);
            Assert.Contains("== ScanResultsHistoryActivity \"Scan Results\"", screen);
            Assert.Contains("\"2 Results\"", screen);
            Assert.Contains("\"Epoxy Resin Part A\"", screen);
            Assert.Contains("\"Epoxy Hardener Part B\"", screen);

            phone.Do("back");
            phone.Do("menu action_scan");
            // When nothing matches, the app only shows a toast.
            screen = phone.Do("scan " + UnknownUpc);
            Assert.Contains("toast: Your search returned no results. Please try your search again.", screen);
        }

        [Fact]
        public void ContainerBarcodeOpensTheContainerForAUserWhoReachesItElseTheMessage()
        {
            // Two phones run one after the other, so the same container barcode is tried by two
            // accounts. The manager reaches NW-9003; the viewer gets the same toast as an unknown
            // product.
            using (var phone = SignIn())
            {
                phone.Do("menu action_scan");
                var screen = phone.Do("scan NW-9003");
                Assert.Contains("== EditViewContainerActivity \"IPA wash bottle\"", screen);
                Assert.Contains("barcode EditText \"NW-9003\"", screen);
            }

            using (var phone = SignIn("viewer"))
            {
                phone.Do("menu action_scan");
                var screen = phone.Do("scan NW-9003");
                Assert.DoesNotContain("EditViewContainerActivity", screen);
                Assert.Contains("toast: Your search returned no results. Please try your search again.", screen);
            }
        }

        [Fact]
        public void MultiScanCountsTheBarcodesAndDoneListsEachResult()
        {
            using var phone = SignIn();

            phone.Do("menu action_scan");
            // Checking swScanMode switches to multi-scan. Done appears, and the scanner stays open
            // after each scan so barcodes accumulate.
            var screen = phone.Do("check swScanMode");
            Assert.Contains("btnDoneScanning Button \"Done\"", screen);
            phone.Do("scan NW-9003");
            phone.Do("scan " + AcetoneUpc);
            screen = phone.Do("scan NW-9001");
            // Three scans (two containers and one product) give "3 Scanned"; the count goes up
            // once per scan whatever kind of barcode it was.
            Assert.Contains("tvScanCount TextView \"3 Scanned\"", screen);

            // Done closes the scanner and lists one row per scan. Containers are shown by barcode
            // and products by name.
            screen = phone.Do("tap btnDoneScanning");
            Assert.Contains("== ScanResultsHistoryActivity \"Scan Results\"", screen);
            Assert.DoesNotContain("scanner:", screen);
            Assert.Contains("\"3 Results\"", screen);
            Assert.Contains("ContainerScanHistoryBarcode TextView \"NW-9003\"", screen);
            Assert.Contains("ContainerScanHistoryBarcode TextView \"NW-9001\"", screen);
            Assert.Contains("ProductScanHistoryName TextView \"Acetone\"", screen);
        }

        [Fact]
        public void ResultsListSelectsRowsAndSectionsChangesStatusMovesDeletesAndOpensARow()
        {
            using var phone = SignIn();

            // the document's containers: NW-9002 (Paint Shop) above NW-9001 (Lab 101)
            phone.Do("menu action_scan");
            phone.Do("scan " + AcetoneUpc);
            // From the acetone summary, the actions menu lists the document's two containers. The
            // Actions toolbar stays hidden until at least one row is checked.
            phone.Do("tap view_actions");
            var screen = phone.Do("menu action_product_container");
            Assert.Contains("\"2 Results\"", screen);
            Assert.DoesNotContain("buttonActionToolbar", screen);

            // The status checks below show that checkbox index 1 is NW-9001. Only that container
            // gets the waste status (stored as 3); NW-9002 keeps status 1.
            screen = phone.Do("tap ContainerScanHistoryCheckBox 1");
            Assert.Contains("ContainerScanHistoryCheckBox CheckBox [x]", screen);
            Assert.Contains("buttonActionToolbar Button \"Actions\"", screen);
            phone.Do("tap buttonActionToolbar");
            phone.Do("tap txtStatus");
            screen = phone.Do("tap waste_textview");
            Assert.Contains("toast: Status updated.", screen);
            Assert.Equal(3, (int)Container(phone, 9001)["status"]);
            Assert.Equal(1, (int)Container(phone, 9002)["status"]);

            // The section's select-all checks every row and changes its own label to "Deselect
            // All", so the move that follows applies to both containers.
            screen = phone.Do("tap ScanHIstorySectionSelectAllBtn");
            Assert.Contains("ScanHIstorySectionSelectAllBtn Button \"Deselect All\"", screen);
            Assert.DoesNotContain("CheckBox [ ]", screen);
            phone.Do("tap buttonActionToolbar");
            phone.Do("tap txtMove");
            phone.Do("tap locationName");
            // The assertion below shows that picking row 2 of the location list stores location_id
            // 3.
            phone.Do("tap selectLocationsList 2");
            screen = phone.Do("tap moveContainer");
            Assert.Contains("toast: 2 containers moved.", screen);
            Assert.Equal(3, (int)Container(phone, 9002)["location_id"]);

            // After the delete is confirmed in the dialog, both containers are gone from the
            // store, so Container returns null for each.
            phone.Do("tap selectAll");
            phone.Do("tap buttonActionToolbar");
            phone.Do("tap txtDelete");
            screen = phone.Do("dialog positive");
            Assert.Contains("toast: 2 containers deleted.", screen);
            Assert.Null(Container(phone, 9001));
            Assert.Null(Container(phone, 9002));

            // Two backs leave the results list and the summary. Then a one-barcode multi-scan
            // builds a results list whose row 1 opens NW-9003's container screen.
            phone.Do("back");
            phone.Do("back");
            phone.Do("menu action_scan");
            phone.Do("check swScanMode");
            phone.Do("scan NW-9003");
            phone.Do("tap btnDoneScanning");
            screen = phone.Do("tap scanHistoryRecycler 1");
            Assert.Contains("== EditViewContainerActivity \"IPA wash bottle\"", screen);
        }

        [Fact]
        public void ScanHistoryListsThisUsersEarlierScansNewestFirst()
        {
            using var phone = SignIn();

            phone.Do("menu action_scan");
            // The product is scanned first and the container second, so the newest-first history
            // must list the container above the product.
            phone.Do("scan " + IpaUpc);
            phone.Do("back");
            phone.Do("menu action_scan");
            phone.Do("scan NW-9001");
            phone.Do("back");
            phone.Do("menu action_scan");

            var screen = phone.Do("tap open_history");
            Assert.Contains("== ScanResultsHistoryActivity \"Scan History\"", screen);
            var container = screen.IndexOf("ContainerScanHistoryName TextView \"Acetone 4 L\"");
            var product = screen.IndexOf("ProductScanHistoryName TextView \"Isopropyl Alcohol 70%\"");
            // IndexOf returns -1 for a missing line, so "container > 0" also proves the container
            // row is present before the order is compared.
            Assert.True(container > 0 && product > container, "newest first:\n" + screen);

            // another user of the phone sees only their own scans, the same document among them
            phone.Do("back");
            // Backs out of history and the scanner, logs out through drawer item 3 with a
            // confirming dialog, and signs in as another account on the same phone.
            phone.Do("back");
            phone.Do("menu home");
            phone.Do("tap MenuContent 3");
            phone.Do("tap logout_button");
            phone.Do("dialog positive");
            PhoneSteps.SignIn(phone, "adam");
            phone.Do("menu action_scan");
            phone.Do("scan " + IpaUpc);
            phone.Do("back");
            phone.Do("menu action_scan");
            screen = phone.Do("tap open_history");
            // The second account's history shows its own scan of the same document, and nothing
            // from the first account's container scan.
            Assert.Contains("ProductScanHistoryName TextView \"Isopropyl Alcohol 70%\"", screen);
            Assert.DoesNotContain("Acetone 4 L", screen);
        }

        [Fact]
        public void BarcodeSearchFindsOnlineKeepsRecentTermsAndSearchesSavedDocumentsOffline()
        {
            using var phone = SignIn();

            // a scan keeps the document for offline use
            phone.Do("menu action_scan");
            // The scan and the wait store the IPA document on the device, which the offline search
            // below depends on.
            phone.Do("scan " + IpaUpc);
            phone.Do("wait");
            phone.Do("back");

            phone.Do("menu action_scan");
            phone.Do("tap open_search");
            // Pressing enter in searchTerm runs the search. Going back shows the term again in the
            // recent-keyword list.
            phone.Do("type searchTerm NW-9003");
            var screen = phone.Do("enter searchTerm");
            Assert.Contains("== ScanResultsHistoryActivity \"Scan Results\"", screen);
            Assert.Contains("ContainerScanHistoryBarcode TextView \"NW-9003\"", screen);
            screen = phone.Do("back");
            Assert.Contains("search_keyword TextView \"NW-9003\"", screen);

            // Offline is a static flag shared by every phone. The finally block clears it even
            // when an assertion throws, so later tests run online.
            Android.Net.ConnectivityManager.Offline = true;
            try
            {
                // While offline, the search finds only documents saved on the device; the IPA
                // document is one of them.
                phone.Do("type searchTerm " + IpaUpc);
                screen = phone.Do("enter searchTerm");
                Assert.Contains("== ScanResultsHistoryActivity", screen);
                Assert.Contains("ProductScanHistoryName TextView \"Isopropyl Alcohol 70%\"", screen);
            }
            finally
            {
                Android.Net.ConnectivityManager.Offline = false;
            }
        }

        [Fact]
        public void OfflineScanOpensASavedDocumentAndItsContainerAndGivesTheMessageForAnUnknownBarcode()
        {
            using var phone = SignIn();

            // a scan keeps the document for offline use
            phone.Do("menu action_scan");
            phone.Do("scan " + IpaUpc);
            phone.Do("wait");
            phone.Do("back");

            // The online scan and wait above must come first; without them, the offline scan would
            // find nothing.
            Android.Net.ConnectivityManager.Offline = true;
            try
            {
                phone.Do("menu action_scan");
                var screen = phone.Do("scan " + IpaUpc);
                Assert.Contains("== ProductSummaryActivity \"Product Details\"", screen);
                Assert.Contains("\"Isopropyl Alcohol 70%\"", screen);

                // its container, saved with it, is shown from the device: no Save after a change
                phone.Do("back");
                phone.Do("menu action_scan");
                // NW-9003 was saved with the IPA document, so it opens from device data. The
                // product and location come from that data; the empty expiry date shows only its
                // hint.
                screen = phone.Do("scan NW-9003");
                Assert.Contains("== EditViewContainerActivity \"IPA wash bottle\"", screen);
                Assert.Contains("productName EditText \"Isopropyl Alcohol 70%\"", screen);
                Assert.Contains("locationName EditText \"Lab 101\"", screen);
                Assert.Contains("expDate EditText hint", screen);
                Assert.DoesNotContain("save \"Save\"", phone.Do("type containerCount 5"));

                phone.Do("back");
                phone.Do("menu action_scan");
                // An unknown barcode gives the same toast offline as it does online.
                screen = phone.Do("scan " + UnknownUpc);
                Assert.DoesNotContain("ProductSummaryActivity", screen);
                Assert.Contains("toast: Your search returned no results. Please try your search again.", screen);
            }
            finally
            {
                Android.Net.ConnectivityManager.Offline = false;
            }
        }

        [Fact]
        public void ScannedDocumentsSummaryOpensItsContainer()
        {
            using var phone = SignIn();

            phone.Do("menu action_scan");
            phone.Do("scan " + IpaUpc);
            // The summary's action menu offers View Containers. With only NW-9003 in this
            // document, it opens that container directly; acetone's two containers gave a list
            // instead.
            var screen = phone.Do("tap view_actions");
            Assert.Contains("action_product_container \"View Containers\"", screen);

            screen = phone.Do("menu action_product_container");
            Assert.Contains("== EditViewContainerActivity \"IPA wash bottle\"", screen);
        }
    }
}
