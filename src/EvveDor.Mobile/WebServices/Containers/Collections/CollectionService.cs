/*
 * Sends collection and collection-membership requests to the web API through one ServiceClient
 * built from the token's API id and key. Each method names a path under collection and packs the
 * values it sends into an anonymous object, or passes null. It then picks a verb and wraps the
 * synchronous MakeRequest call in Task.Run, so the caller awaits it instead of blocking. Adding
 * and removing containers share the collection/container path and body and differ only in PUT
 * versus DELETE. The same path with POST returns a filtered container search.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Interfaces.Containers.Collections;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Containers.Collections;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices.Containers.Collections
{
    public class CollectionService : BaseService, ICollectionFactory
    {
        public CollectionService(IToken token)
        {
            // The token's id and key are copied once here, so a later change to the token does not
            // reach this client.
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        }

        public async Task<(bool Success, int EbinderCollectionID)> AddEdit(Collection collection)
        {
            string methodPath = "collection";

            var parameters = new
            {
                collection_name = collection.collection_name,
                description = collection.description,
                ebinder_collection_id = collection.ebinder_collection_id
            };

            // The response is read as an unnamed (bool, int) pair and handed back under the names
            // Success and EbinderCollectionID, so the order within the pair decides which value is
            // which.
            var (addEditResponse, addEditResult) = await Task.Run(() =>
                ServiceClient.MakeRequest<(bool, int)>(methodPath, parameters, true, WebRequestMethods.Http.Put));
            return (addEditResponse, addEditResult);
        }

        public async Task<HttpWebResponse> AddEditCollectionContainer(int ebinderCollectionId, List<int> ebinderContainerIds)
        {
            string methodPath = "collection/container";

            var parameters = new
            {
                ebinder_collection_id = ebinderCollectionId,
                ebinder_container_ids = ebinderContainerIds
            };

            // Same path and body as RemoveCollectionContainer; only the PUT verb sets the two
            // calls apart.
            var response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, WebRequestMethods.Http.Put));
            return response;
        }

        public async Task<HttpWebResponse> RemoveCollectionContainer(int ebinderCollectionId, List<int> ebinderContainerIds)
        {
            string methodPath = "collection/container";

            var parameters = new
            {
                ebinder_collection_id = ebinderCollectionId,
                ebinder_container_ids = ebinderContainerIds
            };

            var response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, true, "DELETE"));
            return response;
        }

        public async Task<HttpWebResponse> Delete(int ebinderCollectionId)
        {
            string methodPath = $"collection/{ebinderCollectionId}";

            // The id is carried in the path, so no body is sent.
            var response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, null, true, "DELETE"));
            return response;
        }

        public async Task<SearchResults<Collection>> Get()
        {
            string methodPath = "collection";

            // No verb is passed, so ServiceClient's default applies, and the whole set comes back
            // as one SearchResults.
            var response = await Task.Run(() => ServiceClient.MakeRequest<SearchResults<Collection>>(methodPath, null, true));
            return response;
        }

        public async Task<SearchResults<Container>> GetCollectionContainer(ContainerSearchParameters searchParam)
        {
            string methodPath = "collection/container";

            // Only the fields listed here are copied from searchParam, so a new filter on
            // ContainerSearchParameters is not sent until it is also added below.
            var parameters = new
            {
                ContainerSearchFilters = searchParam.ContainerSearchFilters,
                FromEndDate = searchParam.FromEndDate,
                FromExpirationDate = searchParam.FromExpirationDate,
                FromStartDate = searchParam.FromStartDate,
                LibraryContainerStatusID = searchParam.LibraryContainerStatusID,
                SortFieldID = searchParam.SortFieldID,
                ToEndDate = searchParam.ToEndDate,
                ToExpirationDate = searchParam.ToExpirationDate,
                ToStartDate = searchParam.ToStartDate,
                VELSAFENSortID = searchParam.VELSAFENSortID,
                LibraryContainerStatusIDs = searchParam.LibraryContainerStatusIDs,
                EbinderCustomGroupIDs = searchParam.EbinderCustomGroupIDs,
                EbinderLocationID = searchParam.EbinderLocationID,
                EbinderDocumentID = searchParam.EbinderDocumentID,
                EbinderCollectionID = searchParam.EbinderCollectionID
            };

            // POST carries the filter body; the same path with PUT or DELETE changes membership
            // instead.
            var response = await Task.Run(() => ServiceClient.MakeRequest<SearchResults<Container>>(methodPath, parameters, true, WebRequestMethods.Http.Post));
            return response;
        }
    }
}
