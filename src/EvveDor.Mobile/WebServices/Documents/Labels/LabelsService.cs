/*
 * Fetches label data for documents from the web API, one endpoint per kind of label section. The
 * constructor builds a fresh ServiceClient and copies the API ID and key from the token into it.
 * Every method then builds a relative path and passes it to the synchronous MakeRequest on a
 * thread-pool thread through Task.Run. It returns the deserialized list unchanged, so whatever
 * MakeRequest returns or throws reaches the caller as is.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.CustomLabel;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Models.Documents.Labels.UserLabel;
using EvveDor.Mobile.Models.Documents.Labels.Whmis;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Documents.Labels
{
    public class LabelsService : BaseService, ILabelsFactory
    {
        /// <summary>
        /// The credentials are read once here. Changing the token's ApiId or ApiKey afterwards does
        /// not reach this instance's client, so a new service is needed after the token changes.
        /// </summary>
        public LabelsService(IToken token)
        {
            // Each service instance gets its own client rather than sharing one, so settings
            // applied here affect only this service.
            ServiceClient = new ServiceClient();

            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }


        #region Public Methods

        /// <summary>
        /// Requests the current user's labels and takes no document id, unlike the indexing calls
        /// below.
        /// </summary>
        public async Task<IList<UserLabel>> GetUserLabels()
        {
            string methodPath = "document/labels/user_labels";

            // Task.Run moves the blocking MakeRequest call off the calling thread, so awaiting it
            // keeps the caller's thread free. The await also rethrows any exception the request
            // raises.
            IList<UserLabel> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<UserLabel>>(methodPath); });
            return response;
        }

        /// <summary>
        /// Follows the same pattern as GetUserLabels, against the custom label endpoint.
        /// </summary>
        public async Task<IList<CustomLabelInformation>> GetCustomLabels()
        {
            string methodPath = "document/labels/custom_labels";

            IList<CustomLabelInformation> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<CustomLabelInformation>>(methodPath); });
            return response;
        }

        #region EvveDor API Indexing Calls

        public async Task<IList<LabelDocument>> GetLabelDocuments(Int32 documentId)
        {
            // In this path the id comes after labels: id 42 gives document/labels/42. Every other
            // indexing call places it before labels, as in document/42/labels/ppes, so keep that
            // difference when editing paths.
            string methodPath = $"document/labels/{documentId}";
            IList<LabelDocument> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelDocument>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelPrecautionaryStatement>> GetLabelPrecautionaryStatements(Int32 documentId)
        {
            // The id is interpolated as a plain decimal, so 0 or a negative id is sent unchanged;
            // no range check happens here.
            string methodPath = $"document/{documentId}/labels/precautionary_statements";
            IList<LabelPrecautionaryStatement> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelPrecautionaryStatement>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelPpe>> GetLabelPpes(Int32 documentId)
        {
            string methodPath = $"document/{documentId}/labels/ppes";
            IList<LabelPpe> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelPpe>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelProductGroup>> GetLabelProductGroups(Int32 documentId)
        {
            string methodPath = $"document/{documentId}/labels/product_groups";
            IList<LabelProductGroup> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelProductGroup>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelWhmis>> GetLabelWhmis(Int32 documentId)
        {
            string methodPath = $"document/{documentId}/labels/whmis";
            IList<LabelWhmis> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelWhmis>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelHazardRating>> GetLabelHazardRatings(Int32 documentId)
        {
            string methodPath = $"document/{documentId}/labels/hazard_rating";
            IList<LabelHazardRating> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelHazardRating>>(methodPath); });
            return response;
        }

        /// <summary>
        /// From here on the parameter is named eBinderDocumentId, but it is inserted into the path
        /// exactly as documentId is above.
        /// </summary>
        public async Task<IList<LabelHealthHazard>> GetLabelHealthHazard(Int32 eBinderDocumentId)
        {
            string methodPath = $"document/{eBinderDocumentId}/labels/health_hazard";
            IList<LabelHealthHazard> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelHealthHazard>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelPhysicalHazard>> GetLabelPhysicalHazard(Int32 eBinderDocumentId)
        {
            string methodPath = $"document/{eBinderDocumentId}/labels/physical_hazard";
            IList<LabelPhysicalHazard> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelPhysicalHazard>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelRiskPhrase>> GetLabelRiskPhrase(Int32 eBinderDocumentId)
        {
            string methodPath = $"document/{eBinderDocumentId}/labels/risk_phrase";
            IList<LabelRiskPhrase> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelRiskPhrase>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelSafetyPhrase>> GetLabelSafetyPhrase(Int32 eBinderDocumentId)
        {
            string methodPath = $"document/{eBinderDocumentId}/labels/safety_phrase";
            IList<LabelSafetyPhrase> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelSafetyPhrase>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelTargetOrgan>> GetLabelTargetOrgan(Int32 eBinderDocumentId)
        {
            string methodPath = $"document/{eBinderDocumentId}/labels/target_organ";
            IList<LabelTargetOrgan> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelTargetOrgan>>(methodPath); });
            return response;
        }

        public async Task<IList<LabelFirstAid>> GetLabelFirstAid(Int32 eBinderDocumentId)
        {
            string methodPath = $"document/{eBinderDocumentId}/labels/first_aid";
            // As in every method here, the list comes back without a null check or copy, so
            // callers must be ready for whatever MakeRequest yields.
            IList<LabelFirstAid> response = await Task.Run(() => { return ServiceClient.MakeRequest<IList<LabelFirstAid>>(methodPath); });
            return response;
        }

        #endregion

        #endregion
    }
}
