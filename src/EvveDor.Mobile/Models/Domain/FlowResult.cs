/*
 * Carries an ID and a cookie fixed at construction, plus a Status that stays null until assigned.
 */
namespace EvveDor.Mobile.Models.Domain
{
    public class FlowResult
    {
        public FlowResult(string id, string cookie)
        {
            ID = id;
            Cookie = cookie;
        }

        public string ID { get; set; }

        public string Status { get; set; }

        public string Cookie { get; set; }
    }
}
