/*
 * Lists the labels the user can print for one document. OnCreate reads the document id and starts
 * LoadLabels, which is async void, so OnCreate returns before the list fills. Loading refreshes
 * the user's role and puts the GHS container row first. It then adds each user label left unhidden
 * after the permission filter, with readable size text. Row clicks go to the adapter's handler,
 * and a page-view event is saved once the list is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.Helpers;
using EvveDor.Mobile.Models.Documents.Labels.Helpers.Ghs;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Labels;
using EvveDor.Mobile.SydneyAndroid.Helpers;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels
{
    /// <summary>
    /// The label types that can be printed for a document: the GHS container label and the company's user labels.
    /// </summary>
    [Activity(
               Label = "Generate Labels",
               Theme = "@style/CustomActionBarTheme",
               ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
               )]
    public class GenerateLabelsActivity : BaseLabelActivity
    {
        /// <summary>
        /// SelectedLabelActivity also uses this name as its title for any label that is not a user
        /// label.
        /// </summary>
        public const string GhsContainerLabelName = "GHS Container";

        public int DocumentId { get; set; }

        ListView LabelList { get; set; }
        GenerateLabelsAdapter GenerateLabelsAdapter { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.GenerateLabels);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            SupportActionBar.Title = "Generate Labels";

            // This key is spelled "documentID", unlike the lower-case "documentid" that the label
            // settings screen reads.
            DocumentId = Intent.GetIntExtra("documentID", 0);
            LabelList = FindViewById<ListView>(Resource.Id.labelList);

            LoadLabels();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        async void LoadLabels()
        {
            try
            {
                // Offline, the screen stays empty with a toast. No progress bar has been shown
                // yet, so none needs hiding.
                if (!CheckNetworkConnectivity())
                {
                    Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Long).Show();
                    return;
                }

                ShowProgressbar(true, "", "Loading...");

                // This is awaited before the filter below, which reads
                // CurrentUser.UserRole.permissions.
                await UpdateUserRole();

                var rows = new List<GenerateLabelsItem>
                {
                    new GenerateLabelsItem
                    {
                        // The GHS container row is added whatever user labels exist, so the list
                        // always has at least this one row.
                        CellLabelType = LabelEnums.CellLabelType.GHSContainer,
                        LabelName = GhsContainerLabelName
                    }
                };

                var userLabels = await ApplicationStart.LabelsFactoryManager.GetUserLabels();
                if (userLabels != null)
                {
                    // The filter runs on the same list before the loop, and the loop skips every
                    // label whose hidden flag is set.
                    new UserDefinedLabelHelper(userLabels).FilterUserDefinedLabels(CurrentUser.UserRole.permissions);

                    var sizeHelper = new LabelSizeHelper();
                    foreach (var label in userLabels.Where(x => !x.hidden))
                    {
                        // When the helper has no text for a size, the raw value is shown instead.
                        // For example, a size of 7 with no text shows "7".
                        var sizeText = sizeHelper.GetSizeText(label.size);
                        rows.Add(new GenerateLabelsItem
                        {
                            CellLabelType = LabelEnums.CellLabelType.UserLabel,
                            LabelId = label.id,
                            LabelName = label.name,
                            LabelDescription = label.description,
                            LabelSize = string.IsNullOrEmpty(sizeText) ? label.size.ToString() : sizeText,
                            UserLabel = label
                        });
                    }
                }

                GenerateLabelsAdapter = new GenerateLabelsAdapter(this, rows);
                LabelList.Adapter = GenerateLabelsAdapter;
                LabelList.ItemClick += GenerateLabelsAdapter.OnListItemClick;

                // The save is not awaited, so the screen does not wait for it.
                App.EventRepository.SaveEventAsync(new EventTracker
                {
                    datetime = DateTime.UtcNow,
                    Online = CheckNetworkConnectivity(),
                    PageId = (int)EventTracker.MobilePageId.GenerateLabels,
                    TrackingEventId = (int)EventTracker.MobileUsageTrackingEventID.PageView
                });

                // There is no finally, so each path hides the progress bar itself: here on success
                // and in each catch below.
                ShowProgressbar(false, "", "Loading...");
            }
            catch (WebException ex)
            {
                // A WebException goes to the shared handler. Any other exception ends loading with
                // no message.
                ShowProgressbar(false, "", "Loading...");
                new ExceptionHandler().HandleException(this, ex);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Loading...");
            }
        }
    }
}
