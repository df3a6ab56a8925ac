/*
 * Hosts a multi-step GHS label wizard whose pages are fragments swapped into one container.
 * OnCreate clears the static IsActive flags of the six page fragments, then opens the page
 * numbered by the "GhsLabelItem" intent extra through LoadFragment. LoadFragment is public, and
 * each page receives this activity when it is created. Leaving by the back key, a menu item or
 * OnStop passes a pending RequireRefresh on to SelectedLabelActivity.requireRefresh and clears it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels.GhsContainer
{
    [Activity(
               Label = "Title",
               Theme = "@style/CustomActionBarTheme",
               ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
               )]
    public class GhsContainerActivity : BaseLabelActivity
    {
        /// <summary>
        /// When this is true on leaving, ResetSelections sets SelectedLabelActivity.requireRefresh
        /// once and then clears it.
        /// </summary>
        public bool RequireRefresh { get; set; }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Only Back is intercepted, and other keys keep their default handling. Back is
            // consumed here and finishes the whole activity.
            if (keyCode != Keycode.Back)
                return base.OnKeyDown(keyCode, e);
            ResetSelections();
            Finish();
            return true;
        }

        /// <summary>
        /// Any menu item, not only the up arrow, resets and finishes before the base handler runs.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            ResetSelections();
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SelectLabelSizeFragment.IsActive = false;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.ghsfragmentcontainer);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);

                // a new wizard: no page of an earlier one is on the back stack
                SelectLabelSizeFragment.IsActive = SelectGhsPictogramsFragment.IsActive = NoGhsPictogramsFragment.IsActive = false;
                SelectDataFieldsFragment.IsActive = OtherLabelInformationFragment.IsActive = PrintOptionsFragment.IsActive = false;

                // A missing extra gives 0, which opens the label size page.
                var menuNumber = Intent.GetIntExtra("GhsLabelItem", 0);
                LoadFragment(menuNumber);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Positions 0 to 5 choose the page and its title. Any other value leaves a plain empty
        /// Fragment with an empty title.
        /// </summary>
        public void LoadFragment(int position, string fragmentMessage = "")
        {
            const string menu_number = "menu_number";
            AndroidX.Fragment.App.Fragment fragment = new AndroidX.Fragment.App.Fragment();
            string title = "";
            switch (position)
            {
                case 0:
                    title = "Select Label Size";
                    fragment = SelectLabelSizeFragment.NewInstance(this);
                    break;
                case 1:
                    title = "Select GHS Pictograms";
                    fragment = SelectGhsPictogramsFragment.NewInstance(this);
                    break;
                case 2:
                    title = "Select GHS Pictograms";
                    // For example, an empty fragmentMessage falls back to the "alertMessage"
                    // intent extra.
                    var message = string.IsNullOrEmpty(fragmentMessage) ? Intent.GetStringExtra("alertMessage") : fragmentMessage;
                    fragment = NoGhsPictogramsFragment.NewInstance(this, message);
                    break;
                case 3:
                    title = "Select Data Field";
                    fragment = SelectDataFieldsFragment.NewInstance(this);
                    break;
                case 4:
                    title = "Other Label Information";
                    fragment = OtherLabelInformationFragment.NewInstance(this);
                    break;
                case 5:
                    title = "Print Options";
                    fragment = PrintOptionsFragment.NewInstance(this);
                    break;
            }

            // The page is built before this check. When offline, it is never shown, and the title
            // and back stack stay unchanged.
            if (!CheckNetworkConnectivity())
            {
                Toast.MakeText(this, "This option is not available while you are offline.", ToastLength.Short).Show();
                return;
            }

            var bundle = new Bundle();
            // The page number goes into the fragment's arguments under "menu_number".
            bundle.PutInt(menu_number, position);

            // Insert the fragment by replacing any existing fragment
            fragment.Arguments = bundle;
            // AddToBackStack keeps each replaced page on the fragment back stack.
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.container, fragment).AddToBackStack(null).Commit();
            SupportActionBar.Title = title;
        }

        private void ResetSelections()
        {
            // The flag is forwarded only while set, so a second call does nothing.
            if (RequireRefresh)
            {
                SelectedLabelActivity.requireRefresh = true;
                RequireRefresh = false;
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            // OnStop also runs when another activity covers this one, so the refresh flag is
            // passed on then as well.
            ResetSelections();
            RequireRefresh = false;
        }
    }
}
