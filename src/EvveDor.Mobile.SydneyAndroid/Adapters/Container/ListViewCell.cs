using EvveDor.Mobile.Models.Documents;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.Container
{
    /// <summary>
    /// One row of a sectioned summary list: a title/value cell or an other-version row.
    /// </summary>
    public class ListViewCell
    {
        public ListViewHeaderAdapter.Header Header { get; set; }
        public PreviousVersionListing PreviousVersion { get; set; }
        public string Title { get; set; }
        public string Value { get; set; }

        public ListViewCell()
        {
        }

        public ListViewCell(ListViewHeaderAdapter.Header header, PreviousVersionListing previousVersion)
        {
            Header = header;
            PreviousVersion = previousVersion;
        }
    }
}
