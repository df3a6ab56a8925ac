/*
 * Holds the API and document-viewer base URLs for each server environment as constants. It also
 * keeps the currently selected API base URL in static state shared by the whole app;
 * BaseService.SetEnvironment writes it. GetViewerURL reads that selection to pick a viewer base
 * URL. It then strips an environment marker prefix from the given id before appending the id.
 */
using System;
using EvveDor.Mobile.Models.Users;
using EvveDor.Mobile.Repositories;

namespace EvveDor.Mobile
{
    public class MyEnvironment
    {
        //! Shared
        //V1
        public const string DevelopmentURL = "http://devserver.example/api/v1/";

        public const string Staging1URL = "https://api.staging1.example/v1/";

        public const string Staging1AURL = "https://api.staging1a.example/v1/";

        public const string LiveURL = "https://api.production.example/v1/";

        //V2
        public const string DevelopmentURLV2 = "https://devserver.example/api/v2/";

        public const string Staging1URLV2 = "https://api.staging1.example/v2/";

        public const string Staging1AURLV2 = "https://api.staging1a.example/v2/";

        public const string LiveURLV2 = "https://api.production.example/v2/";
				
        //Viewer URLS --------------------V1--------------------//
		public const string DevViewerURL = "@@dev|https://devserver.example/viewer/company/";
        public const string Staging1ViewerURL = "@@staging1|https://viewer.staging1.example/company/";
        public const string Staging1AViewerURL = "@@staging1a|https://viewer.staging1a.example/company/";
        public const string Staging2ViewerURL = "@@stagng2|https://viewer.staging2.example/company/";
        public const string LiveViewerURL = "https://viewer.production.example/company/";

        //Viewer URLS --------------------V2--------------------//
        public const string DevViewerURLV2 = "@@dev|https://devserver.example/viewer2/company/";
        public const string Staging1ViewerURLV2 = "@@staging1|https://chemviewer.staging1.example/9/company/";
        public const string Staging1AViewerURLV2 = "@@staging1a|https://chemviewer.staging1a.example/9/company/";
        public const string Staging2ViewerURLV2 = "@@stagng2|https://chemviewer.staging2.example/company/";
        public const string LiveViewerURLV2 = "https://chemviewer.production.example/9/";

        //Staging Dev Sever
        public const string Staging2URL = "https://api.staging2.example/v1/";
		public const string Staging2URLV2 = "https://api.staging2.example/v2/";


        /// <summary>
        /// Recomputed on every read by passing the stored Environment through
        /// ServiceClient.ToRequestUrl, so it follows any later change to Environment.
        /// </summary>
        public static string CurrentEnvironment
        {
            get { return WebServices.ServiceClient.ToRequestUrl(Environment); } 
        }
   
        /// <summary>
        /// Holds one of the API base URL constants. BaseService.SetEnvironment always stores a V2
        /// URL here.
        /// </summary>
        public static string Environment { get; set; }

        public static string UserAgent { get; set; }

        /// <summary>
        /// The switch compares Environment against the four V1 API constants; any other value takes
        /// the default branch and returns the live viewer URL with the id unchanged. In the other
        /// branches the id must be at least as long as the characters removed, or Remove throws.
        /// The returned URL keeps the marker prefix that is part of the viewer constant.
        /// </summary>
        public static string GetViewerURL(string guid)
        {
            switch (Environment)
            {
                case DevelopmentURL:
                    // Drops 6 characters, the length of "@@dev|"; for example, "@@dev|abc" leaves
                    // "abc".
                    return DevViewerURL + guid.Remove(0, 6);
                case Staging1URL:
                    // 11 is the length of "@@staging1|".
                    return Staging1ViewerURL + guid.Remove(0, 11);
                case Staging1AURL:
                    // The '|' in Staging1AViewerURL sits at index 11, so this removes 12
                    // characters, the length of "@@staging1a|".
                    return Staging1AViewerURL + guid.Remove(0, Staging1AViewerURL.IndexOf('|') + 1);
                case Staging2URL:
                    // 11 is the length of "@@staging2|".
                    return Staging2ViewerURL + guid.Remove(0, 11);
                default:
                    return LiveViewerURL + guid;
            }
        }
    }
}
