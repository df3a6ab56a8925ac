using Android.Content;
using AndroidX.RecyclerView.Widget;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// The vertical layout of the card lists of the search fragments (eBinder, EvveDor search, containers).
    /// </summary>
    public class MyLinearLayoutManager : LinearLayoutManager
    {
        public enum Caller
        {
            Ebinder,
            EvveDorSearch,
            ContainerManagement
        }

        public MyLinearLayoutManager(Context context, Fragment fragment, Caller caller) : base(context)
        {
        }
    }
}
