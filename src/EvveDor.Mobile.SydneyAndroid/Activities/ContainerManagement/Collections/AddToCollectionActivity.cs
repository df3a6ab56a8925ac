/*
 * Lets the user put the containers chosen on an earlier screen into a collection, using the caller
 * and container ids passed in the intent. OnCreate reads those values, attaches an empty list
 * adapter and then fills it with the user's collections from the server. "New Collection" opens a
 * dialog whose Save button runs CreateCollection. CreateCollection creates the collection,
 * attaches SelectedContainerIds to it by the returned id, sets the opening screen's static refresh
 * flag and finishes. SelectedContainerIds and ActivityCaller have public getters so other code can
 * read them.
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
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using Newtonsoft.Json;
using Collection = EvveDor.Mobile.Models.Containers.Collections.Collection;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections
{
    /// <summary>
    /// Adds the selected containers to a collection: a tap on a collection adds them to it,
    /// "New Collection" creates one with them.
    /// </summary>
    [Activity(Label = "Add to Collection", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class AddToCollectionActivity : BaseActivity
    {
        /// <summary>
        /// The screen that opened this one, read from the "ActivityCaller" int extra;
        /// RefreshPreviousActivity acts only on ContainerManagement and Collection.
        /// </summary>
        public enum Caller
        {
            None,
            ContainerManagement,
            Collection,
            ScanResultsAndHistoryController
        }

        /// <summary>
        /// Starts as an empty list so it is never null, even before OnCreate replaces it.
        /// </summary>
        public List<int> SelectedContainerIds { get; private set; } = new List<int>();
        public Caller ActivityCaller { get; private set; }

        RecyclerView CollectionsRecycler { get; set; }
        View NewCollectionButton { get; set; }
        AddToCollectionsAdapter AddToCollectionsAdapter { get; set; }

        /// <summary>
        /// The content view must be set before FindViewById, and the adapter is attached with an
        /// empty list so the list shows empty until LoadCollections fills it. Any exception
        /// reaching the outer catch is discarded.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.AddCollection);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                // A missing extra gives None, which asks no screen to refresh.
                ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", (int)Caller.None);
                // A missing extra parses "[]" to an empty list, and a JSON null is replaced by an
                // empty list; for example "[3,7]" gives ids 3 and 7.
                SelectedContainerIds = JsonConvert.DeserializeObject<List<int>>(Intent.GetStringExtra("SelectedContainerIds") ?? "[]") ?? new List<int>();

                CollectionsRecycler = FindViewById<RecyclerView>(Resource.Id.recycler_view);
                NewCollectionButton = FindViewById<View>(Resource.Id.newCollectionLayout);
                NewCollectionButton.Click += delegate { ShowNewCollection(); };

                AddToCollectionsAdapter = new AddToCollectionsAdapter(this, new List<Collection>());
                CollectionsRecycler.SetLayoutManager(new LinearLayoutManager(this));
                CollectionsRecycler.SetAdapter(AddToCollectionsAdapter);

                // LoadCollections catches only WebException, so other failures end in the catch
                // below.
                await LoadCollections();
            }
            catch (Exception) { }
        }

        private async Task LoadCollections()
        {
            // Offline, only a toast is shown and the list stays empty.
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            try
            {
                ShowProgressbar(true, "", "Loading...");
                SearchResults<Collection> results = await ApplicationStart.CollectionManager.Get();
                // A null answer or null results both reload the adapter with an empty list.
                AddToCollectionsAdapter.ReloadData(results?.results?.ToList() ?? new List<Collection>());
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            finally
            {
                // Runs on success and on failure, so the progress bar never stays up.
                ShowProgressbar(false, "", "Loading...");
            }
        }

        private void ShowNewCollection()
        {
            // The two fields are captured by the Save handler and read only when Save is tapped.
            View view = LayoutInflater.Inflate(Resource.Layout.AddEditCollection, null);
            EditText name = view.FindViewById<EditText>(Resource.Id.collectionName);
            EditText description = view.FindViewById<EditText>(Resource.Id.collectionDesc);

            new AlertDialog.Builder(this)
                .SetTitle("New Collection")
                .SetView(view)
                .SetPositiveButton("Save", async (sender, e) =>
                {
                    // Trimming turns a name of only spaces into "", which CreateCollection rejects
                    // like null.
                    await CreateCollection(name.Text?.Trim(), description.Text?.Trim());
                })
                .SetNegativeButton("Cancel", (sender, e) => { })
                .Create()
                .Show();
        }

        /// <summary>
        /// Creates the collection and adds the selected containers to it.
        /// </summary>
        private async Task CreateCollection(string name, string description)
        {
            // The name is checked before the network, so a missing name is reported even offline.
            if (string.IsNullOrEmpty(name))
            {
                Toast.MakeText(this, "Collection name is required.", ToastLength.Short).Show();
                return;
            }

            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            try
            {
                ShowProgressbar(true, "", "Saving");
                // The returned collectionId is what the selected containers are attached to next.
                var (success, collectionId) = await ApplicationStart.CollectionManager.AddEdit(new Collection
                {
                    collection_name = name,
                    description = description
                });

                if (success)
                {
                    // The progress bar is hidden here because the return below skips the final
                    // hide.
                    await ApplicationStart.CollectionManager.AddEditCollectionContainer(collectionId, SelectedContainerIds);
                    ShowProgressbar(false, "", "Saving");
                    Toast.MakeText(this, "Added to collection.", ToastLength.Short).Show();
                    RefreshPreviousActivity();
                    Finish();
                    return;
                }

                // An unsuccessful save falls through to the final hide after the toast.
                Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Short).Show();
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            catch (Exception)
            {
                Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Short).Show();
            }
            // Reached after an unsuccessful save or either catch; the success path has already
            // returned.
            ShowProgressbar(false, "", "Saving");
        }

        /// <summary>
        /// Asks the screen that opened this one to reload its containers when it shows again.
        /// </summary>
        public void RefreshPreviousActivity()
        {
            // The flags are static, so the opening screen sees them when it shows again; None and
            // ScanResultsAndHistoryController request nothing.
            switch (ActivityCaller)
            {
                case Caller.ContainerManagement:
                    ContainerManagementFragment.RequireRefresh = true;
                    break;
                case Caller.Collection:
                    CollectionActivity.RequireRefresh = true;
                    break;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The Up arrow only finishes, returning to whichever screen opened this one.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
