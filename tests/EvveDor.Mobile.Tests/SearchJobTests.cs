/*
 * Tests the global library search from a signed-in phone: search by category, filters and their
 * chips, paging, opening results, and adding selected documents to the eBinder. The small helpers
 * open the search screen through the drawer, submit a term, and read the row count of a list from
 * the returned screen text. Several tests change server data under Store.Gate before the app reads
 * it: they seed library entries or remove a permission from a role. Afterward they check the
 * eBinder, the queue and the uploaded files, again under the lock. The offline flag is set inside
 * try and cleared in finally.
 */
using System.IO;
using System.Linq;
using AndroidHost;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// EvveDor Search from the program's start: search the global SDS library, filter, open and add results
    /// to the eBinder directly or through locations, contact information and the approval queue.
    /// </summary>
    [Collection("App")]
    public class SearchJobTests
    {
        /// <summary>
        /// Unlike the scan tests' helper, this does not check the screen after sign-in. Callers
        /// just continue from wherever the account lands.
        /// </summary>
        static Phone SignIn(string user)
        {
            var phone = Phone.Start();
            PhoneSteps.SignIn(phone, user);
            return phone;
        }

        /// <summary>
        /// Drawer item 1 opens the search; the first search test asserts its "EvveDor Search"
        /// title.
        /// </summary>
        static string OpenSearch(Phone phone)
        {
            phone.Do("menu home");
            return phone.Do("tap MenuContent 1");
        }

        /// <summary>
        /// Typing alone does not search; pressing enter submits the term and returns the result
        /// screen.
        /// </summary>
        static string Search(Phone phone, string term)
        {
            phone.Do("type searchViewEdittext " + term);
            return phone.Do("enter searchViewEdittext");
        }

        /// <summary>
        /// Takes the first line that gives the list's row count and parses the last space-separated
        /// token. For example, "evvedorSearch RecyclerView rows 31" returns 31. First throws if no
        /// line matches, and int.Parse throws if the token is not a number.
        /// </summary>
        static int Rows(string screen, string list)
        {
            var line = screen.Split('\n').First(l => l.Contains(list + " RecyclerView rows") || l.Contains(list + " ListView rows"));
            return int.Parse(line.Substring(line.LastIndexOf(' ') + 1));
        }

        [Fact]
        public void SearchesByCategoryLoadsTheNextPagesClearsAndIsRefusedOfflineOrWithoutAccess()
        {
            using var phone = SignIn("manager");
            // Adds 30 copies of library document 1020 under the lock: document ids 1101–1130,
            // library ids LIB-1101 to LIB-1130, and names "Solvent Blend 01" to "30". The
            // two-digit padding keeps the names in order. DeepClone keeps each copy separate from
            // the template and from the others.
            lock (phone.Api.Store.Gate)
            {
                var template = (JObject)phone.Api.Store.Lib(1020);
                for (int i = 1; i <= 30; i++)
                {
                    var lib = (JObject)template.DeepClone();
                    lib["document_id"] = 1100 + i;
                    lib["library_id"] = "LIB-" + (1100 + i);
                    lib["product_name"] = "Solvent Blend " + i.ToString("00");
                    phone.Api.Store.Library.Add(lib);
                }
            }

            var screen = OpenSearch(phone);
            Assert.Contains("== NavigationDrawerActivity \"EvveDor Search\"", screen);

            // The category dialog's option 4 selects "Product CAS #", so a partial CAS number
            // matches.
            phone.Do("tap categoryLayout");
            phone.Do("dialog 4");
            screen = Search(phone, "67-64");
            Assert.Contains("categoryText TextView \"Product CAS #\"", screen);
            Assert.Contains("2 Products (0 Selected)", screen);
            Assert.Contains("\"Acetone\"", screen);

            // Option 3 changes the category, and the text is cleared before the new term is typed.
            phone.Do("tap categoryLayout");
            phone.Do("dialog 3");
            phone.Do("tap clearSearchText");
            screen = Search(phone, "Dominion");
            Assert.Contains("2 Products (0 Selected)", screen);
            Assert.Contains("\"Compressed Nitrogen\"", screen);
            Assert.Contains("\"Citric Acid Anhydrous\"", screen);

            // Clearing empties the field, so only its hint is shown.
            screen = phone.Do("tap clearSearchText");
            Assert.Contains("searchViewEdittext EditText hint \"Search EvveDor\"", screen);

            // 30 results: the first page holds 25, reaching the end of the list loads the rest; a new search starts at page 2 again.
            phone.Do("tap categoryLayout");
            // For 30 products, the list holds 31 rows, so every result is loaded. The second
            // search, for "Blend", must again reach "Solvent Blend 30", which comes from beyond
            // the first page.
            phone.Do("dialog 1");
            screen = Search(phone, "Solvent");
            Assert.Contains("30 Products (0 Selected)", screen);
            Assert.Equal(31, Rows(screen, "evvedorSearch"));
            phone.Do("tap clearSearchText");
            screen = Search(phone, "Blend");
            Assert.Contains("30 Products (0 Selected)", screen);
            Assert.Equal(31, Rows(screen, "evvedorSearch"));
            Assert.Contains("\"Solvent Blend 30\"", screen);

            // While offline, submitting the same search is refused with a toast, and finally
            // restores the online state.
            Android.Net.ConnectivityManager.Offline = true;
            try
            {
                screen = phone.Do("enter searchViewEdittext");
                Assert.Contains("toast: This option is not available while you are offline.", screen);
            }
            finally
            {
                Android.Net.ConnectivityManager.Offline = false;
            }

            // ToList copies the matches first, because removing entries while Where is still
            // enumerating the JArray would change it during enumeration. The refusal that follows
            // shows the signed-in user holds role 3.
            lock (phone.Api.Store.Gate)
                ((JArray)phone.Api.Store.Role(3)["permissions"]).Where(p => (int)p == 313).ToList().ForEach(p => p.Remove());
            screen = phone.Do("enter searchViewEdittext");
            Assert.Contains("toast: You do not have access to this feature. Please contact your administrator for assistance.", screen);
        }

        [Fact]
        public void FiltersShowChipsAndEachChangeSearchesAgain()
        {
            using var phone = SignIn("manager");
            OpenSearch(phone);
            // The broad term "a" matches 20 products, which is the baseline that the filters
            // narrow.
            var screen = Search(phone, "a");
            Assert.Contains("20 Products (0 Selected)", screen);

            // Each filter takes two dialogs: the first picks the kind of filter and the second
            // picks its value. Choosing the value adds a chip and searches again; here the results
            // go from 20 to 2.
            phone.Do("tap AddFilterButton");
            screen = phone.Do("dialog 0");
            Assert.Contains("sort_by_filter_bar_text TextView \"Regulatory Format\"", screen);
            screen = phone.Do("dialog 1");
            Assert.Contains("evvedorSearch_regulatory_text TextView \" Canadian WHMIS\"", screen);
            Assert.Contains("2 Products (0 Selected)", screen);

            phone.Do("tap AddFilterButton");
            phone.Do("dialog 1");
            screen = phone.Do("dialog 2");
            Assert.Contains("evvedorSearch_sort_by_text TextView \" Product Name Z - A\"", screen);
            // Z–A order puts "Hydrogen Peroxide 30%" above "Compressed Nitrogen", which the
            // IndexOf comparison checks.
            Assert.True(screen.IndexOf("\"Hydrogen Peroxide 30%\"") < screen.IndexOf("\"Compressed Nitrogen\""));

            phone.Do("tap AddFilterButton");
            phone.Do("dialog 2");
            screen = phone.Do("dialog 2");
            Assert.Contains("evvedorSearch_revision_date_textview TextView \" Less Than 3 Years\"", screen);

            // Removing a chip searches again: the count goes back to 20 but the order stays Z–A
            // until the sort chip is also removed.
            screen = phone.Do("tap evvedorSearch_regulatory_remove_button");
            Assert.DoesNotContain("evvedorSearch_regulatory_layout", screen);
            screen = phone.Do("tap evvedorSearch_revision_date_remove_button");
            Assert.DoesNotContain("evvedorSearch_revision_date_layout", screen);
            Assert.Contains("20 Products (0 Selected)", screen);
            Assert.True(screen.IndexOf("\"Xylene\"") < screen.IndexOf("\"Acetone\""));

            screen = phone.Do("tap evvedorSearch_sort_by_remove_button");
            Assert.DoesNotContain("evvedorSearch_sortby_layout", screen);
            Assert.True(screen.IndexOf("\"Acetone\"") < screen.IndexOf("\"Xylene\""));
        }

        [Fact]
        public void TheEbinderNullResultLinkSearchesEvveDorForTheTerm()
        {
            using var phone = SignIn("manager");
            // The eBinder search bar on the landing screen finds no documents. Its tip link then
            // carries the term into the library search and runs it.
            phone.Do("type searchBar Xylene");
            var screen = phone.Do("enter searchBar");
            Assert.Contains("0 Documents", screen);

            screen = phone.Do("tap evvedor_no_saved_search_tip_evvedor");
            Assert.Contains("== NavigationDrawerActivity \"EvveDor Search\"", screen);
            Assert.Contains("searchViewEdittext EditText \"Xylene\"", screen);
            Assert.Contains("1 Products (0 Selected)", screen);
            Assert.Contains("productName TextView \"Xylene\"", screen);
        }

        [Fact]
        public void ResultsAreSelectedAndOpenTheirSummarySdsDetailsAndPdf()
        {
            using var phone = SignIn("manager");
            OpenSearch(phone);
            // The company line: the eBinder's alias for a document in the eBinder.
            Assert.Contains("companyName TextView \"Apex\"", Search(phone, "acetone"));

            // The first result's checkbox updates the selected count and shows the add button.
            var screen = phone.Do("check itemCheckbox");
            Assert.Contains("2 Products (1 Selected)", screen);
            Assert.Contains("addEbinder_add Button \"Add to eBinder\"", screen);

            // An eBinder document opens as "Product Summary". Row 2, which is outside the eBinder,
            // opens as "SDS Details" with an Add action; row 1 shows "In Your eBinder".
            screen = phone.Do("tap inYourEbinderIcon");
            Assert.Contains("== ProductSummaryActivity \"Product Summary\"", screen);
            phone.Do("back");

            // The PDF icon hands LIB-1001.pdf to a VIEW intent instead of showing it in the app.
            screen = phone.Do("tap pdfIcon");
            Assert.Contains("opened: android.intent.action.VIEW", screen);
            Assert.Contains("LIB-1001.pdf (application/pdf)", screen);

            screen = phone.Do("tap evvedorSearch 2");
            Assert.Contains("== ProductSummaryActivity \"SDS Details\"", screen);
            Assert.Contains("view_actions Button \"Add to eBinder\"", screen);
            phone.Do("back");

            screen = phone.Do("tap evvedorSearch 1");
            Assert.Contains("view_actions Button \"In Your eBinder\"", screen);
        }

        [Fact]
        public void SelectedDocumentsGoStraightIntoTheEbinderWhenTheSettingsAllow()
        {
            // The permission is removed before the first sign-in, so the session starts with the
            // trimmed role. The account lands directly on the library search, which the next
            // assertion checks.
            using var phone = Phone.Start();
            // An administrator who may add to the eBinder but not to locations, and needs no approval.
            lock (phone.Api.Store.Gate)
                ((JArray)phone.Api.Store.Role(2)["permissions"]).Where(p => (int)p == 543).ToList().ForEach(p => p.Remove());
            var screen = PhoneSteps.SignIn(phone, "adam");
            Assert.Contains("\"EvveDor Search\"", screen);

            // A new search drops the earlier results' selection.
            Search(phone, "citric");
            phone.Do("check itemCheckbox");
            // The company line: the manufacturer's name for a document outside the eBinder.
            Assert.Contains("companyName TextView \"Apex Chemical Corp.\"", Search(phone, "xylene"));
            phone.Do("check itemCheckbox");
            // A direct add reports one document, resets the count to 0 selected, and replaces the
            // row's checkbox with the in-eBinder icon.
            screen = phone.Do("tap addEbinder_add");

            Assert.Contains("toast: Added 1 document.", screen);
            Assert.Contains("1 Products (0 Selected)", screen);
            Assert.Contains("inYourEbinderIconLayout", screen);
            Assert.DoesNotContain("itemCheckbox", screen);
            lock (phone.Api.Store.Gate)
            {
                // Only 1007, the xylene selection, was added; 1020 stays out of the eBinder.
                Assert.NotNull(phone.Api.Store.EbOfLib(1007));
                Assert.Null(phone.Api.Store.EbOfLib(1020));
            }
        }

        [Fact]
        public void AnsweredQuestionsAndAFileGoToTheApprovalQueueFromALocationSearch()
        {
            // A Guid in the file name keeps runs from sharing a file. The content is only a
            // minimal PDF header. Because the phone is declared inside try, it is disposed before
            // finally deletes the file.
            var file = Path.Combine(Path.GetTempPath(), "usage-plan-" + System.Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllText(file, "%PDF-1.4\n% usage plan\n");
            try
            {
                using var phone = SignIn("manager");
                OpenSearch(phone);
                Search(phone, "xylene");
                phone.Do("check itemCheckbox");
                // For this account, the add goes to location selection first. Searching "Lab" and
                // checking a location leads on to the submission questions.
                var screen = phone.Do("tap addEbinder_add");
                Assert.Contains("== SelectLocationsActivity", screen);

                phone.Do("type searchBox Lab");
                screen = phone.Do("enter searchBox");
                Assert.Contains("== LocationSearchActivity", screen);
                phone.Do("check chkboxLocation");
                screen = phone.Do("tap submit");
                Assert.Contains("== SubmissionQuestionsActivity", screen);
                Assert.Contains("What is the intended use of this product? (Required)", screen);
                Assert.Contains("txtFileName TextView \"Chemical Approval Policy.pdf\"", screen);
                Assert.Equal(7, Rows(screen, "submissionQuestionsList"));

                // Submitting with a required answer missing is refused, and the field shows its
                // error.
                screen = phone.Do("tap submit");
                Assert.Contains("toast: Please answer the required questions.", screen);
                Assert.Contains("error \"This field is required.\"", screen);

                // "#11" addresses the field for question 11, which matches question_id 11 in the
                // stored answers. Option 1, "No", is stored as option_id 122.
                phone.Do("type #11 Degreasing parts");
                phone.Do("tap button");
                screen = phone.Do("tap radMultipleChoiceOption 1");
                Assert.Contains("button Button \"No\"", screen);
                Assert.Contains("#11 EditText \"Degreasing parts\"", screen);

                // The file handed to the picker is attached, removed and attached again. This
                // shows that removing a file really clears it.
                phone.Do("pick " + file);
                screen = phone.Do("tap txtOpenDocument");
                Assert.Contains("txtFileName TextView \"" + Path.GetFileName(file) + "\"", screen);
                screen = phone.Do("tap removeButton");
                Assert.DoesNotContain(Path.GetFileName(file), screen);
                phone.Do("tap txtOpenDocument");
                screen = phone.Do("tap submissionQuestionsList 3");
                Assert.Contains("opened: android.intent.action.VIEW file://" + file, screen);
                screen = phone.Do("tap submissionQuestionsList 2");
                Assert.Contains("opened: android.intent.action.VIEW content://", screen);

                screen = phone.Do("tap submit");
                Assert.Contains("toast: Added 1 document.", screen);
                Assert.Contains("== NavigationDrawerActivity \"EvveDor Search\"", screen);

                lock (phone.Api.Store.Gate)
                {
                    // Single throws if the queue has no entry for 1007 or more than one, and the
                    // same applies to the uploaded files. The file is tied to the entry by
                    // queue_document_id.
                    var entry = phone.Api.Store.Queue.OfType<JObject>().Single(q => (int)q["library_document_id"] == 1007);
                    Assert.Equal(1, (int)entry["approval_workflow_id"]);
                    Assert.Equal(new[] { 3 }, entry["location_ids"].Select(l => (int)l));
                    var answers = (JArray)entry["answers"];
                    Assert.Equal("Degreasing parts", (string)answers.Single(a => (int)a["question_id"] == 11)["essay_response"]);
                    Assert.Equal(122, (int)answers.Single(a => (int)a["question_id"] == 12)["option_id"]);
                    var sent = phone.Api.Store.QueueFiles.OfType<JObject>().Single();
                    Assert.Equal(Path.GetFileName(file), (string)sent["filename"]);
                    Assert.Equal((int)entry["queue_document_id"], (int)sent["queue_document_id"]);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AViewerChoosesALocationAndGivesContactInformationBeforeTheAdd()
        {
            using var phone = SignIn("viewer");
            OpenSearch(phone);
            Search(phone, "xylene");
            phone.Do("check itemCheckbox");
            phone.Do("tap addEbinder_add");
            // The viewer picks a location with a radio button. Contact information is then
            // required, so the first submit shows an error until the names and email are typed.
            phone.Do("tap rdoLocation 0");
            var screen = phone.Do("tap submit");
            Assert.Contains("== ContactInformationActivity", screen);

            screen = phone.Do("tap submit");
            Assert.Contains("firstname_layout TextInputLayout error \"This field is required.\"", screen);
            phone.Do("type firstName Pat");
            phone.Do("type lastName Lee");
            phone.Do("type email pat@example.com");
            screen = phone.Do("tap submit");

            Assert.Contains("toast: Added 1 document.", screen);
            Assert.Contains("inYourEbinderIconLayout", screen);
            lock (phone.Api.Store.Gate)
            {
                // The stored eBinder entry records the given email as the requester and location 5
                // as its only location.
                var eb = phone.Api.Store.EbOfLib(1007);
                Assert.Equal("pat@example.com", (string)eb["requested_by"]["email"]);
                Assert.Equal(new[] { 5 }, EvveDorApi.Store.DocLocations(eb).Select(l => l.Key));
            }
        }
    }
}
