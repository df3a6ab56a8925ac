/*
 * Forwards document edits, lookups and counts to the IDocument given to the constructor and
 * returns its tasks unawaited. The two static properties, DocumentData and Documents, are one copy
 * shared by every instance, and the methods here neither read nor write them.
 */
using EvveDor.Mobile.Interfaces.Documents;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Models.Scan;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Managers.Documents
{
    public class Document
    {
        private readonly IDocument _Document;
        public static Models.Documents.Document DocumentData { get; set; }
        public static List<ScanResult> Documents { get; set; }

        public Document(IDocument document)
        {
            _Document = document;
        }

        public Task<HttpWebResponse> EditDocument(int docID, Models.Documents.Document document)
        {
            return _Document.EditDocument(docID, document);
        }

        /// <summary>
        /// When UPCs is omitted it is null, and it is passed on as is together with the single UPC.
        /// </summary>
        public Task<ICollection<Models.Documents.Document>> GetDocumentsByUPCs(string UPC, List<string> UPCs = default)
        {
            return _Document.GetDocumentsByUPCs(UPC, UPCs);
        }

        public Task<ICollection<Models.Documents.Document>> GetDocuments()
        {
            return _Document.GetDocuments();
        }

        public Task<int> GetDocumentBannedIngredientCount(int documentId)
        {
            return _Document.GetDocumentBannedIngredientCount(documentId);
        }

        /// <summary>
        /// The container count is a long while the banned ingredient count is an int, each as
        /// IDocument returns it.
        /// </summary>
        public Task<long> GetDocumentContainerCount(int documentId)
        {
            return _Document.GetDocumentContainerCount(documentId);
        }

        public Task<Models.Documents.Document> GetDocument(int documentId)
        {
            return _Document.GetDocument(documentId);
        }
    }
}
