// Stand-in for the Android platform: Android.Net (URIs and connectivity).
using System;
using System.Collections.Generic;

namespace Android.Net
{
    /// <summary>A URI string and its parts.</summary>
    public abstract partial class Uri : Java.Lang.Object
    {
        readonly string text;

        protected Uri(string text) { this.text = text ?? ""; }

        public static Uri Parse(string uriString) => new StringUri(uriString);

        public string Scheme
        {
            get
            {
                int colon = text.IndexOf(':');
                int slash = text.IndexOf('/');
                return colon > 0 && (slash < 0 || colon < slash) ? text.Substring(0, colon) : null;
            }
        }

        /// <summary>The decoded path, for hierarchical URIs.</summary>
        public string Path
        {
            get
            {
                if (System.Uri.TryCreate(text, UriKind.Absolute, out var u)) return System.Uri.UnescapeDataString(u.AbsolutePath);
                return Scheme == null ? text : null;
            }
        }

        public string LastPathSegment
        {
            get
            {
                var path = Path;
                if (string.IsNullOrEmpty(path)) return null;
                var segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
                return segments.Length == 0 ? null : segments[segments.Length - 1];
            }
        }

        public override string ToString() => text;

        sealed class StringUri : Uri
        {
            public StringUri(string text) : base(text) { }
        }
    }

    public enum TransportType
    {
        Cellular = 0,
        Wifi = 1,
    }

    /// <summary>Connectivity: the stand-in device is always online.</summary>
    public partial class ConnectivityManager : Java.Lang.Object
    {
        readonly List<NetworkCallback> callbacks = new List<NetworkCallback>();

        internal IReadOnlyList<NetworkCallback> Callbacks => callbacks;

        public void RegisterNetworkCallback(NetworkRequest request, NetworkCallback networkCallback)
        {
            // The request is ignored, so the callback hears every change whatever transports it
            // asked for. Unlike Android, OnAvailable runs at once inside this call rather than
            // later on another thread.
            callbacks.Add(networkCallback);
            networkCallback.OnAvailable(Network.Default);
        }

        /// <summary>
        /// A callback that is not in the list is silently ignored here, whereas Android throws
        /// IllegalArgumentException for a callback that was never registered.
        /// </summary>
        public void UnregisterNetworkCallback(NetworkCallback networkCallback) => callbacks.Remove(networkCallback);

        public partial class NetworkCallback : Java.Lang.Object
        {
            public virtual void OnAvailable(Network network) { }
            public virtual void OnLost(Network network) { }
        }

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

    public partial class Network : Java.Lang.Object
    {
        internal static Network Default { get; } = new Network();
    }

    public partial class NetworkRequest : Java.Lang.Object
    {
        NetworkRequest(IReadOnlyCollection<TransportType> transports) { Transports = transports; }

        internal IReadOnlyCollection<TransportType> Transports { get; }

        public partial class Builder : Java.Lang.Object
        {
            readonly List<TransportType> transports = new List<TransportType>();

            public Builder AddTransportType(TransportType transportType) { transports.Add(transportType); return this; }

            public NetworkRequest Build() => new NetworkRequest(transports.ToArray());
        }
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        internal static NetworkInfo Wifi { get; } = new NetworkInfo { Type = ConnectivityType.Wifi, IsConnected = true };
        internal static NetworkInfo Mobile { get; } = new NetworkInfo { Type = ConnectivityType.Mobile, IsConnected = true };

        public ConnectivityType Type { get; private set; }
        public bool IsConnected { get; private set; }
    }
}
