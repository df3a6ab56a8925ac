/*
 * Checks DocumentsRepository's save and offline search against a real SQLite file. Each test gets
 * its own temp folder and database, points the shared static BaseDatabase._dbConnection at it in
 * InitializeAsync, and restores the previous connection in DisposeAsync. Documents are built by
 * NewDocument and saved per user id. They are then queried through OfflineSearch with parameters
 * from Search, and the result names are compared in order through Names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Databases;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Repositories;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// Saved documents and the eBinder's offline search, through DocumentsRepository on a
    /// SQLite file in a temp folder.
    /// </summary>
    [Collection("App")]
    public class DocumentsDatabaseTests : IAsyncLifetime
    {
        /// <summary>
        /// User id the documents are saved under; a test also saves under Cuid + 1 to show that
        /// search results stay within one user.
        /// </summary>
        const int Cuid = 41;

        /// <summary>
        /// xUnit makes a new instance of the class for each test, so the Guid gives every test its
        /// own folder and database file.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "evvedor-db-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The static connection in use before this test, put back in DisposeAsync; tests in the
        /// same xUnit collection run one at a time, which matters because they share this static.
        /// </summary>
        SQLite.SQLiteAsyncConnection previousConnection;
        DocumentsRepository repository;

        public async Task InitializeAsync()
        {
            Directory.CreateDirectory(folder);
            previousConnection = BaseDatabase._dbConnection;

            // As BaseRepository opens it, but in the temp folder.
            new BaseDatabase(Path.Combine(folder, BaseRepository.DBFileName), true, true);
            // BaseDatabase does not await its CREATE TABLEs; wait for the ones used here.
            await BaseDatabase._dbConnection.CreateTablesAsync<Models.Database.Documents, Models.Database.DocumentLocations, Models.Database.DocumentCustomGroups>();

            repository = new DocumentsRepository();
        }

        public async Task DisposeAsync()
        {
            // Closing first releases the SQLite file so the recursive delete of the folder can
            // remove it.
            await BaseDatabase._dbConnection.CloseAsync();
            BaseDatabase._dbConnection = previousConnection;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// revision_date uses id as the day of January 2020, so ids must stay within 1 to 31. A
        /// null group or location leaves that list null rather than empty.
        /// </summary>
        static Document NewDocument(int id, string name, string manufacturer, bool archived = false,
            DocumentGroups group = null, DocumentLocation location = null)
        {
            return new Document
            {
                document_id = id,
                product_id = id * 10,
                user_company_id = 1,
                library_id = "lib-" + id,
                product_name = name,
                manufacturer_alias = manufacturer,
                revision_date = new DateTime(2020, 1, id),
                is_archived = archived,
                document_groups = group == null ? null : new List<DocumentGroups> { group },
                document_locations = location == null ? null : new List<DocumentLocation> { location },
            };
        }

        static SearchParameters Search(string term, string archivedStatus = "1")
        {
            // ArchivedStatus "1" returns only documents that are not archived and "3" only
            // archived ones, as ArchivedStatusSeparatesArchivedDocuments shows; 25 a page keeps
            // every result here on page one.
            return new SearchParameters { SearchTerm = term, ArchivedStatus = archivedStatus, PageSize = 25, PageNumber = 1 };
        }

        static string[] Names(SearchResult result) => result.Documents.Select(d => d.product_name).ToArray();

        [Fact]
        public async Task SavedDocumentsAreFoundByTermGroupAndLocation()
        {
            await repository.SaveUserDocumentAsync(Cuid, NewDocument(1, "Acetone Solvent", "Solvix",
                group: new DocumentGroups { ID = 7, Description = "Flammables" },
                location: new DocumentLocation { id = 3, name = "Lab 3", is_active = true }));
            await repository.SaveUserDocumentAsync(Cuid, NewDocument(2, "Bleach", "CleanCo",
                group: new DocumentGroups { ID = 8, Description = "Cleaners" },
                location: new DocumentLocation { id = 4, name = "Store", is_active = false }));
            await repository.SaveUserDocumentAsync(Cuid + 1, NewDocument(3, "Acetone", "Other user's"));

            // The mixed-case term matches "Acetone Solvent" but not document 3, which is saved
            // under Cuid + 1, so matching ignores case and stays within the user.
            var byTerm = repository.OfflineSearch(Cuid, Search("aceTONE"));
            Assert.Equal(new[] { "Acetone Solvent" }, Names(byTerm));
            Assert.Equal(1, byTerm.TotalResultCount);

            var byManufacturer = Search("clean");
            byManufacturer.SearchFieldID = SearchParameters.SearchField.Manufacturer;
            // With the field set to Manufacturer, "clean" matches the manufacturer CleanCo;
            // switched to ProductName it finds nothing, since neither product name contains it.
            Assert.Equal(new[] { "Bleach" }, Names(repository.OfflineSearch(Cuid, byManufacturer)));
            byManufacturer.SearchFieldID = SearchParameters.SearchField.ProductName;
            Assert.Empty(repository.OfflineSearch(Cuid, byManufacturer).Documents);

            var byGroup = Search("");
            byGroup.GroupID = 7;
            // An empty term with GroupID 7 keeps only the document saved with the Flammables
            // group.
            Assert.Equal(new[] { "Acetone Solvent" }, Names(repository.OfflineSearch(Cuid, byGroup)));

            var byLocation = Search("");
            byLocation.LocationID = 4;
            byLocation.LocationStatus = (int)SearchParameters.Status.NotInUse;
            // Location 4 was saved with is_active false, so it matches the NotInUse status and not
            // InUse.
            Assert.Equal(new[] { "Bleach" }, Names(repository.OfflineSearch(Cuid, byLocation)));
            byLocation.LocationStatus = (int)SearchParameters.Status.InUse;
            var none = repository.OfflineSearch(Cuid, byLocation);
            Assert.Empty(none.Documents);
            // Even with no documents listed, the expected NullResultsCount of 2 equals the number
            // of documents saved under Cuid.
            Assert.Equal(2, none.NullResultsCount);

            var secondPage = Search("");
            secondPage.SortFieldID = SearchParameters.SortField.ProductDisplayNameDesc;
            secondPage.PageSize = 1;
            secondPage.PageNumber = 2;
            var page = repository.OfflineSearch(Cuid, secondPage);
            // Sorted by name descending, the order is Bleach, then Acetone Solvent; with one per
            // page, page 2 holds Acetone Solvent while TotalResultCount still counts both.
            Assert.Equal(new[] { "Acetone Solvent" }, Names(page));
            Assert.Equal(2, page.TotalResultCount);
        }

        [Fact]
        public async Task ArchivedStatusSeparatesArchivedDocuments()
        {
            await repository.SaveUserDocumentAsync(Cuid, NewDocument(1, "Acetone", "Solvix"));
            await repository.SaveUserDocumentAsync(Cuid, NewDocument(2, "Acetone (old)", "Solvix", archived: true));

            var active = repository.OfflineSearch(Cuid, Search("acetone", "1"));
            Assert.Equal(new[] { "Acetone" }, Names(active));
            // NullResultsCount again expects 2, the two documents saved under Cuid, although only
            // one is listed.
            Assert.Equal(2, active.NullResultsCount);

            Assert.Equal(new[] { "Acetone (old)" }, Names(repository.OfflineSearch(Cuid, Search("acetone", "3"))));

            // Saving the document again (as the update does) replaces the saved copy.
            await repository.SaveUserDocumentAsync(Cuid, NewDocument(1, "Acetone", "Solvix", archived: true));
            Assert.Empty(repository.OfflineSearch(Cuid, Search("acetone", "1")).Documents);
            // Both documents are still saved, so the second save of id 1 replaced its row instead
            // of adding one.
            Assert.Equal(2, (await repository.GetUserDocumentsAsync(Cuid)).Count());
        }
    }
}
