/*
 * Drives the container screens end to end through a simulated phone: each test starts a phone,
 * signs in, opens the Containers drawer item and sends text commands through Do, which returns the
 * screen as text. Assertions look for substrings of that text, and server-side results are read
 * from phone.Api.Store while holding its Gate lock. The tests share process-wide state, so they
 * sit in the App collection, which runs them one at a time. Each phone is disposed when its test
 * ends through a using declaration.
 */
using System;
using System.IO;
using System.Linq;
using AndroidHost;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// The container jobs (drawer item "Containers") from the program's start, as a manager drives them.
    /// </summary>
    [Collection("App")]
    public class ContainerJobTests
    {
        /// <summary>
        /// Climbs five levels from the test output folder (the project folder's bin, configuration
        /// and framework folders sit between) to the repository root, then down to bottle.png; a
        /// different output layout would break the path.
        /// </summary>
        static string Bottle => Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "EvveDorApi", "files", "bottle.png");

        /// <summary>
        /// Signs in as PhoneSteps' default user; the caller owns the returned phone and must
        /// dispose it.
        /// </summary>
        static Phone SignIn()
        {
            var phone = Phone.Start();
            PhoneSteps.SignIn(phone);
            return phone;
        }

        /// <summary>
        /// Going home first opens the drawer from a known state wherever the phone was; drawer row
        /// 2 is Containers, and the list screen's text is returned.
        /// </summary>
        static string OpenContainers(Phone phone)
        {
            phone.Do("menu home");
            return phone.Do("tap MenuContent 2");
        }

        /// <summary>
        /// The lock keeps the store from changing during the search, and DeepClone hands back a
        /// snapshot that later store changes do not alter; the result is null when no container has
        /// that name.
        /// </summary>
        static JObject Container(Phone phone, string name)
        {
            lock (phone.Api.Store.Gate)
                return (JObject)phone.Api.Store.Containers.OfType<JObject>().FirstOrDefault(c => (string)c["name"] == name)?.DeepClone();
        }

        [Fact]
        public void TheListShowsPhotosAndRefusesAUserWithoutContainerAccess()
        {
            using var phone = SignIn();

            // The list opens with all eight containers in the store, and each row has an image and
            // an Add Photo button.
            var screen = OpenContainers(phone);
            Assert.Contains("8 Containers", screen);
            Assert.Contains("name TextView \"Acetone 4 L\"", screen);
            Assert.Contains("containerImage ImageView picture of", screen);
            Assert.Contains("addPhotoBtn Button \"Add Photo\"", screen);
            Assert.Contains("container_management_bottom_toolbar_item_2 Button \"Create New\"", screen);

            // Drops every permission equal to 4 from role 3; ToList copies the matches first, so
            // the array is not changed while it is being enumerated.
            lock (phone.Api.Store.Gate)
            {
                var permissions = (JArray)phone.Api.Store.Role(3)["permissions"];
                permissions.Where(p => (int)p == 4).ToList().ForEach(p => p.Remove());
            }
            // The phone goes home and opens another drawer item before Containers is opened again
            // after the change; the refusal then appears as a toast.
            phone.Do("menu home");
            screen = phone.Do("tap MenuContent 0");
            screen = OpenContainers(phone);
            Assert.Contains("toast: You do not have access to this feature. Please contact your administrator for assistance.", screen);
        }

        [Fact]
        public void SearchSuggestsRemembersTheTermAndResets()
        {
            using var phone = SignIn();
            OpenContainers(phone);

            phone.Do("tap search_action_toolbar");
            // Typing shows matching titles as suggestions before any search runs.
            var screen = phone.Do("type searchBar Acet");
            Assert.Contains("title TextView \"Acetone 1 gal\"", screen);

            // Enter runs the search: only two containers match "Acet".
            screen = phone.Do("enter searchBar");
            Assert.Contains("2 Containers", screen);
            Assert.DoesNotContain("IPA wash bottle", screen);

            // Opening search again shows the last term, so the term is kept after the search
            // closes.
            screen = phone.Do("tap search_action_toolbar");
            Assert.Contains("title TextView \"Acet\"", screen);
            phone.Do("back");

            // Reset clears the term and shows all eight containers again.
            screen = phone.Do("tap reset_btn");
            Assert.Contains("8 Containers", screen);
        }

        [Fact]
        public void FiltersNarrowTheServerSearchAndClear()
        {
            using var phone = SignIn();
            OpenContainers(phone);

            // the sort and filter sections with their headers, no blank rows
            Assert.Contains("filtersList ListView rows 10", phone.Do("tap filters_btn"));
            // Row 6 opens the status picker, where box 1 is ticked; back returns to the filters
            // list with the choice kept.
            phone.Do("tap filtersList 6");
            phone.Do("tap checkbox 1");
            phone.Do("back");
            // Row 4 opens the locations, and row 2 is Lab 101; the screen now shows both the
            // location and the status as chosen values.
            phone.Do("tap filtersList 4");
            var screen = phone.Do("tap selectLocationsList 2");
            Assert.Contains("value_text TextView \"Lab 101\"", screen);
            Assert.Contains("value_text TextView \"Inactive\"", screen);
            // Row 7 sets a date range. The first save closes the date screen, and the second
            // applies the filters.
            phone.Do("tap filtersList 7");
            phone.Do("tap selectFromDate");
            phone.Do("dialog 2020-01-01");
            phone.Do("tap selectToDate");
            phone.Do("dialog 2026-12-31");
            phone.Do("tap save");

            screen = phone.Do("tap save");
            // Three filters are active (status, location, dates), and the server search leaves a
            // single container.
            Assert.Contains("Filters (3)", screen);
            Assert.Contains("1 Container", screen);
            Assert.Contains("HCl 2.5 L", screen);
            Assert.DoesNotContain("Acetone 4 L", screen);

            // A status unticked in its picker no longer filters.
            phone.Do("tap filters_btn");
            // Ticking box 1 again unticks it, which drops the count to two filters and widens the
            // result to five containers.
            phone.Do("tap filtersList 6");
            phone.Do("tap checkbox 1");
            phone.Do("back");
            screen = phone.Do("tap save");
            Assert.Contains("Filters (2)", screen);
            Assert.Contains("5 Containers", screen);

            // Reset removes every filter, and the button label loses its count.
            screen = phone.Do("tap reset_btn");
            Assert.Contains("8 Containers", screen);
            Assert.Contains("filters_btn Button \"Filters\"", screen);
        }

        [Fact]
        public void CreateAContainerWithANewTypeAndInventoryRecords()
        {
            using var phone = SignIn();
            OpenContainers(phone);

            phone.Do("tap container_management_bottom_toolbar_item_2");
            phone.Do("type containerName Test jar");
            phone.Do("tap productName");
            // Opening a product shows its details; going back must not leave the list stuck on
            // Loading.
            Assert.Contains("== ProductDetailsActivity", phone.Do("tap products_list 0"));
            Assert.DoesNotContain("Loading...", phone.Do("back"));
            phone.Do("tap ebinderItemRadio 0");
            phone.Do("tap selectProduct");
            phone.Do("tap locationName");
            phone.Do("tap selectLocationsList 2");
            // Position 5 of the type spinner is the Add New entry, which asks for a new type name
            // in a dialog.
            var screen = phone.Do("select container_type_spinner 5");
            Assert.Contains("New Container Type", screen);
            phone.Do("type UsernameTextView Tote");
            screen = phone.Do("dialog positive");
            // After Tote is created it takes position 5, and Add New moves to 6, so selecting 5
            // again picks Tote.
            Assert.Contains("5 Tote | 6 Add New", screen);
            phone.Do("select container_type_spinner 5");
            phone.Do("type containerSize 2");
            phone.Do("select uom_spinner 1");
            screen = phone.Do("type specificGravityField 0.79");
            // The weight is size × specific gravity × the unit's factor: 2 × 0.79 × about 2.2
            // gives 3.48.
            Assert.Contains("inventoryPoundsLbl TextView \"3.48\"", screen);

            phone.Do("tap addRecordBtn");
            // Nine decimals breaks the eight-decimal rule, and save also reports a required field
            // that is still empty.
            phone.Do("type amount_remaining_edittext 1.123456789");
            screen = phone.Do("tap save_button");
            Assert.Contains("error \"Please enter a number with up to eight decimal places.\"", screen);
            Assert.Contains("error \"This field is required.\"", screen);
            // With 1.5 the pounds field fills itself in: 1.5 × 0.79 × the same factor gives 2.61.
            screen = phone.Do("type amount_remaining_edittext 1.5");
            Assert.Contains("weight_in_pounds_edittext EditText \"2.61\"", screen);
            phone.Do("tap usage_date_edittext");
            // A date that clashes with an existing record is refused; yesterday is then accepted.
            screen = phone.Do("dialog 2099-01-01");
            Assert.Contains("There is an existing record for this date", screen);
            phone.Do("tap usage_date_edittext");
            phone.Do("dialog " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
            screen = phone.Do("tap save_button");
            Assert.Contains("Weight in Pounds: (Current)", screen);

            // The save asks for confirmation, and the positive answer creates the container and
            // returns to the list, now holding nine.
            phone.Do("menu save");
            screen = phone.Do("dialog positive");
            Assert.Contains("toast: Container created.", screen);
            Assert.Contains("9 Containers", screen);

            var created = Container(phone, "Test jar");
            Assert.NotNull(created);
            // Location row 2 is stored as location id 3 (the move below shows row 1 as id 2), and
            // the size is kept as 2.
            Assert.Equal(3, (int)created["location_id"]);
            Assert.Equal(2m, (decimal)created["size"]);
            Assert.Equal(2, ((JArray)created["inventory_data"]).Count);
            // The new type was saved on the server, and the container refers to it by id.
            lock (phone.Api.Store.Gate)
                Assert.Contains(phone.Api.Store.Types.OfType<JObject>(), t => (string)t["name"] == "Tote" && (int)t["id"] == (int)created["type_id"]);
        }

        [Fact]
        public void EditAContainerStatusWithEndDate()
        {
            // a viewer sees the container's fields but cannot change them
            using (var viewer = Phone.Start())
            {
                // A viewer can open a container but every field is disabled.
                PhoneSteps.SignIn(viewer, "viewer");
                OpenContainers(viewer);
                var fields = viewer.Do("tap cardView 1");
                Assert.Contains("EditViewContainerActivity \"Bleach jug\"", fields);
                Assert.Contains("containerCount EditText \"4\" [disabled]", fields);
            }

            using var phone = SignIn();
            OpenContainers(phone);

            var screen = phone.Do("tap SearchRecyclerView 1");
            Assert.Contains("EditViewContainerActivity \"Acetone 1 gal\"", screen);
            phone.Do("type barcode NW-9002X");
            // Status position 1 reveals an end date field; it is stored as status 2.
            screen = phone.Do("select status_spinner 1");
            Assert.Contains("endDate EditText", screen);
            phone.Do("tap endDate");
            phone.Do("dialog 2026-12-01");
            screen = phone.Do("menu save");
            Assert.Contains("toast: Container saved.", screen);

            var saved = Container(phone, "Acetone 1 gal");
            Assert.Equal("NW-9002X", (string)saved["barcode"]);
            Assert.Equal(2, (int)saved["status"]);
            // Writing the value out as JSON gives ISO text whether the store holds a date or a
            // string; StartsWith allows a time part after the date.
            Assert.StartsWith("2026-12-01", saved["end_date"].ToString(Newtonsoft.Json.Formatting.None).Trim('"'));
            var records = (JArray)saved["inventory_data"];
            // After the status change, the last inventory record shows nothing remaining.
            Assert.Equal(0m, (decimal)records.Last["amount_remaining"]);
        }

        [Fact]
        public void CloneMoveChangeStatusAndDeleteOneOrSeveral()
        {
            using var phone = SignIn();
            OpenContainers(phone);

            // one container: swipe right, CHANGE STATUS
            phone.Do("swipe SearchRecyclerView 2 right");
            // Swiping row 2 right shows Change Status, and tapping the row opens that sheet;
            // choosing waste stores status 3.
            var screen = phone.Do("tap SearchRecyclerView 2");
            Assert.Contains("dialog ChangeStatusSheetFragment", screen);
            screen = phone.Do("tap waste_textview");
            Assert.Contains("toast: Status updated.", screen);
            Assert.Equal(3, (int)Container(phone, "IPA wash bottle")["status"]);

            // one container: swipe left, MORE
            phone.Do("swipe SearchRecyclerView 1 left");
            screen = phone.Do("tap SearchRecyclerView 1");
            Assert.Contains("dialog MoreBottomSheetFragment", screen);
            // A clone copies the container and adds " 1" to its name; the barcode is changed
            // before saving.
            screen = phone.Do("tap txtClone");
            Assert.Contains("containerName EditText \"Acetone 1 gal 1\"", screen);
            phone.Do("type barcode NW-9002-C");
            phone.Do("menu save");
            screen = phone.Do("dialog positive");
            Assert.Contains("toast: Container created.", screen);
            Assert.NotNull(Container(phone, "Acetone 1 gal 1"));

            // several: check mode, Actions
            phone.Do("menu actionbar_check_boxes");
            // Check mode selects rows 0 and 4, and the Actions toolbar item offers Move for both
            // at once.
            phone.Do("tap itemChkbox 0");
            screen = phone.Do("tap itemChkbox 4");
            Assert.Contains("2 Selected", screen);
            phone.Do("tap container_management_bottom_toolbar_item_2");
            screen = phone.Do("tap txtMove");
            Assert.Contains("ContainerMoveActivity \"Move 2 Containers\"", screen);
            phone.Do("tap locationName");
            // Location row 1 is stored as id 2, and the moved containers include Acetone 4 L.
            phone.Do("tap selectLocationsList 1");
            screen = phone.Do("tap moveContainer");
            Assert.Contains("toast: 2 containers moved.", screen);
            Assert.Equal(2, (int)Container(phone, "Acetone 4 L")["location_id"]);

            phone.Do("menu actionbar_check_boxes");
            // Select all picks all nine containers, including the clone; a second tap clears the
            // selection before rows 0 and 1 are picked for deletion.
            screen = phone.Do("tap select_all_btn");
            Assert.Contains("9 Selected", screen);
            phone.Do("tap select_all_btn");
            phone.Do("tap itemChkbox 0");
            phone.Do("tap itemChkbox 1");
            phone.Do("tap container_management_bottom_toolbar_item_2");
            screen = phone.Do("tap txtDelete");
            Assert.Contains("delete these 2 containers", screen);
            // The confirmed delete removes two containers, leaving seven of the nine, Acetone 4 L
            // among the deleted.
            screen = phone.Do("dialog positive");
            Assert.Contains("toast: 2 containers deleted.", screen);
            Assert.Contains("7 Containers", screen);
            Assert.Null(Container(phone, "Acetone 4 L"));
        }

        [Fact]
        public void PhotosAreAddedViewedReplacedAndDeleted()
        {
            using var phone = SignIn();
            OpenContainers(phone);

            // The second photo is the bottle plus ten zero bytes, so the size shown tells the two
            // pictures apart.
            var bigger = Path.Combine(phone.DataDirectory, "photo.png");
            File.WriteAllBytes(bigger, File.ReadAllBytes(Bottle).Concat(new byte[10]).ToArray());
            int size = (int)new FileInfo(Bottle).Length;

            // The picked file is what the next gallery choice returns; the photo button of row 1
            // (Acetone 1 gal) uploads it and stores a file identifier.
            phone.Do("pick " + Bottle);
            phone.Do("tap addPhotoBtn 1");
            phone.Do("tap text_choose_from_gallery");
            // The ?. gives null when the field is missing, and Value<string> gives null for a JSON
            // null, so both count as no photo.
            Assert.NotNull(Container(phone, "Acetone 1 gal")["file_identifier"]?.Value<string>());

            var screen = phone.Do("tap containerImage 1");
            Assert.Contains("ContainerImageActivity \"Acetone 1 gal\"", screen);
            Assert.Contains("containerImageView ImageView picture of " + size + " bytes", screen);

            // On the image screen the photo button has no row index; choosing from the gallery
            // replaces the picture with the larger file.
            phone.Do("pick " + bigger);
            phone.Do("tap addPhotoBtn");
            screen = phone.Do("tap text_choose_from_gallery");
            Assert.Contains("picture of " + (size + 10) + " bytes", screen);

            phone.Do("tap addPhotoBtn");
            // Deleting removes the picture from the screen and clears the identifier on the
            // server.
            screen = phone.Do("tap text_delete_photo");
            Assert.DoesNotContain("containerImageView ImageView picture", screen);
            Assert.Null(Container(phone, "Acetone 1 gal")["file_identifier"]?.Value<string>());
        }

        [Fact]
        public void CollectionsAreListedCreatedEditedDeletedAndFilled()
        {
            using var phone = SignIn();
            OpenContainers(phone);

            // Toolbar item 1 switches to collections.
            var screen = phone.Do("tap container_management_bottom_toolbar_item_1");
            Assert.Contains("collectionName TextView \"Lab 101 audit\"", screen);

            phone.Do("tap newCollectionLayout");
            phone.Do("type collectionName Shelf B");
            screen = phone.Do("dialog positive");
            Assert.Contains("collectionName TextView \"Shelf B\"", screen);

            // Swiping row 0 right offers editing; the new description shows in the list after the
            // dialog is confirmed.
            phone.Do("swipe recycler_view 0 right");
            screen = phone.Do("tap recycler_view 0");
            Assert.Contains("title \"Edit Collection\"", screen);
            phone.Do("type collectionDesc Yellow cabinet");
            screen = phone.Do("dialog positive");
            Assert.Contains("collectionDesc TextView \"Yellow cabinet\"", screen);

            // Swiping row 2 left offers deletion: this is Shelf B, which is gone after the
            // confirmation.
            phone.Do("swipe recycler_view 2 left");
            phone.Do("tap recycler_view 2");
            screen = phone.Do("dialog positive");
            Assert.Contains("toast: Collection deleted.", screen);
            Assert.DoesNotContain("Shelf B", screen);

            // Row 1 opens the audit collection with four containers; swiping row 0 left and
            // confirming takes Acetone 4 L out of it.
            screen = phone.Do("tap recycler_view 1");
            Assert.Contains("CollectionActivity \"Lab 101 audit\"", screen);
            Assert.Contains("4 Containers", screen);
            phone.Do("swipe SearchRecyclerView 0 left");
            phone.Do("tap SearchRecyclerView 0");
            screen = phone.Do("dialog positive");
            Assert.Contains("3 Containers", screen);
            Assert.DoesNotContain("Acetone 4 L", screen);

            // Back in the list, the collection shows its new count.
            Assert.DoesNotContain("totalContainerCount TextView \"4\"", phone.Do("back"));
            // The second back reaches the containers list, where check box 4 picks the container
            // added to the collection (row 1) through the Actions toolbar item.
            phone.Do("back");
            phone.Do("menu actionbar_check_boxes");
            phone.Do("tap itemChkbox 4");
            phone.Do("tap container_management_bottom_toolbar_item_2");
            screen = phone.Do("tap txtAddToCollection");
            Assert.Contains("AddToCollectionActivity", screen);
            screen = phone.Do("tap recycler_view 1");
            Assert.Contains("toast: Added to collection.", screen);

            // In the store, the container taken out and the one just added show in the
            // collection's id list.
            lock (phone.Api.Store.Gate)
            {
                var audit = phone.Api.Store.Collections.OfType<JObject>().Single(c => (string)c["collection_name"] == "Lab 101 audit");
                var ids = audit["container_ids"].Select(x => (int)x).ToList();
                Assert.DoesNotContain(9001, ids);
                Assert.Contains(9006, ids);
            }
        }

        [Fact]
        public void InventoryByLocationOpensTheLocationsContainers()
        {
            using var phone = SignIn();
            // Clears documents saved to the device earlier, so download 0 below starts from
            // nothing.
            EbinderJobTests.ClearSavedDocuments();

            // eBinder row 1, its actions and dialog choice 0 open the inventory by location.
            phone.Do("tap ebinder_list 1");
            phone.Do("tap view_actions");
            var screen = phone.Do("dialog 0");
            Assert.Contains("InventoryActivity", screen);
            Assert.Contains("location_name_listview TextView \"Lab 101\"", screen);

            // Opening a location lists its containers with names and barcodes.
            screen = phone.Do("tap inventoryList 0");
            Assert.Contains("ContainersActivity \"Lab 101\"", screen);
            Assert.Contains("txtContainerName TextView \"Acetone 4 L\"", screen);
            Assert.Contains("txtContainerBarcode TextView \"NW-9001\"", screen);

            // saved to the device, the document's containers show offline as stored: none gains an expiration date
            phone.Do("back");
            phone.Do("back");
            phone.Do("back");
            phone.Do("tap download 0");
            phone.Do("wait");
            phone.Do("network off");
            phone.Do("dialog positive");
            phone.Do("tap ebinder_list 1");
            phone.Do("tap view_actions");
            phone.Do("dialog 0");
            screen = phone.Do("tap inventoryList 1");
            Assert.Contains("txtContainerBarcode TextView \"NW-9002\"", screen);
            // The label followed directly by a line break means the expiration date is empty.
            Assert.Contains("txtContainerExpDate TextView\n", screen);
        }
    }
}
