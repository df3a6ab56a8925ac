// Stand-in for the Android platform: the system under the app (the UI thread and its looper, the activity stack, dialogs and toasts).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

[assembly: InternalsVisibleTo("AndroidHost")]

namespace Android.OS
{
    /// <summary>
    /// The UI thread: one thread running posted work in order. Its SynchronizationContext brings
    /// async continuations back to it and counts the app's async void methods still running.
    /// </summary>
    public sealed class UiThread : IDisposable
    {
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(60);

        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<Exception> errors = new List<Exception>();
        readonly Thread thread;
        bool busy;
        bool stopping;
        int operations;

        public UiThread()
        {
            Context = new LooperSynchronizationContext(this);
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public SynchronizationContext Context { get; }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public void Post(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs the function on this thread and returns its result (inline when already on it).</summary>
        public T Invoke<T>(Func<T> function)
        {
            if (IsCurrent) return function();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = function(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null) throw new TargetInvocationException(error);
            return result;
        }

        public void Invoke(Action action) => Invoke(() => { action(); return 0; });

        /// <summary>As Invoke, but gives up with a TimeoutException when the thread stays busy longer than <paramref name="timeout"/> (the app is not responding).</summary>
        public T Invoke<T>(Func<T> function, TimeSpan timeout)
        {
            if (IsCurrent) return function();
            T result = default;
            Exception error = null;
            var done = new ManualResetEventSlim();
            Post(() =>
            {
                try { result = function(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            if (!done.Wait(timeout)) throw new TimeoutException("The app's UI thread has been busy for " + timeout.TotalSeconds + " s (not responding)");
            if (error != null) throw new TargetInvocationException(error);
            return result;
        }

        /// <summary>
        /// Waits until no work is queued or running and no async void method of the app is pending, for a
        /// short quiet spell; false when the bound came first.
        /// </summary>
        public bool WaitIdle(TimeSpan bound)
        {
            var end = DateTime.UtcNow + bound;
            DateTime? quietSince = null;
            lock (gate)
            {
                while (true)
                {
                    var now = DateTime.UtcNow;
                    bool idle = queue.Count == 0 && !busy && operations == 0;
                    if (!idle) quietSince = null;
                    else if (quietSince == null) quietSince = now;
                    else if (now - quietSince >= Quiet) return true;
                    if (now >= end) return false;
                    Monitor.Wait(gate, 15);
                }
            }
        }

        /// <summary>The exceptions the app's work threw since the last call.</summary>
        public IReadOnlyList<Exception> TakeErrors()
        {
            lock (gate)
            {
                var taken = errors.ToArray();
                errors.Clear();
                return taken;
            }
        }

        internal void ReportError(Exception e)
        {
            lock (gate) errors.Add(e);
        }

        internal void OperationStarted()
        {
            lock (gate) operations++;
        }

        internal void OperationCompleted()
        {
            lock (gate)
            {
                operations--;
                Monitor.PulseAll(gate);
            }
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            while (true)
            {
                Action next;
                lock (gate)
                {
                    while (true)
                    {
                        if (stopping) return;
                        if (queue.Count > 0)
                        {
                            next = queue.Dequeue();
                            busy = true;
                            break;
                        }
                        Monitor.Wait(gate);
                    }
                }
                try
                {
                    next();
                }
                catch (Exception e)
                {
                    // An uncaught exception on Android's main thread ends the app, but here the
                    // error is kept for TakeErrors and the loop goes on to the next queued action.
                    // A TargetInvocationException that has an inner exception is stored as that
                    // inner exception.
                    ReportError(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
                }
                finally
                {
                    lock (gate)
                    {
                        busy = false;
                        Monitor.PulseAll(gate);
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (gate)
            {
                stopping = true;
                Monitor.PulseAll(gate);
            }
        }

        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            readonly UiThread main;

            public LooperSynchronizationContext(UiThread main) { this.main = main; }

            public override void Post(SendOrPostCallback d, object state) => main.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => main.Invoke(() => d(state));
            public override void OperationStarted() => main.OperationStarted();
            public override void OperationCompleted() => main.OperationCompleted();
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

namespace Android.App
{
    /// <summary>
    /// The stand-in device: it runs the app's activities on the UI thread, keeps the activity stack,
    /// the dialogs shown over it, the toasts shown and the intents sent outside the app.
    /// </summary>
    public sealed partial class Device : IPlatformHost, IDisposable
    {
        readonly List<Activity> stack = new List<Activity>();
        readonly Dictionary<Activity, (Activity Caller, int RequestCode)> callers = new Dictionary<Activity, (Activity, int)>();
        readonly List<object> dialogs = new List<object>();
        readonly List<string> toasts = new List<string>();
        readonly List<string> outside = new List<string>();
        readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();
        readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();

        /// <summary>Starts the device for the app in <paramref name="app"/>, its files under <paramref name="dataDirectory"/>.</summary>
        public Device(Assembly app, string dataDirectory)
        {
            App = app;
            Application.DataDirectory = dataDirectory;
            System.IO.Directory.CreateDirectory(dataDirectory);
            Resources = new ResourceFiles(app);
            Context.ResetSystemServices();
            StatFs.DeviceFreeBytes = null;
            Main = new UiThread();
            Application.Platform = this;
        }

        public Assembly App { get; }
        public UiThread Main { get; }
        internal ResourceFiles Resources { get; }

        /// <summary>The activities, the one on top last.</summary>
        internal IReadOnlyList<Activity> Activities => stack;
        internal Activity Top => stack.Count == 0 ? null : stack[stack.Count - 1];

        /// <summary>The dialog over the top activity: the last shown by it (or by no activity); dialogs of activities behind stay behind.</summary>
        internal object TopDialog => dialogs.LastOrDefault(d => DialogOwner(d) == null || DialogOwner(d) == Top);

        /// <summary>The file `pick` names: the document a file chooser returns.</summary>
        internal string PickedFile { get; set; }

        /// <summary>The app's activities: classes with an [Activity] attribute.</summary>
        internal IEnumerable<Type> ActivityTypes => LoadableTypes(App).Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<ActivityAttribute>() != null);

        public Type MainLauncher => ActivityTypes.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>().MainLauncher);

        internal static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        public IReadOnlyList<string> TakeToasts() => Take(toasts);

        /// <summary>The alarms the app has set: "every N s: Component", or "at TIME: Component".</summary>
        public IReadOnlyList<string> Alarms()
        {
            var manager = Context.RunningSystemService(Context.AlarmService) as AlarmManager;
            if (manager == null) return new string[0];
            return manager.Alarms.Select(a => (a.IntervalMillis > 0 ? "every " + a.IntervalMillis / 1000 + " s" : "at " + DateTimeOffset.FromUnixTimeMilliseconds(a.TriggerAtMillis).ToString("u"))
                + ": " + (a.Operation?.Intent?.Component?.ComponentType?.Name ?? a.Operation?.Intent?.Action ?? "?")).ToList();
        }

        /// <summary>What the app sent outside itself: pages for the browser, shares, files to view.</summary>
        public IReadOnlyList<string> TakeOutside() => Take(outside);

        IReadOnlyList<string> Take(List<string> list)
        {
            lock (list)
            {
                var taken = list.ToArray();
                list.Clear();
                return taken;
            }
        }

        #region Activities

        /// <summary>An intent from outside the app (the launcher, a link): the activity it names or that filters it.</summary>
        public void Launch(Intent intent) => Main.Post(() => Start(null, intent, null));

        public void StartActivity(Context from, Intent intent) => Main.Post(() => Start(from, intent, null));

        public void StartActivityForResult(Activity from, Intent intent, int requestCode) => Main.Post(() => Start(from, intent, requestCode));

        public ComponentName ResolveActivity(Intent intent)
        {
            var type = intent.Component?.ComponentType ?? FilteredActivity(intent);
            if (type != null) return new ComponentName(null, type);
            // Another app on the phone takes views and shares (browser, viewer, share sheet).
            return intent.Action == Intent.ActionView || intent.Action == Intent.ActionSend || intent.Action == Intent.ActionChooser ? new ComponentName(null, null) : null;
        }

        /// <summary>The app's activity whose [IntentFilter] takes the intent's action and data scheme.</summary>
        Type FilteredActivity(Intent intent)
        {
            if (intent.Action == null) return null;
            foreach (var type in ActivityTypes)
                foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute>())
                {
                    if (filter.Actions == null || !filter.Actions.Contains(intent.Action)) continue;
                    if (filter.DataScheme != null && !string.Equals(filter.DataScheme, intent.Data?.Scheme, StringComparison.OrdinalIgnoreCase)) continue;
                    if (filter.DataScheme == null && intent.Data != null && intent.Action == Intent.ActionView) continue;
                    return type;
                }
            return null;
        }

        void Start(Context from, Intent intent, int? requestCode)
        {
            var type = intent.Component?.ComponentType ?? FilteredActivity(intent);
            var caller = from as Activity;
            if (type == null)
            {
                SendOutside(caller, intent, requestCode);
                return;
            }
            if ((intent.Flags & ActivityFlags.ClearTask) != 0 && (intent.Flags & ActivityFlags.NewTask) != 0)
            {
                foreach (var old in stack.ToArray()) Destroy(old);
            }
            else if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int at = stack.FindLastIndex(a => a.GetType() == type);
                if (at >= 0) foreach (var old in stack.Skip(at).ToArray()) Destroy(old);
            }

            var previous = Top;
            previous?.PerformPause();
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.SetTitleQuietly(Resources.ResolveText(type.GetCustomAttribute<ActivityAttribute>()?.Label) ?? "");
            stack.Add(activity);
            if (caller != null && requestCode.HasValue) callers[activity] = (caller, requestCode.Value);

            activity.PerformCreate(null);
            if (!activity.IsFinishing) activity.PerformStart();
            if (!activity.IsFinishing) activity.PerformPostCreate(null);
            if (!activity.IsFinishing) activity.PerformResume();

            if (previous != null && stack.Contains(previous))
            {
                previous.PerformStop();
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Destroy(previous);
            }
        }

        /// <summary>An intent no activity of the app takes: a browser, viewer or share sheet gets it; a file chooser answers with the picked file.</summary>
        void SendOutside(Activity caller, Intent intent, int? requestCode)
        {
            var target = intent.Action == Intent.ActionChooser ? intent.Extras.GetValueOrDefault(Intent.ExtraIntent) as Intent ?? intent : intent;
            string what;
            if (target.Action == Intent.ActionView && (target.Data?.Scheme == "http" || target.Data?.Scheme == "https")) what = "browser: " + target.Data;
            else if (target.Action == Intent.ActionSend) what = "shared: " + string.Join(" ", target.Extras.Select(e => e.Key.Replace("android.intent.extra.", "") + "=" + e.Value)) + (target.Type != null ? " (" + target.Type + ")" : "");
            else what = "opened: " + (target.Action ?? "intent") + (target.Data != null ? " " + target.Data : "") + (target.Type != null ? " (" + target.Type + ")" : "");
            lock (outside) outside.Add(what);

            if (caller == null || !requestCode.HasValue) return;
            var result = Result.Canceled;
            Intent data = null;
            if (target.Action == Intent.ActionOpenDocument && PickedFile != null)
            {
                result = Result.Ok;
                data = new Intent();
                data.Data = Android.Net.Uri.Parse("file://" + PickedFile);
            }
            caller.PerformActivityResult(requestCode.Value, result, data);
        }

        public void Finish(Activity activity) => Main.Post(() => FinishNow(activity));

        void FinishNow(Activity activity)
        {
            if (!stack.Contains(activity)) return;
            if (activity != Top)
            {
                Destroy(activity);
                return;
            }
            activity.PerformPause();
            stack.Remove(activity);
            var next = Top;
            if (next != null)
            {
                // Here the caller always gets Canceled and no data. On Android it gets the result
                // and data that the finishing activity passed to SetResult.
                if (callers.TryGetValue(activity, out var call) && call.Caller == next) next.PerformActivityResult(call.RequestCode, Result.Canceled, null);
                next.PerformStart();
                next.PerformResume();
            }
            activity.PerformStop();
            activity.PerformDestroy();
            callers.Remove(activity);
            dialogs.RemoveAll(d => DialogOwner(d) == activity);
        }

        void Destroy(Activity activity)
        {
            stack.Remove(activity);
            activity.MarkFinishing();
            activity.PerformPause();
            activity.PerformStop();
            activity.PerformDestroy();
            callers.Remove(activity);
            dialogs.RemoveAll(d => DialogOwner(d) == activity);
        }

        /// <summary>The back key: the top dialog is cancelled, else an open drawer closes, else the top activity gets the key.</summary>
        internal void Back()
        {
            var dialog = TopDialog;
            if (dialog != null)
            {
                CancelDialog(dialog);
                return;
            }
            var drawer = OpenDrawer(Top?.ContentView);
            if (drawer != null)
            {
                drawer.CloseDrawer(null);
                return;
            }
            Top?.PerformBack();
        }

        static AndroidX.DrawerLayout.Widget.DrawerLayout OpenDrawer(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return null;
            if (view is AndroidX.DrawerLayout.Widget.DrawerLayout drawer && drawer.IsDrawerOpen) return drawer;
            if (view is ViewGroup group)
                foreach (var child in group.Children)
                {
                    var found = OpenDrawer(child);
                    if (found != null) return found;
                }
            return null;
        }

        #endregion

        #region Dialogs, toasts, receivers

        public void ShowDialog(object dialog)
        {
            dialogs.Remove(dialog);
            dialogs.Add(dialog);
        }

        public void DismissDialog(object dialog) => dialogs.Remove(dialog);

        void CancelDialog(object dialog)
        {
            switch (dialog)
            {
                case AndroidX.Fragment.App.DialogFragment fragment:
                    if (fragment.Cancelable) fragment.Dismiss();
                    break;
                case Dialog plain:
                    // A dialog made not cancelable (SetCancelable(false)) ignores the back key.
                    var cancelable = plain.GetType().GetProperty("Cancelable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (cancelable?.GetValue(plain) is bool allowed && !allowed) break;
                    plain.Dismiss();
                    break;
                case AndroidX.AppCompat.Widget.PopupMenu popup:
                    popup.Dismiss();
                    break;
            }
        }

        static Activity DialogOwner(object dialog)
        {
            switch (dialog)
            {
                case AndroidX.Fragment.App.DialogFragment fragment: return fragment.FragmentManager?.Activity;
                case Dialog plain: return plain.Context as Activity;
                case AndroidX.AppCompat.Widget.PopupMenu popup: return popup.Anchor?.Context as Activity;
                default: return null;
            }
        }

        public void ShowToast(Toast toast)
        {
            lock (toasts) toasts.Add(toast.Text);
        }

        /// <summary>Starts the service the intent names (made once, until stopped) and gives it the intent.</summary>
        public void StartService(Context from, Intent service)
        {
            var type = service.Component?.ComponentType;
            if (type == null) return;
            // A new service gets no OnCreate call here, and it starts synchronously on the
            // caller's thread; Android calls onCreate before the first onStartCommand and runs
            // both on the main thread.
            if (!services.TryGetValue(type, out var running)) services[type] = running = (Service)Activator.CreateInstance(type);
            // The start id is always 1 here; Android passes a new, increasing id each time a
            // running service is started.
            running.OnStartCommand(service, StartCommandFlags.None, 1);
        }

        public bool StopService(Context from, Intent service)
        {
            var type = service?.Component?.ComponentType;
            // Here the service is only removed and gets no OnDestroy call; Android calls onDestroy
            // on a stopped service.
            return type != null && services.Remove(type);
        }

        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers) receivers.Add((receiver, filter));
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers)
            {
                if (receivers.RemoveAll(r => r.Receiver == receiver) == 0) throw new ArgumentException("Receiver not registered: " + receiver);
            }
        }

        public void Post(Action action) => Main.Post(action);

        public bool IsMainThread => Main.IsCurrent;

        #endregion

        #region Resources

        public View Inflate(Context context, int resource, ViewGroup root, bool attachToRoot) => Resources.Inflate(context, resource, root, attachToRoot);
        public void InflateMenu(Context context, int menuRes, IMenu menu) => Resources.InflateMenu(menuRes, menu);
        public string GetString(int id) => Resources.GetString(id);
        public string[] GetStringArray(int id) => Resources.GetStringArray(id);
        public int GetColor(int id) => Resources.GetColor(id);
        public int GetIdentifier(string name, string type) => Resources.GetIdentifier(name, type);

        #endregion

        public void Dispose()
        {
            Main.Dispose();
            if (Application.Platform == this) Application.Platform = new DetachedPlatformHost();
        }

        /// <summary>The time of the alarms the app has set comes: each delivers its PendingIntent, on the UI thread; the number delivered.</summary>
        public int FireAlarms()
        {
            var manager = Context.RunningSystemService(Context.AlarmService) as AlarmManager;
            if (manager == null) return 0;
            // Every alarm that has an operation is sent right away, whatever its trigger time or
            // interval; Android sends each alarm only when it is due.
            var due = manager.Alarms.Select(a => a.Operation).Where(o => o != null).ToList();
            foreach (var operation in due) operation.Send();
            return due.Count;
        }
    }
}
