/*
 * Checks label generation from a document's product summary by driving the app through Phone.
 * OpenGenerateLabels signs in and opens the Generate Labels list for one eBinder row. The tests
 * then walk the list, the selected label's settings and the GHS container wizard pages with text
 * commands, and read the saved label PDF with PdfText. Before signing in, some tests change the
 * seed data in phone.Api.Store under its Gate lock, adding pictograms or a data field, to steer
 * what the screens and PDFs must show. The offline case sets the static
 * ConnectivityManager.Offline flag and resets it in a finally block.
 */
using System.IO;
using System.Linq;
using System.Text;
using Android.Net;
using AndroidHost;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// Labels from a document's product summary: Generate Labels, a label's settings, the GHS container wizard
    /// and the label PDFs the server makes from the parameters the app sends.
    /// </summary>
    [Collection("App")]
    public class LabelJobTests
    {
        /// <summary>Signs in as manager and opens Generate Labels for the eBinder's row (1 = Acetone).</summary>
        static string OpenGenerateLabels(Phone phone, int ebinderRow = 1)
        {
            PhoneSteps.SignIn(phone);
            phone.Do("tap ebinder_list " + ebinderRow);
            var screen = phone.Do("tap view_actions");
            Assert.Contains("action_generate_label \"Generate Label\"", screen);
            // Dialog 2 of the summary's actions menu is Generate Label, checked just before it is
            // chosen.
            return phone.Do("dialog 2");
        }

        /// <summary>The text lines of a label PDF the app saved (the server stand-in writes them as plain text operators).</summary>
        static string PdfText(Phone phone, string fileName)
        {
            // Single requires exactly one file with that name anywhere under the data directory,
            // so a missing or duplicated PDF fails the test here.
            var path = Directory.GetFiles(phone.DataDirectory, fileName, SearchOption.AllDirectories).Single();
            // Latin1 maps each byte to one character, so the PDF's binary parts do not break the
            // text search.
            return Encoding.Latin1.GetString(File.ReadAllBytes(path));
        }

        /// <summary>
        /// Single fails unless exactly one role has the given name.
        /// </summary>
        static JObject Role(Phone phone, string name) => phone.Api.Store.Roles.OfType<JObject>().Single(r => (string)r["name"] == name);

        [Fact]
        public void GenerateLabelsListsTheGhsContainerAndTheUserLabelsTheUserMaySee()
        {
            using var phone = Phone.Start();
            var screen = OpenGenerateLabels(phone);

            Assert.Contains("== GenerateLabelsActivity \"Generate Labels\"", screen);
            // Four labels are listed: the GHS Container and three user labels.
            Assert.Contains("labelList ListView rows 4", screen);
            Assert.Contains("cell_name TextView \"GHS Container\"", screen);
            Assert.Contains("cell_name TextView \"OSHA Secondary Container\"", screen);
            Assert.Contains("cell_size TextView \"Avery Standards 5168, 3.5 x 5\"", screen);
            Assert.Contains("cell_name TextView \"WHMIS Workplace Label\"", screen);
            Assert.Contains("cell_name TextView \"GHS Secondary Label\"", screen);
            // risk and safety phrases are not the manager's to see; Brady labels are not printed from the phone
            Assert.DoesNotContain("EU Risk and Safety Label", screen);
            Assert.DoesNotContain("Brady", screen);

            try
            {
                // The flag is static, so the finally block resets it even when an assert fails,
                // keeping later tests in the collection online.
                ConnectivityManager.Offline = true;
                screen = phone.Do("tap labelList 0");
                Assert.Contains("This option is not available while you are offline.", screen);
                Assert.Contains("== GenerateLabelsActivity", screen);
            }
            finally
            {
                ConnectivityManager.Offline = false;
            }

            // the role loses the Labels (282) and GHS (237) permissions while the list is open
            lock (phone.Api.Store.Gate)
            {
                var permissions = (JArray)Role(phone, "Manager")["permissions"];
                // ToList takes the matches first, because removing tokens from the JArray while
                // Where is still enumerating it would change the collection underneath.
                foreach (var p in permissions.Where(p => (int)p == 282 || (int)p == 237).ToList()) p.Remove();
            }
            // The change applies to taps made while the list stays open, and each row refuses with
            // its own message.
            screen = phone.Do("tap labelList 0");
            Assert.Contains("You do not have access to GHS Container labels.", screen);
            screen = phone.Do("tap labelList 1");
            Assert.Contains("You do not have access to this feature.", screen);
            Assert.Contains("== GenerateLabelsActivity", screen);
        }

        [Fact]
        public void SelectedLabelShowsTheGhsContainerDefaultsAndAUserLabelsSettings()
        {
            using var phone = Phone.Start();
            OpenGenerateLabels(phone);

            var screen = phone.Do("tap labelList 0");
            Assert.Contains("== SelectedLabelActivity \"GHS Container\"", screen);
            // The GHS Container defaults: Avery 5163, the flame and exclamation pictograms,
            // precautionary statements, and one label at 8pt.
            Assert.Contains("subTitleTextView TextView \"Avery Standards 5163, 2 x 4\"", screen);
            Assert.Contains("ghs_image_one ImageView image ghs_flame", screen);
            Assert.Contains("ghs_image_two ImageView image ghs_exclamation", screen);
            Assert.Contains("subTitleTextView TextView \"Precautionary Statements \"", screen);
            Assert.Contains("subTitleTextView TextView \"One Label, 8pt\"", screen);
            Assert.Contains("btnGenerateLabels Button \"Generate\"", screen);

            phone.Do("back");
            screen = phone.Do("tap labelList 1");
            // A user label shows its stored settings instead: Avery 5168, NFPA, its three data
            // fields and 10pt.
            Assert.Contains("== SelectedLabelActivity \"OSHA Secondary Container\"", screen);
            Assert.Contains("subTitleTextView TextView \"Avery Standards 5168, 3.5 x 5\"", screen);
            Assert.Contains("ghs_image_one ImageView image nfpa", screen);
            Assert.Contains("subTitleTextView TextView \"Product Code, PPE, Health Hazards\"", screen);
            Assert.Contains("subTitleTextView TextView \"One Label, 10pt\"", screen);
        }

        [Fact]
        public void GhsContainerWizardPagesReturnEachChoiceToTheSettings()
        {
            using var phone = Phone.Start();
            // Acetone gets five pictograms: at most four can be chosen
            lock (phone.Api.Store.Gate)
            {
                // The library record of document 1001, Acetone, gets three more pictograms with
                // hazard codes H301, H340 and H400.
                var ghs = (JArray)phone.Api.Store.Library.OfType<JObject>().Single(l => (int)l["document_id"] == 1001)["ghs"];
                foreach (var (icon, code) in new[] { ("GhsSkull", "H301"), ("GhsSilhouette", "H340"), ("GhsPollution", "H400") })
                    ghs.Add(new JObject { ["icon_class"] = icon, ["hazard_code"] = code, ["classification"] = code, ["hazard_category"] = "Category 1", ["description"] = code + " hazard" });
            }
            OpenGenerateLabels(phone);
            phone.Do("tap labelList 0");

            // page 0: label size
            var screen = phone.Do("tap ghsContainerList 0");
            Assert.Contains("== GhsContainerActivity \"Select Label Size\"", screen);
            screen = phone.Do("tap raStandardSize 2");
            // Carriage returns are removed so the two-line match works with either line ending.
            Assert.Contains("raStandardSize RadioButton [x]\n        txtAveryStandardText TextView \"Avery Standards 5168, 3.5 x 5\"", screen.Replace("\r", ""));

            // page 1: pictograms, four of five chosen; the fifth cannot be added; reorder
            screen = phone.Do("tap nextLink");
            Assert.Contains("\"Select GHS Pictograms\"", screen);
            // Four of the five pictograms start out selected, and the remaining checkbox is
            // disabled at the limit.
            Assert.Contains("selectedCount TextView \"4 of 4 selected\"", screen);
            Assert.Contains("ghsCheckbox CheckBox [ ] [disabled]", screen);
            phone.Do("tap ghsCheckbox 0");
            // Unchecking row 0 frees a slot for row 4, so the count stays at 4 of 4.
            screen = phone.Do("tap ghsCheckbox 4");
            Assert.Contains("selectedCount TextView \"4 of 4 selected\"", screen);
            screen = phone.Do("tap reorderPictogramsBtn");
            Assert.Contains("reorderPictogramsBtn Button \"EDIT SELECTION\"", screen);
            screen = phone.Do("drag ghsPictogramsRecycler 4 0");
            // Dragging the last pictogram to the top puts H400 ahead of H319 on the screen.
            Assert.True(screen.IndexOf("H400", System.StringComparison.Ordinal) < screen.IndexOf("H319", System.StringComparison.Ordinal));

            // page 3: data field PPE with its children, reordered
            screen = phone.Do("tap nextLink");
            Assert.Contains("\"Select Data Field\"", screen);
            phone.Do("tap dataFieldsChkBox 7");
            screen = phone.Do("tap dataFieldsChkBox 3");
            Assert.Contains("txtViewTitle TextView \"Gloves\"", screen);
            // Checking row 3 lists its children such as Gloves, and the drag from 5 to 4 moves
            // Safety glasses above Gloves.
            screen = phone.Do("drag dataFieldsRecycler 5 4");
            Assert.True(screen.IndexOf("Safety glasses", System.StringComparison.Ordinal) < screen.IndexOf("Gloves", System.StringComparison.Ordinal));

            // page 4: quantity; previous and next
            screen = phone.Do("tap nextButton");
            Assert.Contains("\"Other Label Information\"", screen);
            phone.Do("type et_quantity 500 mL");
            // btn_previous goes back a page and nextButton forward again, and the quantity typed
            // is kept.
            Assert.Contains("\"Select Data Field\"", phone.Do("tap btn_previous"));
            Assert.Contains("\"Other Label Information\"", phone.Do("tap nextButton"));

            // page 5: print options; done
            screen = phone.Do("tap btn_next");
            Assert.Contains("\"Print Options\"", screen);
            Assert.Contains("spinner_font_sizes Spinner selected 3", screen);
            phone.Do("select spinner_font_sizes 4");
            screen = phone.Do("tap rb_black");
            // rb_black and rb_color exclude each other: tapping one clears the other.
            Assert.Contains("rb_color RadioButton \"One Label\" [ ]", screen);
            Assert.Contains("rb_black RadioButton \"Full Page of the Same Label\" [x]", screen);
            screen = phone.Do("tap rb_color");
            Assert.Contains("rb_black RadioButton \"Full Page of the Same Label\" [ ]", screen);
            phone.Do("tap cardView 2");
            screen = phone.Do("tap btn_next");

            // Finishing returns to the settings, which now show each choice: Avery 5168, pollution
            // then exclamation from the reorder, PPE, 500 mL and 12pt from spinner index 4.
            Assert.Contains("== SelectedLabelActivity \"GHS Container\"", screen);
            Assert.Contains("subTitleTextView TextView \"Avery Standards 5168, 3.5 x 5\"", screen);
            Assert.Contains("ghs_image_one ImageView image ghs_pollution", screen);
            Assert.Contains("ghs_image_two ImageView image ghs_exclamation", screen);
            Assert.Contains("subTitleTextView TextView \"PPE\"", screen);
            Assert.Contains("subTitleTextView TextView \"500 mL\"", screen);
            Assert.Contains("subTitleTextView TextView \"One Label, 12pt\"", screen);

            // The label prints the reordered pictograms and their signal word.
            phone.Do("tap btnGenerateLabels");
            var pdf = PdfText(phone, "ghs_container_label.pdf");
            Assert.Contains("(Signal word: Danger)", pdf);
            Assert.Contains("(Pictograms: GhsPollution, GhsExclamation", pdf);
        }

        [Fact]
        public void GhsContainerWizardShowsTheNoPictogramPageForAProductWithoutClassifications()
        {
            using var phone = Phone.Start();
            OpenGenerateLabels(phone, 5); // Glass Cleaner
            var screen = phone.Do("tap labelList 0");
            // With no classifications, the settings say so instead of showing pictograms, and the
            // wizard's pictogram page shows the same message.
            Assert.Contains("subTitleTextView TextView \"No GHS Classifications apply to this product.\"", screen);

            screen = phone.Do("tap ghsContainerList 0");
            screen = phone.Do("tap nextLink");
            Assert.Contains("tv_no_ghs_label_message TextView \"No GHS Classifications apply to this product.\"", screen);
            // From the message page, btn_next goes on to the data fields and previousButton comes
            // back to it.
            Assert.Contains("\"Select Data Field\"", phone.Do("tap btn_next"));
            Assert.Contains("tv_no_ghs_label_message", phone.Do("tap previousButton"));
            screen = phone.Do("back");
            Assert.Contains("== SelectedLabelActivity \"GHS Container\"", screen);
        }

        [Fact]
        public void GenerateMakesTheGhsContainerLabelOnTheServerAndOpensIt()
        {
            using var phone = Phone.Start();
            OpenGenerateLabels(phone);
            phone.Do("tap labelList 0");
            // Row 3 of the settings list opens the page with the quantity field; back returns to
            // the settings, and the quantity is kept, as the PDF shows.
            phone.Do("tap ghsContainerList 3");
            phone.Do("type et_quantity 2 L");
            phone.Do("back");

            var screen = phone.Do("tap btnGenerateLabels");
            Assert.Contains("opened: android.intent.action.VIEW content://com.evvedor.eBinder.fileprovider/", screen);
            Assert.Contains("ghs_container_label.pdf (application/pdf)", screen);

            var pdf = PdfText(phone, "ghs_container_label.pdf");
            // The file starts with the PDF header and holds the label's lines as PDF string
            // literals in parentheses.
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("(GHS CONTAINER LABEL)", pdf);
            // With nothing else changed, the defaults print: Avery 5163, 8pt and start position 1.
            Assert.Contains("(Size: Avery 5163   Font: 8pt   Start: position 1)", pdf);
            Assert.Contains("(Quantity: 2 L)", pdf);
            // Parentheses inside a PDF string are escaped with a backslash, written doubled in C#,
            // so this is the product name followed by its code AC-100 in parentheses.
            Assert.Contains("(Acetone  \\(AC-100\\))", pdf);
            Assert.Contains("(Pictograms: GhsFlame, GhsExclamation)", pdf);
            Assert.Contains("(Precautionary Statements:)", pdf);
            Assert.Contains("(  Keep container tightly closed.)", pdf);
        }

        [Fact]
        public void GenerateMakesTheUserDefinedOshaWhmisAndGhsLabels()
        {
            using var phone = Phone.Start();
            // The OSHA label also prints Custom Text Field 2 (data field 15).
            lock (phone.Api.Store.Gate)
                ((JArray)phone.Api.Store.List("user_labels").OfType<JObject>().Single(l => (int)l["id"] == 1)["data_field_ids"]).Add(15);
            OpenGenerateLabels(phone);

            // Rows 1 to 3 are the OSHA, WHMIS and GHS Secondary user labels; each is generated in
            // turn after going back to the list.
            phone.Do("tap labelList 1");
            phone.Do("tap ghsContainerList 3");
            phone.Do("select spinner_font_sizes 2");
            // Spinner index 2 gives 9pt, which the settings show after btn_next.
            Assert.Contains("\"One Label, 9pt\"", phone.Do("tap btn_next"));
            Assert.Contains("osha_label.pdf (application/pdf)", phone.Do("tap btnGenerateLabels"));
            phone.Do("back");
            phone.Do("tap labelList 2");
            Assert.Contains("whmis_label.pdf (application/pdf)", phone.Do("tap btnGenerateLabels"));
            phone.Do("back");
            phone.Do("tap labelList 3");
            // The GHS Secondary label is saved as ghs_container_label.pdf, the same name the GHS
            // Container label uses, and it is the only such file generated in this test.
            Assert.Contains("ghs_container_label.pdf (application/pdf)", phone.Do("tap btnGenerateLabels"));

            var osha = PdfText(phone, "osha_label.pdf");
            Assert.Contains("(Label: OSHA Secondary Container)", osha);
            Assert.Contains("(Size: Avery 5168   Font: 9pt   Start: position 1)", osha);
            Assert.Contains("(  Safety glasses)", osha);
            // Tj shows a string and T* moves to the next line, so the field heading and its value
            // are consecutive lines.
            Assert.Contains("(Custom Text Field 2:) Tj T* (  Cleaning glassware)", osha);
            // The OSHA label prints both NFPA and HMIS ratings on one line and names both symbols
            // on the next assert.
            Assert.Contains("(NFPA health 1 fire 3 reactivity 0 | HMIS health 2 flammability 3 physical 0 PPE B)", osha);
            Assert.Contains("(Hazard symbols: NFPA, HMIS)", osha);

            var whmis = PdfText(phone, "whmis_label.pdf");
            Assert.Contains("(Label: WHMIS Workplace Label)", whmis);
            Assert.Contains("(Size: Avery 5165   Font: 12pt   Start: position 1)", whmis);
            Assert.Contains("(Pictograms: Class B2)", whmis);
            Assert.Contains("(First Aid:)", whmis);

            var ghs = PdfText(phone, "ghs_container_label.pdf");
            Assert.Contains("(Label: GHS Secondary Label)", ghs);
            Assert.Contains("(Size: Avery 6871   Font: 6pt   Start: position 1)", ghs);
            Assert.Contains("(Physical Hazards:)", ghs);
        }
    }
}
