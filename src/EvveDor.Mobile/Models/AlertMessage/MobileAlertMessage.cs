/*
 * Holds one alert message record for the mobile app: its text, the page it targets, a product
 * version range, an on/off flag and an optional date window, with no logic of its own.
 */
using System;

namespace EvveDor.Mobile.Models.AlertMessage
{
    public class MobileAlertMessage
    {
        public string product_version { get; set; }
        /// <summary>
        /// An unset page_id defaults to MobilePageId.None, since None is the enum's zero value.
        /// </summary>
        public MobilePageId page_id { get; set; }
        public int mobile_message_alert_id { get; set; }
        public int mobile_product_version_id { get; set; }
        public int employee_id { get; set; }
        /// <summary>
        /// The version bounds are plain strings, and nothing here parses or compares them.
        /// </summary>
        public string min__product_version { get; set; }
        public string max__product_version { get; set; }
        public string message_alert { get; set; }
        public bool status { get; set; }
        /// <summary>
        /// Both dates are nullable, so either end of the window can be absent.
        /// </summary>
        public DateTime? start_date { get; set; }
        public DateTime? end_date { get; set; }

        /// <summary>
        /// Each page has an explicit number, so reordering members keeps existing numeric values
        /// unchanged.
        /// </summary>
        public enum MobilePageId
        {
            None = 0,
            Ebinder = 1,
            Settings = 2,
            Help = 3,
            Feedback = 4,
            Productsummary = 5,
            Viewpdf = 6,
            Inventory = 7,
            Containers = 8,
            ContainerDetails = 9,
            AddContainer = 10,
            EditContainer = 11,
            CloneContainer = 12,
            MoveContainer = 13,
            ScanScreen = 14,
            Manualbarcodesearch = 15,
            ScanHistory = 16,
            LoginUsernamePassword = 17,
            LoginCompanyLink = 18,
            LoginCompanyLinkQRCode = 19,
            ChangePassword = 20,
            ForgotPassword = 21,
            SubscriptionAgreement = 22,
            PrivacyPolicy = 23,
            Home = 24,
            TermsOfUse = 25,
            Tutorials = 26,
            PrintingSDS = 27
        }
    }
}
