/*
 * Forwards adding, dismissing and fetching mobile alert messages to the IAlertMessage given to the
 * constructor, returning its tasks as they come without awaiting them.
 */
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Models.AlertMessage;
using System.Net;
using System.Threading.Tasks;

namespace EvveDor.Mobile.Managers
{
    public class AlertMessage
    {
        private readonly IAlertMessage _AlertMessage;

        public AlertMessage(IAlertMessage alertMessage)
        {
            _AlertMessage = alertMessage;
        }

        public Task<int> Add(MobileAlertMessage alertMessage)
        {
            return _AlertMessage.Add(alertMessage);
        }

        public Task<HttpWebResponse> Dismiss(int mobileMessageAlertID)
        {
            return _AlertMessage.Dismiss(mobileMessageAlertID);
        }

        /// <summary>
        /// The version string goes on untouched; no null or format check happens here.
        /// </summary>
        public Task<MobileAlertMessage> Get(string productVersion)
        {
            return _AlertMessage.Get(productVersion);
        }
    }
}
