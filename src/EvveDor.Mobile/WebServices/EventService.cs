/*
 * Sends batches of tracked events to endpoints for each event kind, with an id in the path. Each
 * Submit method writes the supplied API id and key onto the instance's ServiceClient, so those
 * credentials stay on the client for later calls. It then copies the input list into an array and
 * posts it on a thread-pool thread through Task.Run. Most methods pass the UserAgent property as
 * the client string.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Events;
using System.Net;
using System.Threading.Tasks;
using System;

namespace EvveDor.Mobile.WebServices
{
    public class EventService : BaseService
    {
        /// <summary>
        /// Passed as the last MakeRequest argument by most Submit methods, and null if never set.
        /// </summary>
        public string UserAgent { get; set; }

        public EventService()
        {
            ServiceClient = new ServiceClient();
        }


        /// <summary>
        /// A null list throws on Count, and an empty list posts an empty array.
        /// </summary>
        public async Task<HttpWebResponse> SubmitEvent(int id, string apiId, string apiKey, List<EventTracker> eventsValues)
        {
            string methodPath = $@"events/{id}";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            Event[] events = new Event[eventsValues.Count];

            // Maps each EventTracker to a new Event field by field; Online, PageId and
            // TrackingEventId go to online, page_id and tracking_event_id.
            for (int i = 0; i <= eventsValues.Count - 1; i++)
            {
                var ebinderEvent = new Event();

                ebinderEvent.action = eventsValues[i].action;
                ebinderEvent.category = eventsValues[i].category;
                ebinderEvent.datetime = eventsValues[i].datetime;
                ebinderEvent.label = eventsValues[i].label;
                ebinderEvent.online = eventsValues[i].Online;
                ebinderEvent.page_id = eventsValues[i].PageId;
                ebinderEvent.tracking_event_id = eventsValues[i].TrackingEventId;
                ebinderEvent.value = eventsValues[i].value;

                events[i] = ebinderEvent;
            }

            HttpWebResponse response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, events, true, "POST", UserAgent));

            return response;
        }

        public async Task<HttpWebResponse> SubmitDocumentHistoryAction(int id, string apiId, string apiKey, List<DocumentHistoryAction> eventsValues)
        {
            string methodPath = $@"document_history_action/{id}";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            DocumentHistoryAction[] events = new DocumentHistoryAction[eventsValues.Count];

            // Copies the references into an array of the same type without converting the
            // elements.
            for (int i = 0; i <= eventsValues.Count - 1; i++)
            {
                events[i] = eventsValues[i];
            }

            HttpWebResponse response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, events, true, "POST", UserAgent));

            return response;
        }

        public async Task<HttpWebResponse> SubmitDocumentOpenEvent(int id, string apiId, string apiKey, List<Events> eventsValues)
        {
            string methodPath = $@"document_open_event/{id}";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            // Same list-to-array copy as SubmitDocumentHistoryAction, here for Events items.
            Events[] events = new Events[eventsValues.Count];

            for (int i = 0; i <= eventsValues.Count - 1; i++)
            {
                events[i] = eventsValues[i];
            }

            HttpWebResponse response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, events, true, "POST", UserAgent));

            return response;
        }

        public async Task<HttpWebResponse> SubmitProductSummaryViewEvent(int id, string apiId, string apiKey, List<Events> eventsValues)
        {
            string methodPath = $@"product_summary_view_event/{id}";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            Events[] events = new Events[eventsValues.Count];

            for (int i = 0; i <= eventsValues.Count - 1; i++)
            {
                events[i] = eventsValues[i];
            }

            // Passes a fixed client string here, not the UserAgent property.
            HttpWebResponse response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, events, true, "POST", "eBinder App"));

            return response;
        }

        public async Task<HttpWebResponse> SubmitDocumentSearchEvent(int id, string apiId, string apiKey, List<EbinderSearchEvent> eventsValues)
        {
            string methodPath = $@"ebinder_search_event/{id}";

            ServiceClient.APIID = apiId;
            ServiceClient.APIKey = apiKey;

            // Same pattern as SubmitDocumentOpenEvent, with EbinderSearchEvent items.
            EbinderSearchEvent[] events = new EbinderSearchEvent[eventsValues.Count];

            for (int i = 0; i <= eventsValues.Count - 1; i++)
            {
                events[i] = eventsValues[i];
            }

            HttpWebResponse response = await Task.Run(() => ServiceClient.MakeRequest<HttpWebResponse>(methodPath, events, true, "POST", UserAgent));

            return response;
        }
    }
}
