/*
 * Collects a domain name and validates it before sign-in. Pressing Done on the keyboard or tapping
 * Next runs the shared Next method, which checks connectivity, calls UserService.ValidateDomain,
 * and then opens LoginActivity with a DomainName extra or opens the returned SSO redirect address.
 * The second button goes to LoginActivity without validating anything. OnCreate must inflate the
 * layout before the views are looked up and their handlers attached.
 */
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
using EventArgs = System.EventArgs;

namespace EvveDor.Mobile.SydneyAndroid.Activities
{
    [Activity(Label = "PrineVan Domain", ParentActivity = typeof(HomeActivity), Theme = "@style/CustomActionBarTheme", NoHistory = false)]
    public class DomainActivity : BaseActivity, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// Read from the "subscriptionagreementmessage" intent extra in OnCreate and shown once as
        /// a toast when it is not empty.
        /// </summary>
        private string SubscriptionAgreementErrorMessage { get; set; }
        EditText DomainnameTxt { get; set; }
        Button NextButton { get; set; }
        Button NoDomainButton { get; set; }

        /// <summary>
        /// Raised by DomainnameTxt. Only the Done action starts validation; setting Handled to
        /// false leaves the event unconsumed for further processing.
        /// </summary>
        private async void HandleEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;

            if (e.ActionId == ImeAction.Done)
            {
                await Next();
            }
        }

        /// <summary>
        /// Listener callback that takes no action and returns true, reporting every editor action
        /// as consumed.
        /// </summary>
        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {

            return true;
        }

        /// <summary>
        /// Every menu item, the Up arrow included, closes this activity, so the user returns to the
        /// screen beneath it in the back stack.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The order is: hide the keyboard, require a network connection, reject an empty domain,
        /// then validate against the service. Each early exit shows a toast and starts no service
        /// call.
        /// </summary>
        private async System.Threading.Tasks.Task Next()
        {
            var domain = DomainnameTxt.Text;

            var imm = (InputMethodManager)GetSystemService(InputMethodService);
            // The null-conditional skips hiding the keyboard when the system service lookup
            // returns null.
            imm?.HideSoftInputFromWindow(DomainnameTxt.WindowToken, HideSoftInputFlags.NotAlways);

            if (!(CheckNetworkConnectivity()))
            {
                Toast
                    .MakeText(this,
                        "A data connection is required to configure the application and save documents to your device for offline use. Please connect your device to continue", ToastLength.Long)?.Show();
                return;
            }

            if (string.IsNullOrEmpty(domain))
            {
                Toast.MakeText(this, "Username and Password Fields cannot be empty.", ToastLength.Long)?.Show();
                return;
            }

            // Replaces the base class's MyUserService with a new instance on each attempt.
            MyUserService = new UserService();
            ShowProgressbar(true, "", "Validating Domain");

            try
            {
                var response = await MyUserService.ValidateDomain(domain);

                // A response whose Domain is empty counts as a failed validation. The progress
                // indicator is hidden before each exit so it does not stay on screen.
                if (string.IsNullOrEmpty(response.Domain))
                {
                    ShowProgressbar(false, "", "Loading...");
                    Toast.MakeText(this, "Domain failed to validate. Please check your connection.", ToastLength.Long)?.Show();
                    return;
                }

                ShowProgressbar(false, "", "Loading...");


                // With no SsoRedirect, the user goes to the normal login screen with the entered
                // domain. Otherwise the redirect string is parsed as a URI and handed to whichever
                // app handles ActionView for it.
                if (string.IsNullOrEmpty(response.SsoRedirect))
                {
                    Intent intent = new Intent(this, typeof(LoginActivity));
                    intent.PutExtra("DomainName", domain);
                    this.StartActivity(intent);
                }
                else
                {
                    Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(response.SsoRedirect));
                    this.StartActivity(intent);
                }
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Loading...");
                // Saves the current MyEnvironment value before passing the exception to
                // ExceptionHandler with this activity as context.
                SaveEnvironment(MyEnvironment.Environment);
                new ExceptionHandler().HandleException(this, ex, null, null, null, null);
            }
            catch (Exception)
            {
                // Any other failure only hides the progress indicator and shows the user nothing.
                ShowProgressbar(false, "", "Loading...");
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                // Phones and seven-inch tablets are locked to portrait, while other screen types
                // keep rotating.
                if (DeviceScreenType.ScreenType == "Phone" || DeviceScreenType.ScreenType == "SevenInchTablet")
                {
                    RequestedOrientation = ScreenOrientation.Portrait;
                }

                SubscriptionAgreementErrorMessage = Intent?.GetStringExtra("subscriptionagreementmessage");

                if (!string.IsNullOrEmpty(SubscriptionAgreementErrorMessage))
                {
                    Toast.MakeText(this, SubscriptionAgreementErrorMessage, ToastLength.Long)?.Show();
                }

                // The layout has to be set before FindViewById, otherwise the lookups below return
                // null.
                SetContentView(Resource.Layout.DomainLogin);

                DomainnameTxt = FindViewById<EditText>(Resource.Id.domainNameTxt);
                NextButton = FindViewById<Button>(Resource.Id.nextButton);
                NoDomainButton = FindViewById<Button>(Resource.Id.noDomainButton);

                if (DomainnameTxt != null)
                {
                    DomainnameTxt.SetOnEditorActionListener(this);
                    DomainnameTxt.EditorAction += HandleEditorAction;
                    DomainnameTxt.RequestFocus();
                }

                if (NextButton != null)
                    NextButton.Click += async (sender, e) =>
                    {
                        // Taps with an empty domain are ignored here, so Next's empty-domain toast
                        // can only appear through the Done key.
                        if (!string.IsNullOrEmpty(DomainnameTxt.Text))
                        {
                            await Next();
                        }
                    };

                // Opens the login screen without a DomainName extra and without validating any
                // domain.
                if (NoDomainButton != null)
                    NoDomainButton.Click += (sender, e) =>
                    {
                        var intent = new Intent(this, typeof(LoginActivity));
                        StartActivity(intent);
                    };
            }
            catch (Exception)
            { }
        }
    }
}
