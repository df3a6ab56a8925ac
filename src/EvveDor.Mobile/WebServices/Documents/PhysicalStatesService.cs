/*
 * Reads and assigns a document's physical states and loads the full catalogue of states from the
 * web API, each request run on the thread pool through Task.Run. Reading a document's states
 * refills PhysicalStateNamesList and the comma-joined PhysicalStateNames. Loading the catalogue
 * builds AllPhysicalStateValues, a map from state name to id. Assigning sends a list of state ids
 * with PUT to the same document path.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces.Documents;
using EvveDor.Mobile.Models.Documents;

namespace EvveDor.Mobile.WebServices.Documents
{
    public class PhysicalStatesService : BaseService, IPhysicalStates
    {
        public ICollection<PhysicalState> DocumentPhysicalStateValues { get; set; }

        public string PhysicalStateNames { get; set; }

        public List<string> PhysicalStateNamesList { get; set; }

        public Dictionary<string, int> AllPhysicalStateValues { get; set; }

        #region Constructor
        /// <summary>
        /// Only this constructor sets the ServiceClient, using the token's API id and key.
        /// </summary>
        public PhysicalStatesService(Interfaces.IToken token) : base()
        {
            ServiceClient = new ServiceClient
            {
                APIID = token.ApiId,
                APIKey = token.ApiKey
            };
        }

        #endregion

        #region Methods
        // this gets the values assigned to the document
        public async Task<ICollection<PhysicalState>> GetDocumentPhysicalStates(int documentId)
        {
            string methodPath = "documents/" + documentId + "/physical_states";

           
            ICollection<PhysicalState> response = null;

            response = await Task.Run(() => (response = ServiceClient.MakeRequest<ICollection<PhysicalState>>(methodPath)));
            
            // Both name caches are reset before the loop, so a second call does not append to the
            // first call's names. Adding a string to null yields just the string, so states
            // "Solid" and "Liquid" give "Solid, Liquid, " with a trailing separator, while a
            // document with no states leaves PhysicalStateNames null.
            PhysicalStateNamesList = new List<string>();
            PhysicalStateNames = null;
            foreach (var result in response)
            {
                PhysicalStateNamesList.Add(result.name);
                this.PhysicalStateNames += result.name + ", ";
            }

            return response;
        }

        public async Task<HttpWebResponse> AssignPhysicalStates(int documentId, List<int> AssingedIds)
        {
            var methodPath = "documents/" + documentId + "/physical_states";
           
            // The ids are copied in order into a plain int array, which is passed as the request
            // parameters; an empty list sends an empty array.
            var assignments = new int[AssingedIds.Count];
            for (int i = 0; i <= AssingedIds.Count - 1; i++)
				assignments[i] = (AssingedIds[i]);

            HttpWebResponse response = null;

            response = await Task.Run(() => (response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, assignments,true,"PUT")));
            return response;
        }
        // This gets the full list of physical states
        public async Task<ICollection<PhysicalState>> GetPhysicalStates()
        {
            string methodPath = "physical_states";

            
            ICollection<PhysicalState> response = null;

            response = await Task.Run(() => (response = ServiceClient.MakeRequest<ICollection<PhysicalState>>(methodPath)));

            AllPhysicalStateValues = new Dictionary<string, int>();
            foreach (var result in response)
            {
                // A name that appears more than once in the catalogue keeps the id of its first
                // occurrence, because later duplicates are skipped rather than overwriting it.
                if (!AllPhysicalStateValues.ContainsKey(result.name))
                {
                    AllPhysicalStateValues.Add(result.name, result.id);
                }
            }
            return response;
        }

        #endregion
    }
}
