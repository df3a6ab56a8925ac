/*
 * Signs a user in with a username and password, optionally against a domain passed in the
 * DomainName extra. Login hides the keyboard and checks connectivity and non-empty fields. SignIn
 * then sets the domain, validates the user, saves the returned credentials and moves to the
 * sign-in activity on a fresh task. Two server error codes turn a failed SignIn into another
 * screen inside this same activity. One is a subscription agreement whose Accept calls SignIn
 * again; the other is a change-password form whose Save calls SignIn with the new password. Each
 * of these screens replaces the content view, so the original fields are no longer shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Models;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.WebServices;

namespace EvveDor.Mobile.SydneyAndroid.Activities
{
    /// <summary>
    /// Sign-in with username and password (and the domain chosen on DomainActivity, extra "DomainName").
    /// </summary>
    [Activity(Label = "Log In", ParentActivity = typeof(HomeActivity), Theme = "@style/CustomActionBarTheme")]
    public class LoginActivity : BaseActivity
    {
        private EditText Username { get; set; }
        private EditText Password { get; set; }
        private Button LoginButton { get; set; }
        /// <summary>
        /// Null or empty when the activity starts without the extra; SignIn then skips
        /// SetEnvironmentAndDomain.
        /// </summary>
        private string DomainName { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (DeviceScreenType.ScreenType == "Phone" || DeviceScreenType.ScreenType == "SevenInchTablet")
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SetContentView(Resource.Layout.Login);

            DomainName = Intent?.GetStringExtra("DomainName");

            Username = FindViewById<EditText>(Resource.Id.username);
            Password = FindViewById<EditText>(Resource.Id.password);
            LoginButton = FindViewById<Button>(Resource.Id.loginBtn);

            LoginButton.Click += async (sender, e) => await Login();
            // Only the Done IME action triggers a login; other actions are left unhandled, so the
            // keyboard keeps its default behaviour.
            Password.EditorAction += async (sender, e) =>
            {
                e.Handled = e.ActionId == ImeAction.Done;
                if (e.Handled)
                    await Login();
            };
            FindViewById<View>(Resource.Id.forgotPassword).Click += (sender, e) =>
            {
                new DialogFragmentHelper(this) { DialogID = 1 }.Show(SupportFragmentManager, null);
            };

            App.EventRepository.SaveEventAsync(new EventTracker
            {
                datetime = DateTime.UtcNow,
                Online = CheckNetworkConnectivity(),
                PageId = (int)EventTracker.MobilePageId.LoginUsernamePassword,
                TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.PageView
            });
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        private async System.Threading.Tasks.Task Login()
        {
            // The username is trimmed but the password is not. Spaces inside a password are kept,
            // and a password of only spaces passes the empty check.
            var username = Username.Text?.Trim();
            var password = Password.Text;

            // The keyboard is hidden before any check, so it closes even when the login is
            // rejected locally.
            if (CurrentFocus != null)
            {
                var imm = (InputMethodManager)GetSystemService(InputMethodService);
                imm?.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
            }

            // Connectivity is checked before the empty-field check, so offline users get the
            // connection toast first.
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "A data connection is required to log in. Please connect your device to continue.", ToastLength.Long).Show();
                return;
            }

            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                Toast.MakeText(this, "Username and Password Fields cannot be empty.", ToastLength.Long).Show();
                return;
            }

            await SignIn(username, password);
        }

        /// <summary>
        /// Signs in; a missing subscription agreement or a password that must be changed shows its screen first.
        /// </summary>
        private async System.Threading.Tasks.Task SignIn(string username, string password)
        {
            ShowProgressbar(true, "", "Logging In...");
            // A new UserService is created for each attempt. Its Username and CurrentUser are read
            // later by the agreement screen and by SaveAuthProperties.
            MyUserService = new UserService();

            try
            {
                // The domain is set before ValidateUser so validation runs against it. It is set
                // again on every retry from the agreement or password screens.
                if (!string.IsNullOrEmpty(DomainName))
                {
                    await MyUserService.SetEnvironmentAndDomain(DomainName);
                }

                var token = await MyUserService.ValidateUser(username, password);

                // A Message on the token is a refusal: it is shown as a toast, and nothing is
                // saved.
                if (!string.IsNullOrEmpty(token.Message))
                {
                    ShowProgressbar(false);
                    Toast.MakeText(this, token.Message, ToastLength.Long).Show();
                    return;
                }

                SaveAuthProperties(token.api_id, token.api_key, token.CUID, MyUserService.CurrentUser);

                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = true,
                    PageId = (int)EventTracker.MobilePageId.LoginUsernamePassword,
                    TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.Login
                });

                ShowProgressbar(false);
                var intent = new Intent(this, GetSignInActivity());
                // ClearTask with NewTask leaves no login screen on the back stack.
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivity(intent);
                Finish();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false);
                var handler = new ExceptionHandler();
                // ReadResponse parses the error response so that Code, Message, ErrorCodes and
                // StatusCode can be checked below.
                handler.ReadResponse(ex);

                // Only these two codes open a follow-up screen, and they carry the typed
                // credentials along. Any other WebException goes to HandleException.
                if (handler.Code == "subscription_agreement_required")
                    ShowSubscriptionAgreement(username, password, handler.Message);
                else if (handler.Code == "password_change_required")
                    ShowChangePassword(username);
                else
                    handler.HandleException(this, ex);
            }
            catch (Exception)
            {
                ShowProgressbar(false);
                Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// The Account Administrator accepts the Subscription Agreement (then signs in) or declines it (back to sign-in).
        /// </summary>
        private void ShowSubscriptionAgreement(string username, string password, string message)
        {
            // This replaces the whole login layout, so the Username and Password views are no
            // longer on screen.
            SetContentView(Resource.Layout.SubscriptionAgreement);

            var agreement = new SubscriptionAgreement
            {
                Toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar),
                WebView = FindViewById<WebView>(Resource.Id.webview)
            };
            // Accept and Decline sit inside the toolbar, so they are looked up on it rather than
            // on the activity.
            agreement.Accept = agreement.Toolbar.FindViewById<TextView>(Resource.Id.accept);
            agreement.Decline = agreement.Toolbar.FindViewById<TextView>(Resource.Id.decline);

            agreement.Accept.Click += async (sender, e) =>
            {
                ShowProgressbar(true, "", "Logging In...");
                try
                {
                    // Acceptance sends the service's stored Username with the typed password. Only
                    // a WebException is caught here, and it stops the retry.
                    await new SubscriptionAgreementService().AcceptSubscription(MyUserService.Username, password);
                }
                catch (WebException ex)
                {
                    ShowProgressbar(false);
                    new ExceptionHandler().HandleException(this, ex);
                    return;
                }

                // After acceptance the full SignIn runs again, so a further server code such as a
                // required password change is still handled.
                await SignIn(username, password);
            };

            agreement.Decline.Click += (sender, e) =>
            {
                // Declining returns to DomainActivity with the server's message and closes this
                // activity without signing in.
                var intent = new Intent(this, typeof(DomainActivity));
                intent.PutExtra("subscriptionagreementmessage", message);
                StartActivity(intent);
                Finish();
            };

            App.EventRepository.SaveEventAsync(new EventTracker
            {
                datetime = DateTime.UtcNow,
                Online = true,
                PageId = (int)EventTracker.MobilePageId.SubscriptionAgreement,
                TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.PageView
            });
        }

        /// <summary>
        /// The user sets a new password (dialog 37 lists the rules it breaks, dialog 36 any other refusal), then signs in with it.
        /// </summary>
        private void ShowChangePassword(string username)
        {
            SetContentView(Resource.Layout.ChangePassword);

            var currentPassword = FindViewById<EditText>(Resource.Id.currentPassword);
            var newPassword = FindViewById<EditText>(Resource.Id.newPassword);
            var reEnterPassword = FindViewById<EditText>(Resource.Id.reEnterPassword);

            FindViewById<Button>(Resource.Id.save).Click += async (sender, e) =>
            {
                // The two new-password fields are compared before any request; a mismatch shows
                // dialog 36 with a local message.
                if (newPassword.Text != reEnterPassword.Text)
                {
                    ShowPasswordError(36, "The new passwords do not match.", null);
                    return;
                }

                ShowProgressbar(true, "", "Changing Password...");
                try
                {
                    // The current password comes from this form, not from the earlier sign-in
                    // attempt.
                    await new PasswordService().ChangePassword(username, currentPassword.Text, newPassword.Text);
                }
                catch (WebException ex)
                {
                    ShowProgressbar(false);
                    var handler = new ExceptionHandler();
                    handler.ReadResponse(ex);

                    // Server error codes are cast one by one to PasswordErrorCode for the rule
                    // list. A 400 or 401 with no codes shows the server message, and other
                    // failures go to HandleException.
                    if (handler.ErrorCodes != null && handler.ErrorCodes.Count > 0)
                        ShowPasswordError(37, null, handler.ErrorCodes.Select(c => (PasswordHelper.PasswordErrorCode)c).ToList());
                    else if (handler.StatusCode == HttpStatusCode.BadRequest || handler.StatusCode == HttpStatusCode.Unauthorized)
                        ShowPasswordError(36, handler.Message, null);
                    else
                        handler.HandleException(this, ex);
                    // Every failure path returns here, so SignIn runs only after a successful
                    // change.
                    return;
                }

                // Signing in with the new password goes through the same error handling, which may
                // open another follow-up screen.
                await SignIn(username, newPassword.Text);
            };

            App.EventRepository.SaveEventAsync(new EventTracker
            {
                datetime = DateTime.UtcNow,
                Online = true,
                PageId = (int)EventTracker.MobilePageId.ChangePassword,
                TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.PageView
            });
        }

        /// <summary>
        /// At each call one of message and errorCodes is null: dialog 36 takes the message and
        /// dialog 37 takes the codes.
        /// </summary>
        private void ShowPasswordError(int dialogId, string message, List<PasswordHelper.PasswordErrorCode> errorCodes)
        {
            new DialogFragmentHelper(this)
            {
                DialogID = dialogId,
                ChangePasswordErrorMessage = message,
                ChangePasswordErrorCodes = errorCodes
            }.Show(SupportFragmentManager, null);
        }
    }
}
