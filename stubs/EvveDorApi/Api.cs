// Stand-in of the eBinder REST server: request plumbing (routing helper, sign-in checks, errors, JSON, PDF).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvveDorApi
{
    /// <summary>An error answer: HTTP status plus {"code","message"} body.</summary>
    public sealed class ApiError : Exception
    {
        public int Status { get; }
        public string Code { get; }
        public JObject Extra { get; }

        public ApiError(int status, string code, string message, JObject extra = null) : base(message)
        {
            Status = status;
            Code = code;
            Extra = extra;
        }
    }

    /// <summary>Raw bytes answered as a file.</summary>
    public sealed class FileAnswer
    {
        public string ContentType;
        public byte[] Bytes;
    }

    /// <summary>Permission ids the app's permission classes check.</summary>
    public static class P
    {
        public const int ContainerAccess = 4, ContainerModify = 42, Documents = 101,
            FirstAid = 223, Ghs = 237, ProductGroups = 240, HazardRatings = 247, HealthHazards = 249, Inventory = 269, Labels = 282,
            Search = 313, PhysicalHazards = 343, PhysicalProperties = 348, PhysicalStates = 353, Ppe = 354, Precautionary = 359,
            RiskPhrases = 447, SafetyPhrases = 452, TargetOrgans = 462, Whmis = 493,
            AssignToEbinder = 542, AssignToLocations = 543, PhysicalModify = 546, MarkContainerActive = 716;

        public const int AccountAdministrator = 1001, Administrator = 1002, Viewer = 1003, FreeTrial = -1;
    }

    /// <summary>One request: the signed-in user, the body and the store.</summary>
    public sealed class Req
    {
        public HttpContext Http;
        public Store S;
        public JToken Body;
        public IFormCollection Form;
        public JObject User, Role, Session;
        private HashSet<int> allowed;
        private bool allowedDone;

        public JObject B => Body as JObject ?? new JObject();
        public int Id(string name = "id") => int.Parse((string)Http.Request.RouteValues[name], CultureInfo.InvariantCulture);
        public string Route(string name) => (string)Http.Request.RouteValues[name];
        public int UserId => (int)User["id"];
        public int RoleType => (int)Role["type"];
        public bool IsViewer => RoleType == P.Viewer;
        public bool Has(int permission) => Role["permissions"].Any(t => (int)t == permission);

        public void Need(params int[] permissions)
        {
            foreach (var p in permissions)
                if (!Has(p))
                    throw new ApiError(403, "permission_denied", "You do not have the required permissions to complete this action.");
        }

        public void NeedAny(params int[] permissions)
        {
            if (!permissions.Any(Has))
                throw new ApiError(403, "permission_denied", "You do not have the required permissions to complete this action.");
        }

        public void NeedContainers() => Need(P.ContainerAccess, P.Inventory);

        public void NeedContainerModify()
        {
            NeedContainers();
            if (IsViewer) throw new ApiError(403, "permission_denied", "Viewers cannot change containers.");
            Need(P.ContainerModify);
        }

        /// <summary>Location ids the user may see (assigned ones and everything under them); null = all.</summary>
        public HashSet<int> Allowed
        {
            get
            {
                if (!allowedDone)
                {
                    allowedDone = true;
                    var ids = User["location_ids"] as JArray;
                    if (ids != null) allowed = new HashSet<int>(ids.SelectMany(t => S.Subtree((int)t)));
                }
                return allowed;
            }
        }

        public bool CanLoc(int locationId) => Allowed == null || Allowed.Contains(locationId);
        public bool CanDoc(JObject eb) => Allowed == null || Store.DocLocations(eb).Any(l => Allowed.Contains(l.Key));
        public bool CanContainer(JObject c) => CanLoc(J.I(c["location_id"]));
    }

    /// <summary>Small JSON helpers.</summary>
    public static class J
    {
        public static int I(JToken t, int d = 0) => t == null || t.Type == JTokenType.Null || (t.Type == JTokenType.String && (string)t == "") ? d : (int)Convert.ToDecimal(((JValue)t).Value, CultureInfo.InvariantCulture);
        public static decimal M(JToken t, decimal d = 0) => t == null || t.Type == JTokenType.Null || (t.Type == JTokenType.String && (string)t == "") ? d : Convert.ToDecimal(((JValue)t).Value, CultureInfo.InvariantCulture);
        public static string S(JToken t) => t == null || t.Type == JTokenType.Null ? null : (string)t;
        public static bool B(JToken t) => t != null && t.Type == JTokenType.Boolean && (bool)t;
        public static List<int> Ints(JToken t) => t is JArray a ? a.Where(x => x.Type != JTokenType.Null).Select(x => I(x)).ToList() : new List<int>();

        public static DateTime? D(JToken t)
        {
            var s = S(t);
            if (string.IsNullOrEmpty(s)) return null;
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : (DateTime?)null;
        }

        public static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        public static string Day(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

        public static JToken Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            using var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal };
            return JToken.ReadFrom(reader);
        }

        public static bool Has(string value, string term) => !string.IsNullOrEmpty(value) && value.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    public static class Api
    {
        /// <summary>Maps one route under /v2/. The handler runs under the store's lock.</summary>
        public static void On(WebApplication app, Store store, string verb, string pattern, Func<Req, object> handler, bool signed = true)
        {
            app.MapMethods("/v2/" + pattern, new[] { verb }, (RequestDelegate)(async ctx =>
            {
                object result;
                try
                {
                    var req = new Req { Http = ctx, S = store };
                    if ((ctx.Request.ContentType ?? "").StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
                        req.Form = await ctx.Request.ReadFormAsync();
                    else
                        req.Body = J.Parse(await new StreamReader(ctx.Request.Body).ReadToEndAsync());
                    lock (store.Gate)
                    {
                        CheckAppVersion(ctx, store);
                        if (signed) SignIn(req);
                        result = handler(req);
                    }
                }
                catch (ApiError e)
                {
                    await Write(ctx, e.Status, Error(e));
                    return;
                }
                catch (JsonException e)
                {
                    await Write(ctx, 400, new JObject { ["code"] = "bad_request", ["message"] = e.Message });
                    return;
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException)
                {
                    await Write(ctx, 400, new JObject { ["code"] = "bad_request", ["message"] = e.Message });
                    return;
                }
                catch (Exception e)
                {
                    await Write(ctx, 500, new JObject { ["code"] = "server_error", ["message"] = e.GetType().Name + ": " + e.Message });
                    return;
                }
                if (result is FileAnswer f)
                {
                    ctx.Response.ContentType = f.ContentType;
                    await ctx.Response.Body.WriteAsync(f.Bytes, 0, f.Bytes.Length);
                }
                else
                {
                    await Write(ctx, 200, result);
                }
            }));
        }

        public static JObject Error(ApiError e)
        {
            var o = new JObject { ["code"] = e.Code, ["message"] = e.Message };
            if (e.Extra != null) o.Merge(e.Extra);
            return o;
        }

        public static async Task Write(HttpContext ctx, int status, object body)
        {
            ctx.Response.StatusCode = status;
            if (body == null) return;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            await ctx.Response.WriteAsync(JsonConvert.SerializeObject(body));
        }

        /// <summary>Finds the session of the api id in the Authorization header and checks the account.</summary>
        public static void SignIn(Req r)
        {
            var header = (string)r.Http.Request.Headers["Authorization"];
            var m = header == null ? null : Regex.Match(header, "key=\"([^\"]*)\"");
            var apiId = m != null && m.Success ? m.Groups[1].Value : null;
            r.Session = string.IsNullOrEmpty(apiId) ? null : r.S.Sessions.OfType<JObject>().FirstOrDefault(s => (string)s["api_id"] == apiId);
            if (r.Session == null)
                throw new ApiError(401, "unauthorized", "The request is not signed by a signed-in user.");
            r.User = r.S.User((int)r.Session["user_id"]);
            r.Role = r.S.Role(J.I(r.User["role_id"]));
            CheckAccount(r.S, r.User, r.Role);
        }

        /// <summary>The account checks made at sign-in and on every signed request.</summary>
        public static void CheckAccount(Store s, JObject user, JObject role)
        {
            var viewer = J.I(role["type"]) == P.Viewer;
            if ((string)user["status"] != "active")
                throw new ApiError(403, "account_suspended", viewer
                    ? "Viewer account suspended: access to your account has been temporarily suspended."
                    : "Access to your account has been temporarily suspended.");
            var sub = (JObject)s.Company["subscription"];
            var expires = J.D(sub["expires"]);
            if (expires != null && expires.Value < DateTime.UtcNow)
            {
                var trial = (string)sub["type"] == "trial" || J.I(role["type"]) == P.FreeTrial;
                throw new ApiError(403, trial ? "trial_expired" : "subscription_expired", trial ? "Your free trial has ended." : "Your subscription has expired.");
            }
            if (!J.B(sub["agreement_accepted"]))
            {
                if (J.I(role["type"]) == P.AccountAdministrator)
                    throw new ApiError(403, "subscription_agreement_required", "The Subscription Agreement must be accepted before signing in.");
                throw new ApiError(403, "subscription_agreement_not_accepted", "Our records indicate that the Subscription Agreement for this service has not been accepted. Please contact your Account Administrator for assistance.");
            }
        }

        /// <summary>Refuses app versions below the company's minimum ("eBinder App/1.2.3.4 ..." user agent).</summary>
        static void CheckAppVersion(HttpContext ctx, Store s)
        {
            var agent = (string)ctx.Request.Headers["User-Agent"] ?? "";
            var m = Regex.Match(agent, @"eBinder App/(\d+(\.\d+)+)");
            if (m.Success && Version.TryParse(m.Groups[1].Value, out var have) && Version.TryParse(J.S(s.Company["min_app_version"]) ?? "0.0", out var min) && have < min)
                throw new ApiError(426, "upgrade_required", "An update is available for this application. Please install the most recent version.");
        }

        public static ApiError NotFound(string what) => new ApiError(404, "not_found", what + " was not found.");
        public static ApiError Bad(string message, string code = "bad_request") => new ApiError(400, code, message);

        /// <summary>A small valid PDF (Helvetica text, one line per entry, 60 lines a page).</summary>
        public static FileAnswer Pdf(string title, IEnumerable<string> lines)
        {
            var all = new List<string> { title, "" };
            foreach (var line in lines)
            {
                var rest = line ?? "";
                do { all.Add(rest.Length > 95 ? rest.Substring(0, 95) : rest); rest = rest.Length > 95 ? "    " + rest.Substring(95) : ""; } while (rest.Length > 0);
            }
            var pages = all.Select((l, i) => new { l, i }).GroupBy(x => x.i / 60).Select(g => g.Select(x => x.l).ToList()).ToList();
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var kids = new List<string>();
            foreach (var page in pages)
            {
                var text = new StringBuilder("BT /F1 10 Tf 50 800 Td 13 TL");
                foreach (var l in page)
                {
                    var clean = new string(l.Select(c => c < 32 || c > 126 ? '?' : c).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                    text.Append(" (").Append(clean).Append(") Tj T*");
                }
                text.Append(" ET");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objects.Count + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var o in offsets) pdf.Append(o.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return new FileAnswer { ContentType = "application/pdf", Bytes = Encoding.ASCII.GetBytes(pdf.ToString()) };
        }
    }
}
