/*
 * Signs a user in with a single Company Link, which is either typed into a field or read from a QR
 * code when the starting intent sets the QRCode extra. The field is prefilled with the last link
 * that worked. OnCreate wires the button to Login and records a page view whose page id depends on
 * that extra. It starts the scanner last, after the field exists, because a scan result both fills
 * the field and calls Login. Login checks connectivity and a non-empty trimmed link, then asks
 * UserService to validate it; on success it stores the link, saves the returned credentials,
 * records a login event and replaces the task with the sign-in activity.
 */
using System;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.WebServices;
using ZXing.Mobile;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Login
{
    /// <summary>
    /// Sign-in through a Company Link: the link typed in, or read from its QR code (extra "QRCode").
    /// </summary>
    [Activity(Label = "Company Link", ParentActivity = typeof(HomeActivity), Theme = "@style/CustomActionBarTheme")]
    public class CompanyLinkActivity : BaseActivity
    {
        /// <summary>
        /// Intent extra key. A true value makes OnCreate open the QR scanner straight away and tags
        /// the page view as the QR variant.
        /// </summary>
        public const string ExtraQRCode = "QRCode";
        /// <summary>
        /// Default shared preferences key for the last Company Link that validated. It is written
        /// only after a successful Login, so a rejected link never replaces it.
        /// </summary>
        const string PrefCompanyLink = "CompanyLink";

        private EditText CompanyLinkUrl { get; set; }
        private MobileBarcodeScanner scanner;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Phones and seven-inch tablets are locked to portrait; every other screen type keeps
            // the system orientation.
            if (DeviceScreenType.ScreenType == "Phone" || DeviceScreenType.ScreenType == "SevenInchTablet")
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SetContentView(Resource.Layout.LoginURL);

            CompanyLinkUrl = FindViewById<EditText>(Resource.Id.loginURL);
            // Prefills the field with the stored link, or an empty string the first time.
            CompanyLinkUrl.Text = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(this).GetString(PrefCompanyLink, "");

            // The typed text is passed as is; Login trims it, so a link of only spaces is reported
            // as empty.
            FindViewById<Button>(Resource.Id.loginBtn).Click += async (sender, e) => await Login(CompanyLinkUrl.Text);
            FindViewById<View>(Resource.Id.whatsCompanyLink).Click += (sender, e) =>
            {
                new DialogFragmentHelper(this) { DialogID = 14 }.Show(SupportFragmentManager, null);
            };

            // Read once here: it chooses the page id for the event below and decides whether
            // scanning starts.
            bool qrCode = Intent.GetBooleanExtra(ExtraQRCode, false);
            App.EventRepository.SaveEventAsync(new EventTracker
            {
                datetime = DateTime.UtcNow,
                Online = CheckNetworkConnectivity(),
                PageId = (int)(qrCode ? EventTracker.MobilePageId.LoginCompanyLinkQRCode : EventTracker.MobilePageId.LoginCompanyLink),
                TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.PageView
            });

            // Scanning starts only after the content view and field are set, since a result writes
            // into CompanyLinkUrl.
            if (qrCode)
                ScanQRCode();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Finish runs for every menu item, Up included, before the base handler.
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Reads one QR code: its text is the Company Link.
        /// </summary>
        private void ScanQRCode()
        {
            MobileBarcodeScanner.Initialize(Application);
            scanner = new MobileBarcodeScanner();
            var options = new MobileBarcodeScanningOptions();
            // Restricting the formats to QR_CODE keeps other barcode types from producing a
            // result.
            options.PossibleFormats.Add(ZXing.BarcodeFormat.QR_CODE);

            scanner.ScanContinuously(options, result =>
            {
                // Cancelling in the first callback turns the continuous scan into a single read.
                scanner.Cancel();
                RunOnUiThread(async () =>
                {
                    // A null or empty read shows a dialog instead of signing in, and the field
                    // keeps its previous text.
                    if (result == null || string.IsNullOrEmpty(result.Text))
                    {
                        new DialogFragmentHelper(this) { DialogID = 28 }.Show(SupportFragmentManager, null);
                        return;
                    }

                    // The scanned text goes into the field before Login, so the tried link stays
                    // visible if the sign-in fails.
                    CompanyLinkUrl.Text = result.Text;
                    await Login(result.Text);
                });
            });
        }

        private async System.Threading.Tasks.Task Login(string companyLink)
        {
            // After trimming, "  " becomes empty and fails the check below; null stays null and
            // fails it too.
            companyLink = companyLink?.Trim();

            // Connectivity is checked before the empty-link check, so an offline user sees the
            // connection toast even with an empty field.
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "A data connection is required to log in. Please connect your device to continue.", ToastLength.Long).Show();
                return;
            }

            if (string.IsNullOrEmpty(companyLink))
            {
                Toast.MakeText(this, "Company Link cannot be empty.", ToastLength.Long).Show();
                return;
            }

            ShowProgressbar(true, "", "Logging In...");
            // A new UserService is created for each attempt; its CurrentUser is read after
            // validation to save the auth properties.
            MyUserService = new UserService();

            try
            {
                // The Company Link is the only credential here; username and password are empty
                // strings.
                var token = await MyUserService.ValidateUser("", "", companyLink, companyLink);

                // A non-empty Message on the token is a refusal, and neither the stored link nor
                // the credentials change.
                if (!string.IsNullOrEmpty(token.Message))
                {
                    ShowProgressbar(false);
                    Toast.MakeText(this, token.Message, ToastLength.Long).Show();
                    return;
                }

                AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(this).Edit().PutString(PrefCompanyLink, companyLink).Commit();
                SaveAuthProperties(token.api_id, token.api_key, token.CUID, MyUserService.CurrentUser, true);

                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = true,
                    PageId = (int)EventTracker.MobilePageId.LoginCompanyLink,
                    TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.Login
                });

                ShowProgressbar(false);
                var intent = new Intent(this, GetSignInActivity());
                // ClearTask with NewTask empties the back stack, so Back from the next screen does
                // not return to sign-in.
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivity(intent);
                Finish();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false);
                // WebExceptions go to ExceptionHandler; any other exception gets the generic toast
                // below.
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
