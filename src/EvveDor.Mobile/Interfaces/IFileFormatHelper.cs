/*
 * Declares file format lookup over a string-keyed dictionary of IFileFormat entries, translating
 * between MIME types, extensions and LibraryMimeTypeID values, and listing the valid image, PDF or
 * general MIME types as comma-separated strings.
 */
using EvveDor.Mobile.Models.AttachedFiles;
using System.Collections.Generic;

namespace EvveDor.Mobile.Interfaces
{
    public interface IFileFormatHelper
    {
        Dictionary<string, IFileFormat> FileFormatDictionary { get; set; }

        string GetCommaSeparatedValidImageMIMES();

        string GetCommaSeperatedValidMIMEs();

        string GetCommaSeparatedValidPdfMIMES();

        LibraryMimeTypeID GetLibraryMimeTypeID(string mimeType);

        LibraryMimeTypeID GetExtensionLibraryMimeTypeID(string extension);

        string GetMimeType(LibraryMimeTypeID typeID);

        /// <summary>
        /// Answers whether a MIME type string is one of the PDF types.
        /// </summary>
        bool isPdfMimeType(string mimeType);
    }
}
