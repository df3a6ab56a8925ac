/*
 * Holds a domain paired with its SSO redirect value as two settable strings.
 */
using System.Net.Http;

namespace EvveDor.Mobile.Models.Domain
{ 
    public class DomainSSOResponse
    {
        public string Domain { get; set; }
        public string SsoRedirect { get; set; }
    }
}
