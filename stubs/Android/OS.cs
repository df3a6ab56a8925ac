// Stand-in for the Android platform: Android.OS.
using System;
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>Typed values by key.</summary>
    public sealed partial class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal IReadOnlyDictionary<string, object> Values => values;

        public void PutInt(string key, int value) => values[key] = value;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;

        public int GetInt(string key) => values.TryGetValue(key, out var value) ? (int)value : 0;
        public bool GetBoolean(string key) => values.TryGetValue(key, out var value) && (bool)value;
        public string GetString(string key) => values.TryGetValue(key, out var value) ? (string)value : null;
    }

    public enum BuildVersionCodes
    {
        M = 23,
        Tiramisu = 33,
    }

    /// <summary>The stand-in device: a phone on Android 13.</summary>
    public static partial class Build
    {
        public static string Model => "EvveDor stand-in";

        public static partial class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
            public static string Release => "13";
        }
    }

    public partial interface IBinder : Android.Runtime.IJavaObject
    {
    }

    public partial class Binder : Java.Lang.Object, IBinder
    {
    }

    /// <summary>The device's shared storage; the app names it only in a using alias.</summary>
    public static partial class Environment
    {
    }

    /// <summary>
    /// The free and total bytes of the file system holding a path (the real disk's), unless the host's
    /// `storage` command set the device's free bytes.
    /// </summary>
    public partial class StatFs : Java.Lang.Object
    {
        readonly System.IO.DriveInfo drive;

        public StatFs(string path) { drive = new System.IO.DriveInfo(System.IO.Path.GetPathRoot(path)); }

        /// <summary>The free bytes the host set; null for the disk's own.</summary>
        internal static long? DeviceFreeBytes { get; set; }

        public long AvailableBytes => DeviceFreeBytes ?? drive.AvailableFreeSpace;
        public long TotalBytes => drive.TotalSize;
    }
}
