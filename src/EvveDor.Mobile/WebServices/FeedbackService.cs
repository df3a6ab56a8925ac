/*
 * Posts one Feedback object to the feedbacks/ endpoint after setting the caller's API id and key
 * on the instance's ServiceClient, and returns the result of the Task.Run call.
 */
using EvveDor.Mobile.Models;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.WebServices
{
    public class FeedbackService : BaseService
    {
        public FeedbackService()
        {
            ServiceClient = new ServiceClient();
        }

        public async Task<HttpWebResponse> Submit(string apiId, string apiKey, Feedback feedback)
        {
            string methodPath = $@"feedbacks/";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            HttpWebResponse response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, feedback, true, "POST", "eBinder App"));

            return response;
        }
    }
}
