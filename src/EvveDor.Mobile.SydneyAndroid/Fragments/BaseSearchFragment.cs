/*
 * Adds a search screen to the base fragment. InitViewProperties looks up and sets up the views
 * from the inflated layout. BindSearchbar then configures the text box, and the text-watcher
 * callbacks show the clear button only while there is text. SetConnectionToolbarText shows an
 * offline bar when there is no network. InitViewProperties has to run first, because the other
 * methods use SearchBar, ClearSearchText and ConnectionToolbar, which are only assigned there.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.SydneyAndroid.Activities;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;

namespace EvveDor.Mobile.SydneyAndroid.Fragments
{
    public class BaseSearchFragment : BaseFragment, ITextWatcher, Android.Widget.TextView.IOnEditorActionListener
    {
        public AndroidX.AppCompat.Widget.Toolbar ActionToolbar { get; set; }
        protected Android.Widget.RelativeLayout CategoryLayout { get; set; }
        protected Android.Widget.ImageButton ClearSearchText { get; set; }
        protected Android.Widget.ProgressBar LoadingDocument { get; set; }
        protected RecyclerView RecyclerView { get; set; }
        protected RecyclerView.LayoutManager RecyclerViewLayoutManager { get; set; }
        protected AndroidX.AppCompat.Widget.Toolbar SearchToolbar { get; set; }
        protected Android.Widget.TextView SearchResultCount { get; set; }
        public Android.Widget.Button SelectAll { get; set; }
        public Android.Widget.EditText SearchBar { get; set; }
        public int TotalResultCount { get; set; }

        /// <summary>
        /// Most views are looked up in the container, but SearchBar and CategoryLayout are looked
        /// up inside SearchToolbar after its menu is inflated. Only LoadingDocument and SelectAll
        /// are null-checked. Every other id must exist in the layout.
        /// </summary>
        protected void InitViewProperties(View containerView)
        {
            RecyclerView = containerView.FindViewById<RecyclerView>(Resource.Id.SearchRecyclerView);
            SearchToolbar = containerView.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.searchViewToolbar);
            SearchToolbar.InflateMenu(Resource.Menu.search_toolbar_menu);
            SearchToolbar.SetBackgroundColor(EvveDor.Mobile.Resources.Color.ToolbarColor);
            SearchResultCount = containerView.FindViewById<Android.Widget.TextView>(Resource.Id.SearchResultCount);
            LoadingDocument = containerView.FindViewById<Android.Widget.ProgressBar>(Resource.Id.progressBarLoadingDocuments);
            SelectAll = containerView.FindViewById<Android.Widget.Button>(Resource.Id.BtnSelectAll);
            SearchBar = SearchToolbar.FindViewById<Android.Widget.EditText>(Resource.Id.search_action_toolbar);
            CategoryLayout = SearchToolbar.FindViewById<Android.Widget.RelativeLayout>(Resource.Id.CategoryLayout);
            CategoryLayout.Visibility = ViewStates.Gone;
            ClearSearchText = containerView.FindViewById<Android.Widget.ImageButton>(Resource.Id.searchBarClear);

            ConnectionToolbar = containerView.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.ConnectionToolbar);
            ConnectionToolbar.InflateMenu(Resource.Menu.connection_toolbar_menu);
            ConnectionText = ConnectionToolbar.FindViewById<Android.Widget.TextView>(Resource.Id.ConnectionText);

            if (LoadingDocument != null)
                LoadingDocument.Visibility = ViewStates.Gone;

            if (SelectAll != null)
                SelectAll.Visibility = ViewStates.Gone;

            // Setting the text to empty also fires AfterTextChanged, which hides the button as
            // well. The button is hidden here directly too.
            ClearSearchText.Click += (a, b) =>
            {
                SearchBar.Text = "";
                ClearSearchText.Visibility = ViewStates.Invisible;
            };

        }

        /// <summary>
        /// Configures the search box: the hint, a 255-character length limit, editor-action
        /// handling and colours. It also registers this fragment as text watcher. The clear button
        /// starts invisible to match the empty box.
        /// </summary>
        protected void BindSearchbar(string hint)
        {
            SearchBar.Hint = hint;
            SearchBar.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(255) });
            SearchBar.SetOnEditorActionListener(this);
            SearchBar.EditorAction += HandleEditorAction;
            App.SetColorFilter(SearchBar);
            SearchBar.ClearFocus();
            SearchBar.SetHintTextColor(EvveDor.Mobile.Resources.Color.SearchHintColor);
            ClearSearchText.Visibility = ViewStates.Invisible;
            SearchBar.AddTextChangedListener(this);
        }

        /// <summary>
        /// Empty hook. Subclasses override it to run their search when the keyboard action fires.
        /// </summary>
        protected virtual void HandleEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
        }

        /// <summary>
        /// Returning true marks every editor action as consumed.
        /// </summary>
        public bool OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
        {
            return true;
        }

        /// <summary>
        /// Invisible rather than Gone, so the clear button keeps its space and the search box does
        /// not shift when text appears or is cleared.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            if (!string.IsNullOrEmpty(s.ToString()))
                ClearSearchText.Visibility = ViewStates.Visible;
            else
                ClearSearchText.Visibility = ViewStates.Invisible;
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
        }

        /// <summary>
        /// Online hides the bar completely with Gone. Offline shows it with the text "Connection
        /// Offline". This is checked again each time the method is called.
        /// </summary>
        protected void SetConnectionToolbarText()
        {
            if (MyContext.CheckNetworkConnectivity())
            {
                ConnectionToolbar.Visibility = ViewStates.Gone;
            }
            else
            {
                ConnectionToolbar.Visibility = ViewStates.Visible;
                if (ConnectionToolbar.Visibility == ViewStates.Visible && !MyContext.CheckNetworkConnectivity())
                    ConnectionText.Text = "Connection Offline";
            }
        }


    }
}
