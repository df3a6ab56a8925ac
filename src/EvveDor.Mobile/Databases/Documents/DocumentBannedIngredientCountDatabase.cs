/*
 * Stores banned-ingredient counts keyed by customer user ID and document ID on the shared
 * BaseDatabase connection, with lookup, delete and insert.
 */
using System.Threading.Tasks;
using EvveDor.Mobile.Models.Database;

namespace EvveDor.Mobile.Databases.Documents
{
    public class DocumentBannedIngredientCountDatabase
    {
        public DocumentBannedIngredientCountDatabase(string path)
        {
        }

        public async Task DeleteAsync(int cuid, int documentId)
        {
            // Only the first matching row is deleted, and when none exists the call does nothing.
            DocumentBannedIngredientCount documentBannedIngredient = await GetAsync(cuid, documentId);

            if (documentBannedIngredient != null)
            {
                await BaseDatabase._dbConnection.DeleteAsync(documentBannedIngredient);
            }
        }

        private async Task<DocumentBannedIngredientCount> GetAsync(int cuid, int documentId)
        {
            return await BaseDatabase._dbConnection.Table<DocumentBannedIngredientCount>()
                .Where(g => g.CustomerUserID == cuid && g.UserDocumentID == documentId)
                .FirstOrDefaultAsync();
        }

        public async Task<int> GetCountAsync(int cuid, int documentId)
        {
            DocumentBannedIngredientCount res = await BaseDatabase._dbConnection.Table<DocumentBannedIngredientCount>()
                .Where(g => g.CustomerUserID == cuid && g.UserDocumentID == documentId)
                .FirstOrDefaultAsync();

            // A missing row reads as 0, so callers cannot tell it apart from a stored count of
            // zero.
            if (res != null)
            {
                return res.BannedIngredientCount;
            }
            else
            {
                return 0;
            }
        }

        public async Task SaveAsync(DocumentBannedIngredientCount ingredientCount)
        {
            // Always inserts without checking for an existing row. Saving the same pair twice
            // leaves two rows, and both lookups then see only the first.
            await BaseDatabase._dbConnection.InsertAsync(ingredientCount);
        }
    }
}
