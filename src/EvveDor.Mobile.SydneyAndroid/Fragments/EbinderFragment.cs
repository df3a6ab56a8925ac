/*
 * Runs the eBinder list screen: it searches documents online or on the device, tracks card
 * selections, and saves selected documents to the device or removes them, one item at a time. Most
 * of the state sits on the host activity MyContext. CardData maps document IDs to cards,
 * documentToAdd and documentToRemove queue the work, counter and removalCounter point at the
 * current item, and downloadingDocuments and removingDocuments flag running batches.
 * SaveDocumentsToDevice handles the item at counter; StopSaveProgress records a finished item and
 * GetNext skips one, and both advance counter and call it again until the queue ends.
 * RemoveFromDevice and RemovalDone chain the same way. Network changes open dialogs whose
 * callbacks call Search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Permissions.Document;
using EvveDor.Mobile.Repositories;
using EvveDor.Mobile.Repositories.Events;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.WebServices;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;

using Exception = System.Exception;
using Fragment = AndroidX.Fragment.App.Fragment;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using WebException = System.Net.WebException;

namespace EvveDor.Mobile.SydneyAndroid.Fragments
{
    public class EbinderFragment : BaseFragment, ITextWatcher, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// Holds the most recent instance built with a context or started, so static callers reach
        /// the live fragment.
        /// </summary>
        public static EbinderFragment ebinderFragment;

        //Search Parameters
        private SearchParameters searchParam;

        private RelativeLayout CategoryLayout { get; set; }

        private ImageButton ClearSearchText { get; set; }

        private PopupMenu CategoriesMenu { get; set; }

        private DocumentsManager DocumentManager { get; set; }

        public RecyclerView EbinderRecycler { get; set; }

        private ICollection<Document> EbinderData { get; set; }

        public EbinderCardsFragment EbinderCardsFragment { get; set; }

        public ProgressBar LoadingDocument { get; set; }

        public Toolbar OfflineActionToolbar { get; set; }

        private ImageButton RemoveDocument { get; set; }

        private ImageButton ShareDocumentURL { get; set; }

        private ImageButton SaveDocument { get; set; }

        private Toolbar SearchToolbar { get; set; }

        public TextView SearchResultCount { get; set; }

        private TextView SelectedCategoryText { get; set; }

        public EditText SearchBar { get; set; }

        public Button SelectAll { get; set; }

        /// <summary>
        /// Holds the names of queued products not marked Downloaded when a save batch stops;
        /// DocumentDownloadStopped rebuilds it each time.
        /// </summary>
        public List<string> inCompleteDownloadProducts = new List<string>();

        /// <summary>
        /// Index into documentToRemove of the item being removed. RemovalDone advances it and
        /// resets it to 0 when the batch ends, and single-item failures reset it too.
        /// </summary>
        private int removalCounter;

        /// <summary>
        /// Set when any item in a removal batch fails, so one failure marks the whole batch.
        /// RemovalDone reads it at the end and clears it.
        /// </summary>
        private bool removalFailed;

        /// <summary>
        /// Android needs a public parameterless constructor to recreate fragments; an instance
        /// built this way has no MyContext and does not set ebinderFragment until OnStart.
        /// </summary>
        public EbinderFragment()
        {
        }

        public EbinderFragment(NavigationDrawerActivity context)
        {
            MyContext = context;
            ebinderFragment = this;
        }

        public static Fragment NewInstance(NavigationDrawerActivity context)
        {
            return new EbinderFragment(context);
        }

        /// <summary>
        /// Used while a download batch is running: it appends the selected unsaved cards that are
        /// not queued yet. Appending after the current items keeps counter pointing at the same
        /// item. For example, with 3 queued items and counter at 1, two new picks become items 3
        /// and 4 and are reached after the rest.
        /// </summary>
        private void AddToDocumentToSave()
        {
            var start = MyContext.documentToAdd.Count;
            var documents =
                MyContext.CardData.Where(item => item.Value.Selected && !item.Value.DocumentSaved)
                    .Select(value => value.Value).ToList()
                    .Where(x => MyContext.documentToAdd.All(i => i.ID != x.Document.document_id))
                    .Select(x => x.Document).ToList();
            MyContext.documentToAdd.InsertRange(start, documents.Select(doc => new SelectedItemData { ID = doc.document_id, Name = doc.product_name }));
        }

        /// <summary>
        /// The removal counterpart of AddToDocumentToSave. It appends selected saved cards whose
        /// IDs are not queued yet, so removalCounter keeps its place.
        /// </summary>
        private void AddToDocumentToRemove()
        {
            var start = MyContext.documentToRemove.Count;
            var documents =
                MyContext.CardData.Where(item => item.Value.Selected && item.Value.DocumentSaved)
                    .Select(value => value.Value).ToList()
                    .Where(x => MyContext.documentToRemove.All(i => i != x.Document.document_id))
                    .Select(x => x.Document).ToList();
            MyContext.documentToRemove.InsertRange(start, documents.Select(doc => doc.document_id));
        }

        /// <summary>
        /// Handles one card's checkbox change. It looks the document up in the adapter's current
        /// data by ID, marks the card model as selected or not, then works out toolbar state from
        /// every card in CardData.
        /// </summary>
        public void AddRemoveDocument(bool isChecked, int documentId, bool isDocSaved)
        {
            var docsToSave = 0;
            var docsToRemove = 0;
            var doc = EbinderCardsFragment.EbinderAdapter.EbinderData.FirstOrDefault(x => x.document_id == documentId);
            var selectedDocData = new SelectedItemData
            {
                ID = documentId,
                Name = doc.product_name
            };

            if (isChecked)
            {
                MyContext.EbinderCards.MarkCardSelected(doc, isDocSaved, true);
                OfflineActionToolbar.Visibility = ViewStates.Visible;
            }

            if (!isChecked)
            {
                MyContext.EbinderCards.MarkCardSelected(doc, isDocSaved, false);
            }

            // Both counts cover the whole selection, not only this card. For example, two selected
            // unsaved cards and one selected saved card give 2 and 1, so the toolbar shows both
            // Save and Remove.
            docsToSave =
                MyContext.CardData.Where(item => item.Value.Selected && !item.Value.DocumentSaved).ToList().Count();

            docsToRemove =
                MyContext.CardData.Where(item => item.Value.Selected && item.Value.DocumentSaved).ToList().Count();

            // Overrides the Visible set above when this change leaves nothing selected.
            OfflineActionToolbar.Visibility = (docsToSave + docsToRemove) != 0 ? ViewStates.Visible : ViewStates.Gone;

            HideShowActionToolbar(docsToSave, docsToRemove);
            ReSetRecyclerViewMargin();
        }

        /// <summary>
        /// With show true, every card in CardData counts, whether selected or not, split by
        /// DocumentSaved. With show false, both counts are 0, so the label reads 0 selected and the
        /// Save and Remove buttons go invisible.
        /// </summary>
        public void AddSelectedDocuments(bool show)
        {
            OfflineActionToolbar.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            LoadingDocument.Visibility = ViewStates.Gone;

            var docsToSave = show ? MyContext.CardData.Where(item => !item.Value.DocumentSaved).ToList().Count() : 0;
            var docsToRemove = show ? MyContext.CardData.Where(item => item.Value.DocumentSaved).ToList().Count() : 0;

            HideShowActionToolbar(docsToSave, docsToRemove);
        }

        /// <summary>
        /// Only shows the clear button. It goes hidden again through its own click handler, not
        /// when the text is emptied by typing.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            if (!string.IsNullOrEmpty(s.ToString()))
            {
                ClearSearchText.Visibility = ViewStates.Visible;
            }
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Keeps the queue of any batch still running and resets only the idle queues, so reopening
        /// the view mid-batch does not lose pending work.
        /// </summary>
        private void ClearSelection()
        {
            if (!MyContext.downloadingDocuments)
            {
                MyContext.documentToAdd = new List<SelectedItemData>();
                OfflineActionToolbar.Visibility = ViewStates.Gone;
            }
            if (!MyContext.removingDocuments)
            {
                MyContext.documentToRemove = new List<int>();
                OfflineActionToolbar.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Dialog click handler. A true result from GetDownloadOption gets the WiFi-only message.
        /// On false, the remove queue is cleared, the queued cards get saving progress, and the
        /// save chain starts on a background task.
        /// </summary>
        public async void CheckUserDownloadPRef(object sender, DialogClickEventArgs e)
        {
            if (!await MyContext.GetDownloadOption())
            {
                OfflineActionToolbar.Visibility = ViewStates.Gone;
                MyContext.documentToRemove = new List<int>();
                ProcessSelectedDocuments(false);
                await Task.Run(() => { SaveDocumentsToDevice(); });
               
            }
            else
            {
                Toast.MakeText(Activity, "Your current settings are to download over WiFi only. To change this preference, go to Settings.", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Clears both queues and the card models' selection, then unchecks the visible holders so
        /// the screen matches.
        /// </summary>
        public void DeSelectAll()
        {
            MyContext.documentToAdd = new List<SelectedItemData>();
            MyContext.documentToRemove = new List<int>();
            MyContext.EbinderCards.DeSelectAll();
            if (EbinderCardsFragment.EbinderAdapter != null)
            {
                if (EbinderCardsFragment.EbinderAdapter.ItemCount > 0)
                {
                    // Layout positions run from 1 to ItemCount, matching the Position + 1 offset
                    // used elsewhere for card holders. Positions off screen return null and are
                    // skipped.
                    for (int i = 1; i <= EbinderCardsFragment.EbinderAdapter.ItemCount; i++)
                    {
                        var holder = (EbinderCardViewHolder)EbinderRecycler.FindViewHolderForLayoutPosition(i);
                        if (holder != null)
                        {
                            // Copies i so each queued UI action captures its own position, not the
                            // loop variable's final value.
                            var position = i;
                            Activity.RunOnUiThread(() =>
                            {
                                holder.ItemChkbox.Checked = false;
                                EbinderCardsFragment.EbinderAdapter.NotifyItemChanged(position);
                            });
                        }
                    }
                }
            }

            Activity.RunOnUiThread(() =>
            {
                // Both queues are empty at this point, so the connection toolbar shows exactly
                // when the device is offline.
                ConnectionToolbar.Visibility = MyContext.documentToAdd.Count + MyContext.documentToRemove.Count == 0 && !MyContext.CheckNetworkConnectivity() ? ViewStates.Visible : ViewStates.Gone;
            });
        }

        /// <summary>
        /// Dialog callback that lists the documents saved on the device, whatever the connectivity.
        /// </summary>
        public async void DisplayOfflineDocuments(object sender, DialogClickEventArgs e)
        {
            await Search("", true);
        }

        /// <summary>
        /// Asks for server results, but Search still uses the device when there is no connection or
        /// SelectedOffline is set.
        /// </summary>
        public async void DisplayOnlineDocuments(object sender, DialogClickEventArgs e)
        {
            await Search("", false);
        }

        /// <summary>
        /// Rebuilds the category popup on every tap. The layout is disabled during the async setup
        /// so repeated taps do not stack popups, and any earlier popup is dismissed and disposed
        /// first.
        /// </summary>
        private async void DisplayCategoryMenu()
        {
            CategoryLayout.Enabled = false;
            if (CategoriesMenu != null)
            {
                CategoriesMenu.Dismiss();
                CategoriesMenu.Dispose();
            }

            CategoriesMenu = new PopupMenu(MyContext, CategoryLayout, (int)GravityFlags.Start);

            try
            {
                CategoriesMenu.Inflate(Resource.Menu.document_categories);
                var menu = CategoriesMenu.Menu;
                var custom1 = "Custom 1";
                var custom2 = "Custom 2";
                // Custom category titles come from the account; they replace the menu labels and
                // are stored through SaveCustomFields.
                custom1 = await MyContext.GetCustom1();
                custom2 = await MyContext.GetCustom2();
                menu.FindItem(Resource.Id.custom1).SetTitle(custom1);
                menu.FindItem(Resource.Id.custom2).SetTitle(custom2);
                MyContext.SaveCustomFields(custom1, custom2);
                // The role is refreshed before its permissions decide which category items are
                // visible.
                await MyContext.UpdateUserRole();
                var documentsPermission = new Documents(MyContext.CurrentUser.UserRole.permissions);
                menu.FindItem(Resource.Id.productName).SetVisible(documentsPermission.CanViewProductNameCateogry());
                menu.FindItem(Resource.Id.productCode).SetVisible(documentsPermission.CanViewProductCodeCategory());
                menu.FindItem(Resource.Id.custom1).SetVisible(documentsPermission.CanViewCustomOneCategory());
                menu.FindItem(Resource.Id.custom2).SetVisible(documentsPermission.CanViewCustomTwoCategory());
                menu.FindItem(Resource.Id.manufacturer).SetVisible(documentsPermission.CanViewManufacturerCategory());

                // Choosing an item only sets the label and MyContext.SearchFieldID; the next
                // Search reads the field through InitSearchParams. Items not listed, if any,
                // change nothing.
                CategoriesMenu.MenuItemClick += (sender, e) =>
                {
                    switch (e.Item.ItemId)
                    {
                        case Resource.Id.allCategories:
                            SelectedCategoryText.Text = "All Categories";
                            MyContext.SearchFieldID = SearchParameters.SearchField.AllCategories;
                            break;
                        case Resource.Id.productName:
                            SelectedCategoryText.Text = "Product Name";
                            MyContext.SearchFieldID = SearchParameters.SearchField.ProductName;
                            break;
                        case Resource.Id.productCode:
                            SelectedCategoryText.Text = "Product Code";
                            MyContext.SearchFieldID = SearchParameters.SearchField.ProductCode;
                            break;
                        case Resource.Id.custom1:
                            SelectedCategoryText.Text = custom1;
                            MyContext.SearchFieldID = SearchParameters.SearchField.Custom1;
                            break;
                        case Resource.Id.custom2:
                            SelectedCategoryText.Text = custom2;
                            MyContext.SearchFieldID = SearchParameters.SearchField.Custom2;
                            break;
                        case Resource.Id.manufacturer:
                            SelectedCategoryText.Text = "Manufacturer";
                            MyContext.SearchFieldID = SearchParameters.SearchField.Manufacturer;
                            break;
                        case Resource.Id.synonyms:
                            SelectedCategoryText.Text = "Synonyms";
                            MyContext.SearchFieldID = SearchParameters.SearchField.Synonyms;
                            break;
                    }
                };
            }
            catch (Exception)
            {
            }

            // Runs even when setup failed, so the popup may open with default titles or default
            // visibility, and the layout is re-enabled either way.
            CategoriesMenu.Show();
            CategoryLayout.Enabled = true;
        }

        /// <summary>
        /// Dialog callback that only re-enables the filter's remove-offline button.
        /// </summary>
        public void DoNotRefreshDocument(object sender, DialogClickEventArgs e)
        {
            EbinderCardsFragment.EbinderFilterAdapter.EbinderFilterViewHolder.RemoveOfflineFilter.Enabled = true;

        }

        /// <summary>
        /// Ends a save batch and reports the items that did not finish. When the app is in the
        /// foreground but not visible, a notification lists them with the connectivity and storage
        /// reasons. Otherwise a non-cancelable dialog is shown, the queue and selection are
        /// cleared, and a plain notification is posted. If every item finished, nothing is
        /// reported.
        /// </summary>
        private void DocumentDownloadStopped(bool noConnectivity, bool noStorageSpace)
        {
            MyContext.downloadingDocuments = false;
            inCompleteDownloadProducts =
                MyContext.documentToAdd.Where(x => x.Downloaded == false).Select(x => x.Name).ToList();
            if (App.IsApplicationInforeground() && !App.IsApplicationVisible() && inCompleteDownloadProducts.Count > 0)
            {
                var notification = new MyLocalNotification(MyContext);
                notification.ShowNotification("Documents Not Saved", "Some of the eBinder documents you selected could not be saved to your device.", inCompleteDownloadProducts, noConnectivity, noStorageSpace);
            }
            else
            {
                if (inCompleteDownloadProducts.Count > 0)
                {
                    var helper = new DialogFragmentHelper(MyContext)
                    {
                        DialogID = 25,
                        InCompleteDownloadProducts = inCompleteDownloadProducts
                    };
                    MyContext.documentToAdd = new List<SelectedItemData>();
                    helper.Cancelable = false;
                    helper.Show(MyContext.SupportFragmentManager, null);
                    DeSelectAll();
                    var notification =  new MyLocalNotification(MyContext);
                    notification.ShowNotification("Documents Not Saved", "Some of the eBinder documents you selected could not be saved to your device.");
                }
            }
        }

        /// <summary>
        /// Dismisses and disposes the fragment's current dialog before a new one is shown over it.
        /// </summary>
        private void DismissOpenDialog()
        {
            if (DialogFragmentHelper != null)
            {
                DialogFragmentHelper.Dismiss();
                DialogFragmentHelper.Dispose();
            }
        }

        private async Task<List<EvveDor.Mobile.Models.Containers.Container>> GetDocumentContainer(int docId)
        {
            return await App.BarcodeManager.GetDocumentContainers(docId);
        }

        /// <summary>
        /// Skips the item at counter without saving it: it unmarks the card and clears its
        /// progress, then moves on. When the queue holds a single item, a retry toast is shown
        /// first.
        /// </summary>
        public void GetNext()
        {
            try
            {
                if (MyContext.documentToAdd.Count == 1)
                {
                    MyContext.RunOnUiThread(() =>
                    {
                        Toast.MakeText(MyContext, "Something went wrong. Please try again.",
                            ToastLength.Short).Show();
                    });
                }
                // ElementAt throws when counter is past the queue; the catch below then ends the
                // batch through DocumentDownloadStopped.
                MyContext.CardData.TryGetValue(MyContext.documentToAdd.ElementAt(MyContext.counter).ID, out var card);
                if (card != null)
                {
                    if (card.Holder != null)
                    {
                        MyContext.EbinderCards.MarkCardSelected(card.Document, false, false);
                        MyContext.HideShowProgress(false, MyContext, card.Holder, true);
                    }
                }
                MyContext.counter += 1;
                // For example, with 3 queued items, counter going from 1 to 2 passes (2 <= 2) and
                // saves the next item, while going from 2 to 3 ends the batch.
                if (MyContext.counter <= MyContext.documentToAdd.Count - 1)
                {
                    SaveDocumentsToDevice();
                    return;
                }
                // Runs before the queue is cleared so it can still read which items lack
                // Downloaded.
                DocumentDownloadStopped(false, false);
                MyContext.downloadingDocuments = false;
                MyContext.counter = 0;
                MyContext.documentToAdd = new List<SelectedItemData>();
                DeSelectAll();
                Activity.RunOnUiThread(() =>
                {
                    // documentToAdd was just emptied, so the label always shows 0 selected here.
                    SearchResultCount.Text =
                    $"{MyContext.totalResultCount} Documents ({MyContext.documentToAdd.Count} Selected)";
                });
            }
            catch (Exception)
            {
                DocumentDownloadStopped(false, false);
            }
        }

        /// <summary>
        /// A missing ID makes FirstOrDefault return the default pair, whose Value is null, so
        /// callers check for null.
        /// </summary>
        public EbinderCards GetHolder(int id)
        {
            return MyContext.CardData.FirstOrDefault(x => x.Key == id).Value;
        }

        /// <summary>
        /// Replaces the save queue with every selected unsaved card. AddToDocumentToSave, by
        /// contrast, appends to a running batch.
        /// </summary>
        private void GetDocumentToSave()
        {
            var documents =
                MyContext.CardData.Where(item => item.Value.Selected && !item.Value.DocumentSaved)
                    .Select(value => value.Value)
                    .ToList();
            MyContext.documentToAdd = documents.Select(doc => new SelectedItemData { ID = doc.Document.document_id, Name = doc.Document.product_name }).ToList();
        }

        /// <summary>
        /// Replaces the removal queue with the IDs of every selected card already saved to the
        /// device.
        /// </summary>
        private void GetDocumentToRemove()
        {
            var documents =
                MyContext.CardData.Where(item => item.Value.Selected && item.Value.DocumentSaved)
                    .Select(value => value.Value)
                    .ToList();
            MyContext.documentToRemove = documents.Select(doc => doc.Document.document_id).ToList();
        }

        /// <summary>
        /// Timer callback that hides the reconnected banner. It runs off the UI thread, so the work
        /// is posted, and the shared timer is stopped and disposed so it fires only once.
        /// </summary>
        private void HideConnectionToolbar(object source, System.Timers.ElapsedEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
                MyContext.timer.Stop();
                MyContext.timer.Dispose();
                ReSetRecyclerViewMargin();
            });
        }

        /// <summary>
        /// Updates the count label and toolbar buttons. The selected count is capped at the total;
        /// for example, a total of "25" with 30 selected shows 25. An empty total parses as 0 and
        /// caps every count to 0.
        /// </summary>
        private void HideShowActionToolbar(int docToSaveCount, int docToRemoveCount)
        {
            var selectedCount = docToSaveCount + docToRemoveCount;
            var totalDocCount = string.IsNullOrEmpty(MyContext.totalResultCount)
                ? 0
                : Convert.ToInt32(MyContext.totalResultCount);
            selectedCount = selectedCount > totalDocCount ? (int)totalDocCount : selectedCount;

            SearchResultCount.Text =
                $"{MyContext.totalResultCount} Documents ({selectedCount} Selected)";
            ConnectionToolbar.Visibility = selectedCount == 0 && !MyContext.CheckNetworkConnectivity()
                ? ViewStates.Visible
                : ViewStates.Gone;
            // Save shows only while online. The buttons use Invisible rather than Gone, so they
            // keep their space in the toolbar.
            SaveDocument.Visibility = docToSaveCount > 0 && MyContext.CheckNetworkConnectivity()
                ? ViewStates.Visible
                : ViewStates.Invisible;
            RemoveDocument.Visibility =
                docToRemoveCount > 0 ? ViewStates.Visible : ViewStates.Invisible;
            // Share always shows, even when only saved documents are selected.
            ShareDocumentURL.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Builds the server and device query: always page 1 of 25, with the chosen search field,
        /// term, group and location.
        /// </summary>
        private void InitSearchParams(string query)
        {
            searchParam = new SearchParameters
            {
                PageNumber = 1,
                PageSize = 25,
                SearchFieldID = MyContext.SearchFieldID,
                SearchTerm = query,
                ArchivedStatus = MyContext.SelectedArchievedStatus,
                GroupID = MyContext.SelectedGroupID,
                LocationID = MyContext.SelectedLocationID
            };


            // With a location chosen, the selected location status is used only while the status
            // filter row is visible; otherwise it is 1. If the filter view holder is null,
            // LocationStatus keeps its default. With no location, the selected status is used.
            if (searchParam.LocationID > 0)
            {
                if (EbinderCardsFragment.EbinderFilterAdapter.EbinderFilterViewHolder != null)
                {
                    if ((EbinderCardsFragment.EbinderFilterAdapter.EbinderFilterViewHolder.StatusFilterLayout != null) && EbinderCardsFragment.EbinderFilterAdapter.EbinderFilterViewHolder.StatusFilterLayout.Visibility == ViewStates.Visible)
                    {
                        searchParam.LocationStatus = MyContext.SelectedLocationStatus;
                    }
                    else
                    {
                        searchParam.LocationStatus = 1;
                    }
                }
            }
            else
            {
                searchParam.LocationStatus = MyContext.SelectedLocationStatus;
            }

            searchParam.SortFieldID = MyContext.GetEbinderSortBy();

            // Replaces the archived status set above: "R", in any case, becomes 3 and anything
            // else becomes 1.
            var Id = MyContext.SelectedArchievedStatus.ToLower() == "R".ToLower() ? 3 : 1;
            searchParam.ArchivedStatus = Id.ToString();
        }

        /// <summary>
        /// Looks up every view this fragment uses; it must run before any handler touches them. The
        /// action buttons are looked up only after the toolbar's menu has been inflated.
        /// </summary>
        private void GetViewElement(View ebinderView)
        {
            // Display List of Products
            EbinderRecycler = ebinderView.FindViewById<RecyclerView>(Resource.Id.ebinder_list);

            // Search Bar
            SearchToolbar = ebinderView.FindViewById<Toolbar>(Resource.Id.searchBar_toolbar);
            SearchToolbar.InflateMenu(Resource.Menu.document_list_toolbar);
            SearchToolbar.SetBackgroundColor(Color.ToolbarColor);

            SearchResultCount = ebinderView.FindViewById<TextView>(Resource.Id.searchResultCount);
            SelectAll = ebinderView.FindViewById<Button>(Resource.Id.selectAll);
            LoadingDocument = ebinderView.FindViewById<ProgressBar>(Resource.Id.loadingDocument);


            ConnectionToolbar = ebinderView.FindViewById<Toolbar>(Resource.Id.connectionToolbar);
            OfflineActionToolbar = ebinderView.FindViewById<Toolbar>(Resource.Id.buttonActionToolbar);
            OfflineActionToolbar.InflateMenu(Resource.Menu.ebinder_action_toolbar);
            OfflineActionToolbar.SetBackgroundColor(Android.Graphics.Color.White);
            OfflineActionToolbar.Visibility = ViewStates.Gone;
            LoadingDocument.Visibility = ViewStates.Gone;

            SaveDocument = OfflineActionToolbar.FindViewById<ImageButton>(Resource.Id.download_action);
            RemoveDocument = OfflineActionToolbar.FindViewById<ImageButton>(Resource.Id.delete_action);
            ShareDocumentURL = OfflineActionToolbar.FindViewById<ImageButton>(Resource.Id.shareDocumentUrl);
            CategoryLayout = SearchToolbar.FindViewById<RelativeLayout>(Resource.Id.categoryLayout);
            SelectedCategoryText = SearchToolbar.FindViewById<TextView>(Resource.Id.selectedCategoryText);
            SearchBar = SearchToolbar.FindViewById<EditText>(Resource.Id.searchBar);
            ConnectionToolbar.InflateMenu(Resource.Menu.connectionbar);
            ConnectionText = ConnectionToolbar.FindViewById<TextView>(Resource.Id.connectionText);
            ClearSearchText = ebinderView.FindViewById<ImageButton>(Resource.Id.clearSearchText);
        }

        /// <summary>
        /// Leaves the event unhandled, marks the search as manual, and searches the current text
        /// when the Search key is pressed.
        /// </summary>
        private async void HandleEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            if (e.ActionId == ImeAction.Search)
            {
                MyContext.manualSearch = true;
                await Search(SearchBar.Text);
            }
        }

        /// <summary>
        /// Registers the network monitor that OnStop removes, keeping the two paired. The
        /// repository is created only if none exists yet.
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                ebinderFragment = this;
                MyContext.RegisterNetworkMonitor(OnNetworkStatusChanged);
                if (App.DocumentsRepository == null)
                {
                    App.DocumentsRepository = new DocumentsRepository();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Consumes RequiresRefresh once. The flag is cleared before the await, so it is dropped
        /// even when the device is offline and no refresh happens.
        /// </summary>
        public override async void OnResume()
        {
            try
            {
                base.OnResume();
                if (MyContext.SupportActionBar.Title != "eBinder")
                {
                    MyContext.SupportActionBar.Title = "eBinder";
                }

                if (MyContext.RequiresRefresh)
                {
                    MyContext.RequiresRefresh = false;
                    if (MyContext.CheckNetworkConnectivity())
                    {
                        await MyContext.GetEbinderData(1, false, "");
                        MyContext.RunOnUiThread(() =>
                        {
                            // The new data goes to the card adapter, while the filter adapter is
                            // the one notified to redraw.
                            EbinderCardsFragment.EbinderAdapter.EbinderData = MyContext.EbinderData.ToList();
                            EbinderCardsFragment.EbinderFilterAdapter.NotifyDataSetChanged();


                        });
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnStop()
        {
            try
            {
                base.OnStop();
                MyContext.UnRegisterNetworkMonitor(OnNetworkStatusChanged);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Four independent checks on each connectivity change. A loss during a single download or
        /// a batch download shows a toast, and a batch is also ended. Going offline with no network
        /// shows a non-cancelable offline dialog until offlineDialogClosed is set. Coming back
        /// online after that dialog was closed shows another dialog and a banner that
        /// HideConnectionToolbar hides.
        /// </summary>
        private void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            if (!MyContext.CheckNetworkConnectivity() && MyContext.downloadingDocument)
            {
                Toast.MakeText(MyContext, "The document could not be saved to the device because the data connection was lost. Please connect your device to the internet and try again.",
                    ToastLength.Long).Show();
            }
            if (!MyContext.CheckNetworkConnectivity() && MyContext.downloadingDocuments)
            {
                Toast.MakeText(MyContext, "The highlighted documents could not be saved to the device because the data connection was lost. Please connect your device to the internet and try again.",
                    ToastLength.Long).Show();
                DocumentDownloadStopped(true, false);
            }

            if (!MyContext.CheckNetworkConnectivity() && !MyContext.offlineDialogClosed &&
                !MyContext.AnyNetworkAvailable())
            {
                DismissOpenDialog();
                MyContext.ShowConnectionToolbar(
                    MyContext, ConnectionToolbar, ConnectionText, true, null);
                DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                DialogFragmentHelper.DialogID = 22;
                DialogFragmentHelper.EbinderFragment = this;
                DialogFragmentHelper.Cancelable = false;
                MyContext.SelectedOffline = true;
                DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
            }

            if (MyContext.CheckNetworkConnectivity() && MyContext.offlineDialogClosed)
            {
                DismissOpenDialog();
                MyContext.ShowConnectionToolbar(
                    MyContext, ConnectionToolbar, ConnectionText, false,
                    HideConnectionToolbar);
                MyContext.SelectedOffline = true;
                DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                DialogFragmentHelper.DialogID = 23;
                DialogFragmentHelper.EbinderFragment = this;
                DialogFragmentHelper.Cancelable = false;
                DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
            }
        }

        /// <summary>
        /// Reports every editor action as consumed.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            return true;
        }

        /// <summary>
        /// Adds the card list fragment into the list container and gives it this fragment and the
        /// recycler. When online, it then loads any missing account data. Locations are not
        /// awaited; the task is kept in GetLocationTask. Banned settings are fetched every time.
        /// </summary>
        public override async void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            try
            {

                var transaction = MyContext.SupportFragmentManager.BeginTransaction();
                EbinderCardsFragment = new EbinderCardsFragment(MyContext, EbinderRecycler, this);
                transaction.Add(Resource.Id.ebinder_list, EbinderCardsFragment);
                transaction.Commit();

                if (MyContext.CheckNetworkConnectivity())
                {
                    if (MyContext.UserCustomGroups == null || MyContext.UserCustomGroups.Count <= 0)
                    {
                        await MyContext.GetUserCustomGroups();
                    }

                    if (MyContext.UserLocations == null || MyContext.UserLocations.Count <= 0)
                    {
                        MyContext.GetLocationTask = MyContext.GetUserLocations();
                    }

                    if (MyContext.CurrentUser.ProductSummaryModules == null)
                    {
                        await MyContext.GetProductSummaryModules();
                    }

                    if (MyContext.CurrentUser.URLLinkSetting?.account_guid == null)
                    {
                        await MyContext.GetShareUrlLinkSetting();
                    }

                    await MyContext.GetBannedSettings();
                }
            }
            catch (Exception)
            {
            }
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
        }

        /// <summary>
        /// Returns a blank view if inflating or wiring fails, so the fragment still has a view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var ebinderView = new View(Context);
            try
            {
                ebinderView = inflater.Inflate(Resource.Layout.ebinder, container, false);
                GetViewElement(ebinderView);

                // CardData is reset only when no batch is running, so cards keep their progress
                // while a batch continues.
                if (!MyContext.downloadingDocuments && !MyContext.removingDocuments)
                {
                    MyContext.CardData = new Dictionary<int, EbinderCards>();
                }

                SearchResultCount.Text =
                    $"{MyContext.totalResultCount} Documents (0 Selected)";
                ConnectionToolbar.Visibility = MyContext.CheckNetworkConnectivity()
                    ? ViewStates.Gone
                    : ViewStates.Visible;
                if (ConnectionToolbar.Visibility == ViewStates.Visible && !MyContext.CheckNetworkConnectivity())
                {
                    ConnectionText.Text = "Connection Offline";
                }

                //Make all categories the default category
                MyContext.SearchFieldID = SearchParameters.SearchField.AllCategories;

                //Search Bar Events

                SearchBar.SetOnEditorActionListener(this);
                SearchBar.EditorAction += HandleEditorAction;
                App.SetColorFilter(SearchBar);
                SearchBar.ClearFocus();
                SearchBar.SetHintTextColor(Color.SearchHintColor);
                ClearSearchText.Visibility = ViewStates.Invisible;
                SearchBar.AddTextChangedListener(this);
                ClearSearchText.Click += delegate
                {
                    SearchBar.Text = "";
                    ClearSearchText.Visibility = ViewStates.Invisible;
                };

                SelectAll.Click += delegate
                {
                    Activity.RunOnUiThread(() =>
                        {
                            EbinderCardsFragment.EbinderAdapter.SelectAll();
                        }
                    );
                };

                CategoryLayout.Click += delegate
                {
                    DisplayCategoryMenu();
                };

                // Save flow: a missing storage permission is requested and the tap ends. If no
                // batch is running, StartSaveTask runs on a new thread. During a batch, the new
                // picks are appended to the running queue and get progress indicators.
                SaveDocument.Click += delegate
                {
                    Activity.RunOnUiThread(() =>
                    {
                        OfflineActionToolbar.Visibility = ViewStates.Gone;
                    });
                    UpdateSelectAllText();

                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    {
                        MyContext.CheckPermission();
                    }

                    if (MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.ReadExternalStorage) ||
                        MyContext.permissionsToRequest.Contains(Android.Manifest.Permission.WriteExternalStorage))
                    {
                        MyContext.MakePermissionRequest(false, NavigationDrawerActivity.StoragePermissionRequest.EbinderFragment, MyContext.permissionsToRequest);
                        return;
                    }

                    if (!MyContext.downloadingDocuments)
                    {
                        new Thread(() => StartSaveTask()).Start();
                        return;
                    }

                    AddToDocumentToSave();
                    ProcessSelectedDocuments(false);
                };

                RemoveDocument.Click += delegate
                {
                    OfflineActionToolbar.Visibility =
                        ViewStates.Gone;

                    UpdateSelectAllText();
                    // With no removal running, the tap shows a confirmation dialog linked to this
                    // fragment. During a removal, the picks are appended to the running queue
                    // instead.
                    if (!MyContext.removingDocuments)
                    {
                        DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                        DialogFragmentHelper.DialogID = 21;
                        DialogFragmentHelper.EbinderFragment = this;
                        DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
                        return;
                    }

                    AddToDocumentToRemove();
                    ProcessSelectedDocuments(true);
                };

                ShareDocumentURL.Click += delegate
                {
                    OpenShareUrlChooser();
                };

                // Drops idle queues and clears the host's progress bar once the view is built.
                ClearSelection();
                MyContext.ShowProgressbar(false, "", "");

                //Track Ebinder Screen View
                App.EventRepository.SaveEventAsync(new EvveDor.Mobile.Models.EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = MyContext.CheckNetworkConnectivity(),
                    PageId = 1,
                    TrackingEventId = 27
                });

            }
            catch (Exception)
            {
            }

            return ebinderView;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Shows saving or removing progress on each queued card that currently has a view holder.
        /// Cards already saved to the device are skipped when saving. If marking fails, the
        /// matching batch is started directly when it is not already running.
        /// </summary>
        private void ProcessSelectedDocuments(bool isRemoval)
        {
            try
            {
                if (!isRemoval)
                {
                    foreach (var docData in MyContext.documentToAdd)
                    {
                        var cardHolder = GetHolder(docData.ID);
                        if (cardHolder != null && cardHolder.Holder != null && !MyContext.EbinderCards.IsToDeviceSaved(docData.ID))
                        {
                            cardHolder.Holder.DocumentStatus = EbinderCardViewHolder.Status.saving;
                            MyContext.HideShowProgress(true, MyContext, cardHolder.Holder, false);
                        }
                    }
                }
                else
                {
                    foreach (var docId in MyContext.documentToRemove)
                    {
                        var cardHolder = GetHolder(docId);
                        if (cardHolder != null && cardHolder.Holder != null)
                        {
                            cardHolder.Holder.DocumentStatus = EbinderCardViewHolder.Status.removing;
                            MyContext.HideShowProgress(true, MyContext, cardHolder.Holder, false);
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (!isRemoval && !MyContext.downloadingDocuments)
                {
                    SaveDocumentsToDevice();
                }

                if (isRemoval && !MyContext.removingDocuments)
                {
                    RemoveFromDevice();
                }
            }
        }

        /// <summary>
        /// Removes the item at removalCounter on a background task and then hands off to
        /// RemovalDone, which continues the chain. Starting a removal clears the save queue unless
        /// a download is running.
        /// </summary>
        public async void RemoveFromDevice()
        {
            Document document = null;
            await Task.Run(async () =>
            {
                MyContext.removingDocuments = true;
                try
                {
                    if (!MyContext.downloadingDocuments)
                    {
                        MyContext.documentToAdd = new List<SelectedItemData>();
                    }

                    // The ID and the document are both found through removalCounter; the document
                    // gives the library ID that DocumentsManager needs.
                    var docId = MyContext.documentToRemove.ElementAt(removalCounter);
                    document =
                        EbinderCardsFragment.EbinderAdapter.EbinderData.First(
                            x => x.document_id == MyContext.documentToRemove.ElementAt(removalCounter));
                    DocumentManager = new DocumentsManager(MyContext, null, docId, document.library_id, EbinderCardsFragment);
                    await DocumentManager.Delete(PdfDownloadListener.FileDownloadCaller.EbinderFragment);
                    RemovalDone(false, document.document_id);
                }
                catch (Exception)
                {
                    // With several items queued, a failure is recorded and the chain goes on. If
                    // the document lookup failed, RemovalDone gets ID 0 and finds no card. A
                    // single-item failure ends the batch with a notification and a toast.
                    if (MyContext.documentToRemove.Count > 1)
                    {
                        var failedDocId = (document != null) ? document.document_id : 0;
                        RemovalDone(true, failedDocId);

                    }
                    else
                    {
                        var notification = new MyLocalNotification(MyContext);
                        notification.ShowNotification("Documents Not Removed", "Some of the eBinder documents you selected could not be removed from your device.");
                        MyContext.removingDocuments = false;
                        MyContext.documentToRemove = new List<int>();
                        removalCounter = 0;
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(MyContext,
                                "There was an error removing the file from your device. Please try again.",
                                ToastLength.Long).Show();
                        });
                    }
                }
            });
        }
        /// <summary>
        /// Only ever sets the list's bottom margin to 0: when the action toolbar is hidden, or when
        /// the connection toolbar is hidden and a margin is still set. It never adds a margin.
        /// </summary>
        private void ReSetRecyclerViewMargin()
        {
            Activity.RunOnUiThread(() =>
            {
                var hasButtonToolbar = OfflineActionToolbar.Visibility == ViewStates.Visible;
                var hasConnectivityToolbar = ConnectionToolbar.Visibility == ViewStates.Visible;

                var layoutParams = (RelativeLayout.LayoutParams)EbinderRecycler.LayoutParameters;
                if (!hasButtonToolbar || (!hasConnectivityToolbar && layoutParams.BottomMargin != 0))
                {
                    layoutParams.BottomMargin = 0;
                    EbinderRecycler.LayoutParameters = layoutParams;
                }
            });
        }

        /// <summary>
        /// Dialog callback overload: it rebuilds the removal queue from the selected saved cards
        /// and, when no removal is running, marks their progress on a background task before
        /// starting the chain.
        /// </summary>
        public void RemoveFromDevice(object sender, DialogClickEventArgs e)
        {
            GetDocumentToRemove();
            if (!MyContext.removingDocuments)
            {
                Task.Run(() => { ProcessSelectedDocuments(true); }).ContinueWith((a) => { RemoveFromDevice(); });
            }
        }

        /// <summary>
        /// Lists the documents saved on the device with an empty term and the current filters, then
        /// updates the counts and the filter adapter. The query runs on the calling thread, and
        /// only the view updates are posted to the UI thread.
        /// </summary>
        public void Reload()
        {
            InitSearchParams("");
            var searchResult = new SearchResult();
            searchResult = App.DocumentsRepository.OfflineSearch(MyContext.CUID, searchParam);
            MyContext.EbinderData = searchResult.Documents;
            MyContext.totalResultCount = searchResult.TotalResultCount.ToString();
            MyContext.nullResultCount = searchResult.NullResultsCount.ToString();

            Activity.RunOnUiThread(() =>
            {
                SearchResultCount.Text =
                    $"{MyContext.totalResultCount} Documents (0 Selected)";
                EbinderCardsFragment.EbinderFilterAdapter.RefreshDocument(MyContext.EbinderData);
            });
        }

        /// <summary>
        /// Finishes one removal, successful or not. It updates the card's holder at Position + 1,
        /// hides its progress, and unmarks the card, then advances. For example, with 2 queued,
        /// removalCounter goes 0 to 1 and removes again, then 1 to 2 and ends the batch.
        /// </summary>
        private void RemovalDone(bool fail, int documentId)
        {
            removalFailed |= fail;
            var ebinderCards = GetHolder(documentId);
            if (ebinderCards != null)
            {
                ebinderCards.Holder =
                        (EbinderCardViewHolder)EbinderRecycler.FindViewHolderForAdapterPosition(
                            ebinderCards.Position + 1);
                if (ebinderCards.Holder != null)
                {
                    ebinderCards.Holder.ProductName.SetTag(Resource.Id.Preferences, false);
                    MyContext.HideShowProgress(false, MyContext, ebinderCards.Holder, true);
                }

                MyContext.EbinderCards.MarkCardSelected(ebinderCards.Document, false, false);
            }
            removalCounter += 1;
            if (removalCounter <= MyContext.documentToRemove.Count - 1)
            {
                RemoveFromDevice();
                return;
            }
            MyContext.documentToRemove = new List<int>();
            MyContext.removingDocuments = false;
            Activity.RunOnUiThread(() =>
            {
                SearchResultCount.Text =
                    $"{MyContext.totalResultCount} Documents (0 Selected)";
            });
            removalCounter = 0;
            DeSelectAll();
            // Removed documents only drop out of a device-sourced list, so the list is reloaded
            // from the device when offline or in offline mode.
            if (!MyContext.CheckNetworkConnectivity() || MyContext.SelectedOffline)
            {
                Reload();
            }

            var notification = new MyLocalNotification(MyContext);
            // The outcome covers the whole batch, and the flag is cleared so the next batch starts
            // clean.
            if (removalFailed)
            {
                removalFailed = false;
                notification.ShowNotification("Documents Not Removed", "Some of the eBinder documents you selected could not be removed from your device.");
            }
            else
            {
                notification.ShowNotification("Documents Removed", "The eBinder documents you selected have been removed from your device.");
            }

        }

        /// <summary>
        /// Runs on its own thread from the Save tap. It rebuilds the queue from the current
        /// selection and checks storage first. With no space and at most one item, a toast ends it;
        /// with no space and more items, a dialog is shown instead. Otherwise GetDownloadOption
        /// decides between starting the chain and showing the WiFi-only message, which also
        /// restores the action toolbar.
        /// </summary>
        public async void StartSaveTask()
        {
            var spaceAvailable = MyContext.InternalSpaceAvailable();
            GetDocumentToSave();

            if (!spaceAvailable && MyContext.documentToAdd.Count <= 1)
            {
                MyContext.RunOnUiThread(() =>
                {
                    Toast.MakeText(
                        MyContext,
                        "You do not have sufficient disk space to complete this request. The document was not saved to the device.",
                        ToastLength.Long).Show();
                });
                return;
            }

            if (!spaceAvailable && MyContext.documentToAdd.Count > 1)
            {
                ShowInsufficientSpaceDialog();
            }
            else
            {
                if (!await MyContext.GetDownloadOption())
                {
                    MyContext.documentToRemove = new List<int>();
                    ProcessSelectedDocuments(false);
                    SaveDocumentsToDevice();
                }
                else
                {
                    MyContext.RunOnUiThread(() =>
                    {
                        Toast.MakeText(MyContext, "Your current settings are to download over WiFi only. To change this preference, go to Settings.",
                            ToastLength.Long).Show();
                        OfflineActionToolbar.Visibility = ViewStates.Visible;
                    });
                }
            }
        }

        private void ShowInsufficientSpaceDialog()
        {
            DialogFragmentHelper = new DialogFragmentHelper(MyContext);
            DialogFragmentHelper.DialogID = 24;
            DialogFragmentHelper.EbinderFragment = this;
            DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
        }

        /// <summary>
        /// Handles only the item at counter, on a background task: it fetches the document, updates
        /// its card, and starts the PDF download. Moving to the next item happens through
        /// StopSaveProgress or GetNext, or here when the fetch fails.
        /// </summary>
        public void SaveDocumentsToDevice()
        {
            Task.Run(async () =>
            {
                MyContext.downloadingDocuments = true;
                // Offline, the batch ends and counter resets. DocumentDownloadStopped is called
                // only when the app is in the foreground but not visible and more than one item
                // was queued.
                if (!MyContext.CheckNetworkConnectivity())
                {
                    if (App.IsApplicationInforeground() && !App.IsApplicationVisible() &&
                        MyContext.documentToAdd.Count > 1)
                    {
                        DocumentDownloadStopped(true, false);
                    }

                    MyContext.downloadingDocuments = false;
                    MyContext.counter = 0;
                    MyContext.RunOnUiThread(() =>
                    {
                        Toast.MakeText(Activity,
                            "No Internet Connection",
                            ToastLength.Long).Show();
                    });
                }
                else
                {
                    Document document = null;
                    if (MyContext.InternalSpaceAvailable())
                    {
                        try
                        {
                            document = await MyContext.GetDocumentToSave(MyContext.documentToAdd
                                .ElementAt(MyContext.counter).ID);
                            MyContext.EbinderCards.UpdateCardDocument(document);
                            var pdf = new PDF(MyContext, document.library_id);
                            pdf.DownloadPDF(PdfDownloadListener.FileDownloadCaller.EbinderFragment, true);
                        }
                        catch (Exception)
                        {
                            // A failed item gets a progress call on its card if the card is found,
                            // then the chain skips to the next item or ends the batch.
                            if (document != null)
                            {
                                var cardHolder = GetHolder(document.document_id);
                                if (cardHolder != null)
                                {
                                    if (cardHolder.Holder != null)
                                    {
                                        MyContext.HideShowProgress(true, MyContext, cardHolder.Holder, true);
                                    }
                                }
                            }
                            MyContext.counter += 1;
                            if (MyContext.counter <= MyContext.documentToAdd.Count - 1)
                            {
                                SaveDocumentsToDevice();
                                return;
                            }
                            MyContext.counter = 0;
                            DocumentDownloadStopped(false, false);
                        }
                    }
                    else
                    {
                        // When space runs out mid-batch, the remaining items are reported through
                        // DocumentDownloadStopped with the storage flag set.
                        MyContext.RunOnUiThread(() =>
                        {
                            Toast.MakeText(MyContext,
                                "You do not have sufficient disk space to complete this request. Some documents may not be saved to the device",
                                ToastLength.Long).Show();
                        });
                        DocumentDownloadStopped(false, true);
                    }
                }
            });
        }

        /// <summary>
        /// Records the item at counter as saved: it attaches its containers, stores it in the
        /// user's repository along with its banned-ingredient count, logs the history action, and
        /// marks it Downloaded. It then refreshes the card and continues the chain, or ends the
        /// batch with a notification.
        /// </summary>
        public async void StopSaveProgress()
        {
            try
            {
                var docId = MyContext.documentToAdd.ElementAt(MyContext.counter).ID;

                var cardHolder = GetHolder(docId);
                var document = cardHolder.Document;
                var container = await GetDocumentContainer(cardHolder.Document.document_id);
                document.DocumentContainer = container;
                await App.DocumentsRepository.SaveUserDocumentAsync(MyContext.CUID, cardHolder.Document);
                await MyContext.SaveDocumentBannedIngredientCount(cardHolder.Document);

                MyContext.SaveDocumentAction(docId, EvveDor.Mobile.Models.Database.Events.DocumentHistoryAction.MobileDocumentHistoryActionID.DownloadedToDevice);
                MyContext.documentToAdd.ElementAt(MyContext.counter).Downloaded = true;

                if (cardHolder != null)
                {
                    cardHolder.Holder =
                        (EbinderCardViewHolder)EbinderRecycler.FindViewHolderForAdapterPosition(
                            cardHolder.Position + 1);
                    if (cardHolder.Holder != null)
                    {
                        cardHolder.Holder.ProductName.SetTag(Resource.Id.Preferences, true);
                        MyContext.HideShowProgress(false, MyContext, cardHolder.Holder, false);
                    }

                    // Marks the card as saved and unselected, so later picks of this card count as
                    // removals.
                    MyContext.EbinderCards.MarkCardSelected(cardHolder.Document, true, false);
                }
                MyContext.counter += 1;
                if (MyContext.counter <= MyContext.documentToAdd.Count - 1)
                {
                    SaveDocumentsToDevice();
                    return;
                }

                DocumentDownloadStopped(false, false);
                MyContext.downloadingDocuments = false;

                MyContext.documentToAdd = new List<SelectedItemData>();
                // documentToAdd was just emptied, so this count covers only queued removals.
                var docCount = MyContext.documentToAdd.Count + MyContext.documentToRemove.Count;

                Activity.RunOnUiThread(() =>
                {
                    SearchResultCount.Text =
                        $"{MyContext.totalResultCount} Documents ({docCount} Selected)";
                });

                MyContext.counter = 0;
                DeSelectAll();

                var notification = new MyLocalNotification(MyContext);
                notification.ShowNotification("Documents Saved", "The eBinder documents you selected have been saved to your device.");
            }
            catch (Exception)
            {
                // On a failure with items left, GetNext skips this item and advances. Otherwise
                // only the selection is cleared.
                if (MyContext.counter <= MyContext.documentToAdd.Count - 1)
                {
                    GetNext();
                    return;
                }

                DeSelectAll();
            }
        }

        /// <summary>
        /// Starts a new query. When idle it drops the card state, then hides the keyboard, resets
        /// paging so the next scroll requests page 2, refreshes the role, and fetches page 1. The
        /// two source checks are exact opposites, so exactly one runs.
        /// </summary>
        public async Task Search(string query, bool offlineSearch = false)
        {
            if (!MyContext.downloadingDocuments && !MyContext.removingDocuments)
            {
                MyContext.CardData =
                    new Dictionary<int, EbinderCards>();
                OfflineActionToolbar.Visibility = ViewStates.Gone;
            }

            // Clears the filter adapter's null-result size before the new results come in.
            EbinderCardsFragment.EbinderFilterAdapter.nullResultSize = 0;

            var inputMgr =
                (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            inputMgr.HideSoftInputFromWindow(SearchBar.WindowToken, HideSoftInputFlags.NotAlways);
            SearchBar.ClearFocus();
            RecyclerViewScrollListener.PageNumber[RecyclerViewScrollListener.ListenerCaller.Ebinder] = 2;
            InitSearchParams(query);
            var searchResult = new SearchResult();
            MyContext.ShowProgressbar(true, "", "Searching...");
            await MyContext.UpdateUserRole();
            try
            {
                if (!MyContext.CheckNetworkConnectivity() | offlineSearch || MyContext.SelectedOffline)
                {
                    searchResult = App.DocumentsRepository.OfflineSearch(MyContext.CUID, searchParam);
                    MyContext.EbinderData = searchResult.Documents;
                }

                if (MyContext.CheckNetworkConnectivity() && !offlineSearch && !MyContext.SelectedOffline)
                {
                    var service = new DocumentService(MyContext.APIID, MyContext.APIKEY);
                    searchResult = await service.GetDocuments(searchParam);
                    MyContext.EbinderData = searchResult.Documents;
                }

                MyContext.ShowProgressbar(false, "", "Searching...");
            }
            catch (WebException webException)
            {
                MyContext.ShowProgressbar(false,
                    "", "Searching...");
                var exceptionHander = new ExceptionHandler();
                exceptionHander.HandleException(MyContext, webException, null, null, null, null, 0);
            }
            // After a web failure, the counts come from the empty SearchResult created above,
            // while EbinderData keeps its previous list.
            Activity.RunOnUiThread(() =>
            {
                MyContext.totalResultCount = searchResult.TotalResultCount.ToString();
                MyContext.nullResultCount = searchResult.NullResultsCount.ToString();
                UpdateResultCount(0);
                EbinderCardsFragment.EbinderFilterAdapter.RefreshDocument(MyContext.EbinderData);
            });
            EbinderCardsFragment.EbinderAdapter.UpdateSelectedCount(true);

            // The total is parsed back from the string just set for the event record.
            await SaveSearchEvent(searchParam, Convert.ToInt32(MyContext.totalResultCount));
        }

        /// <summary>
        /// Stores one search record with the local time and the query's filters. ManualSearch is
        /// written as true for every search, and any failure is ignored.
        /// </summary>
        private async Task SaveSearchEvent(SearchParameters searchParam, int totalResultCount)
        {
            try
            {

                var eventsRepository = new EbinderSearchEventRepository();
                var searchEvent = new EvveDor.Mobile.Models.Database.Events.EbinderSearchEvent
                {
                    CustomerUserID = MyContext.CUID,
                    EmployeeID = 0,
                    RoleID = MyContext.CurrentUser.UserRole.id,
                    SessionID = "",
                    SearchDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                    SearchTerm = searchParam.SearchTerm,
                    ArchivedStatus = searchParam.ArchivedStatus,
                    UserLocationID = searchParam.LocationID,
                    LocationStatus = searchParam.LocationStatus,
                    UserCustomGroupID = searchParam.GroupID,
                    ManualSearch = true,
                    TotalResultCount = totalResultCount,
                    PageSize = searchParam.PageSize,
                    PageNumber = searchParam.PageNumber,
                    EbinderSortID = (int)searchParam.SortFieldID
                };
                await eventsRepository.SaveEventAsync(searchEvent);
            }
            catch (Exception)
            {
            }
            

        }

        /// <summary>
        /// Rewrites the count label on the UI thread, so callers may be on any thread.
        /// </summary>
        public void UpdateResultCount(int selectedDocCount)
        {
            Activity.RunOnUiThread(() =>
            {
                SearchResultCount.Text =
                    $"{MyContext.totalResultCount} Documents ({selectedDocCount} Selected)";
            });
        }

        /// <summary>
        /// Resets the label to Select All before a save or removal starts.
        /// </summary>
        private void UpdateSelectAllText()
        {
            Activity.RunOnUiThread(() =>
            {
                SelectAll.Text = "Select All";
            });
        }


        /// <summary>
        /// Shares the URL links of the selected documents through the system chooser; nothing is
        /// shared when the account has no link setting. Errors are shown as short toasts.
        /// </summary>
        private void OpenShareUrlChooser()
        {
            try
            {
                if (MyContext.CurrentUser.URLLinkSetting != null)
                {
                    var selectedDocuments = MyContext.EbinderCards.GetSelectedDocuments();
                    var sendIntent = new Intent();
                    var urlLink = new EvveDor.Mobile.Helpers.DocumentVersionHelper(selectedDocuments).GetUrlLinks(
                          MyContext.CurrentUser.URLLinkSetting.account_guid,
                          MyContext.CurrentUser.URLLinkSetting.ProductSummaryUrlVersionDisplay,
                          MyContext.CurrentUser.URLLinkSetting.product_summary_url_link);

                    sendIntent.SetAction(Intent.ActionSend);
                    sendIntent.PutExtra(Intent.ExtraText, urlLink);
                    sendIntent.SetType("text/plain");
                    StartActivity(Intent.CreateChooser(sendIntent, "Share Via"));
                }
            }
            catch (ActivityNotFoundException anfException)
            {
                Toast.MakeText(MyContext, anfException.Message, ToastLength.Short).Show();
            }
            catch (Exception exception)
            {
                Toast.MakeText(MyContext, exception.Message, ToastLength.Short).Show();
            }



            //Track Share Button Tapped Event
            App.EventRepository.SaveEventAsync(new EvveDor.Mobile.Models.EventTracker
            {
                datetime = DateTime.UtcNow,
                Online = MyContext.CheckNetworkConnectivity(),
                PageId = 5,
                TrackingEventId = 12
            });



        }
    }
}
