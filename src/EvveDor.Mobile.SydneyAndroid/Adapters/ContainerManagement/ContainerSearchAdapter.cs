/*
 * Shows a list of strings as basic list cards. Tapping a non-empty entry copies it into the owning
 * activity's search bar and runs that activity's Search, so a chosen entry acts as a typed query.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;
using System.Collections.Generic;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement
{
    public class ContainerSearchAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Rows map one to one onto this list; RefreshData replaces it.
        /// </summary>
        private List<string> Items { get; set; }
        SearchContainersActivity MyContext { get; set; }

        public ContainerSearchAdapter(SearchContainersActivity context, List<string> items)
        {
            this.MyContext = context;
            this.Items = items;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemBasicListCard, parent, false);               
            return new BasicListviewHolder(itemView, OnItemClick);
        }

        public override int ItemCount
        {
            get {  return this.Items.Count;  }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var item = this.Items[position];
            var holder = viewHolder as BasicListviewHolder;
            holder.Title.Text = item;
        }

        /// <summary>
        /// Replaces the backing list and redraws all rows.
        /// </summary>
        public void RefreshData(List<string> items)
        {
            this.Items = new List<string>();
            this.Items = items;
            this.NotifyDataSetChanged();
        }

        void OnItemClick(ViewHolderEventArgs args)
        {
            var item = this.Items[args.Position];

            // Null or empty entries are ignored, so tapping them neither changes the search bar
            // nor searches.
            if (!string.IsNullOrEmpty(item))
            {
                MyContext.SearchBar.Text = item;
                MyContext.Search();
            }
        }
    }
}
