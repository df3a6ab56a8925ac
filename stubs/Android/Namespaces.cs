// Stand-in for the Android platform: namespaces the app imports without using a type of them; each holds one of its real classes, empty.
namespace Android.Telephony
{
    public partial class TelephonyManager : Java.Lang.Object { }
}

namespace Android.Database.Sqlite
{
    public sealed partial class SQLiteDatabase : Java.Lang.Object { }
}

namespace Android.Provider
{
    public sealed partial class MediaStore : Java.Lang.Object { }
}

namespace Android.Preferences
{
    public partial class PreferenceManager : Java.Lang.Object { }
}

namespace Android.Media
{
    public partial class MediaScannerConnection : Java.Lang.Object { }
}

namespace Org.Json
{
    public partial class JSONObject : Java.Lang.Object { }
}
