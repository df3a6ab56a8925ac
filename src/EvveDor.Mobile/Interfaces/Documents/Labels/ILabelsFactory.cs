/*
 * Declares label data retrieval: user-defined and custom label definitions, the label document
 * data for a document, and per-document lists for each label category, such as precautionary
 * statements, product groups, PPE, WHMIS, hazard ratings, hazards, phrases, target organs and
 * first aid. Every method returns a list.
 */
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.CustomLabel;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Models.Documents.Labels.UserLabel;
using EvveDor.Mobile.Models.Documents.Labels.Whmis;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    public interface ILabelsFactory
    {
        /// <summary>
        /// Takes no arguments, so it returns the user-defined labels without any document scope.
        /// </summary>
        Task<IList<Models.Documents.Labels.UserLabel.UserLabel>> GetUserLabels();

        Task<IList<CustomLabelInformation>> GetCustomLabels();

        /// <summary>
        /// Takes a documentId, unlike the category lookups below, which take an eBinder document
        /// ID.
        /// </summary>
        Task<IList<LabelDocument>> GetLabelDocuments(int documentId);

        /// <summary>
        /// Each category lookup from here on has the same shape: one eBinder document ID in, one
        /// list of that category's records out.
        /// </summary>
        Task<IList<LabelPrecautionaryStatement>> GetLabelPrecautionaryStatements(int eBinderDocumentId);

        Task<IList<LabelProductGroup>> GetLabelProductGroups(int eBinderDocumentId);

        Task<IList<LabelPpe>> GetLabelPpes(int eBinderDocumentId);

        Task<IList<LabelWhmis>> GetLabelWhmis(int eBinderDocumentId);

        Task<IList<LabelHazardRating>> GetLabelHazardRatings(int eBinderDocumentId);

        Task<IList<LabelHealthHazard>> GetLabelHealthHazard(int eBinderDocumentId);

        Task<IList<LabelPhysicalHazard>> GetLabelPhysicalHazard(int eBinderDocumentId);

        Task<IList<LabelRiskPhrase>> GetLabelRiskPhrase(int eBinderDocumentId);

        Task<IList<LabelSafetyPhrase>> GetLabelSafetyPhrase(int eBinderDocumentId);

        Task<IList<LabelTargetOrgan>> GetLabelTargetOrgan(int eBinderDocumentId);

        Task<IList<LabelFirstAid>> GetLabelFirstAid(int eBinderDocumentId);
    }
}
