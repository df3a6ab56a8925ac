/*
 * Plain data shapes used across the app. Search results, suggestions, server errors, usage events
 * and feedback carry Newtonsoft.Json attributes, so under the default contract resolver their
 * property names, snake_case where written that way, become the JSON keys. EventTracker is instead
 * a sqlite-net table row that stores page and event ids as plain ints, with nested enums supplying
 * named values to cast. RevisionDateModal and SingleItemModal hold an id, a description and a
 * selected flag for pick lists.
 */
using System.Collections.Generic;
using System;
using EvveDor.Mobile.Interfaces;
using Newtonsoft.Json;
using SQLite;

namespace EvveDor.Mobile.Models
{
    /// <summary>
    /// Pick-list entry whose constructor sets all three properties. Selected is a plain settable
    /// flag, so nothing in this class keeps only one entry selected across a list.
    /// </summary>
    public class RevisionDateModal
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public bool Selected { get; set; }
        /// <summary>
        /// Explicit values start at 1, so this enum's default value of 0 has no name.
        /// </summary>
        public enum RevisionDateModalOwner
        {
            Ebinder = 1,
            EvveDorSearch = 2
        }
        public RevisionDateModal(int id, string description, bool selected)
        {
            Id = id;
            Description = description;
            Selected = selected;
        }
    }

    #region Search
    [JsonObject]
    public class BaseSearchParameters
    {
        /// <summary>
        /// JsonProperty is given no name, so under the default contract resolver the JSON key is
        /// SearchTerm, exactly as written.
        /// </summary>
        [JsonProperty]
        public string SearchTerm { get; set; }
    }

    /// <summary>
    /// Generic wrapper for a set of results. total_result_count is set independently of results, so
    /// nothing here makes it equal results.Count.
    /// </summary>
    [JsonObject]
    public class SearchResults<T> : ISearchResults<T>
    {
        [JsonProperty]
        public IList<T> results { get; set; }
        [JsonProperty]
        public int total_result_count { get; set; }
    }

    [JsonObject]
    public class SearchSuggestion
    {
        /// <summary>
        /// A long, so suggestion ids above int.MaxValue still deserialize.
        /// </summary>
        [JsonProperty]
        public long id { get; set; }
        [JsonProperty]
        public string text { get; set; }
    }
    #endregion
    public class SingleItemModal
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public bool Selected { get; set; }
        /// <summary>
        /// Neither nested enum has a zero member, so a field of either type left at its default
        /// holds 0, which matches no named value.
        /// </summary>
        public enum SingleItemModalType
        {
            SortBy =1,
            RevisionDate=2,
            RegulatoryFormat=3,
        }
        public enum SingleItemModalOwner
        {
            Ebinder = 1,
            EvveDorSearch = 2
        }
        public SingleItemModal(int id, string description, bool selected)
        {
            Id = id;
            Description = description;
            Selected = selected;
        }
    }

    #region Error
    /// <summary>
    /// Holds the four string fields of an error payload. Each property takes its JSON key from its
    /// own name, so renaming a property changes which key it binds to.
    /// </summary>
    [JsonObject]
    public class Error
    {
        [JsonProperty]
        public string ExceptionMessage { get; set; }

        [JsonProperty]
        public string ExceptionType { get; set; }

        [JsonProperty]
        public string Message { get; set; }

        [JsonProperty]
        public string StackTrace { get; set; }
    }
    #endregion
    #region Events

    /// <summary>
    /// One usage event ready for serializing. The strings are compile-time consts, so other
    /// assemblies that use them keep the old text until they are rebuilt. Some share text, such as
    /// Scan and ScanCategory or ManualBarcodeSearch and ManualBarcodeSearchCategory, and cannot be
    /// told apart once written out.
    /// </summary>
    [JsonObject]
    public class Event
    {
        public const string AndroidUserAgent = "eBinder App/";
        public const string iOSUserAgent = "eBinder App/";

        public const string Scan = "Scan";
        public const string Search = "Barcode Search";
        public const string ContainerView = "Container Details";
        public const string EditContainer = "Edit Container";
        public const string CloneContainer = "Clone Container";
        public const string AddContainer = "Add Container";
        public const string MoveContainer = "Move Container";
        public const string DeleteContainer = "Delete Container";
        public const string ContainerManagement = "ContainerManagement";
        public const string ScanHistory = "Scan History";
        public const string Change = "Change";
        public const string Screen = "ScreenAction";


        public const string LoginCategory = "Login";
        public const string LocalNotificationCategory = "Local Notifications";
        public const string ManualBarcodeSearchCategory = "Manual Barcode Search";
        public const string eBinderCategory = "eBinder";
        public const string ApplicationCategory = "Application";
        public const string ContainerManagementCategory = "ContainerManagement";
        public const string ScanCategory = "Scan";
        public const string NavigationMenuCategory = "Navigation Menu";
        public const string Click = "Click";
        public const string MultiScan = "Multi Scan";
        public const string SingleScan = "Single Scan";


        public const string ManualBarcodeSearch = "Manual Barcode Search";

        public const string LocalNotificationEnabled = "Local Notifications enabled";
        public const string LocalNotificationDisabled = "Local Notifications disabled ";
        public const string LocalNotificationTapped = "Local Notifications tapped";
        public const string LocalNotificationDismissed = "Local Notifications dismissed";
        public const string URLShared = "URL shared";
        public const string View = "View";
        public const string CardClickAction = "Card Click Action";
        public const string SelectAll = "Select All";
        public const string DeSelectAll = "Deselect All";
        public const string URLSharedEmail = "URL Shared Email";
        public const string URLSharedSMS = "URL Shared SMS";
        public const string URLSharedClipBoard = "URL Shared Clipboard";
        public const string URLSharedOther = "URL Shared Other";

        public const string PageView = "Page View";

        /// <summary>
        /// Only None, Ebinder and Settings have explicit values. Later members count up from 2, so
        /// Help is 3 and PrintingSDS is 27, and inserting a member in the middle renumbers
        /// everything after it.
        /// </summary>
        public enum MobilePageId
        {
            None = 0,
            Ebinder = 1,
            Settings = 2,
            Help,
            Feedback,
            Productsummary,
            Viewpdf,
            Inventory,
            Containers,
            ContainerDetails,
            AddContainer,
            EditContainer,
            CloneContainer,
            MoveContainer,
            ScanScreen,
            Manualbarcodesearch,
            ScanHistory,
            LoginUsernamePassword,
            LoginCompanyLink,
            LoginCompanyLinkQRCode,
            ChangePassword,
            ForgotPassword,
            SubscriptionAgreement,
            PrivacyPolicy,
            Home,
            TermsOfUse,
            Tutorials,
            PrintingSDS
        }
        /// <summary>
        /// Values are explicit and sparse (0, 3, 4, 7, 8), so casting any other int, such as 5,
        /// gives an unnamed value.
        /// </summary>
        public enum ApplicationType
        {
            Unknown = 0,
            OfflineMobileAppiOS = 3,
            OfflineMobileAppAndroid = 4,
            eBinderMobileAppiOS = 7,
            eBinderMobileAppAndroid = 8
        }

        [JsonProperty]
        public string action { get; set; }

        [JsonProperty]
        public string category { get; set; }

        [JsonProperty]
        public DateTime datetime { get; set; }

        [JsonProperty]
        public string label { get; set; }

        /// <summary>
        /// Nullable, so an event can carry no number. Under Newtonsoft's default settings a null is
        /// written as JSON null.
        /// </summary>
        [JsonProperty]
        public int? value { get; set; }

        /// <summary>
        /// Stored as an int rather than MobilePageId, so a page is set by casting; for example,
        /// (int)MobilePageId.Home gives 24.
        /// </summary>
        [JsonProperty]
        public int page_id { get; set; }

        [JsonProperty]
        public bool online { get; set; }

        [JsonProperty]
        public int tracking_event_id { get; set; }
    }

    /// <summary>
    /// Row type for a SQLite table of usage events. Its page, online and tracking id properties use
    /// PascalCase names where Event uses snake_case, so the two types do not share those property
    /// names.
    /// </summary>
    public class EventTracker
    {
        /// <summary>
        /// sqlite-net assigns Count on insert as the auto-incremented primary key. ID is a separate
        /// ordinary column with no key attribute, and the nested enum types below are not
        /// properties, so they are not columns.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Count { get; set; }
        public int ID { get; set; }
        public string action { get; set; }
        public string category { get; set; }
        public DateTime datetime { get; set; }
        public string label { get; set; }
        public int? value { get; set; }
        public int PageId { get; set; }
        public bool Online { get; set; }
        public int TrackingEventId { get; set; }
        /// <summary>
        /// Repeats Event.MobilePageId with the same numbers through PrintingSDS = 27, then runs
        /// from EvveDorSearch at 28 to SubmissionQuestion at 41. Collections is set to 43, so 42 is
        /// unused, and Domain ends the list at 47.
        /// </summary>
        public enum MobilePageId
        {
            None = 0,
            Ebinder = 1,
            Settings = 2,
            Help,
            Feedback,
            Productsummary,
            Viewpdf,
            Inventory,
            Containers,
            ContainerDetails,
            AddContainer,
            EditContainer,
            CloneContainer,
            MoveContainer,
            ScanScreen,
            Manualbarcodesearch,
            ScanHistory,
            LoginUsernamePassword,
            LoginCompanyLink,
            LoginCompanyLinkQRCode,
            ChangePassword,
            ForgotPassword,
            SubscriptionAgreement,
            PrivacyPolicy,
            Home,
            TermsOfUse,
            Tutorials,
            PrintingSDS,
            EvveDorSearch,
            Copyright,
            CopyrightDetails,
            GenerateLabels,
            PrintLabels,
            SelectLabelSize,
            SelectLabelDataField,
            SelectLabelPictograms,
            SelectOtherLabelInformation,
            SelectLabelPrintOptions,
            SelectLocation,
            SearchLocation,
            ContactInformation,
            SubmissionQuestion,
            Collections = 43,
            AddCollections,
            EditCollections,
            ContainersFilterScreen,
            Domain
        }
        /// <summary>
        /// Values count up from None = 0 in declaration order; for example, PageView is 13 and
        /// DomainValidated is 60. Adding a member anywhere but the end renumbers every member after
        /// it.
        /// </summary>
        public enum MobileUsageTrackingEventID
        {
            None = 0,
            Login,
            LocalNotificationEnabled,
            LocalNotifictionDisabled,
            LocalNotificationTapped,
            LocalNotificationDismissed,
            ManualBarcodeSearch,
            eBinderSelectAll,
            eBinderDeSelectAll,
            UrlSharedEmail,
            UrlSharedSMS,
            UrlSharedClipboard,
            UrlSharedOther,
            PageView,
            AddContainer,
            EditContainer,
            CloneContainer,
            ContainerDetails,
            MoveContainer,
            DeleteContainer,
            SingleScanUPC,
            SingleScan128,
            SingleScanQRCode,
            MultiScanUPC,
            MultiScanCode128,
            MultiScanQRCode,
            Logout,
            NavMenuActivities,
            NavMenuSettings,
            NavMenuHelp,
            NavMenuFeedback,
            EvveDorSearchSDSDetailsViewed,
            ScanHistory,
            AddToEbinderButton,
            InYourEbinderIcon,
            SubmitButton,
            ContinueButton,
            SkipButton,
            TutorialOneSkipButton,
            TutorialTwoSkipButton,
            TutorialThreeSkipButton,
            TutorialFourSkipButton,
            TutorialFiveGetStartedButton,
            CollectionsTapped,
            FiltersTapped,
            ContainerSearch,
            ProductFilterApplied,
            LocationFilterApplied,
            SortOptionsApplied,
            ProductGroupFilterApplied,
            StatusFilterApplied,
            StartDateFilterApplied,
            EndDateFilterApplied,
            ExpirationDateFilterApplied,
            CancelButtonClicked,
            ImageTapped,
            AddPhoto,
            LeftSwipeActionStatusChanged,
            CollectionsEdited,
            LeftSwipeActionMoreTapped,
            DomainValidated
        }
    }
    #endregion
    #region Feedback

    /// <summary>
    /// Every field is a string except application_id, which is a plain int. Under default settings,
    /// null strings are written as JSON null.
    /// </summary>
    [JsonObject]
    public class Feedback
    {
        [JsonProperty]
        public string application_version { get; set; }

        [JsonProperty]
        public int application_id { get; set; }

        [JsonProperty]
        public string category { get; set; }

        [JsonProperty]
        public string device_type { get; set; }

        [JsonProperty]
        public string feedback { get; set; }

        [JsonProperty]
        public string os { get; set; }
    }
    #endregion
}
