/*
 * Moves a batch of containers, received as JSON in the intent, to a location and on a date the
 * user picks. SelectLocationsActivity sets the static SelectedLocation, and OnResume shows that
 * choice and enables the move button only once a location is chosen. The date picker limits the
 * date to today or earlier. One batch request carries every container, and after it succeeds
 * RefreshCaller sets a refresh flag on the calling screen according to ActivityCaller, then the
 * activity closes.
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
using Android.Widget;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using EvveDor.Mobile.Models.Containers;
using EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Collections;
using EvveDor.Mobile.SydneyAndroid.Activities.Locations;
using EvveDor.Mobile.SydneyAndroid.Fragments.ContainerManagement;
using Newtonsoft.Json;
using Container = EvveDor.Mobile.Models.Containers.Container;

namespace EvveDor.Mobile.SydneyAndroid.Activities.ContainerManagement.Containers
{
    using Locations = EvveDor.Mobile.Models.Locations;

    /// <summary>
    /// Moves the selected containers to another location on a move date (today or earlier).
    /// </summary>
    [Activity(Label = "Move Containers", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ContainerMoveActivity : BaseActivity
    {
        /// <summary>
        /// Sent as an int in the "ActivityCaller" extra. Only ContainerManagement and Collection
        /// lead to a refresh flag in RefreshCaller.
        /// </summary>
        public enum Caller
        {
            None,
            ContainerManagement,
            Collection,
            ScanHistory,
            BarcodeSearchResults,
            ContainerDetailsFragment
        }

        /// <summary>The location picked to move the containers to (set by the location picker).</summary>
        public static Locations SelectedLocation { get; set; }

        Caller ActivityCaller { get; set; }
        List<Container> SelectedContainers { get; set; } = new List<Container>();
        EditText LocationName { get; set; }
        EditText MoveDate { get; set; }
        Button MoveButton { get; set; }

        #region Initialize

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.ContainerMove);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", (int)Caller.None);
                // A missing extra becomes "[]", and JSON "null" deserializes to null, so both
                // cases leave an empty list.
                SelectedContainers = JsonConvert.DeserializeObject<List<Container>>(Intent.GetStringExtra("SelectedContainers") ?? "[]") ?? new List<Container>();
                // For example 3 containers give "Move 3 Containers", and an empty list gives "Move
                // 0 Containers".
                SupportActionBar.Title = SelectedContainers.Count == 1 ? "Move Container" : $"Move {SelectedContainers.Count} Containers";
                // SelectedLocation is static and shared, so it is reset here to keep a choice from
                // an earlier move from carrying over.
                SelectedLocation = null;

                LocationName = FindViewById<EditText>(Resource.Id.locationName);
                MoveDate = FindViewById<EditText>(Resource.Id.moveDate);
                MoveButton = FindViewById<Button>(Resource.Id.moveContainer);

                // Written in the current culture's short date format, which the DateTime.TryParse
                // calls below read back.
                MoveDate.Text = DateTime.Today.ToShortDateString();
                LocationName.Click += delegate { OpenSelectLocation(); };
                MoveDate.Click += delegate { ShowDatePicker(); };
                MoveButton.Click += delegate { MoveContainers(); };
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs after OnCreate and again on return from the location picker. The null check covers
        /// an OnCreate that failed before the views were found.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (LocationName != null)
            {
                LocationName.Text = SelectedLocation?.name ?? "";
                MoveButton.Enabled = SelectedLocation != null;
            }
        }

        #endregion

        private void OpenSelectLocation()
        {
            Intent intent = new Intent(this, typeof(SelectLocationsActivity));
            intent.PutExtra("ActivityCaller", (int)SelectLocationsActivity.Caller.MoveContainer);
            // The current choice is serialized, so the picker receives JSON "null" when nothing is
            // chosen yet.
            intent.PutExtra("SelectedLocation", JsonConvert.SerializeObject(SelectedLocation));
            StartActivity(intent);
        }

        private void ShowDatePicker()
        {
            // Falls back to today when the text does not parse. The month is passed minus one
            // because the Android picker counts months from zero.
            DateTime date = DateTime.TryParse(MoveDate.Text, out DateTime current) ? current : DateTime.Today;
            DatePickerDialog dialog = new DatePickerDialog(this, (sender, e) =>
            {
                // Clamps a later pick to today, on top of the picker's MaxDate limit.
                MoveDate.Text = (e.Date > DateTime.Today ? DateTime.Today : e.Date).ToShortDateString();
            }, date.Year, date.Month - 1, date.Day);
            // The limit is one millisecond before the next local midnight, so any moment of today
            // is allowed and tomorrow is not.
            dialog.DatePicker.MaxDate = new DateTimeOffset(DateTime.Today.AddDays(1).AddMilliseconds(-1)).ToUnixTimeMilliseconds();
            dialog.Show();
        }

        private async void MoveContainers()
        {
            // Zero containers also get the location message.
            if (SelectedLocation == null || SelectedContainers.Count == 0)
            {
                Toast.MakeText(this, "Please select a location.", ToastLength.Short).Show();
                return;
            }

            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            try
            {
                ShowProgressbar(true, "", "Moving");

                // Sends all containers in one request as pairs of id and document id. A date that
                // does not parse falls back to today.
                await ApplicationStart.ContainerManager.MoveContainerBatch(new MoveContainerHelper
                {
                    container_document_ids = SelectedContainers.Select(x => (x.id, x.document_id)).ToList(),
                    ebinder_location_id = SelectedLocation.id,
                    move_date = DateTime.TryParse(MoveDate.Text, out DateTime moveDate) ? moveDate : DateTime.Today
                });

                // With no finally block, the progress bar is hidden separately in each branch.
                // RefreshCaller, the toast and Finish run only after the request succeeds.
                ShowProgressbar(false, "", "Moving");
                RefreshCaller();
                Toast.MakeText(this, SelectedContainers.Count == 1 ? "Container moved." : $"{SelectedContainers.Count} containers moved.", ToastLength.Short).Show();
                Finish();
            }
            catch (WebException ex)
            {
                ShowProgressbar(false, "", "Moving");
                ExceptionHandler exceptionHandler = new ExceptionHandler();
                exceptionHandler.HandleException(this, ex, null);
            }
            catch (Exception)
            {
                ShowProgressbar(false, "", "Moving");
            }
        }

        /// <summary>
        /// Sets a static RequireRefresh flag on the calling screen. Other callers get no flag.
        /// </summary>
        private void RefreshCaller()
        {
            switch (ActivityCaller)
            {
                case Caller.ContainerManagement:
                    ContainerManagementFragment.RequireRefresh = true;
                    break;
                case Caller.Collection:
                    CollectionActivity.RequireRefresh = true;
                    break;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The action bar's up arrow closes the screen without moving anything.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
