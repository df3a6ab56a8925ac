/*
 * Pairs a MIME type with its file extension, CSS class and LibraryMimeTypeID; the constructor sets
 * all four public properties, which stay writable afterward.
 */
using EvveDor.Mobile.Models.AttachedFiles;

namespace EvveDor.Mobile.Models
{
    public class FileFormat : EvveDor.Mobile.Interfaces.IFileFormat
    {
        public string CssClass { get; set; }
        public string Extension { get; set; }
        public LibraryMimeTypeID MimeID { get; set; }
        public string MimeType { get; set; }

        public FileFormat(string mimeType, string extension, string cssClass, LibraryMimeTypeID mimeID)
        {
            MimeType = mimeType;
            Extension = extension;
            CssClass = cssClass;
            MimeID = mimeID;
        }
    }
}
