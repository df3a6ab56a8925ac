/*
 * Keeps a count per user and document in the local database, passing delete, read and save
 * straight to DocumentBannedIngredientCountDatabase, which is opened at the base repository's
 * location.
 */
using EvveDor.Mobile.Databases.Documents;
using EvveDor.Mobile.Models.Database;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Repositories.Documents
{
    public class DocumentBannedIngredientCountRepository: BaseRepository
    {
        DocumentBannedIngredientCountDatabase DocumentBannedIngredientCountDatabase { get; set; }
        public DocumentBannedIngredientCountRepository()
        {
            DocumentBannedIngredientCountDatabase = new DocumentBannedIngredientCountDatabase(dbLocation);
        }

        public async Task DeleteAsync(int cuid, int documentId)
        {
            await DocumentBannedIngredientCountDatabase.DeleteAsync(cuid, documentId);
        }
        /// <summary>
        /// Returns the count exactly as the database layer reports it; no default is applied here
        /// when nothing is stored.
        /// </summary>
        public async Task<int> GetCountAsync(int cuid, int documentId)
        {
            return await DocumentBannedIngredientCountDatabase.GetCountAsync(cuid, documentId);
        }
        public async Task SaveAsync(DocumentBannedIngredientCount ingredientCount)
        {
            await DocumentBannedIngredientCountDatabase.SaveAsync(ingredientCount);
        }
    }
}
