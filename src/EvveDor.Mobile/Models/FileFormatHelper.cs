/*
 * Maps MIME type strings to file format records and answers lookups against that one table. The
 * constructor fills FileFormatDictionary once with 51 entries, and every other method reads it.
 * Three methods build comma-joined key lists, two turn a MIME string or an extension into a
 * LibraryMimeTypeID, one goes from an ID back to a MIME string, and one tests for PDF. The
 * dictionary is the only state and its setter is public, so replacing or editing it changes every
 * method's answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvveDor.Mobile.Interfaces;
using EvveDor.Mobile.Models.AttachedFiles;

namespace EvveDor.Mobile.Models
{
    public class FileFormatHelper : IFileFormatHelper
    {        
        /// <summary>
        /// Keyed by MIME string with the default comparer, which is ordinal and case-sensitive, so
        /// "IMAGE/PNG" is not found where "image/png" is.
        /// </summary>
        public Dictionary<string, IFileFormat> FileFormatDictionary { get; set; }

        public FileFormatHelper()
        {
            // Each Add below pairs a key with a FileFormat built from the same string, an
            // extension, a label such as imageFile, and a LibraryMimeTypeID. Add throws
            // ArgumentException on a duplicate key, so repeating a line makes construction fail.
            Dictionary<string, IFileFormat> fileFormats = new Dictionary<string, IFileFormat>();
            fileFormats.Add("image/bmp", new FileFormat("image/bmp", "bmp", "imageFile", LibraryMimeTypeID.ImageBmp));
            fileFormats.Add("image/x-bmp", new FileFormat("image/x-bmp", "bmp", "imageFile", LibraryMimeTypeID.ImageXBmp));
            fileFormats.Add("image/x-bitmap", new FileFormat("image/x-bitmap", "bmp", "imageFile", LibraryMimeTypeID.ImageXBitmap));
            fileFormats.Add("image/x-xbitmap", new FileFormat("image/x-xbitmap", "bmp", "imageFile", LibraryMimeTypeID.ImageXXBitmap));
            fileFormats.Add("image/x-win-bitmap", new FileFormat("image/x-win-bitmap", "bmp", "imageFile", LibraryMimeTypeID.ImageXWinBitmap));
            fileFormats.Add("image/x-windows-bmp", new FileFormat("image/x-windows-bmp", "bmp", "imageFile", LibraryMimeTypeID.ImageXWindowsBmp));
            fileFormats.Add("image/ms-bmp", new FileFormat("image/ms-bmp", "bmp", "imageFile", LibraryMimeTypeID.ImageMsBmp));
            fileFormats.Add("image/x-ms-bmp", new FileFormat("image/x-ms-bmp", "bmp", "imageFile", LibraryMimeTypeID.ImageXMsBmp));
            fileFormats.Add("application/bmp", new FileFormat("application/bmp", "bmp", "imageFile", LibraryMimeTypeID.ApplicationBmp));
            fileFormats.Add("application/x-bmp", new FileFormat("application/x-bmp", "bmp", "imageFile", LibraryMimeTypeID.ApplicationXBmp));
            // This key reuses LibraryMimeTypeID.ImageXWinBitmap from the image/x-win-bitmap entry.
            // That ID therefore maps back to two keys, and GetMimeType returns whichever comes
            // first in enumeration.
            fileFormats.Add("application/x-win-bitmap", new FileFormat("application/x-win-bitmap", "bmp", "imageFile", LibraryMimeTypeID.ImageXWinBitmap));
            fileFormats.Add("application/msword", new FileFormat("application/msword", "doc", "wordFile", LibraryMimeTypeID.ApplicationMsWord));
            fileFormats.Add("application/doc", new FileFormat("application/doc", "doc", "wordFile", LibraryMimeTypeID.ApplicationDoc));
            fileFormats.Add("appl/text", new FileFormat("appl/text", "doc", "wordFile", LibraryMimeTypeID.ApplText));
            fileFormats.Add("application/vnd.msword", new FileFormat("application/vnd.msword", "doc", "wordFile", LibraryMimeTypeID.ApplicationVndMsword));
            fileFormats.Add("application/vnd.ms-word", new FileFormat("application/vnd.ms-word", "doc", "wordFile", LibraryMimeTypeID.ApplicationVndMsDashWord));
            fileFormats.Add("application/winword", new FileFormat("application/winword", "doc", "wordFile", LibraryMimeTypeID.ApplicationWinWord));
            fileFormats.Add("application/word", new FileFormat("application/word", "doc", "wordFile", LibraryMimeTypeID.ApplicationWord));
            fileFormats.Add("application/x-msw6", new FileFormat("application/x-msw6", "doc", "wordFile", LibraryMimeTypeID.ApplicationXmsw6));
            fileFormats.Add("application/x-msword", new FileFormat("application/x-msword", "doc", "wordFile", LibraryMimeTypeID.ApplicationXMsWord));
            fileFormats.Add("application/vnd.openxmlformats-officedocument.wordprocessingml.document", new FileFormat("application/vnd.openxmlformats-officedocument.wordprocessingml.document", "docx", "wordFile", LibraryMimeTypeID.ApplicationVndOpenXmlFormatsDocument));
            fileFormats.Add("image/gif", new FileFormat("image/gif", "gif", "imageFile", LibraryMimeTypeID.ImageGif));
            fileFormats.Add("image/gi_", new FileFormat("image/gi_", "gif", "imageFile", LibraryMimeTypeID.ImageGi));
            fileFormats.Add("image/jpeg", new FileFormat("image/jpeg", "jpg", "imageFile", LibraryMimeTypeID.ImageJpeg));
            fileFormats.Add("image/pjpeg", new FileFormat("image/pjpeg", "jpg", "imageFile", LibraryMimeTypeID.ImagePJpeg));
            fileFormats.Add("application/pdf", new FileFormat("application/pdf", "pdf", "pdfFile", LibraryMimeTypeID.ApplicationPdf));
            fileFormats.Add("application/acrobat", new FileFormat("application/acrobat", "pdf", "pdfFile", LibraryMimeTypeID.ApplicationAcrobat));
            fileFormats.Add("applications/vnd.pdf", new FileFormat("applications/vnd.pdf", "pdf", "pdfFile", LibraryMimeTypeID.ApplicationsVndPdf));
            fileFormats.Add("text/pdf", new FileFormat("text/pdf", "pdf", "pdfFile", LibraryMimeTypeID.TextPdf));
            fileFormats.Add("text/x-pdf", new FileFormat("text/x-pdf", "pdf", "pdfFile", LibraryMimeTypeID.TextXPdf));
            // The bare key "pdf" is an extension rather than a type/subtype string. It still
            // appears in the PDF list and the full list, and GetExtensionLibraryMimeTypeID("pdf")
            // finds it through the direct key lookup.
            fileFormats.Add("pdf", new FileFormat("pdf", "pdf", "pdfFile", LibraryMimeTypeID.Pdf));
            fileFormats.Add("image/png", new FileFormat("image/png", "png", "imageFile", LibraryMimeTypeID.ImagePng));
            fileFormats.Add("image/x-png", new FileFormat("image/x-png", "png", "imageFile", LibraryMimeTypeID.ImageXPng));
            fileFormats.Add("application/vnd.ms-powerpoint", new FileFormat("application/vnd.ms-powerpoint", "ppt", "powerPointFile", LibraryMimeTypeID.ApplicationVndPowerpoint));
            fileFormats.Add("application/mspowerpoint", new FileFormat("application/mspowerpoint", "ppt", "powerPointFile", LibraryMimeTypeID.ApplicationMsPowerpoint));
            fileFormats.Add("application/ms-powerpoint", new FileFormat("application/ms-powerpoint", "ppt", "powerPointFile", LibraryMimeTypeID.ApplicationMsDashPowerpoint));
            fileFormats.Add("application/mspowerpnt", new FileFormat("application/mspowerpnt", "ppt", "powerPointFile", LibraryMimeTypeID.ApplicationMsPowerpnt));
            fileFormats.Add("application/vnd-mspowerpoint", new FileFormat("application/vnd-mspowerpoint", "ppt", "powerPointFile", LibraryMimeTypeID.ApplicationVndMsPowerpoint));
            fileFormats.Add("application/powerpoint", new FileFormat("application/powerpoint", "ppt", "powerPointFile", LibraryMimeTypeID.ApplicationPowerpoint));
            fileFormats.Add("application/x-powerpoint", new FileFormat("application/x-powerpoint", "ppt", "powerPointFile", LibraryMimeTypeID.ApplicationXPowerpoint));
            fileFormats.Add("application/x-m", new FileFormat("application/x-m", "ppt", "powerPointFile", LibraryMimeTypeID.ApplicationXm));
            fileFormats.Add("application/vnd.openxmlformats-officedocument.presentationml.presentation", new FileFormat("application/vnd.openxmlformats-officedocument.presentationml.presentation", "pptx", "powerPointFile", LibraryMimeTypeID.ApplicationVndOpenXmlFormatsPresentation));
            fileFormats.Add("text/plain", new FileFormat("text/plain", "txt", "textFile", LibraryMimeTypeID.TextPlain));
            fileFormats.Add("application/vnd.ms-excel", new FileFormat("application/vnd.ms-excel", "xls", "excelFile", LibraryMimeTypeID.ApplicationVndMsExcel));
            fileFormats.Add("application/msexcel", new FileFormat("application/msexcel", "xls", "excelFile", LibraryMimeTypeID.ApplicationMsExcel));
            fileFormats.Add("application/x-msexcel", new FileFormat("application/x-msexcel", "xls", "excelFile", LibraryMimeTypeID.ApplicationXDashMsExcel));
            fileFormats.Add("application/x-ms-excel", new FileFormat("application/x-ms-excel", "xls", "excelFile", LibraryMimeTypeID.ApplicationXDashMsDashExcel));
            fileFormats.Add("application/x-excel", new FileFormat("application/x-excel", "xls", "excelFile", LibraryMimeTypeID.ApplicationXExcel));
            fileFormats.Add("application/x-dos_ms_excel", new FileFormat("application/x-dos_ms_excel", "xls", "excelFile", LibraryMimeTypeID.ApplicationXDosMsExcel));
            fileFormats.Add("application/xls", new FileFormat("application/xls", "xls", "excelFile", LibraryMimeTypeID.ApplicationXls));
            fileFormats.Add("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", new FileFormat("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "xlsx", "excelFile", LibraryMimeTypeID.ApplicationVndOpenXmlFormatsSheet));


            FileFormatDictionary = fileFormats;
        }

        /// <summary>
        /// Filters on the stored extension rather than on the key's prefix, so application/bmp is
        /// included. With the table as built this gives 11 bmp, 2 gif, 2 jpg and 2 png keys, 17 in
        /// all, joined with "," and no spaces.
        /// </summary>
        public string GetCommaSeparatedValidImageMIMES()
        {
            var imageFormats = FileFormatDictionary
                .Where(entry =>
                    entry.Value.Extension == "bmp" ||
                    entry.Value.Extension == "gif" ||
                    entry.Value.Extension == "jpg" ||
                    entry.Value.Extension == "png").ToList();
            
            var mimeTypes = imageFormats.Select(entry => entry.Key).ToList();


            var commaSeparatedList = string.Join(",", mimeTypes);

            return commaSeparatedList;
        }

        /// <summary>
        /// Same pattern for the pdf extension only: six keys, from application/pdf through the bare
        /// "pdf" key.
        /// </summary>
        public string GetCommaSeparatedValidPdfMIMES()
        {
            var pdfFormats = FileFormatDictionary
                .Where(entry =>
                    entry.Value.Extension == "pdf").ToList();

            var mimeTypes = pdfFormats.Select(entry => entry.Key).ToList();


            var commaSeparatedList = string.Join(",", mimeTypes);

            return commaSeparatedList;
        }

        /// <summary>
        /// Joins every key in the dictionary's enumeration order: 51 with the table as built,
        /// including the bare "pdf" key.
        /// </summary>
        public string GetCommaSeperatedValidMIMEs()
        {
            List<string> keys = FileFormatDictionary.Keys.ToList();
            string commaSeparatedString = string.Join(",", keys);
            return commaSeparatedString;
        }

        /// <summary>
        /// Plain indexer lookup. An unknown or differently cased MIME string throws
        /// KeyNotFoundException and null throws ArgumentNullException, so callers must pass a key
        /// exactly as it appears in the table.
        /// </summary>
        public LibraryMimeTypeID GetLibraryMimeTypeID(string mimeType)
        {
            return FileFormatDictionary[mimeType].MimeID;
        }

        /// <summary>
        /// Tries the argument as an exact key first, then as an extension compared
        /// case-insensitively through ToLower. For example, "DOCX" is not a key, lowercases to
        /// docx, matches the single docx entry and returns ApplicationVndOpenXmlFormatsDocument.
        /// </summary>
        public LibraryMimeTypeID GetExtensionLibraryMimeTypeID(string extension)
        {
            if (FileFormatDictionary.ContainsKey(extension))
            {
                return FileFormatDictionary[extension].MimeID;
            }
            else
            {
                // When several entries share an extension, as the 11 bmp entries do, the first
                // match in enumeration supplies the ID. If nothing matches, FirstOrDefault yields
                // null and reading MimeID throws NullReferenceException.
                return FileFormatDictionary.Values.Where(x => x.Extension.ToLower() == extension.ToLower()).FirstOrDefault().MimeID;
            }
        }

        /// <summary>
        /// Linear scan in which the first entry whose MimeID equals typeID supplies the key. With
        /// no match, FirstOrDefault returns a default KeyValuePair whose Key is null, so an unknown
        /// ID produces null rather than an exception.
        /// </summary>
        public string GetMimeType(LibraryMimeTypeID typeID)
        {
            return FileFormatDictionary.FirstOrDefault(file => file.Value.MimeID == typeID).Key;
        }

        /// <summary>
        /// ContainsKey guards the indexer, so an unknown string returns false instead of throwing,
        /// though null still throws ArgumentNullException. The bare "pdf" key also counts as PDF.
        /// </summary>
        public bool isPdfMimeType(string mimeType)
        {
            return FileFormatDictionary.ContainsKey(mimeType) &&
                   FileFormatDictionary[mimeType].Extension == "pdf";
        }         
    }
}
