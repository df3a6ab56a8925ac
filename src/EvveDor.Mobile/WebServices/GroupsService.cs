/*
 * Fetches group lists using caller-supplied credentials, which each method writes onto the
 * instance's ServiceClient before its GET request. One overload reads all groups. The other, given
 * a document id, reads that document's groups from documents/{id}/groups as DocumentGroups items.
 */
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class GroupsService : BaseService
    {
        public GroupsService()
        {
            ServiceClient = new ServiceClient();
        }

        public async Task<ICollection<Groups>> GetGroups(string apiId, string apiKey)
        {
            string methodPath = $@"groups";

            ICollection<Groups> response = null;

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<Groups>>(methodPath, null, true, "GET", "eBinder App"));

            return response;
        }

        /// <summary>
        /// The credentials set here stay on the client after the call returns.
        /// </summary>
        public async Task<ICollection<DocumentGroups>> GetGroups(string apiId, string apiKey, int documentId)
        {
            string methodPath = $@"documents/{documentId}/groups";

            ICollection<DocumentGroups> response = null;

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            response = await Task.Run(() => ServiceClient.MakeRequest<ICollection<DocumentGroups>>(methodPath, null, true, "GET", "eBinder App"));

            return response;
        }
    }
}
