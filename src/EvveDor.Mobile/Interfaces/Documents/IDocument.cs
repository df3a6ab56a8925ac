/*
 * Declares document service calls: fetch one or all documents, find documents by UPC, edit a
 * document, and count its banned ingredients and its containers.
 */
using EvveDor.Mobile.Models.Documents;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Documents
{
    public interface IDocument
    {
        Task<HttpWebResponse> EditDocument(int docID, Document document);

        /// <summary>
        /// The UPC list defaults to null, so callers can pass a single UPC alone.
        /// </summary>
        Task<ICollection<Document>> GetDocumentsByUPCs(string UPC, List<string> UPCs = null);

        Task<ICollection<Document>> GetDocuments();

        Task<int> GetDocumentBannedIngredientCount(int documentId);

        /// <summary>
        /// The container count is returned as a long, while the banned ingredient count is an int.
        /// </summary>
        Task<long> GetDocumentContainerCount(int documentId);

        Task<Document> GetDocument(int documentId);
    }
}
