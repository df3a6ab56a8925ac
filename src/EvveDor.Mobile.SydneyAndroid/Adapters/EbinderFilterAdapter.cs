/*
 * Wraps the eBinder document adapter in a list that puts a filter header at position 0. When the
 * wrapped adapter is empty, one no-results row follows the header instead of items. Positions and
 * view types are shifted by one before they reach the wrapped adapter. The header's button opens a
 * popup menu: location, status, group and sort choices open dialogs, while the archived and
 * offline choices set their filter and search at once. All filter state lives on the hosting
 * activity, and each remove handler clears one piece of it, hides its chip and reruns the search
 * through the cards fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.Permissions.Document;
using EvveDor.Mobile.Resources;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using EvveDor.Mobile.WebServices;

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    public class EbinderFilterAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type codes. Type_Item is 1, so subtracting one when creating item holders gives the
        /// wrapped adapter view type 0.
        /// </summary>
        private static int Type_Header = 0;
        private static int Type_Item = 1;
        private static int Type_NullResult = 2;

        /// <summary>
        /// Rows added before the wrapped adapter's items; position 0 is always the header.
        /// </summary>
        private int headerSize = 1;
        /// <summary>
        /// No-results rows that ItemCount adds, but only while the wrapped adapter has no
        /// documents.
        /// </summary>
        public int nullResultSize = 1;
        private AdvancedSearch AdvancedSearch { get; set; }
        private DialogFragmentHelper DialogFragmentHelper { get; set; }
        /// <summary>
        /// Header holder captured in OnBindViewHolder. The menu, dialog callbacks and remove
        /// handlers read it, so they fail until the header has been bound.
        /// </summary>
        public EbinderFilterViewholder EbinderFilterViewHolder { get; set; }
        public EbinderCardsFragment EbinderCardsFragment { get; set; }
        private EbinderAdapter EbinderAdapter { get; set; }
        /// <summary>
        /// Current filter popup, kept so the next button press can dismiss it before building a new
        /// one.
        /// </summary>
        private AndroidX.AppCompat.Widget.PopupMenu FiltersMenu { get; set; }
        private View ItemView { get; set; }
        /// <summary>
        /// Hosting activity that holds the filter selections, user location and group lists,
        /// network checks and progress bar. This adapter and its dialogs share that state.
        /// </summary>
        public NavigationDrawerActivity MyContext { get; set; }
        /// <summary>
        /// Set while the no-results row exists and cleared once an item holder is created.
        /// </summary>
        public View NullResultView { get; set; }
        private EbinderCardViewHolder ViewHolder { get; set; }

        /// <summary>
        /// Group and location IDs are reset to 0, which means no filter: BindEbinderFilterLayout
        /// shows those chips only for IDs above 0. The sort field is restored from the saved
        /// preference.
        /// </summary>
        public EbinderFilterAdapter(NavigationDrawerActivity context, EbinderAdapter baseAdapter, EbinderCardsFragment ebinderFragment)
        {
            this.MyContext = context;
            this.EbinderAdapter = baseAdapter;
            this.EbinderCardsFragment = ebinderFragment;
            this.MyContext.SelectedGroupID = 0;
            this.MyContext.SelectedLocationID = 0;
            this.MyContext.SortFieldId = this.MyContext.GetEbinderSortBy();
        }

        /// <summary>
        /// Appends to the wrapped adapter, then redraws the whole list on the UI thread so the
        /// header and the shifted positions stay in step.
        /// </summary>
        public void AddDocument(ICollection<Document> documents)
        {
            this.EbinderAdapter.AddDocument(documents);
            this.MyContext.RunOnUiThread(() => NotifyDataSetChanged());
        }

        /// <summary>
        /// An empty set makes sure the no-results row is counted before the list redraws and the
        /// wrapped adapter takes the new documents.
        /// </summary>
        public void RefreshDocument(ICollection<Document> documents)
        {

            if (documents.Count <= 0)
            {
                this.nullResultSize = 1;
            }
            this.MyContext.RunOnUiThread(() => NotifyDataSetChanged());
            this.EbinderAdapter.RefreshDocument(documents);
        }

        /// <summary>
        /// Example: 5 documents give 6 rows (header plus 5 items). 0 documents give the header plus
        /// nullResultSize, normally 2 rows.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (EbinderAdapter.ItemCount > 0)
                    return this.EbinderAdapter.ItemCount + headerSize;

                return headerSize + nullResultSize;
            }
        }

        public bool IsHeaderPosition(int positon)
        {
            return positon == 0;
        }

        /// <summary>
        /// Position 0 is always the header. Other positions are items when documents exist and the
        /// no-results row otherwise.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (EbinderAdapter.ItemCount <= 0)
            {
                if (IsHeaderPosition(position))
                {
                    return Type_Header;
                }

                return Type_NullResult;
            }
            else
            {
                if (IsHeaderPosition(position))
                {
                    return Type_Header;
                }

                return Type_Item;
            }
         }

        /// <summary>
        /// Builds the header holder, delegates item holders to the wrapped adapter, or inflates the
        /// search-bar layout for the no-results row.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            LayoutInflater inflater = (LayoutInflater)MyContext.GetSystemService(Context.LayoutInflaterService);

            if (viewType == Type_Header)
            {
                // The header holder receives the menu-button handler and the six remove handlers,
                // so its buttons act on this adapter and the activity's filter state.
                return new EbinderFilterViewholder(inflater.Inflate(Resource.Layout.EbinderFilterLayout, parent, false), OnSelectFilterClick, RemoveLocationFilter, RemoveGroupsFilter, RemoveStatusFilter, RemoveArchievedFilter, RemoveOfflineFilter, RemoveSortBy);
            }
            else if (viewType == Type_Item)
            {
                this.NullResultView = null;
                // Type_Item (1) minus one hands view type 0 to the wrapped adapter.
                return EbinderAdapter.OnCreateViewHolder(parent, viewType - 1);
            }
            else
            {
                NullResultView = inflater.Inflate(Resource.Layout.SearchBarEbinderLayout, parent, false);
                return new NullResultViewholder(NullResultView, MyContext, NullResultViewholder.HolderOwner.Ebinder, this);
            }
        }

        /// <summary>
        /// The three checks are independent. The header stores its holder and refreshes chip
        /// visibility. Any other row shows the no-results text when there are no documents, or
        /// otherwise binds the document one position earlier.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
                if (IsHeaderPosition(position))
                {
                    EbinderFilterViewHolder = holder as EbinderFilterViewholder;
                    BindEbinderFilterLayout();
                }

                // With no documents, row 1 is the no-results holder, and its tip text reports the
                // activity's nullResultCount.
                if (!IsHeaderPosition(position) && EbinderAdapter.ItemCount <= 0)
                {
                    (holder as NullResultViewholder).HideShowNullLayout(MyContext, this);
                (holder as NullResultViewholder).SearchTipTwo.Text = "Your eBinder has " + MyContext.nullResultCount + " possible matches for your search item(s). Try removing some or all of your advanced search filters to broaden your search.";
                }

                if (!IsHeaderPosition(position))
                {
                    // Example: list position 3 binds the wrapped adapter's document at index 2.
                    if (EbinderAdapter.ItemCount > 0)
                        EbinderAdapter.OnBindViewHolder(holder, position - 1);
                }
        }

        /// <summary>
        /// The position indexes the activity's UserLocations. The chip shows the location name, and
        /// the stored ID is what later searches filter by.
        /// </summary>
        public void OnLocationListItemClick(int position)
        {
            this.EbinderFilterViewHolder.SelectedLocationName.Text = " " + MyContext.UserLocations.ElementAt(position).name;
            this.MyContext.SelectedLocationID = MyContext.UserLocations.ElementAt(position).id;
        }

        /// <summary>
        /// The position indexes UserCustomGroups. The chip shows the group description, and the
        /// stored ID is used by later searches.
        /// </summary>
        public void OnGroupListItemClick(int position)
        {
            this.EbinderFilterViewHolder.SelectedGroupName.Text = " " + MyContext.UserCustomGroups.ElementAt(position).description;
            this.MyContext.SelectedGroupID = MyContext.UserCustomGroups.ElementAt(position).id;
        }

        /// <summary>
        /// Maps the radio button label to a status code: All gives 0, In Use gives 1, Not in Use
        /// gives 2, and any other label falls back to 1.
        /// </summary>
        public void OnStatusListItemClick(object sender, EventArgs e)
        {
            RadioButton r = (RadioButton)sender;
            this.EbinderFilterViewHolder.SelectedLocationStatus.Text = " " + r.Text;

            switch (r.Text)
            {
                case "All":
                    MyContext.SelectedLocationStatus = 0;
                    break;

                case "In Use":
                    MyContext.SelectedLocationStatus = 1;
                    break;

                case "Not in Use":
                    MyContext.SelectedLocationStatus = 2;
                    break;

                default:
                    MyContext.SelectedLocationStatus = 1;
                    break;
            }
        }

        /// <summary>
        /// The menu button stays disabled while the role is refreshed and the menu is built. It is
        /// re-enabled after Show or in the catch. Because the method is async void, every failure
        /// is swallowed here.
        /// </summary>
        public async void OnSelectFilterClick()
        {
            try
            {
                this.EbinderFilterViewHolder.SelectFilter.Enabled = false;

                // Closes and releases the earlier popup, so only one menu and its click handler
                // stay live.
                if (FiltersMenu != null)
                {
                    this.FiltersMenu.Dismiss();
                    this.FiltersMenu.Dispose();
                }

                this.FiltersMenu = new AndroidX.AppCompat.Widget.PopupMenu(this.MyContext, this.EbinderFilterViewHolder.SelectFilter);
                this.FiltersMenu.Inflate(Resource.Menu.menu_popup);

                var menu = this.FiltersMenu.Menu;

                //I have to check user current role before showing the menu to get the latest permission. ED-3325
                await MyContext.UpdateUserRole();

                // Permissions come from the role just refreshed, so item visibility matches the
                // latest role.
                var advancedSearch = new AdvancedSearch(MyContext.CurrentUser.UserRole.permissions);

                var AllowedToCustomerGroup = advancedSearch.ByGroup();
                var AllowedToProductStatus = advancedSearch.ByStatus();
                // Only viewer roles lose the archived filter.
                var AllowedToArchived = MyContext.CurrentUser.UserRole.type != Role.RoleType.Viewer;

                // The status item is visible when permitted, but it is enabled only after a
                // location has been chosen (ID above 0).
                menu.FindItem(Resource.Id.filter_location_status).SetVisible(AllowedToProductStatus).SetEnabled(MyContext.SelectedLocationID > 0);
                menu.FindItem(Resource.Id.filter_groups).SetVisible(AllowedToCustomerGroup);
                menu.FindItem(Resource.Id.filter_archived).SetVisible(AllowedToArchived);

                // Each choice first marks the search as manual.
                this.FiltersMenu.MenuItemClick += async (sender, e) =>
                {
                    MyContext.manualSearch = true;
                    switch (e.Item.ItemId)
                    {
                        case Resource.Id.filter_locations:
                            MyContext.ShowProgressbar(true, "", "Loading...");
                            //Calling locations web service if network available
                            if (MyContext.CheckNetworkConnectivity())
                            {
                                try
                                {
                                    LocationsService loc = new LocationsService();
                                    // When online, the location list is replaced from the web
                                    // service. A WebException hides the progress bar, is reported,
                                    // and leaves the switch without showing the dialog.
                                    MyContext.UserLocations = await loc.GetLocations((MyContext.APIID), (MyContext.APIKEY));
                                }
                                catch (WebException ex)
                                {
                                    MyContext.ShowProgressbar(false, "", "Loading...");
                                    ExceptionHandler exceptionHandler = new ExceptionHandler();
                                    exceptionHandler.HandleException(MyContext, ex);
                                    break;
                                }
                            }

                            //Getting locations from database if user is offline
                            if (MyContext.UserLocations.Count() == 0 && !MyContext.CheckNetworkConnectivity())
                            {
                                // When offline with an empty list, locations are rebuilt from the
                                // local repository for the current user.
                                foreach (var userLocation in await App.LocationsRepository.GetUserLocationsAsync(MyContext.CUID))
                                {
                                    var location = new EvveDor.Mobile.Models.Locations();
                                    location.id = userLocation.UserLocationID;
                                    location.level = userLocation.LocationLevel;
                                    location.name = userLocation.LocationName;
                                    location.parent_id = userLocation.ParentLocationID;
                                    location.assigned = userLocation.Assigned;
                                    MyContext.UserLocations.Add(location);
                                }
                            }

                            // The dialog receives the header's location chip layout, the cards
                            // fragment and this adapter, so the chosen location can be shown and
                            // searched.
                            this.DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                            this.DialogFragmentHelper.DialogID = (int)DialogID.EbinderLocationFilter;
                            this.DialogFragmentHelper.LocationFilter = this.EbinderFilterViewHolder.LocationFilterLayout;
                            this.DialogFragmentHelper.EbinderCardsFragment = this.EbinderCardsFragment;
                            this.DialogFragmentHelper.EbinderFilterAdapter = this;
                            DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
                            MyContext.ShowProgressbar(false, "", "Loading...");
                            // Runs after the dialog is shown, saving whichever list was fetched or
                            // rebuilt.
                            await MyContext.SaveUserLocations();
                            break;

                        case Resource.Id.filter_location_status:
                            this.DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                            this.DialogFragmentHelper.DialogID = (int)DialogID.EbinderStatusFilter;
                            this.DialogFragmentHelper.LocationStatusFilter = this.EbinderFilterViewHolder.StatusFilterLayout;
                            this.DialogFragmentHelper.EbinderCardsFragment = this.EbinderCardsFragment;
                            this.DialogFragmentHelper.EbinderFilterAdapter = this;
                            DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
                            break;

                        case Resource.Id.filter_groups:
                            
                            //if network is available, refresh user group setting from the back and store
                            if (MyContext.CheckNetworkConnectivity())
                            {
                                // Online, the activity refreshes UserCustomGroups. Offline with an
                                // empty list, the groups are rebuilt from the local repository
                                // below.
                                await MyContext.GetUserCustomGroups();
                            }

                            //If group is empty, get it from local database
                            if (MyContext.UserCustomGroups.Count() == 0 && !MyContext.CheckNetworkConnectivity())
                            {
                                foreach (var usrgrp in await App.CustomGroupsRepository.GetUserCustomGroupsAsync(MyContext.CUID))
                                {
                                    var grp = new EvveDor.Mobile.Models.Groups();
                                    grp.description = usrgrp.CustomGroup;
                                    grp.id = usrgrp.UserCustomGroupsID;
                                    MyContext.UserCustomGroups.Add(grp);
                                }
                            }

                            this.DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                            this.DialogFragmentHelper.DialogID = (int)DialogID.EbinderUserGroupFilter;
                            this.DialogFragmentHelper.GroupsFilter = this.EbinderFilterViewHolder.GroupFilterLayout;
                            this.DialogFragmentHelper.EbinderCardsFragment = this.EbinderCardsFragment;
                            this.DialogFragmentHelper.EbinderFilterAdapter = this;
                            DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
                            break;

                        // Archived and offline apply without a dialog: the chip is shown, the
                        // activity flag is set, and the current search bar text is searched again.
                        // Only the offline search passes true.
                        case Resource.Id.filter_archived:
                            this.EbinderFilterViewHolder.ArchievedFilterLayout.Visibility = ViewStates.Visible;
                            this.MyContext.SelectedArchievedStatus = "R";
                            await EbinderCardsFragment.EbinderFragment.Search(this.EbinderCardsFragment.EbinderFragment.SearchBar.Text, false);
                            break;

                        case Resource.Id.filter_offline:
                            this.EbinderFilterViewHolder.OfflineFilterLayout.Visibility = ViewStates.Visible;
                            this.MyContext.SelectedOffline = true;
                            await EbinderCardsFragment.EbinderFragment.Search(this.EbinderCardsFragment.EbinderFragment.SearchBar.Text, true);
                            break;

                        // Sort-by attaches no header layout. The eBinder sort case in
                        // SingleItemModalAdapter.OnListItemClick is where such a choice updates
                        // the sort chip and reruns the search.
                        case Resource.Id.filter_sortby:
                            this.DialogFragmentHelper = new DialogFragmentHelper(MyContext);
                            this.DialogFragmentHelper.DialogID = (int)DialogID.EbinderSortBy;
                            this.DialogFragmentHelper.EbinderCardsFragment = this.EbinderCardsFragment;
                            this.DialogFragmentHelper.EbinderFilterAdapter = this;
                            DialogFragmentHelper.Show(MyContext.SupportFragmentManager, null);
                            break;
                    }
                };
                // Show does not wait for a choice, so the button is re-enabled at once and clicks
                // are handled later by the handler above.
                this.FiltersMenu.Show();
                this.EbinderFilterViewHolder.SelectFilter.Enabled = true;
            }
            catch (Exception)
            {
                // The holder is unset when the failure happened before the header was bound.
                if (this.EbinderFilterViewHolder != null)
                    this.EbinderFilterViewHolder.SelectFilter.Enabled = true;
                return;
            }
        }

        /// <summary>
        /// Chips appear for group and location IDs above 0, a sort field marked selected, non-empty
        /// status text, archived status R and offline true. The offline chip's remove button works
        /// only with a network connection.
        /// </summary>
        private void BindEbinderFilterLayout()
        {
            this.MyContext.RunOnUiThread(() =>
            {
                this.EbinderFilterViewHolder.GroupFilterLayout.Visibility = MyContext.SelectedGroupID > 0 ? ViewStates.Visible : ViewStates.Gone;
                this.EbinderFilterViewHolder.LocationFilterLayout.Visibility = MyContext.SelectedLocationID > 0 ? ViewStates.Visible : ViewStates.Gone;
                this.EbinderFilterViewHolder.SortByFilterLayout.Visibility = MyContext.SortFieldSelected ? ViewStates.Visible : ViewStates.Gone;
                this.EbinderFilterViewHolder.StatusFilterLayout.Visibility = this.EbinderFilterViewHolder.SelectedLocationStatus.Text != "" ? ViewStates.Visible : ViewStates.Gone;
                this.EbinderFilterViewHolder.ArchievedFilterLayout.Visibility = MyContext.SelectedArchievedStatus == "R" ? ViewStates.Visible : ViewStates.Gone;
                this.EbinderFilterViewHolder.OfflineFilterLayout.Visibility = MyContext.SelectedOffline == true ? ViewStates.Visible : ViewStates.Gone;
                this.EbinderFilterViewHolder.RemoveOfflineFilter.Enabled = MyContext.CheckNetworkConnectivity() == true;
            });
        }

        /// <summary>
        /// Reruns the search on the UI thread with the current search bar text, marked manual, and
        /// with the offline argument false.
        /// </summary>
        private void DoSearch()
        {
            this.MyContext.RunOnUiThread(async () =>
            {
                MyContext.manualSearch = true;
                await EbinderCardsFragment.EbinderFragment.Search(this.EbinderCardsFragment.EbinderFragment.SearchBar.Text, false);
            });
        }

        /// <summary>
        /// Status 0 matches the All choice. Clearing the label keeps BindEbinderFilterLayout from
        /// showing the status chip again.
        /// </summary>
        public void RemoveStatusFilter()
        {
            MyContext.SelectedLocationStatus = 0;
            this.EbinderFilterViewHolder.StatusFilterLayout.Visibility = ViewStates.Gone;
            this.EbinderFilterViewHolder.SelectedLocationStatus.Text = "";
            DoSearch();
        }

        /// <summary>
        /// 0 means no location filter, matching the above-0 checks elsewhere.
        /// </summary>
        public void RemoveLocationFilter()
        {
            MyContext.SelectedLocationID = 0;
            this.EbinderFilterViewHolder.LocationFilterLayout.Visibility = ViewStates.Gone;
            DoSearch();
        }

        /// <summary>
        /// 0 means no group filter, matching the above-0 checks elsewhere.
        /// </summary>
        public void RemoveGroupsFilter()
        {
            MyContext.SelectedGroupID = 0;
            this.EbinderFilterViewHolder.GroupFilterLayout.Visibility = ViewStates.Gone;
            DoSearch();
        }

        public void RemoveArchievedFilter()
        {
            // A hides the archived chip; only R shows it.
            MyContext.SelectedArchievedStatus = "A";
            this.EbinderFilterViewHolder.ArchievedFilterLayout.Visibility = ViewStates.Gone;
            DoSearch();
        }

        public void RemoveOfflineFilter()
        {
            this.EbinderFilterViewHolder.OfflineFilterLayout.Visibility = ViewStates.Gone;
            MyContext.SelectedOffline = false;
            DoSearch();
        }

        /// <summary>
        /// The sort returns to product display name ascending, both in the saved preference and on
        /// the activity, before the search reruns.
        /// </summary>
        public void RemoveSortBy()
        {
            MyContext.SortFieldSelected = false;
            MyContext.SaveEbinderSortBy(SearchParameters.SortField.ProductDisplayNameAsc);
            MyContext.SortFieldId = SearchParameters.SortField.ProductDisplayNameAsc;
            this.EbinderFilterViewHolder.SortByFilterLayout.Visibility = ViewStates.Gone;
            DoSearch();
        }
    }
}
