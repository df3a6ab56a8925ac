/*
 * Lists physical states with check boxes. The data and the selections live in
 * ApplicationStart.PhysicalStatesHelperManager, not in this activity. OnCreate attaches the
 * adapter and asks the manager to initialize only when it has no items and the device is online.
 * OnResume redraws the list from whatever the manager holds at that moment. SetSelection passes a
 * chosen item on to the manager.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.SydneyAndroid.Adapters.PhysicalStates;

namespace EvveDor.Mobile.SydneyAndroid.Activities.PhysicalStates
{
    /// <summary>
    /// Physical states (gas, liquid, solid...) each with a check box; loads them from the server when
    /// they have not been loaded yet.
    /// </summary>
    [Activity(Label = "Physical States", Theme = "@style/CustomActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PhysicalStatesActivity : BaseActivity
    {
        ListView PhysicalStatesList { get; set; }
        PhysicalStatesAdapter PhysicalStatesAdapter { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.PhysicalStates);

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                PhysicalStatesList = FindViewById<ListView>(Resource.Id.physicalStatesList);
                PhysicalStatesAdapter = new PhysicalStatesAdapter(this);
                PhysicalStatesList.Adapter = PhysicalStatesAdapter;

                // A null item list means nothing has been loaded. When offline, no load is
                // attempted and the list stays empty.
                if (ApplicationStart.PhysicalStatesHelperManager.PhysicalStatesItems == null && CheckNetworkConnectivity())
                {
                    ApplicationStart.PhysicalStatesHelperManager.Initialize(null);
                }
            }
            catch (Exception) { }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Redraws the rows from the manager's current items, including any that arrived after
            // OnCreate.
            PhysicalStatesAdapter?.NotifyDataSetChanged();
        }

        public void SetSelection(PhysicalState item)
        {
            // The selection is stored in the shared manager, so it outlives this activity.
            ApplicationStart.PhysicalStatesHelperManager.SetSelected(item);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only Up closes the screen; other items go to the base handler.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
