// Stand-in for the Android platform: Android.App (activities, the application, dialogs, alarms, downloads, services, notifications).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>The application: its context, and the seam to the host that runs the stand-in.</summary>
    public partial class Application : ContextWrapper
    {
        static Context context;

        /// <summary>The application context.</summary>
        public static Context Context
        {
            get => context ??= new Application();
            set => context = value;
        }

        /// <summary>The folder holding the app's files, preferences and databases; the host names it.</summary>
        public static string DataDirectory { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "evvedor-android");

        /// <summary>What needs the host: other activities, services, receivers, resources.</summary>
        public static IPlatformHost Platform { get; set; } = new DetachedPlatformHost();
    }

    /// <summary>The host's side of the stand-in; until a host attaches, nothing runs.</summary>
    public partial interface IPlatformHost
    {
        void StartActivity(Context from, Intent intent);
        ComponentName ResolveActivity(Intent intent);
        void StartActivityForResult(Activity from, Intent intent, int requestCode);
        void Finish(Activity activity);
        bool StopService(Context from, Intent service);
        void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter);
        void UnregisterReceiver(BroadcastReceiver receiver);
        void Post(Action action);
        bool IsMainThread { get; }
        void ShowDialog(object dialog);
        void DismissDialog(object dialog);
        View Inflate(Context context, int resource, ViewGroup root, bool attachToRoot);
        void InflateMenu(Context context, int menuRes, IMenu menu);
        void ShowToast(Toast toast);
        string GetString(int id);
        string[] GetStringArray(int id);
        int GetColor(int id);
        int GetIdentifier(string name, string type);

        void StartService(Context from, Intent service);
    }

    sealed partial class DetachedPlatformHost : IPlatformHost
    {
        public void StartActivity(Context from, Intent intent) { }
        public ComponentName ResolveActivity(Intent intent) => null;
        public void StartActivityForResult(Activity from, Intent intent, int requestCode) { }
        public void Finish(Activity activity) { }
        public bool StopService(Context from, Intent service) => false;
        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { }
        public void UnregisterReceiver(BroadcastReceiver receiver) { }
        public void Post(Action action) => action();
        public bool IsMainThread => true;
        public void ShowDialog(object dialog) { }
        public void DismissDialog(object dialog) { }
        public View Inflate(Context context, int resource, ViewGroup root, bool attachToRoot) => root != null && attachToRoot ? root : new FrameLayout(context);
        public void InflateMenu(Context context, int menuRes, IMenu menu) { }
        public void ShowToast(Toast toast) { }
        public string GetString(int id) => "";
        public string[] GetStringArray(int id) => new string[0];
        public int GetColor(int id) => 0;
        public int GetIdentifier(string name, string type) => 0;

        public void StartService(Context from, Intent service) { }
    }

    /// <summary>An activity: its intent, content view, title, options menu and lifecycle.</summary>
    public partial class Activity : ContextWrapper
    {
        public Activity() { }

        string title;

        public Intent Intent { get; set; }

        /// <summary>The title; setting it calls OnTitleChanged, as in Android.</summary>
        public string Title
        {
            get => title;
            set
            {
                title = value;
                OnTitleChanged(new Java.Lang.String(value), default(Android.Graphics.Color));
            }
        }

        /// <summary>The label of the [Activity] attribute, set before OnCreate.</summary>
        internal void SetTitleQuietly(string value) => title = value;

        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public bool IsFinishing { get; private set; }

        /// <summary>The layout resource given to SetContentView, and the view it became.</summary>
        internal int ContentLayoutId { get; private set; }
        internal View ContentView { get; private set; }

        public Application Application => Application.Context as Application;

        public LayoutInflater LayoutInflater => (LayoutInflater)GetSystemService(LayoutInflaterService);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        /// <summary>The view holding the focus.</summary>
        public View CurrentFocus => ContentView?.FindFocus();

        public virtual void SetContentView(int layoutResID)
        {
            ContentLayoutId = layoutResID;
            ContentView = LayoutInflater.Inflate(layoutResID, null);
        }

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        /// <summary>Runs the action now when on the UI thread, else queues it there.</summary>
        public void RunOnUiThread(Action action)
        {
            if (Application.Platform.IsMainThread) action();
            else Application.Platform.Post(action);
        }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Application.Platform.Finish(this);
        }

        internal void MarkFinishing() => IsFinishing = true;

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            Application.Platform.StartActivityForResult(this, intent, requestCode);
        }

        /// <summary>
        /// An empty body in this stub: the enter and exit animations are ignored, while Android
        /// plays them for the activity transition that has just been started or finished.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        /// <summary>The options menu is made again on the next pass of the looper.</summary>
        public virtual void InvalidateOptionsMenu()
        {
            if (menuInvalidated) return;
            menuInvalidated = true;
            Application.Platform.Post(() =>
            {
                menuInvalidated = false;
                if (State >= LifeState.Created && State < LifeState.Destroyed) PerformCreateOptionsMenu();
            });
        }

        bool menuInvalidated;

        #region Lifecycle, as the platform runs it

        internal enum LifeState { Initialized, Created, Started, Resumed, Destroyed }

        internal LifeState State { get; private set; }
        bool stopped;

        /// <summary>The options menu as last made by OnCreateOptionsMenu / OnPrepareOptionsMenu; null when not shown.</summary>
        internal Menu OptionsMenu { get; private set; }

        internal void SetOptionsMenu(Menu menu) => OptionsMenu = menu;

        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
            State = LifeState.Created;
        }

        internal void PerformPostCreate(Bundle savedInstanceState)
        {
            OnPostCreate(savedInstanceState);
            OnTitleChanged(new Java.Lang.String(title ?? ""), default(Android.Graphics.Color));
        }

        internal void PerformStart()
        {
            if (State != LifeState.Created) return;
            if (stopped) OnRestart();
            stopped = false;
            OnStart();
            State = LifeState.Started;
            DispatchState();
        }

        internal void PerformResume()
        {
            if (State != LifeState.Started) return;
            OnResume();
            State = LifeState.Resumed;
            DispatchState();
            PerformCreateOptionsMenu();
        }

        internal void PerformPause()
        {
            if (State != LifeState.Resumed) return;
            State = LifeState.Started;
            DispatchState();
            OnPause();
        }

        internal void PerformStop()
        {
            if (State != LifeState.Started) return;
            State = LifeState.Created;
            stopped = true;
            DispatchState();
            OnStop();
        }

        internal void PerformDestroy()
        {
            if (State == LifeState.Destroyed) return;
            State = LifeState.Destroyed;
            DispatchState();
            OnDestroy();
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>Brings the parts the activity hosts (fragments) to its state.</summary>
        internal virtual void DispatchState() { }

        internal virtual void PerformCreateOptionsMenu()
        {
            var menu = new Menu();
            SetOptionsMenu(OnCreateOptionsMenu(menu) && OnPrepareOptionsMenu(menu) ? menu : null);
        }

        /// <summary>A menu item chosen: the activity, then what it hosts; an unhandled Up finishes an activity with a parent.</summary>
        internal virtual bool PerformOptionsItemSelected(IMenuItem item)
        {
            if (OnOptionsItemSelected(item)) return true;
            if (item.ItemId == Android.Resource.Id.Home && System.Reflection.CustomAttributeExtensions.GetCustomAttribute<ActivityAttribute>(GetType())?.ParentActivity != null)
            {
                Finish();
                return true;
            }
            return false;
        }

        /// <summary>The back key: OnKeyDown first; when it does not take the key, OnBackPressed.</summary>
        internal void PerformBack()
        {
            if (OnKeyDown(Keycode.Back, new KeyEvent())) return;
            OnBackPressed();
        }

        #endregion

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        protected virtual void OnTitleChanged(Java.Lang.ICharSequence title, Android.Graphics.Color color) { }

        public virtual void OnBackPressed() => Finish();
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool DispatchTouchEvent(MotionEvent ev) => false;
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        /// <summary>The stand-in grants at once: the answer is posted to OnRequestPermissionsResult.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // No permission prompt is shown in this stub: each result is simply what
            // CheckSelfPermission returns, delivered through RunOnUiThread (at once when on the
            // main thread). Android instead shows the system dialog and reports the user's choice
            // later.
            var results = permissions.Select(p => CheckSelfPermission(p)).ToArray();
            RunOnUiThread(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }

        internal Context Context { get; }
        internal bool IsShowing { get; private set; }

        public virtual void Show()
        {
            IsShowing = true;
            Application.Platform.ShowDialog(this);
        }

        public void Dismiss()
        {
            IsShowing = false;
            Application.Platform.DismissDialog(this);
        }
    }

    /// <summary>A dialog of a title, a message or a view, and up to three buttons.</summary>
    public partial class AlertDialog : Dialog
    {
        readonly Dictionary<DialogButtonType, Button> buttons = new Dictionary<DialogButtonType, Button>();

        protected AlertDialog(Context context) : base(context) { }

        internal string Title { get; private set; }
        internal string Message { get; private set; }
        internal View View { get; private set; }

        /// <summary>Each button's text and click handler, by DialogButtonType.</summary>
        internal IReadOnlyDictionary<DialogButtonType, (string Text, EventHandler<DialogClickEventArgs> Handler)> ButtonActions => actions;
        readonly Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)> actions = new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)>();

        public Button GetButton(int whichButton)
        {
            var type = (DialogButtonType)whichButton;
            if (!actions.ContainsKey(type)) return null;
            if (!buttons.TryGetValue(type, out var button))
            {
                button = new Button(Context) { Text = actions[type].Item1 };
                buttons[type] = button;
            }
            return button;
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context) { dialog = new AlertDialog(context); }

            /// <summary>
            /// The theme resource id is ignored in this stub, unlike Android, where the builder
            /// styles its dialog with that theme.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }

            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(dialog.Context.GetString(titleId));
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetMessage(int messageId) => SetMessage(dialog.Context.GetString(messageId));
            public Builder SetView(View view) { dialog.View = view; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text, handler);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(dialog.Context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text, handler);

            Builder SetButton(DialogButtonType type, string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.actions[type] = (text, handler);
                return this;
            }

            /// <summary>
            /// Every call returns the same AlertDialog that the builder has been filling since its
            /// constructor, so setters called after Create still change that dialog. Android builds
            /// a new AlertDialog on each Create call.
            /// </summary>
            public AlertDialog Create() => dialog;
        }
    }

    /// <summary>A date picker: the date it starts on, its bounds, and the handler the chosen date goes to.</summary>
    public partial class DatePickerDialog : AlertDialog
    {

        /// <summary>monthOfYear is 0-based, as in Java.</summary>
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            Callback = callBack;
            DatePicker = new DatePicker(context) { DateTime = new DateTime(year, monthOfYear + 1, dayOfMonth) };
        }

        public DatePicker DatePicker { get; }

        internal EventHandler<DateSetEventArgs> Callback { get; }

        public partial class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }

            public DateTime Date { get; }
        }
    }

    /// <summary>Repeating alarms, recorded for the host.</summary>
    public partial class AlarmManager : Java.Lang.Object
    {
        public const string ActionNextAlarmClockChanged = "android.app.action.NEXT_ALARM_CLOCK_CHANGED";

        readonly List<(AlarmType Type, long TriggerAtMillis, long IntervalMillis, PendingIntent Operation)> alarms = new List<(AlarmType, long, long, PendingIntent)>();

        internal IReadOnlyList<(AlarmType Type, long TriggerAtMillis, long IntervalMillis, PendingIntent Operation)> Alarms => alarms;

        /// <summary>
        /// The alarm is only recorded, and a new one replaces any earlier entry with the same
        /// operation. Nothing in this class ever fires it, whereas Android sends the operation at
        /// the trigger time and then again at each interval.
        /// </summary>
        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            alarms.RemoveAll(a => a.Operation == operation);
            alarms.Add((type, triggerAtMillis, intervalMillis, operation));
        }

        public void Cancel(PendingIntent operation) => alarms.RemoveAll(a => a.Operation == operation);
    }

    public enum AlarmType
    {
        Rtc = 1,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        CancelCurrent = 0x10000000,
    }

    /// <summary>An intent to be sent later on the app's behalf.</summary>
    public sealed partial class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Context context, Intent intent) { Context = context; Intent = intent; }

        internal Context Context { get; }
        internal Intent Intent { get; }

        /// <summary>
        /// The requestCode and flags are ignored in this stub, and every call returns a new
        /// PendingIntent. Android uses the request code to tell apart intents that are otherwise
        /// equal, and it applies flags such as CancelCurrent.
        /// </summary>
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);

        /// <summary>Sends the intent on the app's behalf: a service intent starts (or reaches) its service.</summary>
        internal void Send()
        {
            var type = Intent?.Component?.ComponentType;
            if (type != null && typeof(Service).IsAssignableFrom(type)) Application.Platform.StartService(Context, Intent);
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);
    }

    /// <summary>Downloads by id; the stand-in holds no downloads of its own.</summary>
    public partial class DownloadManager : Java.Lang.Object
    {
        public const string ActionDownloadComplete = "android.intent.action.DOWNLOAD_COMPLETE";
        public const string ColumnReason = "reason";
        public const string ColumnStatus = "status";
        public const int StatusPaused = 4;
        public const int StatusFailed = 16;

        readonly Dictionary<long, (int Status, int Reason)> downloads = new Dictionary<long, (int, int)>();

        public Android.Database.ICursor InvokeQuery(Query query)
        {
            var rows = new List<object[]>();
            foreach (var pair in downloads)
                if (query.Ids.Count == 0 || query.Ids.Contains(pair.Key)) rows.Add(new object[] { pair.Value.Status, pair.Value.Reason });
            return new Android.Database.MatrixCursor(new[] { ColumnStatus, ColumnReason }, rows);
        }

        public int Remove(params long[] ids)
        {
            int removed = 0;
            foreach (var id in ids) if (downloads.Remove(id)) removed++;
            return removed;
        }

        public partial class Query : Java.Lang.Object
        {
            internal List<long> Ids { get; } = new List<long>();

            public Query SetFilterById(params long[] ids) { Ids.AddRange(ids); return this; }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public Type ParentActivity { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    /// <summary>A background component the app starts (StartService) or that an alarm starts.</summary>
    public abstract partial class Service : ContextWrapper
    {
        public abstract IBinder OnBind(Intent intent);

        /// <summary>
        /// In this stub the default returns NotSticky, unlike Android, whose Service.onStartCommand
        /// returns START_STICKY by default.
        /// </summary>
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

    /// <summary>A built notification: its texts and what a tap starts.</summary>
    public partial class Notification : Java.Lang.Object
    {
        internal Notification(string title, string text, PendingIntent contentIntent, bool autoCancel)
        {
            Title = title;
            Text = text;
            ContentIntent = contentIntent;
            AutoCancel = autoCancel;
        }

        internal string Title { get; }
        internal string Text { get; }
        internal PendingIntent ContentIntent { get; }
        internal bool AutoCancel { get; }
    }
}

namespace Android.Content
{
    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        internal int Which { get; }
    }
}
