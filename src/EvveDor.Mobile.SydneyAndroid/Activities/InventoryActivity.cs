/*
 * Lists the locations of one document. The intent supplies the document ID and a saved flag. With
 * a network, the locations come from InventoryService. Offline, a saved document's rows are read
 * from the local repository and mapped into the same DocumentLocation shape, so one adapter
 * handles both sources. With no network and no saved copy, an empty list is shown with a toast.
 * The progress bar stays up through the whole load and is hidden afterwards, whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.WebServices;

namespace EvveDor.Mobile.SydneyAndroid.Activities
{
    /// <summary>
    /// The locations of an eBinder document (its inventory): online from the server, offline from the
    /// copy saved with the document. A tap on an active, assigned location opens its containers.
    /// </summary>
    [Activity(Label = "Inventory", Theme = "@style/CustomActionBarTheme")]
    public class InventoryActivity : BaseActivity
    {
        public int DocumentId { get; private set; }
        public bool SavedDoc { get; private set; }

        private InventoryAdapter InventoryAdapter { get; set; }
        private ListView InventoryList { get; set; }

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ShowProgressbar(true);
            try
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);
                SetContentView(Resource.Layout.Inventory);
                Title = "Inventory";

                // Missing extras give document ID 0 and not-saved, so with no network the screen
                // falls to the offline toast and an empty list.
                DocumentId = Intent.GetIntExtra("documentID", 0);
                SavedDoc = Intent.GetBooleanExtra("savedDoc", false);

                InventoryList = FindViewById<ListView>(Resource.Id.inventoryList);

                List<DocumentLocation> locations;
                if (CheckNetworkConnectivity())
                {
                    // A null result from the service becomes an empty list, so the adapter always
                    // receives a list.
                    locations = (await new InventoryService().GetLocations(DocumentId, APIID, APIKEY))?.ToList() ?? new List<DocumentLocation>();
                }
                else if (SavedDoc)
                {
                    // Saved rows are looked up by the current user ID and document ID, and their
                    // differently named fields are copied one by one into the server model.
                    var saved = await App.DocumentLocationRepository.GetDocumentLocationsAsync(CUID, DocumentId);
                    locations = saved.Select(x => new DocumentLocation
                    {
                        DocumentID = x.UserDocumentID,
                        id = x.UserLocationID,
                        name = x.LocationName,
                        is_active = x.Active,
                        level = x.Level,
                        parent_id = x.ParentID,
                        assigned = x.UserAssigned,
                        has_container = x.HasContainer
                    }).ToList();
                }
                else
                {
                    // The empty list is still bound below, so the screen shows an empty list next
                    // to the toast.
                    locations = new List<DocumentLocation>();
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                }

                InventoryAdapter = new InventoryAdapter(this, locations);
                InventoryList.Adapter = InventoryAdapter;
                // Taps go straight to the adapter's handler, which decides what a tap on a row
                // does.
                InventoryList.ItemClick += InventoryAdapter.OnListItemClick;

                App.EventRepository.SaveEventAsync(new EvveDor.Mobile.Models.EventTracker { datetime = DateTime.UtcNow, Online = CheckNetworkConnectivity(), PageId = (int)EvveDor.Mobile.Models.EventTracker.MobilePageId.Inventory, TrackingEventId = 27 });
            }
            catch (WebException ex)
            {
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
            }
            // Reached after success and after either catch block, so the spinner is hidden in
            // every case.
            ShowProgressbar(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any menu item, including the up arrow, closes the screen.
            Finish();
            return base.OnOptionsItemSelected(item);
        }
    }
}
