/*
 * Declares mobile alert messages: add one and receive an int, dismiss one by ID, and fetch one for
 * a product version string.
 */
using System.Net;
using System.Threading.Tasks;
using EvveDor.Mobile.Models.AlertMessage;

namespace EvveDor.Mobile.Interfaces
{
    public interface IAlertMessage
    {
        public Task<int> Add(MobileAlertMessage alertMessage);

        public Task<HttpWebResponse> Dismiss(int mobileMessageAlertID);

        public Task<MobileAlertMessage> Get(string productVersion);
    }
}
