/*
 * Plain ID and name pair for a spinner entry.
 */
namespace EvveDor.Mobile.SydneyAndroid.Models
{
    public class SpinnerItems
    {
        #region public properties
        public int ID { get; set; }
        public string Name { get; set; }
        #endregion
    }
}
