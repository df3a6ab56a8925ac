/*
 * Flattens the section dictionary into one ListView list in which each section adds a header row
 * followed by its rows, in dictionary key order. Every position-based member walks the sections
 * and subtracts each section's rows plus one until the position falls inside a section. There,
 * local position 0 is the header, and any other value minus one is the row index handed to the
 * inner ContainerSearchFiltersAdapter. For example, with 1 Sort row and 3 Filters rows, position 0
 * is the Sort header, 1 is Sort row 0, 2 is the Filters header, and 3 to 5 are Filters rows 0 to
 * 2. Headers are disabled through IsEnabled.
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
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Filters;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ContainerManagement.Filters
{
    public class ContainerSearchFiltersSectionAdapter : BaseAdapter<string>
    {
        /// <summary>
        /// View type reserved for header rows, so row types start at 1.
        /// </summary>
        const int TypeSectionHeader = 0;
        //these are our rows and sections will be done on this page
        public Dictionary<FiltersCellData.Section, List<FiltersCellData>> Rows;

        ContainerSearchFiltersAdapter ContainerSearchFiltersAdapter { get; set; }
        ContainerSearchFilterActivity MyContext { get; set; }

        public ContainerSearchFiltersSectionAdapter(ContainerSearchFilterActivity context, ContainerSearchFiltersAdapter filtersAdapter, Dictionary<FiltersCellData.Section, List<FiltersCellData>> rows)
        {
            this.MyContext = context;
            this.Rows = rows;      
            this.ContainerSearchFiltersAdapter = filtersAdapter;
        }

        /// <summary>
        /// Returning false makes the ListView ask IsEnabled for each position, which is how headers
        /// become unclickable.
        /// </summary>
        public override bool AreAllItemsEnabled()
        {
            return false;
        }

        /// <summary>
        /// Reuses the inner adapter's total, which already counts one header per section.
        /// </summary>
        public override int Count
        {
            get { return this.ContainerSearchFiltersAdapter.Count; }
        }

        /// <summary>
        /// Walks the sections as described above, returning the section title for a header and the
        /// inner adapter's item for a row.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            foreach (FiltersCellData.Section section in Rows.Keys)
            {
                int rowsForSection = Rows[section].Count + 1;
                if (position == 0)
                    return GetSectionValue(section);

                if (position < rowsForSection)
                    return this.ContainerSearchFiltersAdapter.GetItem(position - 1);

                position -= rowsForSection;
            }
            return null;
        }

        public override string this[int position]
        {
            get { return "";}
        }

        string GetSectionValue(FiltersCellData.Section section)
        {
            string sectionTitle = "";
            switch (section)
            {
                case FiltersCellData.Section.Sort:
                    sectionTitle = "Sort";
                    break;

                case FiltersCellData.Section.Filters:
                    sectionTitle = "Filters";
                    break;
            }

            return sectionTitle;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Each section's row types are shifted by the inner ViewTypeCount so sections never share
        /// a type; with the inner adapter's single type, Sort rows get 1 and Filters rows get 2.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            int typeOffset = TypeSectionHeader + 1; // +1 for the header view type
            foreach (var section in Rows.Keys)
            {
                int rowsForSection = Rows[section].Count + 1;

                if (position == 0)
                    return TypeSectionHeader;

                if (position < rowsForSection)
                    return typeOffset + this.ContainerSearchFiltersAdapter.GetItemViewType(position - 1);

                position -= rowsForSection;
                typeOffset += this.ContainerSearchFiltersAdapter.ViewTypeCount;
            }

            // Positions past all sections get -1.
            return -1;
        }

        /// <summary>
        /// Reuses convertView only for headers; for rows, Header is set first so the inner adapter
        /// reads the right section's list.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup container)
        {
            int sectionoffset = 0;
            foreach (FiltersCellData.Section section in Rows.Keys)
            {
                int numRowsInSection = Rows[section].Count + 1;
                if (position == 0)
                {
                    if (convertView == null)
                    {
                        convertView = LayoutInflater.FromContext(this.MyContext).Inflate(Resource.Layout.cellcontainersearchfilterheader, container, false);
                    }
                    var headerView = convertView.FindViewById<TextView>(Resource.Id.header_text);
                    // Any section other than Sort is labelled Filters here.
                    if (section == FiltersCellData.Section.Sort)
                        headerView.Text = "Sort";
                    else
                        headerView.Text = "Filters";
                    return convertView;
                }
                if (position < numRowsInSection)
                {
                    this.ContainerSearchFiltersAdapter.Header = section;
                    return this.ContainerSearchFiltersAdapter.GetView(position - 1, convertView, container);
                }
                position -= numRowsInSection;
                sectionoffset++;
            }

            // A position past every section gets an empty placeholder view.
            return new View(this.MyContext);
        }

        public override bool IsEnabled(int position)
        {
            return (GetItemViewType(position) != TypeSectionHeader);
        }

        /// <summary>
        /// One header type plus the inner type count for each section, for example 1 + 1 + 1 = 3
        /// with two sections, which covers the largest type GetItemViewType returns.
        /// </summary>
        public override int ViewTypeCount
        {
            get { return 1 + Rows.Values.Sum(adapter => ContainerSearchFiltersAdapter.ViewTypeCount); }
        }
    }
}
