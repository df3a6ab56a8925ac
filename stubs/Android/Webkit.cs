// Stand-in for the Android platform: Android.Webkit.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    /// <summary>A web view: the address it was asked to load; the host prints it.</summary>
    public partial class WebView : ViewGroup
    {
        public WebView(Context context) : base(context) { }

        internal string Url { get; private set; }
        public WebSettings Settings { get; } = new WebSettings();
        internal WebViewClient WebViewClient { get; private set; }

        /// <summary>
        /// Only records the address; Android's WebView also fetches and renders the page and calls
        /// the WebViewClient's callbacks, none of which happens here.
        /// </summary>
        public void LoadUrl(string url) => Url = url;

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;
    }

    public partial class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public partial class WebViewClient : Java.Lang.Object
    {
    }

    /// <summary>File extensions and MIME types.</summary>
    public partial class MimeTypeMap : Java.Lang.Object
    {
        /// <summary>
        /// Only these thirteen extensions are known; Android knows many more, so any other
        /// extension gives null here.
        /// </summary>
        static readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["pdf"] = "application/pdf",
            ["png"] = "image/png",
            ["jpg"] = "image/jpeg",
            ["jpeg"] = "image/jpeg",
            ["gif"] = "image/gif",
            ["txt"] = "text/plain",
            ["html"] = "text/html",
            ["htm"] = "text/html",
            ["csv"] = "text/csv",
            ["doc"] = "application/msword",
            ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ["xls"] = "application/vnd.ms-excel",
            ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        /// <summary>The extension of the last path segment, without query or fragment; "" if none.</summary>
        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            int cut = url.IndexOfAny(new[] { '?', '#' });
            if (cut >= 0) url = url.Substring(0, cut);
            var name = url.Substring(url.LastIndexOf('/') + 1);
            int dot = name.LastIndexOf('.');
            return dot >= 0 ? name.Substring(dot + 1) : "";
        }

        public string GetMimeTypeFromExtension(string extension) => extension != null && types.TryGetValue(extension, out var type) ? type : null;
    }
}
