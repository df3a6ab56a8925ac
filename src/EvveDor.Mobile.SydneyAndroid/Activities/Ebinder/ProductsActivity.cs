/*
 * Lists eBinder documents as selectable product cards and hands the chosen document back to the
 * container screen that opened this one. OnCreate wires the views and runs a first search. The
 * search bar's Search key reruns Search with the typed term, which loads documents from the server
 * when connected and from the device repository when not, then creates or refreshes the adapter.
 * ShowSelectMenu keeps the Select toolbar in step with the adapter's selection. SelectProduct
 * writes the document to the search filter helper or to ModifyContainerActivity, depending on the
 * caller read from the intent, and then closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Ebinder
{
    /// <summary>
    /// Picks one eBinder product for the container screens: the product of a new container
    /// (ModifyContainerActivity) or the product filter of the container search.
    /// </summary>
    [Activity(Label = "Select Product", Theme = "@style/CustomActionBarTheme")]
    public class ProductsActivity : BaseActivity
    {
        /// <summary>
        /// Travels as the int extra "ActivityCaller"; when the extra is missing it reads as 0,
        /// which maps to SelectProduct.
        /// </summary>
        public enum Caller
        {
            SelectProduct,
            ContainerSearch
        }

        public Caller ActivityCaller { get; private set; }
        public ProgressBar LoadingDocument { get; set; }
        public Toolbar OfflineActionToolbar { get; set; }
        public EditText SearchBar { get; set; }

        private RecyclerView ProductList { get; set; }
        private ProductSearchAdapter ProductSearchAdapter { get; set; }
        private Button SelectButton { get; set; }
        private Toolbar SelectToolbar { get; set; }

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);
                SetContentView(Resource.Layout.products);
                Title = "Select Product";

                // Sets this user's folder, under the app's private files directory and named after
                // CUID, before the first search runs.
                UserFilesPath = FilesDir.AbsolutePath + "/" + CUID.ToString();

                // The cast does not check the value, so an int outside the enum gives a Caller
                // that is neither member, and SelectProduct then takes its else branch.
                ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", 0);

                ProductList = FindViewById<RecyclerView>(Resource.Id.products_list);
                SearchBar = FindViewById<EditText>(Resource.Id.searchBar);
                LoadingDocument = FindViewById<ProgressBar>(Resource.Id.loadingDocument);
                OfflineActionToolbar = FindViewById<Toolbar>(Resource.Id.offlineActionToolbar);
                SelectToolbar = FindViewById<Toolbar>(Resource.Id.selectToolbar);
                SelectButton = FindViewById<Button>(Resource.Id.selectProduct);

                // Starts hidden because nothing is selected yet; ShowSelectMenu shows it once the
                // adapter reports a selection.
                SelectToolbar.Visibility = ViewStates.Gone;
                SearchBar.EditorAction += OnSearchEditorAction;
                SelectButton.Click += (sender, e) => SelectProduct();

                // The first load uses an empty term, so the list opens with the unfiltered results
                // of whichever source Search picks.
                await Search(string.Empty);
            }
            catch (Exception)
            {
                // Any setup failure only clears the progress bar, so the screen may stay partly
                // wired with no list.
                ShowProgressbar(false);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every menu item, including the Up arrow, closes the screen without handing back a
            // product.
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>The Select toolbar shows while a product is chosen (radio of a card).</summary>
        public void ShowSelectMenu()
        {
            // A null adapter, before the first search finishes, counts as no selection and keeps
            // the toolbar hidden.
            SelectToolbar.Visibility = ProductSearchAdapter?.GetSelected() != null ? ViewStates.Visible : ViewStates.Gone;
        }

        private async void OnSearchEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Other IME actions stay unhandled so the EditText keeps its default behaviour for
            // them.
            e.Handled = false;
            if (e.ActionId != ImeAction.Search)
                return;

            e.Handled = true;
            await Search(SearchBar.Text);
        }

        /// <summary>
        /// Products of the eBinder matching the term: online from the server (documents, product search),
        /// offline from the documents saved on the device.
        /// </summary>
        private async Task Search(string term)
        {
            ShowProgressbar(true);
            try
            {
                ICollection<Document> documents;
                // One connectivity check picks the data source and also shows the offline toolbar
                // when the device is offline.
                var online = CheckNetworkConnectivity();
                OfflineActionToolbar.Visibility = online ? ViewStates.Gone : ViewStates.Visible;

                if (online)
                {
                    documents = await GetEbinderData(1, true, term);
                }
                else
                {
                    // Offline results come back as a single page of int.MaxValue, so every
                    // matching saved document arrives at once and paging never runs. A null term
                    // becomes an empty string.
                    var result = App.DocumentsRepository.OfflineSearch(CUID, new SearchParameters
                    {
                        PageNumber = 1,
                        PageSize = int.MaxValue,
                        SearchTerm = term ?? string.Empty,
                        SearchFieldID = SearchFieldID,
                        SortFieldID = GetEbinderSortBy(),
                        ArchivedStatus = SearchParameters.Active
                    });
                    // A null result gives an empty list, and the total shown is that list's length
                    // because there is no server total offline.
                    documents = result?.Documents ?? new List<Document>();
                    totalResultCount = documents.Count.ToString();
                }

                // Only the first search creates the adapter, layout manager and scroll listener.
                // Later searches just swap the data, so no second scroll listener gets attached.
                if (ProductSearchAdapter == null)
                {
                    ProductSearchAdapter = new ProductSearchAdapter(this, documents);
                    ProductList.SetLayoutManager(new LinearLayoutManager(this));
                    ProductList.SetAdapter(ProductSearchAdapter);
                    ProductList.AddOnScrollListener(new RecyclerViewScrollListener(this, ProductSearchAdapter, RecyclerViewScrollListener.ListenerCaller.ProductSearch));
                }
                else
                {
                    ProductSearchAdapter.RefreshDocument(documents);
                }

                // Page 1 is already loaded, so the ProductSearch scroll listener's next request is
                // set to page 2 after every search.
                RecyclerViewScrollListener.PageNumber[RecyclerViewScrollListener.ListenerCaller.ProductSearch] = 2;
                // New data may have dropped the selected card, so the Select toolbar is checked
                // again.
                ShowSelectMenu();
            }
            catch (WebException ex)
            {
                // Web failures go to ExceptionHandler and every other failure is ignored. In both
                // cases the progress bar is cleared below.
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
            }
            ShowProgressbar(false);
        }

        /// <summary>Hands the chosen product back to the container screen that asked for it.</summary>
        private void SelectProduct()
        {
            var document = ProductSearchAdapter?.GetSelected();
            if (document == null)
                return;

            // The caller decides where the document goes: container search puts it in the shared
            // search filter helper, and anything else sets the document of the new container.
            if (ActivityCaller == Caller.ContainerSearch)
                App.SearchFilterHelperFactory.SelectedDocument = document;
            else
                ModifyContainerActivity.SelectedDocument = document;

            Finish();
        }
    }
}
