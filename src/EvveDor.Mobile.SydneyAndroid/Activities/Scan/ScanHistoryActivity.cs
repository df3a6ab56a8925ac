/*
 * Shows scan results passed as JSON in the ScanResults intent extra, in a RecyclerView with a
 * scroll listener that receives both this activity and the adapter. When the IsMultiScan extra is
 * true, the title reads Scan Results, the header text is hidden and the adapter gets the same
 * flag. DisplayProductSummaryAction defaults to true and is kept in a public property that this
 * class does not read.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveDor.Mobile.Models.Scan;
using EvveDor.Mobile.SydneyAndroid.Adapters.Scan;
using EvveDor.Mobile.SydneyAndroid.Listeners;
using Newtonsoft.Json;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Scan
{
    /// <summary>
    /// The older scan history list: date sections with a sticky date header above the list.
    /// </summary>
    [Activity(
               Label = "Scan History",
               Theme = "@style/CustomActionBarTheme",
               ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
               )]
    public class ScanHistoryActivity : BaseActivity
    {
        public bool displayProductSummaryAction { get; set; }
        public bool isMultiScan { get; set; }
        public TextView ScanResultHeaderText { get; set; }

        RecyclerView ScanHistoryRecycler { get; set; }
        ScanHistoryAdapter ScanHistoryAdapter { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ScanhistoryView);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            isMultiScan = Intent.GetBooleanExtra("IsMultiScan", false);
            // A missing extra means true.
            displayProductSummaryAction = Intent.GetBooleanExtra("DisplayProductSummaryAction", true);
            SupportActionBar.Title = isMultiScan ? "Scan Results" : "Scan History";

            var results = Intent.GetStringExtra("ScanResults");
            // A missing or empty extra gives an empty list rather than null, so the adapter always
            // receives a list.
            var scanResults = string.IsNullOrEmpty(results) ? new List<ScanResult>() : JsonConvert.DeserializeObject<List<ScanResult>>(results);

            ScanResultHeaderText = FindViewById<TextView>(Resource.Id.scanResultHeader);
            // The header is shown only outside multi-scan mode.
            ScanResultHeaderText.Visibility = isMultiScan ? ViewStates.Gone : ViewStates.Visible;

            ScanHistoryAdapter = new ScanHistoryAdapter(this, scanResults, isMultiScan);
            ScanHistoryRecycler = FindViewById<RecyclerView>(Resource.Id.scanHistoryRecycler);
            ScanHistoryRecycler.SetLayoutManager(new LinearLayoutManager(this));
            ScanHistoryRecycler.SetAdapter(ScanHistoryAdapter);
            // The listener gets this activity, whose ScanResultHeaderText is public, along with
            // the adapter.
            ScanHistoryRecycler.AddOnScrollListener(new ScanRecyclerListener(this, ScanHistoryAdapter));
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
    }
}
