// Stand-in for the Android platform: Android.Content, Android.Content.PM, Android.Content.Res and Android.Util.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    /// <summary>The app's view of the platform: services, resources, files, other components.</summary>
    public abstract partial class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";

        /// <summary>The device's system services, one each for the whole device; a layout inflater belongs to its context.</summary>
        static readonly Dictionary<string, Java.Lang.Object> systemServices = new Dictionary<string, Java.Lang.Object>();
        Android.Views.LayoutInflater inflater;

        /// <summary>A new device starts with new services (no alarms set...).</summary>
        internal static void ResetSystemServices()
        {
            lock (systemServices) systemServices.Clear();
        }

        public virtual Context ApplicationContext => Android.App.Application.Context;
        /// <summary>
        /// The package name is fixed in this stub, whatever assembly runs; Android gives the
        /// running app's own package.
        /// </summary>
        public virtual string PackageName => "com.evvedor.eBinder";
        public virtual Resources Resources => Resources.Instance;
        public virtual PackageManager PackageManager { get; } = new PackageManager();

        /// <summary>The app's private files folder, under the platform's data folder.</summary>
        public virtual Java.IO.File FilesDir
        {
            get
            {
                var path = System.IO.Path.Combine(Android.App.Application.DataDirectory, "files");
                System.IO.Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        /// <summary>The app's cache folder, under the platform's data folder.</summary>
        public virtual Java.IO.File CacheDir
        {
            get
            {
                var path = System.IO.Path.Combine(Android.App.Application.DataDirectory, "cache");
                System.IO.Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService) return inflater ??= new Android.Views.LayoutInflater(this);
            lock (systemServices)
            {
                if (!systemServices.TryGetValue(name, out var service))
                {
                    service = CreateSystemService(name);
                    if (service != null) systemServices[name] = service;
                }
                return service;
            }
        }

        /// <summary>A system service already made, without making it.</summary>
        internal static Java.Lang.Object RunningSystemService(string name)
        {
            lock (systemServices) return systemServices.TryGetValue(name, out var service) ? service : null;
        }

        Java.Lang.Object CreateSystemService(string name)
        {
            switch (name)
            {
                case AlarmService: return new Android.App.AlarmManager();
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                // Every other service name gives null in this stub and nothing is cached for it,
                // though Android provides many more services, such as the window, notification and
                // clipboard services.
                default: return null;
            }
        }

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>Starts the activity the intent names (the host runs it).</summary>
        public virtual void StartActivity(Intent intent)
        {
            Android.App.Application.Platform.StartActivity(this, intent);
        }

        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public virtual bool StopService(Intent service) => Android.App.Application.Platform.StopService(this, service);

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Android.App.Application.Platform.RegisterReceiver(receiver, filter);
            // This stub always returns null; Android returns the current sticky broadcast that
            // matches the filter, if there is one.
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            Android.App.Application.Platform.UnregisterReceiver(receiver);
        }

        /// <summary>The stand-in device grants every permission.</summary>
        public virtual Permission CheckSelfPermission(string permission) => Permission.Granted;

        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
    }

    public partial class ContextWrapper : Context
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        GrantWriteUriPermission = 0x2,
        NewTask = 0x10000000,
        ClearTop = 0x4000000,
        ClearTask = 0x8000,
    }

    /// <summary>An intent: action, target, data, categories, flags and typed extras.</summary>
    public partial class Intent : Java.Lang.Object
    {
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraText = "android.intent.extra.TEXT";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        readonly List<string> categories = new List<string>();

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Intent(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext, type);
        }

        public string Action { get; set; }
        internal ComponentName Component { get; set; }
        internal Android.Net.Uri Data { get; set; }
        internal string Type { get; set; }
        internal ActivityFlags Flags { get; set; }
        internal ICollection<string> Categories => categories;

        /// <summary>The extras, by key: the values as they were put.</summary>
        internal IReadOnlyDictionary<string, object> Extras => extras;

        /// <summary>The activity that would handle the intent: its own component, or one of the app's (the host resolves).</summary>
        public ComponentName ResolveActivity(PackageManager pm) => Component ?? pm.ResolveActivity(this);

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { extras[name] = value; return this; }

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => extras.TryGetValue(name, out var v) && v is bool b ? b : defaultValue;
        public IList<string> GetStringArrayListExtra(string name) => extras.TryGetValue(name, out var v) ? v as IList<string> : null;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras[ExtraIntent] = target;
            chooser.extras[ExtraTitle] = title;
            return chooser;
        }

        internal const string ActionChooser = "android.intent.action.CHOOSER";
        internal const string ExtraIntent = "android.intent.extra.INTENT";
        internal const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent PutStringArrayListExtra(string name, IList<string> value) { extras[name] = value; return this; }

        /// <summary>The data URI as text (a picked document, a viewed file).</summary>
        public string DataString => Data?.ToString();
    }

    public partial class ActivityNotFoundException : Exception
    {
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();

        public IntentFilter(string action) { actions.Add(action); }

        internal ICollection<string> Actions => actions;
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);

        internal bool AbortBroadcast { get; private set; }

        public void InvokeAbortBroadcast() { AbortBroadcast = true; }
    }

    /// <summary>Names a component (activity, service, receiver) by its class.</summary>
    public sealed partial class ComponentName : Java.Lang.Object
    {
        /// <summary>
        /// The context is ignored in this stub, which keeps only the class; Android's ComponentName
        /// takes its package name from the context.
        /// </summary>
        internal ComponentName(Context context, Type type)
        {
            ComponentType = type;
        }

        internal Type ComponentType { get; }
    }

    public partial interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    /// <summary>Changes to preferences, written together on Commit.</summary>
    public partial interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
    }

    public partial interface IServiceConnection : Android.Runtime.IJavaObject
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public partial interface IDialogInterface : Android.Runtime.IJavaObject
    {
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }

    [Flags]
    public enum StartCommandFlags
    {
        None = 0,
    }

    /// <summary>Content of URIs. The stand-in's documents are files: file:// URIs or plain paths.</summary>
    public partial class ContentResolver : Java.Lang.Object
    {
        internal static ContentResolver Instance { get; } = new ContentResolver();

        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(LocalPath(uri));

        /// <summary>The MIME type, from the file's extension.</summary>
        public string GetType(Android.Net.Uri uri)
        {
            var extension = Path.GetExtension(LocalPath(uri)).TrimStart('.');
            return Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension.ToLower(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Any scheme but file, content included, throws FileNotFoundException in this stub;
        /// Android's ContentResolver also opens content and android.resource URIs through their
        /// providers.
        /// </summary>
        static string LocalPath(Android.Net.Uri uri) => uri.Scheme == null || uri.Scheme == "file" ? uri.Path : throw new FileNotFoundException(uri.ToString());
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
    }

    [Flags]
    public enum ConfigChanges
    {
        Locale = 0x4,
        Keyboard = 0x10,
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public partial class ActivityInfo : Java.Lang.Object
    {
    }

    public partial class PackageManager : Java.Lang.Object
    {
        public const string FeatureCameraFlash = "android.hardware.camera.flash";

        internal ComponentName ResolveActivity(Intent intent) => Android.App.Application.Platform.ResolveActivity(intent);

        /// <summary>No other app is installed on the stand-in device.</summary>
        public Intent GetLaunchIntentForPackage(string packageName) => null;

        /// <summary>The stand-in device has every feature asked about, a camera with a flash among them.</summary>
        public bool HasSystemFeature(string name) => true;
    }
}

namespace Android.Content.Res
{
    public partial class Configuration : Java.Lang.Object
    {
        /// <summary>A phone's width.</summary>
        public int ScreenWidthDp { get; set; } = 411;
    }

    /// <summary>The app's resources: strings and identifiers come from the app's resource files (the host loads them).</summary>
    public partial class Resources : Java.Lang.Object
    {
        internal static Resources Instance { get; } = new Resources();

        public Configuration Configuration { get; } = new Configuration();

        public string GetString(int id) => Android.App.Application.Platform.GetString(id);

        /// <summary>
        /// The defPackage argument is ignored in this stub; Android uses it to look up a name that
        /// does not carry its own package.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => Android.App.Application.Platform.GetIdentifier(name, defType);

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
