/*
 * Builds the rows of one section of a container search filter screen, where the section comes from
 * Header, which the section adapter sets before each GetView call. Each row's layout depends on
 * which texts it has: sub value, value, or title only. Tapping a Sort row opens the sort screen,
 * and tapping a Filters row opens the matching picker activity, chosen by the row title and given
 * intent extras. Count totals every row plus one per section, so it matches the flattened list the
 * section adapter shows, headers included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.OS;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.Models.Helpers.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder;
using EvveDor.Mobile.SydneyAndroid.Activities.Locations;
using EvveDor.Mobile.SydneyAndroid.Activities.Groups;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Filters;
using ZXing.Mobile;
using Newtonsoft.Json;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Filters
{
    public class ContainerSearchFiltersAdapter : BaseAdapter
    {
        /// <summary>
        /// Each list holds one section's rows in on-screen order, and GetView indexes it with a
        /// position local to that section.
        /// </summary>
        public Dictionary<FiltersCellData.Section, List<FiltersCellData>> Rows;
        /// <summary>
        /// Chooses which Rows list GetView reads, and it must be set before each GetView call.
        /// </summary>
        public FiltersCellData.Section Header { get; set; }

        ContainerSearchFilterActivity Owner { get; set; }

        public ContainerSearchFiltersAdapter(ContainerSearchFilterActivity context, Dictionary<FiltersCellData.Section, List<FiltersCellData>> rows)
        {
            this.Owner = context;
            this.Rows = rows;
        }

        /// <summary>
        /// Adds one slot per section for the headers the section adapter draws, for example 1 Sort
        /// row and 7 Filters rows give 8 + 2 = 10.
        /// </summary>
        public override int Count
        {
            get { return this.Rows.Values.Sum(adapter => adapter.Count) + this.Rows.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            return base.GetItemViewType(position);
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return "";
        }

        /// <summary>
        /// Here position is an index within Rows[Header], not the list position, and any passed-in
        /// view is replaced by a newly inflated one.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup container)
        {
            FiltersCellData item;

            // ElementAt throws if the position is past the end of the section; a null entry
            // returns convertView unchanged.
            if (Rows[Header].ElementAt(position) != null)
            {
                item = Rows[Header].ElementAt(position);
                // A sub value picks the three-text layout even when Value is empty; otherwise a
                // value picks two texts, and a row with neither shows only its title.
                if (!string.IsNullOrEmpty(item.SubValue))
                {
                    convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.cellcontainersearchfiltersubvalue, container, false);
                    var sortTextView = convertView.FindViewById<TextView>(Resource.Id.title_text);
                    var valueTextView = convertView.FindViewById<TextView>(Resource.Id.value_text);
                    var subValueTextView = convertView.FindViewById<TextView>(Resource.Id.sub_value_text);

                    sortTextView.Text = item.Title;
                    valueTextView.Text = item.Value;
                    subValueTextView.Text = item.SubValue;
                }
                else if (!string.IsNullOrEmpty(item.Value))
                {
                    convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.cellcontainersearchfiltervalue, container, false);
                    var sortTextView = convertView.FindViewById<TextView>(Resource.Id.title_text);
                    var valueTextView = convertView.FindViewById<TextView>(Resource.Id.value_text);
                    sortTextView.Text = item.Title;
                    valueTextView.Text = item.Value;
                }
                else
                {
                    convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.cellcontainersearchfiltertitle, container, false);
                    var sortTextView = convertView.FindViewById<TextView>(Resource.Id.title_text);
                    sortTextView.Text = item.Title;
                }

                // The handler is attached to the newly inflated view and captures this row's item,
                // so a tap acts on the row as it was bound.
                convertView.Click += (a, b) =>
                    {
                        switch (item.CellSection)
                        {
                            case FiltersCellData.Section.Sort:
                                // Opens the sort screen with no extras, whichever Sort row is
                                // tapped.
                                Intent otpIntent = new Intent(this.Owner, typeof(ContainerSortActivity));                    
                                Owner.StartActivity(otpIntent);
                                break;
                            case FiltersCellData.Section.Filters:
                                OpenFilterOption(item);
                                break;
                            default:
                                break;
                        }
                    };


            }

            return convertView;
        }



        public void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Rows.Values.ElementAt(e.Position);
        }

        /// <summary>
        /// Matches exact, case-sensitive title text, and any other title opens nothing.
        /// </summary>
        void OpenFilterOption(FiltersCellData item)
        {
            switch (item.Title)
            {
                case "Product":
                    var productIntent = new Intent(this.Owner, typeof(ProductsActivity));
                    // The ActivityCaller extra tells the picker which screen started it.
                    productIntent.PutExtra("ActivityCaller", (int)ProductsActivity.Caller.ContainerSearch);
                    Owner.StartActivity(productIntent);
                    break;
                case "Location":
                    var locationintent = new Intent(this.Owner, typeof(SelectLocationsActivity));
                    locationintent.PutExtra("ActivityCaller", (int)SelectLocationsActivity.Caller.ContainerSearchFilter);
                    // Passes the current location selection as JSON so the picker receives it.
                    locationintent.PutExtra("SelectedLocation", JsonConvert.SerializeObject(App.SearchFilterHelperFactory.SelectedLocation));
                    Owner.StartActivity(locationintent);
                    break;
                case "Product Groups":
                    var groupIntent = new Intent(this.Owner, typeof(ProductGroupsActivity));
                    Owner.StartActivity(groupIntent);
                    break;
                case "Status":
                    var statusIntent = new Intent(this.Owner, typeof(ContainerStatusActivity));
                    Owner.StartActivity(statusIntent);
                    break;
                case "Start Date":
                    var startDateIntent = new Intent(this.Owner, typeof(DateFilterActivity));
                    // All three date filters open the same activity, and the ActivityDateType
                    // extra selects which date it edits.
                    startDateIntent.PutExtra("ActivityDateType", (int)DateFilterActivity.ActivityDateType.StartDate);
                    Owner.StartActivity(startDateIntent);
                    break;
                case "End Date":
                    var endDateIntent = new Intent(this.Owner, typeof(DateFilterActivity));
                    endDateIntent.PutExtra("ActivityDateType", (int)DateFilterActivity.ActivityDateType.EndDate);
                    Owner.StartActivity(endDateIntent);
                    break;
                case "Expiration Date":
                    var expDateIntent = new Intent(this.Owner, typeof(DateFilterActivity));
                    expDateIntent.PutExtra("ActivityDateType", (int)DateFilterActivity.ActivityDateType.ExpirationDate);
                    Owner.StartActivity(expDateIntent);
                    break;
                default:
                    break;
            }
        }
    }
}
