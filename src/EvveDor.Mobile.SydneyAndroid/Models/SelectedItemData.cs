/*
 * Plain data for a selected item: its ID, name and whether it is downloaded.
 */
namespace EvveDor.Mobile.SydneyAndroid.Models
{
    public class SelectedItemData
    {
        #region public properties

        public int ID { get; set; }
        public string Name { get; set; }
        public bool Downloaded { get; set; }

        #endregion
    }
}
