/*
 * Drives the app end to end through AndroidHost's Phone. Each test starts a phone, seeds the API
 * store under its Gate lock when it needs other data, signs in, sends text commands with Do and
 * asserts on substrings of the text screen dump that Do returns. Saving and removing run off the
 * UI thread, so the tests poll with WaitFor and Until. They then check the results in the SQLite
 * tables through the shared static BaseDatabase._dbConnection, and in the PDF files under the
 * phone's data directory. Because that connection lives for the whole process, saved documents are
 * cleared before sign-in so tests start from the same 11-document eBinder with nothing saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using AndroidHost;
using EvveDor.Mobile.Databases;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// The eBinder tab and the product summary, from the program's start (manager signs in and lands on the eBinder).
    /// </summary>
    [Collection("App")]
    public class EbinderJobTests
    {
        /// <summary>
        /// Clears saved documents before signing in so nothing is on the device; the 11 documents
        /// asserted here are the baseline the other tests count from.
        /// </summary>
        static Phone SignIn()
        {
            var phone = Phone.Start();
            ClearSavedDocuments();
            var screen = PhoneSteps.SignIn(phone);
            Assert.Contains("11 Documents (0 Selected)", screen);
            return phone;
        }

        /// <summary>The screen once it shows <paramref name="text"/> (saves and removals finish off the UI thread).</summary>
        static string WaitFor(Phone phone, string text)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, then asserts, so a text that
            // never appears fails against the last screen read.
            var screen = phone.Screen();
            for (int i = 0; i < 100 && !screen.Contains(text); i++)
            {
                Thread.Sleep(100);
                screen = phone.Screen();
            }
            Assert.Contains(text, screen);
            return screen;
        }

        /// <summary>
        /// The app opens its SQLite file once a process (BaseDatabase._dbConnection): the documents an earlier
        /// test saved are removed, as on a phone with a fresh data folder.
        /// </summary>
        internal static void ClearSavedDocuments()
        {
            // Null means nothing in this process has opened the database yet, so there is nothing
            // to clear.
            var db = BaseDatabase._dbConnection;
            if (db == null) return;
            // A table is emptied only if sqlite_master lists it, because not every table may have
            // been created yet; the calls block on Result and Wait because this helper is
            // synchronous.
            foreach (var table in new[] { "Documents", "DocumentLocations", "DocumentCustomGroups", "DocumentContainer", "DocumentHistoryAction", "DocumentBannedIngredientCount" })
                if (db.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = ?", table).Result > 0)
                    db.ExecuteAsync("DELETE FROM " + table).Wait();
        }

        /// <summary>Waits (saves and removals run off the UI thread) until the condition holds.</summary>
        static void Until(Func<bool> condition)
        {
            // Up to 150 tries at 100 ms, about fifteen seconds; the condition runs once more for
            // the assert, so it must have no side effects.
            for (int i = 0; i < 150 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        /// <summary>
        /// Blocks on the async query; the table name is joined into the SQL, so callers pass only
        /// the fixed table names used in this class.
        /// </summary>
        static long Count(string table) => BaseDatabase._dbConnection.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM " + table).Result;

        /// <summary>
        /// Where the tests expect a saved PDF: the "files/103" folder under the phone's data
        /// directory, named by the document's library id.
        /// </summary>
        static string SavedPdf(Phone phone, string name) => Path.Combine(phone.DataDirectory, "files", "103", name);

        /// <summary>The card of the product (cards hold the product name and its cloud button).</summary>
        static string Card(string screen, string product)
        {
            // The slice starts at the product's name and ends at the next "ebinderCard" marker or
            // at the end of the screen, so an assert such as bannedIcon applies to this one card
            // rather than the whole list.
            var at = screen.IndexOf("productName TextView \"" + product + "\"", StringComparison.Ordinal);
            Assert.True(at >= 0, product + " is not listed");
            var end = screen.IndexOf("ebinderCard", at, StringComparison.Ordinal);
            return end < 0 ? screen.Substring(at) : screen.Substring(at, end - at);
        }

        [Fact]
        public void TheListShowsTheServersDocumentsAndLoadsTheNextPageAtTheEnd()
        {
            using var phone = Phone.Start();
            // The store is changed under its Gate lock, as every seeding step in these tests does.
            lock (phone.Api.Store.Gate)
            {
                // Twenty copies of the first eBinder entry, with ebinder_document_id 6001 to 6020,
                // raise the list from 11 to 31, more than one 25-row page.
                var acetone = (JObject)phone.Api.Store.Ebinder.First;
                for (int i = 1; i <= 20; i++)
                {
                    var copy = (JObject)acetone.DeepClone();
                    copy["ebinder_document_id"] = 6000 + i;
                    phone.Api.Store.Ebinder.Add(copy);
                }
            }
            var screen = PhoneSteps.SignIn(phone);

            Assert.Contains("31 Documents (0 Selected)", screen);
            Assert.Contains("productName TextView \"Toluene\"", screen);
            Assert.Contains("casNo TextView \"67-64-1\"", screen);
            Assert.Contains("manufacturerAlias TextView \"Apex\"", screen);
            Assert.Contains("revisionDate TextView \"03/15/2023\"", screen);
            Assert.Contains("pdfIcon ImageButton image ic_pdf_ghs", screen);
            Assert.Contains("download ImageButton image cloud_download", screen);
            // 25 a page: the second page came when the list reached its end (the filter header is row 0).
            Assert.Contains("ebinder_list RecyclerView rows 32", screen);
        }

        [Fact]
        public void SearchByCategoryClearAndTheNullResultLinkToEvveDorSearch()
        {
            using var phone = SignIn();

            // The category menu lists All Categories at 0 and Product Name at 1; dialog 1 picks
            // Product Name before the search.
            var screen = phone.Do("tap categoryLayout");
            Assert.Contains("popup menu: 0 allCategories \"All Categories\", 1 productName \"Product Name\"", screen);
            phone.Do("dialog 1");
            phone.Do("type searchBar acetone");
            screen = phone.Do("enter searchBar");
            Assert.Contains("selectedCategoryText TextView \"Product Name\"", screen);
            Assert.Contains("1 Documents (0 Selected)", screen);
            Assert.Contains("productName TextView \"Acetone\"", screen);

            screen = phone.Do("tap clearSearchText");
            Assert.Contains("searchBar EditText hint \"Search your eBinder\"", screen);

            // A term with no match gives 0 documents, the null-result text and the tip link.
            phone.Do("type searchBar zzzz");
            screen = phone.Do("enter searchBar");
            Assert.Contains("0 Documents (0 Selected)", screen);
            Assert.Contains("Your eBinder has 0 possible matches", screen);
            Assert.Contains("evvedor_no_saved_search_tip_evvedor TextView", screen);

            // Tapping the tip opens EvveDor Search with the same term already filled in.
            screen = phone.Do("tap evvedor_no_saved_search_tip_evvedor");
            Assert.Contains("== NavigationDrawerActivity \"EvveDor Search\"", screen);
            Assert.Contains("searchViewEdittext EditText \"zzzz\"", screen);
        }

        [Fact]
        public void EachFilterShowsItsChipAndItsRemoveButtonUndoesIt()
        {
            using var phone = SignIn();

            // The filter dialog's items are taken by index: 0 location, 1 status, 2 group, 3
            // archived, 4 offline and 5 sort, each checked below with its chip and remove button.
            phone.Do("tap selectFilters");
            phone.Do("dialog 0");
            phone.Do("tap list_item_radio 2");
            var screen = phone.Do("dialog positive");
            Assert.Contains("selectedLocationName TextView \" Lab 101\"", screen);
            Assert.Contains("6 Documents", screen);

            phone.Do("tap selectFilters");
            phone.Do("dialog 1");
            screen = phone.Do("tap inActiveRadioButton");
            Assert.Contains("allRadioButton RadioButton \"All\" [ ]", screen);
            screen = phone.Do("dialog positive");
            Assert.Contains("selectedStatus TextView \" Not in Use\"", screen);
            Assert.Contains("0 Documents", screen);
            // Removing the status chip and then the location chip must bring the count back to the
            // full 11.
            screen = phone.Do("tap removeStatus");
            Assert.DoesNotContain("selectedStatus", screen);
            screen = phone.Do("tap removeLocation");
            Assert.DoesNotContain("selectedLocationName", screen);
            Assert.Contains("11 Documents", screen);

            phone.Do("tap selectFilters");
            phone.Do("dialog 2");
            phone.Do("tap filter_rb 2");
            screen = phone.Do("dialog positive");
            Assert.Contains("selectedGroupName TextView \" Cleaning Supplies\"", screen);
            // The group's count is not fixed here; it only has to differ from the unfiltered 11.
            var grouped = Regex.Match(screen, @"(\d+) Documents").Groups[1].Value;
            Assert.NotEqual("11", grouped);
            screen = phone.Do("tap removeGroup");
            Assert.Contains("11 Documents", screen);

            phone.Do("tap selectFilters");
            screen = phone.Do("dialog 3");
            Assert.Contains("achievedFilter RelativeLayout", screen);
            // One document in the seed data is archived, so the archived filter lists 1.
            Assert.Contains("1 Documents", screen);
            screen = phone.Do("tap removeArchieved");
            Assert.Contains("11 Documents", screen);

            phone.Do("tap selectFilters");
            screen = phone.Do("dialog 4");
            Assert.Contains("offlineFilter RelativeLayout", screen);
            // Nothing was saved to the device after ClearSavedDocuments, so the offline filter
            // lists 0 and shows the note about the device search.
            Assert.Contains("0 Documents", screen);
            Assert.Contains("Only the documents saved to this device were searched.", screen);
            screen = phone.Do("tap removeOffline");
            Assert.Contains("11 Documents", screen);

            phone.Do("tap selectFilters");
            phone.Do("dialog 5");
            screen = phone.Do("tap sort_by_filter_listview 1");
            Assert.Contains("selectedSortBy TextView \" Product Name Z - A\"", screen);
            // Z - A puts Toluene before Acetone on the screen; removing the sort restores A - Z
            // order.
            Assert.True(screen.IndexOf("\"Toluene\"", StringComparison.Ordinal) < screen.IndexOf("\"Acetone\"", StringComparison.Ordinal));
            screen = phone.Do("tap removeSortBy");
            Assert.DoesNotContain("selectedSortBy", screen);
            Assert.True(screen.IndexOf("\"Acetone\"", StringComparison.Ordinal) < screen.IndexOf("\"Toluene\"", StringComparison.Ordinal));
        }

        [Fact]
        public void SelectingShowsTheActionBarAndShareSendsTheLinks()
        {
            using var phone = SignIn();

            // Checking one card brings up the action bar with download and share; selectAll then
            // switches its own label to Deselect All.
            var screen = phone.Do("tap ebinderItemChk 0");
            Assert.Contains("11 Documents (1 Selected)", screen);
            Assert.Contains("download_action ImageButton", screen);
            Assert.Contains("shareDocumentUrl ImageButton", screen);

            screen = phone.Do("tap selectAll");
            Assert.Contains("11 Documents (11 Selected)", screen);
            Assert.Contains("selectAll Button \"Deselect All\"", screen);

            screen = phone.Do("tap shareDocumentUrl");
            Assert.Contains("shared: TEXT=b4e2d9c0-5f31-4a7e-8c66-0d9f1e2a3b57/ebinder/pdf/?productID=301", screen);

            // Tapping selectAll again clears all 11 selections and the action toolbar goes away.
            screen = phone.Do("tap selectAll");
            Assert.Contains("11 Documents (0 Selected)", screen);
            Assert.DoesNotContain("buttonActionToolbar", screen);
        }

        [Fact]
        public void SaveToDeviceFromTheCardAndFromTheActionBarWithItsRules()
        {
            using var phone = SignIn();

            phone.Do("tap download 0");
            // One save from a card writes its PDF and one history row, plus the document's rows: 1
            // document, 3 locations, 2 custom groups, some containers and 1 banned ingredient
            // count.
            Until(() => File.Exists(SavedPdf(phone, "LIB-1001.pdf")) && Count("DocumentHistoryAction") == 1);
            Assert.Equal(1, Count("Documents"));
            Assert.Equal(3, Count("DocumentLocations"));
            Assert.Equal(2, Count("DocumentCustomGroups"));
            Assert.True(Count("DocumentContainer") > 0);
            Assert.Equal(1, Count("DocumentBannedIngredientCount"));

            // Several from the action bar; the PDF of Compressed Nitrogen cannot be written (a folder holds its name).
            Directory.CreateDirectory(Path.Combine(phone.DataDirectory, "cache", "LIB-1013.pdf"));
            phone.Do("tap ebinderItemChk 1");
            phone.Do("tap ebinderItemChk 2");
            phone.Do("tap download_action");
            var screen = WaitFor(phone, "The following products could not be downloaded:");
            Assert.Contains("ListItem TextView \"Compressed Nitrogen\"", screen);
            // Only a document that saved adds a history row, so there are two in all: the first
            // card, and the one from rows 1 and 2 that wrote LIB-1016.pdf.
            Until(() => Count("DocumentHistoryAction") == 2);
            Assert.True(File.Exists(SavedPdf(phone, "LIB-1016.pdf")));
            Assert.False(File.Exists(SavedPdf(phone, "LIB-1013.pdf")));
            screen = phone.Do("dialog positive");
            Assert.DoesNotContain("could not be downloaded", screen);

            // Wi-Fi only (Settings) on mobile data: nothing is saved.
            phone.Do("menu home");
            // MenuContent 3 opens Settings to switch on DownloadOnWifi, and MenuContent 0 returns
            // to the eBinder, where mobile data then blocks the save.
            phone.Do("tap MenuContent 3");
            Assert.Contains("DownloadOnWifi SwitchCompat [x]", phone.Do("tap DownloadOnWifi"));
            phone.Do("menu home");
            phone.Do("tap MenuContent 0");
            phone.Do("network mobile");
            screen = phone.Do("tap download 3");
            Assert.Contains("toast: Your current settings are to download over WiFi only.", screen);
            // The count stays at the 2 documents saved earlier.
            Assert.Equal(2, Count("Documents"));

            // 5 MB free: one document is refused; several ask first (dialog 24), then list what was not saved.
            phone.Do("network wifi");
            phone.Do("storage 5");
            screen = phone.Do("tap download 3");
            Assert.Contains("toast: You do not have sufficient disk space to complete this request.", screen);
            phone.Do("tap ebinderItemChk 3");
            phone.Do("tap ebinderItemChk 4");
            phone.Do("tap download_action");
            WaitFor(phone, "title \"Insufficient Space\"");
            phone.Do("dialog positive");
            screen = WaitFor(phone, "The following products could not be downloaded:");
            Assert.Contains("ListItem TextView \"Epoxy Resin Part A\"", screen);
            // Still 2 documents, so neither save attempted with 5 MB free added a row.
            Assert.Equal(2, Count("Documents"));
        }

        [Fact]
        public void RemoveFromDeviceFromTheCardAndFromTheActionBar()
        {
            using var phone = SignIn();
            phone.Do("tap ebinderItemChk 0");
            phone.Do("tap ebinderItemChk 1");
            phone.Do("tap ebinderItemChk 2");
            phone.Do("tap download_action");
            // The three action-bar saves are done once there are three history rows and three PDFs
            // in the saved folder.
            Until(() => Count("DocumentHistoryAction") == 3 && Directory.GetFiles(Path.Combine(phone.DataDirectory, "files", "103")).Length == 3);
            WaitFor(phone, "11 Documents (0 Selected)");

            // On a card that is already saved, the download button removes instead, and asks
            // first.
            var screen = phone.Do("tap download 0");
            Assert.Contains("Are you sure you want to remove this product?", screen);
            phone.Do("dialog positive");
            Until(() => Count("Documents") == 2 && !File.Exists(SavedPdf(phone, "LIB-1001.pdf")));
            // The removal must leave a history row with action ID 2 for user document 5001.
            Assert.Equal(1, BaseDatabase._dbConnection.ExecuteScalarAsync<long>("SELECT COUNT(*) FROM DocumentHistoryAction WHERE DocumentHistoryActionID = 2 AND UserDocumentID = 5001").Result);

            phone.Do("tap ebinderItemChk 1");
            screen = phone.Do("tap ebinderItemChk 2");
            Assert.Contains("delete_action ImageButton", screen);
            screen = phone.Do("tap delete_action");
            Assert.Contains("dialog DialogFragmentHelper", screen);
            phone.Do("dialog positive");
            // delete_action removes both remaining documents together with their location and
            // container rows, and the saved folder ends up empty.
            Until(() => Count("Documents") == 0 && Count("DocumentLocations") == 0 && Count("DocumentContainer") == 0);
            Assert.Empty(Directory.GetFiles(Path.Combine(phone.DataDirectory, "files", "103")));
        }

        [Fact]
        public void OpenTheSdsOnlineAndTheSavedCopyOffline()
        {
            using var phone = SignIn();

            // Online, the PDF icon fetches the SDS into the cache folder and opens it through the
            // file provider.
            var screen = phone.Do("tap pdfIcon 0");
            Assert.Contains("opened: android.intent.action.VIEW content://com.evvedor.eBinder.fileprovider/files/LIB-1001.pdf (application/pdf)", screen);
            Assert.True(File.Exists(Path.Combine(phone.DataDirectory, "cache", "LIB-1001.pdf")));

            phone.Do("tap download 0");
            Until(() => File.Exists(SavedPdf(phone, "LIB-1001.pdf")) && Count("Documents") == 1);
            // With the cache copy deleted and the network cut, the second open can only come from
            // the saved copy; dialog positive first dismisses the offline notice.
            File.Delete(Path.Combine(phone.DataDirectory, "cache", "LIB-1001.pdf"));
            phone.Do("network off");
            phone.Do("dialog positive");
            screen = phone.Do("tap pdfIconLayout 0");
            Assert.Contains("opened: android.intent.action.VIEW content://com.evvedor.eBinder.fileprovider/files/LIB-1001.pdf", screen);
        }

        [Fact]
        public void OfflineShowsTheSavedListAndSearchesItAndOnlineAgainHidesTheBar()
        {
            using var phone = SignIn();
            phone.Do("tap ebinderItemChk 0");
            phone.Do("tap ebinderItemChk 1");
            phone.Do("tap download_action");
            Until(() => Count("DocumentHistoryAction") == 2);
            WaitFor(phone, "11 Documents (0 Selected)");

            // Going offline shows the connection bar and a notice; after the notice the list holds
            // only the two saved documents and the offline filter cannot be removed.
            var screen = phone.Do("network off");
            Assert.Contains("connectionText TextView \"No Internet Connection\"", screen);
            Assert.Contains("You are offline. You can only view and search for saved eBinder documents.", screen);
            screen = phone.Do("dialog positive");
            Assert.Contains("2 Documents (0 Selected)", screen);
            Assert.Contains("removeOffline ImageButton [disabled]", screen);

            phone.Do("type searchBar nitrogen");
            // The offline search covers just the saved documents, so nitrogen finds Compressed
            // Nitrogen and Acetone is not shown.
            screen = phone.Do("enter searchBar");
            Assert.Contains("1 Documents (0 Selected)", screen);
            Assert.Contains("productName TextView \"Compressed Nitrogen\"", screen);
            Assert.DoesNotContain("\"Acetone\"", screen);

            screen = phone.Do("network wifi");
            Assert.Contains("connectionText TextView \"Connected\"", screen);
            Assert.Contains("You are online.", screen);
            screen = phone.Do("dialog positive");
            Assert.Contains("removeOffline ImageButton", screen);
            Assert.DoesNotContain("removeOffline ImageButton [disabled]", screen);
            // The connection bar goes away some time after the phone is back online, so this waits
            // for it.
            Until(() => !phone.Screen().Contains("connectionToolbar"));

            phone.Do("tap clearSearchText");
            // With the search cleared, removing the offline filter returns to the full list of 11.
            screen = phone.Do("tap removeOffline");
            Assert.Contains("11 Documents (0 Selected)", screen);
        }

        [Fact]
        public void ProductSummaryFromACard()
        {
            using var phone = Phone.Start();
            ClearSavedDocuments();
            lock (phone.Api.Store.Gate)
            {
                // Acetone's 2019 SDS is an archived version in the eBinder.
                var version = (JObject)phone.Api.Store.Ebinder.First.DeepClone();
                version["ebinder_document_id"] = 5099;
                version["document_id"] = 1002;
                version["is_archived"] = true;
                phone.Api.Store.Ebinder.Add(version);
                // Toluene holds an ingredient the company bans (banned by the settings, documents auto-banned).
                var toluene = phone.Api.Store.Eb(5005);
                toluene["has_banned_ingredient"] = true;
                toluene["banned_document_source_id"] = 2;
                // Every role gets auto_ban_document, so the banned ingredient is reported
                // whichever role the manager holds.
                foreach (var role in phone.Api.Store.Roles) role["auto_ban_document"] = true;
            }
            PhoneSteps.SignIn(phone);

            // Row 0 of the list is the filter header, so row 1 is the first card, Acetone.
            var screen = phone.Do("tap ebinder_list 1");
            Assert.Contains("== ProductSummaryActivity", screen);
            Assert.Contains("product_name TextView \"Acetone\"", screen);
            Assert.Contains("header1_textview TextView \"Product Details\"", screen);
            Assert.Contains("cell_text TextView \"67-64-1\"", screen);
            Assert.Contains("cell_heading TextView \"Last Verified \"\n      cell_text TextView \"06/01/2024\"", screen);
            Assert.Contains("header1_textview TextView \"SDS Information\"", screen);
            Assert.Contains("header1_textview TextView \"Activity\"", screen);
            Assert.Contains("header1_textview TextView \"Other Versions\"", screen);
            Assert.Contains("cell_date TextView \"06/01/2019\"", screen);
            Assert.Contains("documentSummary_layout ListView rows 18", screen);

            Assert.Contains("opened: android.intent.action.VIEW content://com.evvedor.eBinder.fileprovider/files/LIB-1001.pdf", phone.Do("tap view_button"));

            // The cloud button saves the document; once it is saved, the same button asks to
            // remove it.
            phone.Do("tap cloud_download");
            Until(() => File.Exists(SavedPdf(phone, "LIB-1001.pdf")) && Count("Documents") == 1);
            Thread.Sleep(300);
            screen = phone.Do("tap cloud_download");
            Assert.Contains("Are you sure you want to remove this product?", screen);
            phone.Do("dialog positive");
            Until(() => Count("Documents") == 0 && !File.Exists(SavedPdf(phone, "LIB-1001.pdf")));

            // The actions menu is read by index: 0 View Inventory, 1 share and 2 Generate Labels.
            screen = phone.Do("tap view_actions");
            Assert.Contains("action_view_inventory \"View Inventory\"", screen);
            screen = phone.Do("dialog 1");
            Assert.Contains("shared: TEXT=b4e2d9c0-5f31-4a7e-8c66-0d9f1e2a3b57/ebinder/pdf/?productID=301", screen);

            phone.Do("tap view_actions");
            screen = phone.Do("dialog 0");
            Assert.Contains("== InventoryActivity", screen);
            Assert.Contains("location_name_listview TextView \"Lab 101\"", screen);
            screen = phone.Do("tap inventoryList 0");
            Assert.Contains("== ContainersActivity \"Lab 101\"", screen);
            Assert.Contains("txtContainerBarcode TextView \"NW-9001\"", screen);
            // Two backs leave Containers and then Inventory, returning to the summary.
            phone.Do("back");
            phone.Do("back");

            phone.Do("tap view_actions");
            Assert.Contains("== GenerateLabelsActivity", phone.Do("dialog 2"));
            phone.Do("back");

            // Row 17, the last of the 18 summary rows, is the archived version; opening it shows
            // its own 2019 date and the 2023 version under Other Versions.
            screen = phone.Do("tap documentSummary_layout 17");
            Assert.Contains("cell_text TextView \"06/01/2019\"", screen);
            Assert.Contains("cell_date TextView \"03/15/2023\"", screen);
            phone.Do("back");

            // Row 11 is the last card, Toluene; its summary shows the banned warning, and back on
            // the list its card carries bannedIcon.
            screen = phone.Do("tap ebinder_list 11");
            Assert.Contains("product_name TextView \"Toluene\"", screen);
            Assert.Contains("This product contains 1 ingredient(s) that are banned by your company.", screen);
            screen = phone.Do("back");
            Assert.Contains("bannedIcon", Card(screen, "Toluene"));
        }
    }
}
