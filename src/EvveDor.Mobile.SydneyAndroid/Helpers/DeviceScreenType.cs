using Android.App;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    /// <summary>
    /// The kind of device by the screen's width: "Phone", "SevenInchTablet" or "TenInchTablet".
    /// </summary>
    public class DeviceScreenType
    {
        public string ScreenType { get; set; } = "Phone";

        public void GetDeviceScreenType(Activity activity)
        {
            int widthDp = activity.Resources.Configuration.ScreenWidthDp;

            if (widthDp < 600)
                ScreenType = "Phone";
            else if (widthDp < 720)
                ScreenType = "SevenInchTablet";
            else
                ScreenType = "TenInchTablet";
        }
    }
}
