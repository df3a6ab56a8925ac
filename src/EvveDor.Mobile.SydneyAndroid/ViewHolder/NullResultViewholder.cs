/*
 * Shows the empty-result row of a list in one of two modes, chosen by the owner passed to the
 * constructor. The search mode shows a single tip layout; the other mode shows a
 * no-saved-documents message, a general tip layout and an offline tip. The constructor sets the
 * starting visibility. HideShowNullLayout then picks which messages apply from the activity's
 * online, offline-filter and manual-search flags. It also turns the search tip into a tappable
 * link that carries the current search bar text over to the search fragment.
 */
using AndroidX.RecyclerView.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Java.Lang;
using EvveDor.Mobile.Permissions.EvveDorSearch;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.Adapters;
using EvveDor.Mobile.SydneyAndroid.Fragments.EvveDorSearch;
using EvveDor.Mobile.SydneyAndroid.Helpers;
using static AndroidX.Core.Content.ContextCompat;

namespace EvveDor.Mobile.SydneyAndroid.ViewHolder
{
    public class NullResultViewholder : RecyclerView.ViewHolder
    {
        public enum HolderOwner
        {
            Ebinder = 1,
            EvveDorSearch = 2
        }

        private HolderOwner NullResultOwner { get; set; }

        public LinearLayout EvveDorSearchNullResultLayout { get; set; }

        public TextView NoSavedDocuments { get; set; }

        public TextView EvveDorSearchTip { get; set; }

        public LinearLayout NullResultLayout { get; set; }

        public TextView OfflineSearchTip { get; set; }

        public TextView SearchTipTwo { get; set; }

        public NullResultViewholder(View itemView, NavigationDrawerActivity context, HolderOwner owner, RecyclerView.Adapter adapter) : base(itemView)
        {
            OfflineSearchTip = itemView.FindViewById<TextView>(Resource.Id.evvedor_no_saved_search_tip2);
            SearchTipTwo = itemView.FindViewById<TextView>(Resource.Id.evvedor_no_saved_search_tip3);

            NoSavedDocuments = itemView.FindViewById<TextView>(Resource.Id.evvedor_no_saved_search_tip);
            NullResultLayout = itemView.FindViewById<LinearLayout>(Resource.Id.evvedor_no_saved_search_tip_layout);
            EvveDorSearchTip = itemView.FindViewById<TextView>(Resource.Id.evvedor_no_saved_search_tip_evvedor);
            EvveDorSearchNullResultLayout = itemView.FindViewById<LinearLayout>(Resource.Id.evvedor_no_saved_search_tip_evvedor_layout);

            NullResultOwner = owner;
            // Only the EvveDorSearch owner shows this layout; the general tip layout below gets
            // the opposite state, and the offline tip and no-saved message start hidden.
            EvveDorSearchNullResultLayout.Visibility = NullResultOwner == HolderOwner.EvveDorSearch ? ViewStates.Visible : ViewStates.Gone;

            OfflineSearchTip.Visibility = ViewStates.Gone;
            NoSavedDocuments.Visibility = ViewStates.Gone;
            NullResultLayout.Visibility = NullResultOwner == HolderOwner.EvveDorSearch ? ViewStates.Gone : ViewStates.Visible;
        }

        public void HideShowNullLayout(NavigationDrawerActivity context, RecyclerView.Adapter adapter)
        {
            // && binds tighter than ||, so the message shows when (not loaded online and no manual
            // search) or (no eBinder data, Saved filter on and no manual search). For example,
            // online with Saved selected, empty data and no manual search gives visible; the same
            // after a manual search gives gone.
            NoSavedDocuments.Visibility = !context.appLoadedOnline && !context.manualSearch || (context.EbinderData.Count == 0 && context.SelectedOffline && !context.manualSearch) ? ViewStates.Visible : ViewStates.Gone;
            NullResultLayout.Visibility = NoSavedDocuments.Visibility == ViewStates.Gone ? ViewStates.Visible : ViewStates.Gone;
            OfflineSearchTip.Visibility = context.CheckNetworkConnectivity() && !context.SelectedOffline ? ViewStates.Gone : ViewStates.Visible; // hide this tip if app is loaded online and user didn't use Saved filter
            // Cleared right after it is read, so a manual search affects only this one evaluation.
            context.manualSearch = false;

            SpannableString myString = new SpannableString(EvveDorSearchTip.Text);

            MyClickableSpan myClickableSpan = new MyClickableSpan();
            // The adapter must be an EbinderFilterAdapter; any other adapter makes this cast throw
            // an InvalidCastException.
            EbinderFilterAdapter eBinderAdapter = (EbinderFilterAdapter)adapter;

            // On tap, offline use is refused with a toast. Otherwise the current eBinder search
            // text and the from-null-result flag are stored in static fields of
            // EvveDorSearchFragment, so both are set before LoadFragment(1) switches screens.
            myClickableSpan.Click += delegate (View a)
            {
                if (!context.CheckNetworkConnectivity())
                {
                    Toast.MakeText(context, "This option is not available while you are offline.", ToastLength.Short).Show();
                    return;
                }

                EvveDorSearchFragment.EbinderSearchTerm = eBinderAdapter.EbinderCardsFragment.EbinderFragment.SearchBar.Text;
                EvveDorSearchFragment.FromEbinderNullResult = true;
                context.LoadFragment(1);
            };

            // Both spans cover the whole tip text, making the entire tip one link in the faded
            // link color.
            myString.SetSpan(myClickableSpan, 0, EvveDorSearchTip.Text.Length, SpanTypes.ExclusiveExclusive);

            ForegroundColorSpan span1 = new ForegroundColorSpan(new Android.Graphics.Color(GetColor(context, Resource.Color.fadedLink)));

            myString.SetSpan(span1, 0, EvveDorSearchTip.Text.Length, SpanTypes.InclusiveInclusive);

            EvveDorSearchTip.TextFormatted = myString;
            // Without LinkMovementMethod the TextView does not pass taps to the clickable span.
            EvveDorSearchTip.MovementMethod = LinkMovementMethod.Instance;

            EvveDorSearchPermission Permission = new EvveDorSearchPermission(context.CurrentUser.UserRole.permissions);
            // The tip is hidden when the role lacks search access, or when the user is a viewer
            // and the alternate-option permission is off.
            EvveDorSearchTip.Visibility = !Permission.Access() || (context.CurrentUser.IsViewer && !Permission.ShowEvveDorSearchAlternateOption()) ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
