// Stand-in for the Android platform: Google.Android.Material (BottomSheet, TextField, Tabs, Snackbar).
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.BottomSheet
{
    /// <summary>A dialog fragment shown as a sheet from the bottom.</summary>
    public partial class BottomSheetDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
    }
}

namespace Google.Android.Material.TextField
{
    /// <summary>A text field's frame: its error and helper text.</summary>
    public partial class TextInputLayout : LinearLayout
    {
        string error;

        /// <summary>The floating label of the field.</summary>
        public string Hint { get; set; }

        public TextInputLayout(Context context) : base(context) { }

        public bool ErrorEnabled { get; set; }
        public string HelperText { get; set; }

        /// <summary>Null while error display is off (ErrorEnabled false), as getError() on Android.</summary>
        public string Error
        {
            get => ErrorEnabled ? error : null;
            set
            {
                error = value;
                if (!string.IsNullOrEmpty(value)) ErrorEnabled = true;
            }
        }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>Tabs, here only tied to a view pager.</summary>
    public partial class TabLayout : HorizontalScrollView
    {
        public TabLayout(Context context) : base(context) { }

        internal AndroidX.ViewPager.Widget.ViewPager ViewPager { get; private set; }

        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager) => ViewPager = viewPager;
    }
}

namespace Google.Android.Material.Snackbar
{
    /// <summary>A brief message at the bottom of the screen; the app names it only in a using directive.</summary>
    public partial class Snackbar : Java.Lang.Object
    {
    }
}
