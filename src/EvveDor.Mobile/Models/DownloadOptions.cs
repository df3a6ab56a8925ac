/*
 * SQLite row keyed by CUID that holds a Wi-Fi-only download flag.
 */
using SQLite;

namespace EvveDor.Mobile.Models
{
    public class DownloadOptions
    {
        [PrimaryKey]
        public int CUID { get; set; }

        public bool WiFiOnly { get; set; }
    }
}
