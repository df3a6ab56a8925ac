/*
 * Shape of one file format entry: its extension, MIME type, matching LibraryMimeTypeID and a CSS
 * class name.
 */
using EvveDor.Mobile.Models.AttachedFiles;

namespace EvveDor.Mobile.Interfaces
{
    public interface IFileFormat
    {
        string CssClass { get; set; }
        string Extension { get; set; }
        LibraryMimeTypeID MimeID { get; set; }
        string MimeType { get; set; }
    }
}
