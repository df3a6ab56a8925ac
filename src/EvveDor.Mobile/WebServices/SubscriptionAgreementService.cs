/*
 * Accepts the subscription agreement for a user. It sends a PUT carrying the username and
 * password, running the blocking request on a thread-pool thread, and returns the raw
 * HttpWebResponse.
 */
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class SubscriptionAgreementService : BaseService
    {
        public SubscriptionAgreementService()
        {
            ServiceClient = new ServiceClient();
        }

        public async Task<HttpWebResponse> AcceptSubscription(string username, string password)
        {
            string methodPath = "customer-agreements/subscription-agreement";
            // The anonymous object is the request body; its property names come from the variable
            // names.
            var parameters = new { password, username };
            HttpWebResponse response = null;
            await Task.Run(() =>
            {
                return response = ServiceClient.MakeRequest<HttpWebResponse>(methodPath, parameters, false, "PUT");
            });
            return response;
        }
    }
}
