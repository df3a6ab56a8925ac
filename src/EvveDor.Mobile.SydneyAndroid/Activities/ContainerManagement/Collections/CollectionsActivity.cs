/*
 * Loads the user's collections from the collection manager into a swipeable list and lets the user
 * add, edit or delete them. OnCreate builds the list, adapter and swipe touch helper before the
 * first load, and OnRestart loads again when the activity returns after being stopped. While a
 * card is swiped open, DispatchTouchEvent checks every touch against that card and sends it to the
 * edit dialog or to the delete warning. The delete warning keeps the card in SwipedCollection, and
 * DeleteCollection, which has the signature of a dialog click handler, works on that card. A save
 * or a delete that gets past its early checks ends with a fresh load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement;
using EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Helpers.ContainerManagement;
using Collection = EvveDor.Mobile.Models.Containers.Collections.Collection;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections
{
    /// <summary>
    /// The user's collections of containers. A tap opens a collection; swiping a card left shows
    /// DELETE (dialog 45), right shows EDIT; "New Collection" adds one.
    /// </summary>
    [Activity(Label = "Collections", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CollectionsActivity : BaseActivity
    {
        RecyclerView CollectionsRecycler { get; set; }
        View NewCollectionButton { get; set; }
        CollectionsAdapter CollectionsAdapter { get; set; }
        CollectionsItemTouchHelper CollectionsItemTouchHelper { get; set; }
        /// <summary>
        /// Starts as an empty list so the adapter has data before the first load. LoadCollections
        /// replaces it with a new list and passes that same list to the adapter, so an adapter
        /// position from the swipe helper indexes the same item here.
        /// </summary>
        List<Collection> Collections { get; set; } = new List<Collection>();
        /// <summary>
        /// Holds the card chosen for deletion across the dialog, because DeleteCollection receives
        /// only the dialog's sender and arguments. It is cleared only after a delete call returns.
        /// </summary>
        Collection SwipedCollection { get; set; }

        #region Initialize

        /// <summary>
        /// Async void because it overrides a lifecycle method. The catch below also swallows any
        /// exception thrown by the first load.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.Collections);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                CollectionsRecycler = FindViewById<RecyclerView>(Resource.Id.recycler_view);
                NewCollectionButton = FindViewById<View>(Resource.Id.newCollectionLayout);
                // Passing null opens the dialog in "new" mode, with empty fields and the "New
                // Collection" title.
                NewCollectionButton.Click += delegate { ShowAddEditCollection(null); };

                CollectionsAdapter = new CollectionsAdapter(this, Collections);
                CollectionsRecycler.SetLayoutManager(new LinearLayoutManager(this));
                CollectionsRecycler.SetAdapter(CollectionsAdapter);

                // The touch helper is built from the adapter, and attaching it through
                // ItemTouchHelper is what makes the cards swipeable.
                CollectionsItemTouchHelper = new CollectionsItemTouchHelper(CollectionsAdapter);
                new ItemTouchHelper(CollectionsItemTouchHelper).AttachToRecyclerView(CollectionsRecycler);

                // Runs last because LoadCollections calls ReloadData on CollectionsAdapter, which
                // must already exist.
                await LoadCollections();
            }
            catch (Exception) { }
        }

        protected override async void OnRestart()
        {
            base.OnRestart();
            await LoadCollections();
        }

        private async Task LoadCollections()
        {
            // When offline it returns before the progress bar is shown, so the list keeps whatever
            // it showed before.
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            try
            {
                ShowProgressbar(true, "", "Loading...");
                SearchResults<Collection> results = await ApplicationStart.CollectionManager.Get();
                // A null response or a null results list becomes an empty list, so the adapter
                // shows no rows instead of failing.
                Collections = results?.results?.ToList() ?? new List<Collection>();
                CollectionsAdapter.ReloadData(Collections);
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            finally
            {
                ShowProgressbar(false, "", "Loading...");
            }
        }

        #endregion

        #region Swipe bands

        /// <summary>
        /// Sees each touch before any child view does, so the revealed buttons of a swiped card can
        /// be tested first. The work only happens while a card is swiped open, meaning
        /// SwipedDirection is not None.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            try
            {
                if (CollectionsItemTouchHelper != null && Collections != null && Collections.Count > 0
                    && CollectionsItemTouchHelper.SwipedDirection != (int)SwipeDirection.None)
                {
                    // Subtracts the recycler's screen position from the event position, so a touch
                    // at (300, 500) with the recycler at (0, 200) gives x 300 and y 300.
                    int[] location = new int[2];
                    CollectionsRecycler.GetLocationOnScreen(location);
                    float x = ev.GetX() - location[0];
                    float y = ev.GetY() - location[1];
                    // ElementAtOrDefault gives null for a position outside the list, for example
                    // after a reload shrank it, and then neither branch runs.
                    Collection collection = Collections.ElementAtOrDefault(CollectionsItemTouchHelper.SelectedAdapterPosition);

                    // A left swipe maps to delete. ContainerCardTouchHelper is given the delete
                    // warning and ClickOutsideButtons as its two callbacks.
                    if (collection != null && CollectionsItemTouchHelper.SwipedDirection == ItemTouchHelper.Left)
                    {
                        ContainerCardTouchHelper.TouchMoreEvent(ev.Action, x, y, CollectionsItemTouchHelper.ItemRect,
                            () => ShowDeleteWarning(collection), () => CollectionsItemTouchHelper.ClickOutsideButtons());
                    }
                    else if (collection != null && CollectionsItemTouchHelper.SwipedDirection == ItemTouchHelper.Right)
                    {
                        // A right swipe maps to edit, and the swiped collection is passed so the
                        // dialog opens prefilled.
                        ContainerCardTouchHelper.TouchChangeStatusEvent(ev.Action, x, y, CollectionsItemTouchHelper.ItemRect,
                            () => ShowAddEditCollection(collection), () => CollectionsItemTouchHelper.ClickOutsideButtons());
                    }
                }
            }
            catch (Exception) { }

            // The base dispatch always runs, so scrolling and swiping keep working whatever the
            // band handling did.
            return base.DispatchTouchEvent(ev);
        }

        #endregion

        #region Add / edit

        /// <summary>
        /// A null collection gives an empty "New Collection" dialog, and an existing one prefills
        /// its name and description. Save trims both fields, and Cancel only rebinds every row of
        /// the list.
        /// </summary>
        private void ShowAddEditCollection(Collection collection)
        {
            View view = LayoutInflater.Inflate(Resource.Layout.AddEditCollection, null);
            EditText name = view.FindViewById<EditText>(Resource.Id.collectionName);
            EditText description = view.FindViewById<EditText>(Resource.Id.collectionDesc);
            name.Text = collection?.collection_name ?? "";
            description.Text = collection?.description ?? "";

            new AlertDialog.Builder(this)
                .SetTitle(collection == null ? "New Collection" : "Edit Collection")
                .SetView(view)
                .SetPositiveButton("Save", async (sender, e) =>
                {
                    await SaveCollection(collection, name.Text?.Trim(), description.Text?.Trim());
                })
                .SetNegativeButton("Cancel", (sender, e) => { CollectionsAdapter.NotifyDataSetChanged(); })
                .Create()
                .Show();
        }

        /// <summary>
        /// The name is checked before connectivity, so an empty name is reported even when offline.
        /// </summary>
        private async Task SaveCollection(Collection collection, string name, string description)
        {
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
                // The id is 0 for a new collection and the existing id when editing, so an edit of
                // collection 17 sends 17. The second tuple element is discarded.
                var (success, _) = await ApplicationStart.CollectionManager.AddEdit(new Collection
                {
                    ebinder_collection_id = collection?.ebinder_collection_id ?? 0,
                    collection_name = name,
                    description = description
                });

                if (!success)
                {
                    Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Short).Show();
                }
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            finally
            {
                ShowProgressbar(false, "", "Saving");
            }

            // Runs after the finally block, so the list reloads after a failed save or a handled
            // WebException, but not after the two early returns.
            await LoadCollections();
        }

        #endregion

        #region Delete

        /// <summary>
        /// Replaces App.DialogFragmentHelper each time and gives it this activity, with dialog ID
        /// 45, so the dialog can reach back to this screen.
        /// </summary>
        private void ShowDeleteWarning(Collection collection)
        {
            SwipedCollection = collection;
            App.DialogFragmentHelper = new DialogFragmentHelper(this);
            App.DialogFragmentHelper.DialogID = 45;
            App.DialogFragmentHelper.CollectionsActivity = this;
            App.DialogFragmentHelper.Show(SupportFragmentManager, null);
        }

        public async void DeleteCollection(object sender, DialogClickEventArgs e)
        {
            // Does nothing if no card was stored by ShowDeleteWarning.
            if (SwipedCollection == null)
            {
                return;
            }

            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            try
            {
                ShowProgressbar(true, "", "Deleting");
                await ApplicationStart.CollectionManager.Delete(SwipedCollection.ebinder_collection_id);
                // Skipped when Delete throws, so after a WebException the same collection stays
                // stored.
                SwipedCollection = null;
                Toast.MakeText(this, "Collection deleted.", ToastLength.Short).Show();
            }
            catch (WebException ex)
            {
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            finally
            {
                ShowProgressbar(false, "", "Deleting");
            }

            // Reloads whether or not the delete succeeded.
            await LoadCollections();
        }

        #endregion

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The action bar's up arrow simply closes this screen.
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
