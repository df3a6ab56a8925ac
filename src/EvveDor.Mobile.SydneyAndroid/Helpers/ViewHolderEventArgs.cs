using System;
using Android.Views;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// A tap on a row of a recycler view: the row's view and its position in the adapter.
    /// </summary>
    public class ViewHolderEventArgs : EventArgs
    {
        public View View { get; set; }
        public int Position { get; set; }
    }
}
