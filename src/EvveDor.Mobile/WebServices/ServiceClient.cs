/*
 * Sends one blocking HTTP request per MakeRequest call and turns the JSON reply into the requested
 * type. The URL is MyEnvironment.CurrentEnvironment plus the method path. Parameters go in the
 * query string for GET and as a JSON body otherwise. When authenticate is set, an HMAC-SHA256
 * signature over method, body, date and URL, keyed with APIKey, is sent in the Authorization
 * header with APIID. ToRequestUrl is a separate helper that points a URL at the server named by an
 * environment variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvveDor.Mobile.WebServices
{
    /// <summary>
    /// Sends the app's requests to the API server, signed with the user's API id and key.
    /// </summary>
    public class ServiceClient
    {
        /// <summary>
        /// The server address setting: where set, it replaces the scheme and host of MyEnvironment's URLs.
        /// </summary>
        public const string ServerAddressVariable = "EVVEDOR_API_URL";

        public string APIID { get; set; }

        public string APIKey { get; set; }

        /// <summary>
        /// Turns one of MyEnvironment's URLs into the URL a request goes to.
        /// </summary>
        public static string ToRequestUrl(string url)
        {
            var serverAddress = System.Environment.GetEnvironmentVariable(ServerAddressVariable);

            // With the variable unset or empty, or with no URL, the URL is returned unchanged.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(serverAddress))
            {
                return url;
            }

            var server = new Uri(serverAddress);

            // The path and query are kept; only the scheme, host and port are taken from the
            // variable's URI. A malformed variable value makes new Uri throw UriFormatException.
            return new UriBuilder(url) { Scheme = server.Scheme, Host = server.Host, Port = server.Port }.Uri.ToString();
        }

        public T MakeRequest<T>(string methodPath, object parameters = null, bool authenticate = true, string method = null, string userAgent = "eBinder App")
        {
            // When no method is given, a call without parameters is a GET and one with parameters
            // is a POST.
            method = method ?? (parameters == null ? "GET" : "POST");

            var url = MyEnvironment.CurrentEnvironment + methodPath;
            var body = string.Empty;

            if (parameters != null && method == "GET")
            {
                // Null-valued properties are left out. A string loses its JSON quotes, so a
                // search_term of abc becomes search_term=abc. Numbers and booleans go as their
                // JSON text.
                var query = JObject.FromObject(parameters).Properties()
                    .Where(p => p.Value.Type != JTokenType.Null)
                    .Select(p => Uri.EscapeDataString(p.Name) + "=" + Uri.EscapeDataString(p.Value.ToString(Formatting.None).Trim('"')));

                // Uses & when the method path already carries a query.
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", query);
            }
            else if (parameters != null)
            {
                body = JsonConvert.SerializeObject(parameters);
            }

            var request = (HttpWebRequest)WebRequest.Create(url);
            var now = DateTime.UtcNow;
            // This is the RFC 1123 form of the same instant that is sent as the Date header, so
            // the server can rebuild the signed string.
            var date = now.ToString("r");

            request.Method = method;
            request.Accept = "application/json";
            // MyEnvironment.UserAgent takes precedence over the argument when it is set.
            request.UserAgent = MyEnvironment.UserAgent ?? userAgent;
            request.Date = now;

            if (authenticate)
            {
                // The signed string is the method, body, date and full URL (query included) joined
                // by newlines; for a GET the body part is empty. The server builds the same
                // string, so changing the URL, body or date after this point makes the signature
                // no longer match.
                var signature = Hashing.GetHashHMACSHA256OfString(method + "\n" + body + "\n" + date + "\n" + url, APIKey);

                request.Headers["Authorization"] = $"MSDS-HMAC-SHA256 key=\"{APIID}\", signature=\"{signature}\"";
            }

            // A body is written only for a non-GET call with parameters. ContentLength is the
            // UTF-8 byte count, which can differ from the string length.
            if (parameters != null && method != "GET")
            {
                var bytes = Encoding.UTF8.GetBytes(body);

                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;

                using (var stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }

            // A status other than 2xx throws a WebException that holds the HttpWebResponse.
            var response = (HttpWebResponse)request.GetResponse();

            if (typeof(T) == typeof(HttpWebResponse))
            {
                // The caller receives the open response unread and must dispose it.
                return (T)(object)response;
            }

            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                var json = reader.ReadToEnd();

                // An empty or whitespace body gives default(T), such as null for a class or zero
                // for a number.
                return string.IsNullOrWhiteSpace(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
            }
        }
    }
}
