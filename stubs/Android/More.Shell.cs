// Stand-in for the Android platform: members used by the start-up and shell area (sign-in, drawer, BaseActivity).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.Content
{
    public abstract partial class Context
    {
        /// <summary>The stand-in device grants every permission.</summary>
        public virtual Permission CheckSelfPermission(string permission) => Permission.Granted;
    }

    [Flags]
    public enum StartCommandFlags
    {
        None = 0,
    }
}

namespace Android.App
{
    public partial class Activity
    {
        /// <summary>The stand-in grants at once: the answer is posted to OnRequestPermissionsResult.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => CheckSelfPermission(p)).ToArray();
            RunOnUiThread(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }

    public partial class AlarmManager
    {
        public void Cancel(PendingIntent operation) => alarms.RemoveAll(a => a.Operation == operation);
    }

    public sealed partial class PendingIntent
    {
        /// <summary>Sends the intent on the app's behalf: a service intent starts (or reaches) its service.</summary>
        internal void Send()
        {
            var type = Intent?.Component?.ComponentType;
            if (type != null && typeof(Service).IsAssignableFrom(type)) Application.Platform.StartService(Context, Intent);
        }
    }

    public partial interface IPlatformHost
    {
        void StartService(Context from, Intent service);
    }

    sealed partial class DetachedPlatformHost
    {
        public void StartService(Context from, Intent service) { }
    }

    public sealed partial class Device
    {
        readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();

        /// <summary>The time of the alarms the app has set comes: each delivers its PendingIntent, on the UI thread; the number delivered.</summary>
        public int FireAlarms()
        {
            var manager = Context.RunningSystemService(Context.AlarmService) as AlarmManager;
            if (manager == null) return 0;
            var due = manager.Alarms.Select(a => a.Operation).Where(o => o != null).ToList();
            foreach (var operation in due) operation.Send();
            return due.Count;
        }

        /// <summary>Starts the service the intent names (made once, until stopped) and gives it the intent.</summary>
        public void StartService(Context from, Intent service)
        {
            var type = service.Component?.ComponentType;
            if (type == null) return;
            if (!services.TryGetValue(type, out var running)) services[type] = running = (Service)Activator.CreateInstance(type);
            running.OnStartCommand(service, StartCommandFlags.None, 1);
        }

        bool StopRunningService(Intent service)
        {
            var type = service?.Component?.ComponentType;
            return type != null && services.Remove(type);
        }
    }

    /// <summary>A background component the app starts (StartService) or that an alarm starts.</summary>
    public abstract partial class Service : ContextWrapper
    {
        public abstract IBinder OnBind(Intent intent);

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.NotSticky;
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ServiceAttribute : Attribute
    {
    }

    /// <summary>A dialog with a spinning wheel and a message.</summary>
    public partial class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        internal string ProgressTitle { get; private set; }
        internal string ProgressMessage { get; private set; }
        internal bool Cancelable { get; private set; } = true;

        public void SetTitle(string title) => ProgressTitle = title;
        public void SetMessage(string message) => ProgressMessage = message;
        public void SetCancelable(bool flag) => Cancelable = flag;
    }
}

namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
    }

    public partial class ConnectivityManager
    {
        /// <summary>The stand-in device has no network while Offline is set (tests set it).</summary>
        public static bool Offline { get; set; }

        NetworkInfo active = NetworkInfo.Wifi;

        /// <summary>The stand-in device is on Wi-Fi until the host switches it; null while offline.</summary>
        public NetworkInfo ActiveNetworkInfo => Offline ? null : active;

        /// <summary>The host's `network` command: the registered callbacks hear of the change, as on Android.</summary>
        internal void SwitchNetwork(NetworkInfo network)
        {
            active = network;
            foreach (var callback in new List<NetworkCallback>(Callbacks))
            {
                if (network == null) callback.OnLost(Network.Default);
                else callback.OnAvailable(Network.Default);
            }
        }
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        internal static NetworkInfo Wifi { get; } = new NetworkInfo { Type = ConnectivityType.Wifi, IsConnected = true };
        internal static NetworkInfo Mobile { get; } = new NetworkInfo { Type = ConnectivityType.Mobile, IsConnected = true };

        public ConnectivityType Type { get; private set; }
        public bool IsConnected { get; private set; }
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        /// <summary>A phone screen of density 2.625 (420 dpi).</summary>
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics { Density = 2.625f };
    }
}

namespace Android.Util
{
    public partial class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
    }
}
