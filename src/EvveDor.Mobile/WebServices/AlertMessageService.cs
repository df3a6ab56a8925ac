/*
 * Calls the mobile alert message endpoints of the web API. The constructor gives each instance its
 * own ServiceClient carrying the API id and key from the injected token. Each method builds a
 * path, runs the blocking ServiceClient.MakeRequest on a thread-pool thread via Task.Run, and
 * returns the deserialized result.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Models.AlertMessage;

namespace EvveDor.Mobile.WebServices
{
    public class AlertMessageService : BaseService, IAlertMessage
    {
        #region Constructors

        public AlertMessageService(IToken token)
        {
            ServiceClient = new ServiceClient();
            ServiceClient.APIID = token.ApiId;
            ServiceClient.APIKey = token.ApiKey;
        } 

        #endregion

        /// <summary>
        /// The message object is sent as the request body. The returned integer is whatever
        /// MakeRequest deserializes from the response.
        /// </summary>
        public async Task<int> Add(MobileAlertMessage alertMessage)
        {
            var methodPath = "mobile_alert_message/";
            var response = await Task.Run(() => ServiceClient.MakeRequest<Int32>(methodPath, alertMessage, true, "POST", "eBinder App"));

            return response;
        }

        public async Task<HttpWebResponse> Dismiss(Int32 mobileMessageAlertID)
        {
            // The id is appended to the path, and the request carries no body.
            var methodPath = "mobile_alert_message/dismiss/" + mobileMessageAlertID;
            HttpWebResponse response = null;

            response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, null, true, "POST", "eBinder App"));

            return response;
        }


        /// <summary>
        /// This uses POST like the other two calls. The productVersion text is appended to the path
        /// unchanged.
        /// </summary>
        public async Task<MobileAlertMessage> Get(string productVersion)
        {
            var methodPath = "mobile_alert_message/get/" + productVersion;
            MobileAlertMessage response = null;

            response = await Task.Run(() => ServiceClient.MakeRequest<MobileAlertMessage>(methodPath, null, true, "POST", "eBinder App"));

            return response;
        }
    }
}
