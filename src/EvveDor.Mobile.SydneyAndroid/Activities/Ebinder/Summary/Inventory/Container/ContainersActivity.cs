/*
 * Shows the containers of one product at one location as a list whose rows open when tapped.
 * OnCreate reads the document id, location id, saved flag and title from the intent extras. It
 * then awaits LoadContainers before it builds the adapter, so the list stays empty until loading
 * ends. LoadContainers picks its source from the current state. With a network it asks the barcode
 * manager. Offline, for a saved product, it reads the device repository. Otherwise it shows a
 * toast and returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Helpers;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Inventory.Container
{
    using Container = EvveDor.Mobile.Models.Containers.Container;
    using ContainersAdapter = EvveDor.Mobile.SydneyAndroid.Adapters.Container.ContainersAdapter;

    /// <summary>
    /// The containers of a product at one location (from the product's inventory): from the server,
    /// or from the device for a saved product while offline. A tap opens the container.
    /// </summary>
    [Activity(Label = "Containers", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ContainersActivity : BaseActivity
    {
        /// <summary>True when the product is saved on the device: its containers are there too.</summary>
        public bool SavedDoc { get; private set; }

        /// <summary>
        /// These ids pick the product and the location whose containers are loaded; each is 0 when
        /// its extra is absent.
        /// </summary>
        int DocumentId { get; set; }
        int LocationId { get; set; }
        ListView ContainersList { get; set; }
        ContainersAdapter ContainersAdapter { get; set; }

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.Containers);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                // Extra keys are case-sensitive, and this screen reads "documentid" in lower case,
                // so callers must use the same spelling.
                DocumentId = Intent.GetIntExtra("documentid", 0);
                LocationId = Intent.GetIntExtra("locationid", 0);
                SavedDoc = Intent.GetBooleanExtra("savedDoc", false);
                SupportActionBar.Title = Intent.GetStringExtra("locationName") ?? "Containers";

                ContainersList = FindViewById<ListView>(Resource.Id.locationContainerList);

                // The adapter gets the awaited list, so ItemClick is wired only after loading
                // ends. Every return in LoadContainers gives a list, never null.
                ContainersAdapter = new ContainersAdapter(this, await LoadContainers());
                ContainersList.Adapter = ContainersAdapter;
                ContainersList.ItemClick += ContainersAdapter.OnListItemClick;
            }
            catch (Exception) { }
        }

        private async Task<List<Container>> LoadContainers()
        {
            try
            {
                ShowProgressbar(true, "", "Loading...");

                if (CheckNetworkConnectivity())
                {
                    // Container properties are fetched only while the statuses are still null. The
                    // first online load makes that extra request and later loads skip it.
                    if (App.BarcodeManager.ContainerStatuses == null)
                    {
                        await App.BarcodeManager.GetContainerProperties();
                    }
                    return (await App.BarcodeManager.GetContainersByLocation(DocumentId, LocationId))?.ToList() ?? new List<Container>();
                }

                // Offline, a saved product's containers are read by CUID and document id, then
                // filtered here to the requested location.
                if (SavedDoc)
                {
                    var saved = await App.DocumentContainerRepository.GetDocumentContainersAsync(CUID, DocumentId);
                    return saved?.Select(x => new Container(x)).Where(x => x.location_id == LocationId).ToList() ?? new List<Container>();
                }

                // This is reached offline for an unsaved product. Control then passes through
                // finally and returns the empty list below.
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            finally
            {
                // This runs on every exit, including the returns inside the try and a
                // WebException, so the progress bar is hidden whatever the outcome.
                ShowProgressbar(false, "", "Loading...");
            }

            return new List<Container>();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Up closes this screen and goes back to the one that opened it.
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
