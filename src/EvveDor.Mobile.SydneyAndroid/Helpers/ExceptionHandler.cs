using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Android.App;
using Android.Widget;
using Newtonsoft.Json.Linq;
using EvveDor.Mobile.SydneyAndroid.Activities;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// Turns a failed request into what the user sees: the server's error {"code","message"} picks the dialog.
    /// </summary>
    public class ExceptionHandler
    {
        public HttpStatusCode? StatusCode { get; private set; }

        public string Code { get; private set; }

        public string Message { get; private set; }

        /// <summary>The "error_codes" of the answer (invalid_password: PasswordHelper.PasswordErrorCode values).</summary>
        public List<int> ErrorCodes { get; private set; }

        /// <param name="context">The activity that shows the dialog or toast.</param>
        /// <param name="exception">The exception of the request.</param>
        /// <param name="title">Title of the generic error dialog.</param>
        /// <param name="defaultMessage">Message when the server gave none.</param>
        /// <param name="onHandled">Runs after the dialog or toast is shown.</param>
        /// <param name="tag">Tag of the dialog fragment.</param>
        /// <param name="dialogId">Dialog for errors without a dialog of their own (0: dialog 4).</param>
        public void HandleException(Activity context, Exception exception, string title = null, string defaultMessage = null, Action onHandled = null, string tag = null, int dialogId = 0)
        {
            if (StatusCode == null)
                ReadResponse(exception);

            context.RunOnUiThread(() =>
            {
                int dialog = ChooseDialog(context, dialogId);
                if (dialog == 0 || !(context is BaseActivity baseActivity))
                {
                    Toast.MakeText(context, Message ?? defaultMessage ?? "Something went wrong. Please try again.", ToastLength.Long).Show();
                }
                else
                {
                    baseActivity.ShowProgressbar(false);
                    var helper = new DialogFragmentHelper(baseActivity)
                    {
                        DialogID = dialog,
                        DialogMessage = Message ?? defaultMessage ?? "Something went wrong. Please try again."
                    };
                    if (!string.IsNullOrEmpty(title))
                        helper.DialogMessage = title + "\n" + helper.DialogMessage;
                    helper.Show(baseActivity.SupportFragmentManager, tag);
                }

                onHandled?.Invoke();
            });
        }

        /// <summary>Reads the server's status, code, message and error codes (HandleException then shows them).</summary>
        public void ReadResponse(Exception exception)
        {
            if (!(exception is WebException webException) || !(webException.Response is HttpWebResponse response))
                return;

            StatusCode = response.StatusCode;
            try
            {
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    var body = JObject.Parse(reader.ReadToEnd());
                    Code = (string)body["code"];
                    Message = (string)body["message"];
                    ErrorCodes = body["error_codes"]?.ToObject<List<int>>();
                }
            }
            catch (Exception)
            {
                // Not a JSON body: the status alone decides.
            }
        }

        /// <summary>The dialog for the error; 0 for a toast (no answer from the server).</summary>
        private int ChooseDialog(Activity context, int dialogId)
        {
            if (StatusCode == null)
                return 0;

            bool signedIn = context is BaseActivity activity && !string.IsNullOrEmpty(activity.APIID);

            switch ((int)StatusCode)
            {
                case 401:
                    // A signed-in user whose session is no longer valid signs in again.
                    return Code == "invalid_credentials" || !signedIn ? 4 : 39;
                case 403:
                    switch (Code)
                    {
                        case "account_suspended": return signedIn ? 5 : 38;
                        case "subscription_agreement_not_accepted": return 12;
                        case "permission_denied": return 9;
                        case "company_link_disabled": return 39;
                        case "username_password_required": return 13;
                    }
                    break;
                case 404:
                    if (Code == "company_link_not_found")
                        return 3;
                    break;
                case 426:
                    return App.upgradeRequiredVisible ? 0 : 11;
            }

            return dialogId == 0 ? 4 : dialogId;
        }
    }
}
