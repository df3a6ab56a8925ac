// Stand-in of the eBinder REST server: sign-in, users, roles, settings, translations, feedback, alerts and events.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;

namespace EvveDorApi
{
    public static class RoutesAccount
    {
        public static void Map(WebApplication app, Store s)
        {
            // ---- Sign-in (unsigned) ----
            Api.On(app, s, "POST", "auth/domain", r =>
            {
                var domain = (J.S(r.B["Domain"]) ?? "").Trim();
                var match = string.Equals(domain, J.S(s.Company["domain"]), StringComparison.OrdinalIgnoreCase);
                return new JObject { ["Domain"] = match ? s.Company["domain"] : null, ["SsoRedirect"] = match ? s.Company["sso_redirect"] : null };
            }, false);

            Api.On(app, s, "POST", "auth", r =>
            {
                var b = r.B;
                var username = (J.S(b["username"]) ?? "").Trim();
                var password = J.S(b["password"]);
                var guid = (J.S(b["company_guid"]) ?? "").Trim();
                var domain = (J.S(b["domain"]) ?? "").Trim();
                JObject user;
                if (guid.Length > 0)
                {
                    if (!guid.Contains(J.S(s.Company["company_guid"]), StringComparison.OrdinalIgnoreCase))
                        throw new ApiError(404, "company_link_not_found", "The Company Link does not match an account in the system.");
                    var link = (JObject)s.Company["company_link"];
                    if (!J.B(link["enabled"]))
                        throw new ApiError(403, "company_link_disabled", "Your Administrator has disabled login access through this link.");
                    if (username.Length == 0 && J.B(link["requires_login"]))
                        throw new ApiError(403, "username_password_required", "The account you are trying to access requires logging in with a username and password.");
                    user = username.Length == 0 ? s.User(J.I(link["user_id"])) : CheckPassword(s, username, password);
                }
                else
                {
                    if (domain.Length > 0 && !string.Equals(domain, J.S(s.Company["domain"]), StringComparison.OrdinalIgnoreCase))
                        throw new ApiError(401, "invalid_credentials", "The username or password is incorrect.");
                    user = CheckPassword(s, username, password);
                }
                var role = s.Role(J.I(user["role_id"]));
                Api.CheckAccount(s, user, role);
                if (J.B(user["must_change_password"]))
                    throw new ApiError(403, "password_change_required", "Your password must be changed before you can sign in.");
                var session = new JObject
                {
                    ["api_id"] = Guid.NewGuid().ToString("N"),
                    ["api_key"] = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)),
                    ["user_id"] = user["id"], ["employee_username"] = b["employee_username"], ["opened"] = J.Now(),
                    ["company_link"] = guid.Length > 0
                };
                s.Sessions.Add(session);
                return new JObject
                {
                    ["api_id"] = session["api_id"], ["api_key"] = session["api_key"], ["openDate"] = session["opened"],
                    ["expirationDate"] = s.Company["subscription"]["expires"], ["product_version"] = s.Company["product_version"]
                };
            }, false);

            Api.On(app, s, "DELETE", "auth", r => { s.Sessions.Remove(r.Session); return null; });

            Api.On(app, s, "PUT", "customer-agreements/subscription-agreement", r =>
            {
                var user = CheckPassword(s, J.S(r.B["username"]), J.S(r.B["password"]));
                if (J.I(s.Role(J.I(user["role_id"]))["type"]) != P.AccountAdministrator)
                    throw new ApiError(403, "permission_denied", "Only an Account Administrator can accept the Subscription Agreement.");
                var sub = (JObject)s.Company["subscription"];
                sub["agreement_accepted"] = true;
                sub["accepted_by"] = user["id"];
                sub["accepted_date"] = J.Now();
                return null;
            }, false);

            // Chosen path (PasswordService.RequestPasswordReset): always 200, records the request for a known user.
            Api.On(app, s, "POST", "auth/password_reset", r =>
            {
                var name = J.S(r.B["username"]) ?? "";
                var user = s.Users.OfType<JObject>().FirstOrDefault(u => string.Equals(J.S(u["username"]), name, StringComparison.OrdinalIgnoreCase));
                if (user != null) s.PasswordResets.Add(new JObject { ["user_id"] = user["id"], ["date"] = J.Now() });
                return null;
            }, false);

            // Chosen path (change password, Models.Password): 400 with error_codes = PasswordHelper.PasswordErrorCode values.
            Api.On(app, s, "PUT", "auth/password", r =>
            {
                var user = CheckPassword(s, J.S(r.B["Username"]), J.S(r.B["CurrentPassword"]));
                var next = J.S(r.B["NewPassword"]) ?? "";
                var codes = new JArray();
                if (next.Length < 8 || next.Length > 32) codes.Add(1);
                if (!next.Any(char.IsLower)) codes.Add(2);
                if (!next.Any(char.IsUpper)) codes.Add(3);
                if (!next.Any(char.IsDigit)) codes.Add(4);
                if (!Regex.IsMatch(next, "[^A-Za-z0-9]")) codes.Add(5);
                if (codes.Count > 0)
                    throw new ApiError(400, "invalid_password", "The new password does not meet the password rules.", new JObject { ["error_codes"] = codes });
                if (next == J.S(user["password"]))
                    throw new ApiError(400, "password_reused", "The new password must differ from the current one.");
                user["password"] = next;
                user["must_change_password"] = false;
                return null;
            }, false);

            // ---- Users and roles ----
            Api.On(app, s, "GET", "users/me", r => UserView(s, r.User));
            Api.On(app, s, "GET", "users/{id:int}", r => UserView(s, s.User(r.Id()) ?? throw Api.NotFound("User")));
            // Chosen path (RolesService.GetRole)
            Api.On(app, s, "GET", "roles/{id:int}", r =>
            {
                var role = Store.ById(s.Roles, "id", r.Id()) ?? throw Api.NotFound("Role");
                return new JObject { ["id"] = role["id"], ["type"] = role["type"], ["permissions"] = role["permissions"], ["settings"] = role["settings"] };
            });

            // ---- Settings ----
            Api.On(app, s, "GET", "settings/document_headers", r => SettingsList(s, "document_headers", r.Role));
            Api.On(app, s, "GET", "settings/ebinder_columns/{id:int}", r => SettingsList(s, "ebinder_columns", RoleOf(s, r)));
            Api.On(app, s, "GET", "settings/product_summary_modules/{id:int}", r => SettingsList(s, "product_summary_modules", RoleOf(s, r)));
            Api.On(app, s, "GET", "settings/default_home_page/{id:int}", r => J.I(RoleOf(s, r)["default_home_page"]));
            Api.On(app, s, "GET", "settings/product_summary_url_link", r => new JObject
            {
                ["id"] = 1, ["name"] = "Product Summary URL Link", ["assigned"] = true, ["display_order"] = 1, ["account_guid"] = s.Company["account_guid"],
                ["product_summary_url_link"] = s.Company["url_link"]["product_summary_url_link"],
                ["ProductSummaryUrlVersionDisplay"] = s.Company["url_link"]["ProductSummaryUrlVersionDisplay"]
            });
            Api.On(app, s, "GET", "settings/label_custom_setting", r => s.Company["label_settings"]);
            Api.On(app, s, "GET", "settings/custom_repository/{id:int}", r =>
            {
                r.Need(P.Documents);
                var eb = RoutesDocuments.EbFor(r, r.Id());
                return new JArray(s.Settings["custom_repository"].Select(c => new JObject
                {
                    ["velsafen_customization_item_id"] = c[0], ["label"] = c[1], ["display_order"] = c[2],
                    ["value"] = eb["custom"]?[(string)c[0]] ?? ""
                }));
            });
            Api.On(app, s, "GET", "settings/add_document_option", r => J.I(r.Role["add_document_option"]));
            Api.On(app, s, "GET", "settings/document_destination", r => J.I(s.Company["document_destination"]));
            Api.On(app, s, "GET", "settings/approval_type", r => J.I(s.Company["approval_type"]));
            Api.On(app, s, "GET", "settings/role/queue_custom_settings", r => r.Role["queue"]);
            Api.On(app, s, "GET", "settings/role/remove_banned_flag", r => J.B(r.Role["remove_banned_flag"]));
            Api.On(app, s, "GET", "settings/role/auto_ban_document", r => J.B(r.Role["auto_ban_document"]));
            Api.On(app, s, "GET", "settings/translations/{name}", r =>
            {
                var t = s.Settings["translations"][r.Route("name")] ?? throw Api.NotFound("Translation");
                return new JObject { [(string)t[0]] = new JObject { ["k"] = t[0], ["v"] = t[1] } };
            });

            // ---- Feedback, in-app alerts, events ----
            Api.On(app, s, "POST", "feedbacks", r =>
            {
                if (string.IsNullOrWhiteSpace(J.S(r.B["feedback"]))) throw Api.Bad("Feedback text is required.");
                var f = (JObject)r.B.DeepClone();
                f["user_id"] = r.UserId;
                f["date"] = J.Now();
                s.Feedbacks.Add(f);
                return null;
            });

            Api.On(app, s, "POST", "mobile_alert_message/get/{version}", r =>
            {
                var version = Ver(r.Route("version").Replace(' ', '.'));
                var now = DateTime.UtcNow;
                var alert = s.AlertMessages.OfType<JObject>().FirstOrDefault(a => J.B(a["status"])
                    && (J.D(a["start_date"]) ?? DateTime.MinValue) <= now && now <= (J.D(a["end_date"]) ?? DateTime.MaxValue)
                    && Ver(J.S(a["min__product_version"])) <= version && version <= Ver(J.S(a["max__product_version"]))
                    && !s.AlertDismissals.Any(d => J.I(d["user_id"]) == r.UserId && J.I(d["mobile_message_alert_id"]) == J.I(a["mobile_message_alert_id"])));
                if (alert == null) return null;
                var o = (JObject)alert.DeepClone();
                o["product_version"] = r.Route("version");
                o["employee_id"] = r.UserId;
                return o;
            });

            Api.On(app, s, "POST", "mobile_alert_message/dismiss/{id:int}", r =>
            {
                if (Store.ById(s.AlertMessages, "mobile_message_alert_id", r.Id()) == null) throw Api.NotFound("Alert message");
                s.AlertDismissals.Add(new JObject { ["user_id"] = r.UserId, ["mobile_message_alert_id"] = r.Id(), ["date"] = J.Now() });
                return null;
            });

            Api.On(app, s, "POST", "mobile_alert_message", r =>
            {
                if (r.RoleType != P.AccountAdministrator) throw new ApiError(403, "permission_denied", "Only an Account Administrator can add alert messages.");
                if (string.IsNullOrWhiteSpace(J.S(r.B["message_alert"]))) throw Api.Bad("message_alert is required.");
                var a = (JObject)r.B.DeepClone();
                a["mobile_message_alert_id"] = Store.NextId(s.AlertMessages, "mobile_message_alert_id", 1);
                s.AlertMessages.Add(a);
                return a["mobile_message_alert_id"];
            });

            foreach (var kind in new[] { "events", "document_history_action", "document_open_event", "product_summary_view_event", "ebinder_search_event" })
                Api.On(app, s, "POST", kind + "/{id:int}", r =>
                {
                    if (!(r.Body is JArray items)) throw Api.Bad("An array of events is expected.");
                    s.Events.Add(new JObject { ["kind"] = kind, ["application_id"] = r.Id(), ["user_id"] = r.UserId, ["received"] = J.Now(), ["items"] = items });
                    return null;
                });
        }

        static JObject CheckPassword(Store s, string username, string password)
        {
            var user = s.Users.OfType<JObject>().FirstOrDefault(u => string.Equals(J.S(u["username"]), (username ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
            if (user == null || J.S(user["password"]) == null || J.S(user["password"]) != password)
                throw new ApiError(401, "invalid_credentials", "The username or password is incorrect.");
            return user;
        }

        static JObject UserView(Store s, JObject u) => new JObject
        {
            ["id"] = u["id"], ["first_name"] = u["first_name"], ["last_name"] = u["last_name"], ["full_name"] = u["first_name"] + " " + u["last_name"],
            ["email"] = u["email"], ["role_id"] = u["role_id"], ["company_name"] = s.Company["name"]
        };

        /// <summary>{id} of settings/ebinder_columns, product_summary_modules, default_home_page: a role id.</summary>
        static JObject RoleOf(Store s, Req r) => Store.ById(s.Roles, "id", r.Id()) ?? throw Api.NotFound("Role");

        static JArray SettingsList(Store s, string name, JObject role)
        {
            var assigned = J.Ints(role[name]);
            return new JArray(s.Settings[name].Select((p, i) => new JObject
            {
                ["id"] = p[0], ["name"] = p[1], ["assigned"] = assigned.Contains(J.I(p[0])), ["display_order"] = i + 1, ["account_guid"] = s.Company["account_guid"]
            }));
        }

        static Version Ver(string text)
        {
            var parts = (text ?? "0").Split('.').Where(p => p.Length > 0).Select(p => int.TryParse(p, out var n) ? n : 0).Concat(new[] { 0, 0, 0, 0 }).Take(4).ToArray();
            return new Version(parts[0], parts[1], parts[2], parts[3]);
        }
    }
}
