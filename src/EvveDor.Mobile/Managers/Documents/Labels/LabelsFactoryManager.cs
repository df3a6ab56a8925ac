/*
 * Forwards label data requests to the injected ILabelsFactory, one method per kind of label
 * content. Two calls take no argument and list user labels and custom labels, and
 * GetLabelDocuments takes a document id. The rest take an eBinder document id and return the
 * matching list of product groups, precautionary statements, PPE, WHMIS entries, hazard ratings,
 * health and physical hazards, risk and safety phrases, target organs or first aid entries. Each
 * returns the inner task unchanged, so empty lists, nulls and exceptions come straight from the
 * factory.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.CustomLabel;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Models.Documents.Labels.UserLabel;
using EvveDor.Mobile.Models.Documents.Labels.Whmis;

namespace EvveDor.Mobile.Managers.Documents.Labels
{
    public class LabelsFactoryManager
    {
		readonly ILabelsFactory _LabelsFactory;

        public LabelsFactoryManager(ILabelsFactory labelsFactory)
        {
            _LabelsFactory = labelsFactory;
        }

        public Task<IList<UserLabel>> GetUserLabels() => _LabelsFactory.GetUserLabels();
        public Task<IList<CustomLabelInformation>> GetCustomLabels() => _LabelsFactory.GetCustomLabels();
        /// <summary>
        /// Keyed by documentId while the methods below take eBinderDocumentId; the value goes
        /// through unchanged.
        /// </summary>
        public Task<IList<LabelDocument>> GetLabelDocuments(int documentId) => _LabelsFactory.GetLabelDocuments(documentId);
        public Task<IList<LabelProductGroup>> GetLabelProductGroups(int eBinderDocumentId) => _LabelsFactory.GetLabelProductGroups(eBinderDocumentId);
        public Task<IList<LabelPrecautionaryStatement>> GetLabelPrecautionaryStatements(int eBinderDocumentId) => _LabelsFactory.GetLabelPrecautionaryStatements(eBinderDocumentId);
        public Task<IList<LabelPpe>> GetLabelPpes(int eBinderDocumentId) => _LabelsFactory.GetLabelPpes(eBinderDocumentId);
        public Task<IList<LabelWhmis>> GetLabelWhmis(int eBinderDocumentId) => _LabelsFactory.GetLabelWhmis(eBinderDocumentId);
        public Task<IList<LabelHazardRating>> GetLabelHazardRatings(int eBinderDocumentId) => _LabelsFactory.GetLabelHazardRatings(eBinderDocumentId);
        public Task<IList<LabelHealthHazard>> GetLabelHealthHazard(int eBinderDocumentId) => _LabelsFactory.GetLabelHealthHazard(eBinderDocumentId);
        public Task<IList<LabelPhysicalHazard>> GetLabelPhysicalHazard(int eBinderDocumentId) => _LabelsFactory.GetLabelPhysicalHazard(eBinderDocumentId);
        public Task<IList<LabelRiskPhrase>> GetLabelRiskPhrase(int eBinderDocumentId) => _LabelsFactory.GetLabelRiskPhrase(eBinderDocumentId);
        public Task<IList<LabelSafetyPhrase>> GetLabelSafetyPhrase(int eBinderDocumentId) => _LabelsFactory.GetLabelSafetyPhrase(eBinderDocumentId);
        public Task<IList<LabelTargetOrgan>> GetLabelTargetOrgan(int eBinderDocumentId) => _LabelsFactory.GetLabelTargetOrgan(eBinderDocumentId);
        public Task<IList<LabelFirstAid>> GetLabelFirstAid(int eBinderDocumentId) => _LabelsFactory.GetLabelFirstAid(eBinderDocumentId);
    }
}
