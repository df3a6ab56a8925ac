/*
 * Backs a single-choice dialog list that shows each SingleItemModal's description and shades
 * selected entries. A click dismisses the dialog and applies the choice according to the screen
 * that owns the list. For the eBinder, only a sort choice is handled: it updates the header chip,
 * the activity's sort field and the saved preference, then searches again. For the search screen,
 * the sort, regulatory format or revision date chip is updated; format and date also replace their
 * narrowing filter, and page 1 is searched again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Resources;
using System.Threading.Tasks;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using static EvveDor.Mobile.Models.Documents.SearchParameters;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using EvveDor.Mobile.Models.Database;
using EvveDor.Mobile.SydneyAndroid.Adapters.DraraNiaSearch;
using static EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch.EvveDorSearchCardFragment;
using EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch;

namespace EvveDor.Mobile.SydneyAndroid.Adapters
{
    public class SingleItemModalAdapter : BaseAdapter<string>
    {
        private DialogFragmentHelper DialogFragmentHelper { get; set; } 
        /// <summary>
        /// Cast to the eBinder or search filter adapter, depending on SingleItemModalOwner.
        /// </summary>
        public RecyclerView.Adapter FilterAdaptor { get; set; }
        private BaseFragment Owner { get; set; }
        private ICollection<SingleItemModal> Items { get; set; }
        private SingleItemModal.SingleItemModalOwner SingleItemModalOwner { get; set; }
        private SingleItemModal.SingleItemModalType SingleItemModalType { get; set; }
        public SingleItemModalAdapter(BaseFragment owner, ICollection<SingleItemModal> items, RecyclerView.Adapter adapter, DialogFragmentHelper dialogFragmentHelper, SingleItemModal.SingleItemModalOwner singleItemModalOwner, SingleItemModal.SingleItemModalType singleItemModalType)
        {
            this.Owner = owner;
            this.Items = items;
            this.FilterAdaptor = adapter;
            this.DialogFragmentHelper = dialogFragmentHelper;
            this.SingleItemModalOwner = singleItemModalOwner;
            this.SingleItemModalType = singleItemModalType;
        }

        public override int Count
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// Returns the description rather than the model. The item ID is just the position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return Items.ElementAt(position).Description;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position] => Items.ElementAt(position).Description;


        /// <summary>
        /// Reuses convertView when given. The background is reset before gray is applied to a
        /// selected item, so a recycled view does not keep a previous row's shading.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner.Activity).Inflate(Resource.Layout.FilterListItem, parent, false);
            }

            convertView.FindViewById<TextView>(Resource.Id.filterListName).Text = Items.ElementAt(position).Description;

            convertView.SetBackgroundColor((Android.Graphics.Color)EvveDor.Mobile.Resources.Color.BackgroundColor);

            if (Items.ElementAt(position).Selected)
            {
                convertView.SetBackgroundColor((Android.Graphics.Color)EvveDor.Mobile.Resources.Color.LightGray);
            }

            return convertView;
        }

        /// <summary>
        /// Needs the filter adapter to be an EvveDorSearchFilterAdapter and the owner to be an
        /// EvveDorSearchCardFragment, or the casts throw. A sort choice stores its field on the
        /// search fragment and in the saved preference. Every type then records its filter and
        /// searches page 1.
        /// </summary>
        private async Task GetSelectedEvveDorSearchFilter(AdapterView.ItemClickEventArgs e)
        {
            EvveDorSearchFilterAdapter adapter = (EvveDorSearchFilterAdapter)this.FilterAdaptor;
            EvveDorSearchCardFragment evvedorSearchCardFragment = (EvveDorSearchCardFragment)Owner;

            switch (this.SingleItemModalType)
            {
                case SingleItemModal.SingleItemModalType.SortBy:
                    adapter.EvveDorSearchFilterViewHolder.SelectedSortBy.Text = " " + Items.ElementAt(e.Position).Description;
                    evvedorSearchCardFragment.EvveDorSearchFragment.SortFieldSelected = true;
                    evvedorSearchCardFragment.EvveDorSearchFragment.SortFieldId = (EvveDor.Mobile.Models.EvveDorSearch.SearchParameters.SortField)Items.ElementAt(e.Position).Id;
                    adapter.MyContext.SaveEvveDorSearchSortBy(evvedorSearchCardFragment.EvveDorSearchFragment.SortFieldId);
                    adapter.EvveDorSearchFilterViewHolder.SortByFilterLayout.Visibility = ViewStates.Visible;
                    break;
                case SingleItemModal.SingleItemModalType.RegulatoryFormat:
                    adapter.EvveDorSearchFilterViewHolder.SelectedRegFormat.Text = " " + Items.ElementAt(e.Position).Description;
                    adapter.EvveDorSearchFilterViewHolder.RegFormatFilterLayout.Visibility = ViewStates.Visible;
                    break;
                case SingleItemModal.SingleItemModalType.RevisionDate:
                    adapter.EvveDorSearchFilterViewHolder.SelectedRevisionDate.Text = " " + Items.ElementAt(e.Position).Description;
                    adapter.EvveDorSearchFilterViewHolder.RevisionDateFilterLayout.Visibility = ViewStates.Visible;
                    break;
            }
            // For sort choices AddFilter changes nothing; only date and format become narrowing
            // filters.
            AddFilter(Items.ElementAt(e.Position).Id, Items.ElementAt(e.Position).Description);
            await evvedorSearchCardFragment.EvveDorSearchFragment.Search(1);

        }

        /// <summary>
        /// Removes the existing filter of the same type first, so a new date or format choice
        /// replaces the previous one. The integer item ID is stored as a string.
        /// </summary>
        private void AddFilter(int id, string description)
        {
            EvveDorSearchCardFragment evvedorSearchCardFragment = (EvveDorSearchCardFragment)Owner;
            EvveDor.Mobile.Models.EvveDorSearch.NarrowFilters filter = new EvveDor.Mobile.Models.EvveDorSearch.NarrowFilters();

            switch (this.SingleItemModalType)
            {
                case SingleItemModal.SingleItemModalType.RevisionDate:
                    evvedorSearchCardFragment.EvveDorSearchFragment.RemoveFilter("date");
                    filter = new EvveDor.Mobile.Models.EvveDorSearch.NarrowFilters();
                    filter.Description = description;
                    filter.ID = id.ToString();
                    filter.Type = "date";
                    evvedorSearchCardFragment.EvveDorSearchFragment.NarrowFilters.Add(filter);
                    break;
                case SingleItemModal.SingleItemModalType.RegulatoryFormat:
                    evvedorSearchCardFragment.EvveDorSearchFragment.RemoveFilter("regulatoryformats");
                    filter = new EvveDor.Mobile.Models.EvveDorSearch.NarrowFilters();
                    filter.Description = description;
                    filter.ID = id.ToString();
                    filter.Type = "regulatoryformats";
                    evvedorSearchCardFragment.EvveDorSearchFragment.NarrowFilters.Add(filter);
                    break;
            }
        }

        /// <summary>
        /// The dialog is dismissed and disposed before the choice is applied. For the eBinder,
        /// types other than sort are ignored, and the item ID is cast to the documents SortField
        /// enum, so the IDs must match its values.
        /// </summary>
        public async void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {   
            this.DialogFragmentHelper.Dismiss();
            this.DialogFragmentHelper.Dispose();
            switch (this.SingleItemModalOwner)
            {
                case SingleItemModal.SingleItemModalOwner.Ebinder:
                    if(this.SingleItemModalType == SingleItemModal.SingleItemModalType.SortBy)
                    {
                        EbinderFilterAdapter adapter = (EbinderFilterAdapter)this.FilterAdaptor;
                        EbinderCardsFragment ebinderCardsFragment = (EbinderCardsFragment)Owner;
                        adapter.EbinderFilterViewHolder.SelectedSortBy.Text = " " + Items.ElementAt(e.Position).Description;
                        adapter.MyContext.SortFieldSelected = true;
                        adapter.MyContext.SortFieldId = (EvveDor.Mobile.Models.Documents.SearchParameters.SortField)Items.ElementAt(e.Position).Id;
                        adapter.MyContext.SaveEbinderSortBy(adapter.MyContext.SortFieldId);
                        adapter.EbinderFilterViewHolder.SortByFilterLayout.Visibility = ViewStates.Visible;
                        // Searches again with the current eBinder search bar text, passing false
                        // for the offline argument.
                        await ebinderCardsFragment.EbinderFragment.Search(ebinderCardsFragment.EbinderFragment.SearchBar.Text, false);
                    }
                    break;
                case SingleItemModal.SingleItemModalOwner.EvveDorSearch:
                    await GetSelectedEvveDorSearchFilter(e);
                    break;
            }
        }
    }
}
