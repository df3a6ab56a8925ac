/*
 * Defines the help topic screens. An abstract base inflates the layout its subclass names, shows
 * Up in the action bar and closes on Up. Each small subclass supplies one layout, and its Activity
 * attribute's Label gives the screen title. Adding a topic means a new subclass with its own
 * layout and Label.
 */
using Android.App;
using Android.OS;
using Android.Views;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Help
{
    /// <summary>
    /// A help topic: a page of text and pictures; Up goes back to Help.
    /// </summary>
    public abstract class HelpTopicActivity : BaseActivity
    {
        /// <summary>
        /// This is read in OnCreate before anything else is set up, so a subclass must return a
        /// value that does not depend on state set later.
        /// </summary>
        protected abstract int TopicLayout { get; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The content view is set before the action bar is configured.
            SetContentView(TopicLayout);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Up closes the topic and returns to the screen beneath it. Every other item goes
                // to the base.
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }

    [Activity(Label = "Download Options", Theme = "@style/CustomActionBarTheme")]
    public class DownloadOptionsActivity : HelpTopicActivity
    {
        /// <summary>
        /// The Label on each subclass is the title of its screen.
        /// </summary>
        protected override int TopicLayout => Resource.Layout.HelpDownloadOptions;
    }

    /// <summary>
    /// Class names do not always match the topic. This one, titled "Learn the Menu", shows the
    /// storage help layout.
    /// </summary>
    [Activity(Label = "Learn the Menu", Theme = "@style/CustomActionBarTheme")]
    public class StorageActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpStorage;
    }

    [Activity(Label = "Viewing a Document", Theme = "@style/CustomActionBarTheme")]
    public class ViewingActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpViewSummary;
    }

    [Activity(Label = "Saving and Removing Documents", Theme = "@style/CustomActionBarTheme")]
    public class SavingRemovingDocActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpSaveRemoveDoc;
    }

    /// <summary>
    /// Despite its name, this is the "Registering a Container" topic, while
    /// SavingRemovingDocActivity above covers documents.
    /// </summary>
    [Activity(Label = "Registering a Container", Theme = "@style/CustomActionBarTheme")]
    public class SavingRemovingActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpSaveRemove;
    }

    [Activity(Label = "Searching Your eBinder", Theme = "@style/CustomActionBarTheme")]
    public class SearchingEbinderActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpSearchEbinder;
    }

    [Activity(Label = "Scanning to Search", Theme = "@style/CustomActionBarTheme")]
    public class ScanSearchActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpScanSearchBarcodes;
    }

    [Activity(Label = "Updating Inventory", Theme = "@style/CustomActionBarTheme")]
    public class ManagingContainersActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpManagingContainersNineZero;
    }

    [Activity(Label = "Sorting Your eBinder", Theme = "@style/CustomActionBarTheme")]
    public class SortingYourEbinder : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpSortEbinder;
    }

    [Activity(Label = "Searching for SDSs", Theme = "@style/CustomActionBarTheme")]
    public class SearchingSDSActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpEvveDorSearch;
    }

    [Activity(Label = "Sharing Documents", Theme = "@style/CustomActionBarTheme")]
    public class SharingDocumentsActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpSharingDocuments;
    }

    [Activity(Label = "Sharing a Document", Theme = "@style/CustomActionBarTheme")]
    public class SharingDocumentActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpSharingDocument;
    }

    [Activity(Label = "Viewing Inventory", Theme = "@style/CustomActionBarTheme")]
    public class HelpViewInventoryActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpViewInventory;
    }

    [Activity(Label = "Creating a Container", Theme = "@style/CustomActionBarTheme")]
    public class HelpCreateContainerActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpCreateContainer;
    }

    /// <summary>
    /// This is a separate class from GenerateLabelsActivity, which lists printable labels; this one
    /// only shows the help layout.
    /// </summary>
    [Activity(Label = "Generating Labels", Theme = "@style/CustomActionBarTheme")]
    public class GenerateLabelsTopicActivity : HelpTopicActivity
    {
        protected override int TopicLayout => Resource.Layout.HelpGenerateLabels;
    }
}
