// Stand-in of the eBinder REST server (ASP.NET Core minimal API on 127.0.0.1 only).
//
// Run alone:   dotnet run --project stubs/EvveDorApi -- --urls http://127.0.0.1:5080 [--data path/to/data.json]
// In-process:  using var api = ApiServer.Start();   api.BaseUrl == "http://127.0.0.1:PORT/", api.Store is the live store.
//
// Everything is served under /v2/ (MyEnvironment's URL path; /api/v2/ of the development URL is accepted too).
// A trailing slash is ignored. Signed requests carry  Authorization: MSDS-HMAC-SHA256 key="<api_id>", signature="..."
// (the signature is not checked); the api_id is the one POST /v2/auth returned. Bodies are JSON with the app's names.
//
// Errors: HTTP status + body {"code": "...", "message": "..."}:
//   401 invalid_credentials (auth, agreement, password change), unauthorized (missing/unknown api id on a signed call)
//   403 account_suspended (message contains "Viewer" for viewers), subscription_expired, trial_expired,
//       subscription_agreement_required (account administrator: show the agreement, then PUT it),
//       subscription_agreement_not_accepted (anyone else), password_change_required (sign-in only),
//       company_link_disabled, username_password_required, permission_denied, approval_required,
//       no_document_access, no_location_access
//   404 company_link_not_found, not_found      400 bad_request, answers_required, contact_required, invalid_password
//       (+ "error_codes": PasswordHelper.PasswordErrorCode values), password_reused, duplicate_usage_date
//   409 duplicate_barcode, image_exists        426 upgrade_required (User-Agent "eBinder App/x.y.z" below company min_app_version)
//
// Paths chosen here for services the app's code names no path for:
//   RolesService.GetRole(roleId)                        GET    roles/{roleId}                       → Role {id, type, permissions, settings}
//   PasswordService.RequestPasswordReset(username)      POST   auth/password_reset  (unsigned)     {username} → 200
//   change password (Models.Password)                   PUT    auth/password        (unsigned)     {Username, CurrentPassword, NewPassword} → 200
//   LocationsService.GetLocations()                     GET    locations                            → [Models.Locations] (user's tree)
//   InventoryService.GetLocations(docId)                GET    documents/{docId}/locations          → [DocumentLocation]
//   InventoryService.GetLocationName(docId, locId)      GET    documents/{docId}/locations/{locId}  → DocumentLocation (.name)
//   InventoryService.UserHasContainerLocation(d, l)     same call                                   → !disabled
//   ApprovalWorkflowService.Get(id)                     GET    approval_workflow/{id}               → ApprovalWorkflow
//   ApprovalWorkflowService.GetSubmitterInstructions    GET    approval_workflow/{id}/submitter_instructions → {"1": "..."}
//   ApprovalWorkflowAttachmentService.GetAll(wf)        GET    approval_workflow_attachment/{wf}    → [ApprovalWorkflowAttachment]
//   ApprovalWorkflowAttachmentService.Get(wf, id)       GET    approval_workflow_attachment/{wf}/{id}
//   ApprovalWorkflowAttachmentService.Save(wf, a)       POST   approval_workflow_attachment/{wf}    body attachment → Guid (file_identifier)
//   ApprovalWorkflowAttachmentService.Delete(wf, ids)   DELETE approval_workflow_attachment/{wf}    body [ids]
// Other choices: {id} of settings/ebinder_columns|product_summary_modules|default_home_page is a role id; document ids in
// documents/*, mobile_documents/*, document/{id}/labels/*, settings/custom_repository/* and containers' document_id are
// eBinder document ids (5001...); repository results, queue and add_document_to_ebinder use library document ids (1001...);
// approval_questions answers {questions: {wfId: {questionId: ApprovalQuestion}}, options: {wfId: {questionId: [QuestionOption]}}};
// SignalWordID 1 = Danger, 2 = Warning. A call whose answer is "nothing" gets 200 with an empty body.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;

namespace EvveDorApi
{
    /// <summary>The server: started in-process on a free loopback port, or by Main.</summary>
    public sealed class ApiServer : IDisposable
    {
        readonly WebApplication app;

        /// <summary>"http://127.0.0.1:PORT/".</summary>
        public string BaseUrl { get; }
        public Store Store { get; }

        ApiServer(WebApplication app, Store store, string baseUrl)
        {
            this.app = app;
            Store = store;
            BaseUrl = baseUrl;
        }

        /// <summary>Starts on 127.0.0.1 with a free port; dataJsonPath defaults to data.json next to this assembly.</summary>
        public static ApiServer Start(string dataJsonPath = null)
        {
            var store = Store.Load(dataJsonPath ?? DefaultData());
            var app = Build(store, "http://127.0.0.1:0", Array.Empty<string>(), inProcess: true);
            app.StartAsync().GetAwaiter().GetResult();
            return new ApiServer(app, store, app.Urls.First().TrimEnd('/') + "/");
        }

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)app).Dispose();
        }

        static string DefaultData() => Path.Combine(AppContext.BaseDirectory, "data.json");

        static WebApplication Build(Store store, string url, string[] args, bool inProcess = false)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            if (inProcess) builder.Services.AddSingleton<IHostLifetime, HostOwnsLifetime>();
            builder.WebHost.UseUrls(url);
            // LabelParams / FileParam / AttachmentParam headers carry JSON: allow large and UTF-8 header values.
            builder.WebHost.ConfigureKestrel(k =>
            {
                k.Limits.MaxRequestHeadersTotalSize = 1 << 20;
                k.Limits.MaxRequestLineSize = 1 << 16;
                k.RequestHeaderEncodingSelector = _ => Encoding.UTF8;
            });
            var app = builder.Build();
            app.Use(async (ctx, next) =>
            {
                var path = ctx.Request.Path.Value ?? "";
                if (path.StartsWith("/api/v2/", StringComparison.OrdinalIgnoreCase)) path = path.Substring(4);
                if (path.Length > 1 && path.EndsWith("/")) path = path.TrimEnd('/');
                ctx.Request.Path = path;
                await next();
            });
            app.UseRouting();
            RoutesAccount.Map(app, store);
            RoutesDocuments.Map(app, store);
            RoutesLabels.Map(app, store);
            RoutesContainers.Map(app, store);
            app.MapFallback((RequestDelegate)(ctx => Api.Write(ctx, 404, new JObject { ["code"] = "not_found", ["message"] = "No such route: " + ctx.Request.Method + " " + ctx.Request.Path })));
            return app;
        }

        public static async Task<int> Main(string[] args)
        {
            string url = "http://127.0.0.1:5080", data = DefaultData();
            for (var i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--urls") url = args[i + 1];
                if (args[i] == "--data") data = args[i + 1];
            }
            var host = new Uri(url.Split(';')[0]).Host;
            if (url.Contains(';') || (host != "127.0.0.1" && host != "localhost"))
            {
                Console.Error.WriteLine("The eBinder API stand-in listens on one loopback address only (http://127.0.0.1:PORT).");
                return 2;
            }
            var app = Build(Store.Load(data), url.Replace("localhost", "127.0.0.1"), Array.Empty<string>());
            await app.StartAsync();
            Console.WriteLine("eBinder API stand-in listening on " + string.Join(", ", app.Urls) + " (data: " + data + ")");
            await app.WaitForShutdownAsync();
            return 0;
        }

        /// <summary>In-process the host program owns Ctrl+C and shutdown, not the web host.</summary>
        sealed class HostOwnsLifetime : IHostLifetime
        {
            public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;
            public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
        }
    }
}
