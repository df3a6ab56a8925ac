/*
 * Wraps one domain string, set through the constructor and still settable afterwards.
 */
namespace EvveDor.Mobile.Models.Domain
{
    public class DomainRequest
    {
        public DomainRequest(string domain)
        {
            Domain = domain;
        }

        public string Domain { get; set; }
    }
}
