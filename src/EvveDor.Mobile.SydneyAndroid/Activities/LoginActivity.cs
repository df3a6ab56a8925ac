using System;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using EvveDor.Mobile.Models;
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
            var username = Username.Text?.Trim();
            var password = Password.Text;

            if (CurrentFocus != null)
            {
                var imm = (InputMethodManager)GetSystemService(InputMethodService);
                imm?.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
            }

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

            ShowProgressbar(true, "", "Logging In...");
            MyUserService = new UserService();

            try
            {
                if (!string.IsNullOrEmpty(DomainName))
                {
                    await MyUserService.SetEnvironmentAndDomain(DomainName);
                }

                var token = await MyUserService.ValidateUser(username, password);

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
                var intent = new Intent(this, typeof(NavigationDrawerActivity));
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivity(intent);
                Finish();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false);
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
                ShowProgressbar(false);
                Toast.MakeText(this, "Something went wrong. Please try again.", ToastLength.Long).Show();
            }
        }
    }
}
