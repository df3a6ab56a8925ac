// Stand-in for an Android phone: runs the app on the Android stand-in against the API stand-in, takes a user's input as commands and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;

namespace AndroidHost
{
    /// <summary>
    /// A phone running the app: Start, then Do(command) for each input (tap, type, back...), each
    /// returning the screen as text. Inputs run on the app's UI thread; Do returns when the app is
    /// idle again (queue empty, async handlers done) or after <see cref="Settle"/>.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        readonly Device device;
        readonly EvveDorApi.ApiServer api;
        readonly ScreenPrinter printer;
        string homeBefore;

        Phone(Device device, EvveDorApi.ApiServer api, string dataDirectory)
        {
            this.device = device;
            this.api = api;
            DataDirectory = dataDirectory;
            printer = new ScreenPrinter(device);
        }

        /// <summary>The API the app talks to (EVVEDOR_API_URL).</summary>
        public string ApiUrl => Environment.GetEnvironmentVariable("EVVEDOR_API_URL");

        /// <summary>The API stand-in started in this process, or null when EVVEDOR_API_URL named another.</summary>
        public EvveDorApi.ApiServer Api => api;

        /// <summary>The phone's data folder: files, preferences, databases.</summary>
        public string DataDirectory { get; }

        /// <summary>How long an input may take before the screen is printed anyway.</summary>
        public TimeSpan Settle { get; set; } = TimeSpan.FromSeconds(20);

        /// <summary>
        /// Starts the API stand-in in this process (unless EVVEDOR_API_URL is set), makes the data folder
        /// (a fresh one unless named; HOME points at it, so the app's SQLite files land in its Documents
        /// folder, SpecialFolder.Personal), loads the app and runs its main launcher activity.
        /// </summary>
        public static Phone Start(string dataDirectory = null, Assembly app = null, TimeSpan? settle = null)
        {
            EvveDorApi.ApiServer api = null;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("EVVEDOR_API_URL")))
            {
                api = EvveDorApi.ApiServer.Start();
                Environment.SetEnvironmentVariable("EVVEDOR_API_URL", api.BaseUrl);
            }
            dataDirectory ??= Environment.GetEnvironmentVariable("EVVEDOR_DATA_DIR");
            dataDirectory ??= Path.Combine(Path.GetTempPath(), "evvedor-phone-" + DateTime.UtcNow.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture) + "-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            dataDirectory = Path.GetFullPath(dataDirectory);
            Directory.CreateDirectory(dataDirectory);
            // SpecialFolder.Personal is $HOME/Documents on Linux, and "" while that folder is missing.
            var homeBefore = Environment.GetEnvironmentVariable("HOME");
            Environment.SetEnvironmentVariable("HOME", dataDirectory);
            Directory.CreateDirectory(Path.Combine(dataDirectory, "Documents"));

            app ??= Assembly.Load("EvveDor.Mobile.SydneyAndroid");
            OpenDatabase(app);
            var device = new Device(app, dataDirectory);
            var phone = new Phone(device, api, dataDirectory) { homeBefore = homeBefore };
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("EVVEDOR_TRACE_EXCEPTIONS"))) phone.printer.TraceExceptions();
            if (settle.HasValue) phone.Settle = settle.Value;
            try
            {
                phone.Boot();
            }
            catch
            {
                phone.Dispose();
                throw;
            }
            return phone;
        }

        /// <summary>
        /// Each phone is a new process of the app: the app's SQLite connection, a static opened once a process,
        /// opens again in this phone's folder (the first phone's opens with the first repository, as in the app).
        /// </summary>
        static void OpenDatabase(Assembly app)
        {
            var database = app.GetType("EvveDor.Mobile.Databases.BaseDatabase");
            if (database?.GetField("_dbConnection", BindingFlags.Static | BindingFlags.Public)?.GetValue(null) == null) return;
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvveDor.db3");
            Activator.CreateInstance(database, path, true, true);
        }

        void Boot()
        {
            var launcher = device.MainLauncher ?? throw new InvalidOperationException("No activity of " + device.App.GetName().Name + " says MainLauncher = true");
            device.Main.Invoke(() =>
            {
                // The app's Application class, if it has one, is made first, as Android does.
                var appClass = Device.LoadableTypes(device.App).FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract);
                if (appClass != null)
                {
                    var bound = appClass.GetConstructor(new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) });
                    var application = (Application)(bound != null
                        ? bound.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer })
                        : Activator.CreateInstance(appClass));
                    Application.Context = application;
                    appClass.GetMethod("OnCreate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)?.Invoke(application, null);
                }
            });
            device.Launch(new Intent(Application.Context, launcher));
            device.Main.WaitIdle(Settle);
        }

        /// <summary>The screen as it is now.</summary>
        public string Screen()
        {
            try
            {
                return device.Main.Invoke(() => printer.Print(), Settle);
            }
            catch (TimeoutException e)
            {
                return "error: " + e.Message + Environment.NewLine;
            }
        }

        /// <summary>Runs one command line and returns the screen after it (an error line first if the command failed).</summary>
        public string Do(string line)
        {
            string error = null;
            bool longer;
            try
            {
                longer = device.Main.Invoke(() => RunCaught(line, ref error), Settle);
            }
            catch (TimeoutException e)
            {
                return "error: " + e.Message + Environment.NewLine;
            }
            device.Main.WaitIdle(longer ? Settle + Settle : Settle);
            var screen = Screen();
            return error == null ? screen : error + Environment.NewLine + screen;
        }

        /// <summary>Runs the command on the UI thread: a wrong command gives <paramref name="error"/>; what the app throws is printed with the screen, as its other errors.</summary>
        bool RunCaught(string line, ref string error)
        {
            try
            {
                return Run(Words(line));
            }
            catch (CommandException e)
            {
                error = "error: " + e.Message;
            }
            catch (Exception e)
            {
                device.Main.ReportError(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
            }
            return false;
        }

        /// <summary>The command's words; the last argument of `type` keeps its spaces.</summary>
        static string[] Words(string line)
        {
            line = (line ?? "").Trim();
            var first = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (first.Length == 3 && first[0] == "type") return first;
            return line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        }

        sealed class CommandException : Exception
        {
            public CommandException(string message) : base(message) { }
        }

        #region Commands

        /// <summary>Runs the command on the UI thread; true when the phone should wait longer than usual (`wait`).</summary>
        bool Run(string[] w)
        {
            if (w.Length == 0) return false;
            switch (w[0])
            {
                case "screen": break;
                case "wait": return true;
                case "tap": Args(w, 2, 3); if (w.Length == 3) TapRow(w[1], Number(w[2]), false); else Tap(w[1]); break;
                case "longtap": Args(w, 2, 3); if (w.Length == 3) TapRow(w[1], Number(w[2]), true); else LongTap(w[1]); break;
                case "type": Args(w, 2, 3); TypeText(w[1], w.Length == 3 ? w[2] : ""); break;
                case "enter": Args(w, 2, 2); Enter(w[1]); break;
                case "check": Args(w, 2, 2); Check(w[1]); break;
                case "select": Args(w, 3, 3); SelectItem(w[1], Number(w[2])); break;
                case "menu": Args(w, 2, 2); ChooseMenu(w[1]); break;
                case "back": if (Scanner.Covers(device.Top)) Scanner.Cancel(); else device.Back(); break;
                case "dialog": Args(w, 2, 2); PressDialog(w[1]); break;
                case "swipe": Args(w, 4, 4); Swipe(w[1], Number(w[2]), w[3]); break;
                case "drag": Args(w, 4, 4); Drag(w[1], Number(w[2]), Number(w[3])); break;
                case "scan": Args(w, 2, 2); Scan(w[1]); break;
                case "pick": Args(w, 2, 2); Pick(w[1]); break;
                case "start": Args(w, 2, 2); StartActivity(w[1]); break;
                case "alarm": Args(w, 1, 1); if (device.FireAlarms() == 0) throw new CommandException("no alarm is set"); break;
                case "timer": Args(w, 1, 1); if (ElapseTimers() == 0) throw new CommandException("no timer is running"); break;
                case "network": Args(w, 2, 2); SwitchNetwork(w[1]); break;
                case "storage": Args(w, 2, 2); Android.OS.StatFs.DeviceFreeBytes = w[1] == "disk" ? (long?)null : Number(w[1]) * 1024L * 1024L; break;
                default: throw new CommandException("unknown command " + w[0] + " (screen, tap, longtap, type, enter, check, select, menu, back, dialog, swipe, drag, scan, pick, start, alarm, timer, network, storage, wait, quit)");
            }
            return false;
        }

        static void Args(string[] w, int min, int max)
        {
            if (w.Length < min || w.Length > max) throw new CommandException(w[0] + ": wrong number of arguments");
        }

        static int Number(string s) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : throw new CommandException("not a number: " + s);

        Activity Top => device.Top ?? throw new CommandException("the app is not running");

        /// <summary>The view with the id on screen: in the top dialog while one shows, else in the activity.</summary>
        View Find(string idName) => FindAll(idName).FirstOrDefault() ?? throw new CommandException(idName + " is not on the screen");

        /// <summary>The views with the id on screen, in order (the same id in each row of a list).</summary>
        List<View> FindAll(string idName)
        {
            // A number: the id the app itself gave a view (View.Id = ...), shown as #N on the screen.
            int id = idName.StartsWith("#") && int.TryParse(idName.Substring(1), out var own) ? own : device.Resources.GetIdentifier(idName, "id");
            if (id == 0) throw new CommandException("no id " + idName + " in Resource.Id");
            return printer.TouchableRoots().SelectMany(ScreenPrinter.VisibleViews).Where(v => v.Id == id).ToList();
        }

        static void Enabled(View v, string idName)
        {
            if (!v.Enabled) throw new CommandException(idName + " is disabled");
        }

        /// <summary>A tap: touch events to the activity, then the click (a two-state button toggles first).</summary>
        /// <summary>Puts the device on Wi-Fi, on mobile data or offline.</summary>
        void SwitchNetwork(string kind)
        {
            var network = kind == "wifi" ? Android.Net.NetworkInfo.Wifi
                : kind == "mobile" ? Android.Net.NetworkInfo.Mobile
                : kind == "off" ? null
                : throw new CommandException("network wifi|mobile|off");
            ((Android.Net.ConnectivityManager)Top.GetSystemService(Android.Content.Context.ConnectivityService)).SwitchNetwork(network);
        }

        void Tap(string idName) => Tap(Find(idName), idName);

        void Tap(View v, string idName)
        {
            Enabled(v, idName);
            if (v is AdapterView) throw new CommandException(idName + " is a list: tap " + idName + " N, or select " + idName + " N");
            Touch(v);
            if (v is CompoundButton button)
            {
                // The finger is still down while the button toggles, as on Android (Pressed).
                button.Pressed = true;
                button.Checked = !button.Checked;
                button.Pressed = false;
                button.PerformClick();
                button.Pressed = false;
                return;
            }
            if (v is EditText) v.RequestFocus();
            if (!v.PerformClick() && !(v is EditText)) throw new CommandException(idName + " does nothing when tapped");
        }

        void LongTap(string idName)
        {
            var v = Find(idName);
            Enabled(v, idName);
            Touch(v);
            if (!v.PerformLongClick()) throw new CommandException(idName + " does nothing on a long tap");
        }

        void Touch(View v)
        {
            var at = new int[2];
            v.GetLocationOnScreen(at);
            if (device.TopDialog != null || Scanner.Covers(device.Top)) return;
            Top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, at[0], at[1]));
            Top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, at[0], at[1]));
        }

        /// <summary>Row N of a list, a recycler view's row, a pager's page or a tab; for other views the N-th view with the id (0 first), as in rows.</summary>
        void TapRow(string idName, int n, bool longTap)
        {
            var v = Find(idName);
            if (!(v is AdapterView || v is RecyclerView || v is ViewPager || v is Google.Android.Material.Tabs.TabLayout))
            {
                var all = FindAll(idName);
                if (n < 0 || n >= all.Count) throw new CommandException("there are " + all.Count + " " + idName + " on the screen");
                if (!longTap) Tap(all[n], idName);
                else
                {
                    Enabled(all[n], idName);
                    Touch(all[n]);
                    if (!all[n].PerformLongClick()) throw new CommandException(idName + " does nothing on a long tap");
                }
                return;
            }
            Enabled(v, idName);
            switch (v)
            {
                case ListView list:
                    if (n < 0 || n >= list.Children.Count) throw new CommandException(idName + " has no row " + n);
                    if (longTap) { if (!list.Children[n].PerformLongClick()) throw new CommandException("row " + n + " does nothing on a long tap"); }
                    else if (!list.PerformRowClick(n)) throw new CommandException(idName + " does nothing when a row is tapped");
                    return;
                case RecyclerView recycler:
                    var holder = recycler.FindViewHolderForAdapterPosition(n) ?? throw new CommandException(idName + " has no row " + n);
                    var swiped = recycler.TouchHelpers.FirstOrDefault(h => h.Swiped == holder && h.Band != null);
                    if (swiped != null && !longTap)
                    {
                        // a swiped row shows its band: the tap lands on the band
                        var at = new int[2];
                        recycler.GetLocationOnScreen(at);
                        float x = at[0] + (swiped.Band.Left + swiped.Band.Right) / 2, y = at[1] + (swiped.Band.Top + swiped.Band.Bottom) / 2;
                        Top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x, y));
                        Top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, x, y));
                        return;
                    }
                    Touch(holder.ItemView);
                    bool done = longTap ? holder.ItemView.PerformLongClick() : holder.ItemView.PerformClick();
                    if (!done) throw new CommandException("row " + n + " of " + idName + " does nothing when tapped; tap an id inside it");
                    return;
                case AdapterView other when !longTap:
                    other.PerformSelect(n);
                    return;
                case ViewPager pager when !longTap:
                    if (pager.Adapter == null || n < 0 || n >= pager.Adapter.Count) throw new CommandException(idName + " has no page " + n);
                    pager.CurrentItem = n;
                    return;
                case Google.Android.Material.Tabs.TabLayout tabs when !longTap && tabs.ViewPager != null:
                    tabs.ViewPager.CurrentItem = n;
                    return;
                default:
                    throw new CommandException(idName + " has no rows");
            }
        }

        void TypeText(string idName, string text)
        {
            var v = Find(idName) as TextView ?? throw new CommandException(idName + " is not a text field");
            Enabled(v, idName);
            v.RequestFocus();
            v.Text = text;
        }

        /// <summary>The keyboard's action key in a text field: the action its layout names (Search, Go...), Done by default.</summary>
        void Enter(string idName)
        {
            var v = Find(idName) as TextView ?? throw new CommandException(idName + " is not a text field");
            Enabled(v, idName);
            v.RequestFocus();
            v.OnEditorAction(v.ImeOptions);
        }

        void Check(string idName)
        {
            if (!(Find(idName) is CompoundButton)) throw new CommandException(idName + " is not a check box or switch");
            Tap(idName);
        }

        void SelectItem(string idName, int n)
        {
            var v = Find(idName) as AdapterView ?? throw new CommandException(idName + " is not a spinner or list");
            Enabled(v, idName);
            if (v.ItemCount <= n || n < 0) throw new CommandException(idName + " has no item " + n);
            v.PerformSelect(n);
        }

        /// <summary>An item of the popup menu shown, of the options menu, of a toolbar; `home` or `up` is the bar's home button.</summary>
        void ChooseMenu(string idName)
        {
            if (device.TopDialog is AndroidX.AppCompat.Widget.PopupMenu popup)
            {
                var popupItem = ((Android.Views.Menu)popup.Menu).Items.FirstOrDefault(i => device.Resources.IdName(i.ItemId) == idName && i.IsVisible)
                    ?? throw new CommandException("the popup menu has no item " + idName);
                popup.PerformItemClick(popupItem);
                return;
            }
            if (device.TopDialog != null) throw new CommandException("a dialog is open");
            var activity = Top;
            if (idName == "home" || idName == "up")
            {
                activity.PerformOptionsItemSelected(new MenuItem(Android.Resource.Id.Home, ""));
                return;
            }
            var item = activity.OptionsMenu?.Items.FirstOrDefault(i => device.Resources.IdName(i.ItemId) == idName);
            if (item == null)
            {
                foreach (var toolbar in printer.TouchableRoots().SelectMany(ScreenPrinter.VisibleViews).OfType<AndroidX.AppCompat.Widget.Toolbar>())
                {
                    item = ((Android.Views.Menu)toolbar.Menu).Items.FirstOrDefault(i => device.Resources.IdName(i.ItemId) == idName);
                    if (item != null) break;
                }
            }
            if (item == null) throw new CommandException("no menu item " + idName + " on the screen");
            if (!item.IsVisible) throw new CommandException("menu item " + idName + " is hidden");
            if (!item.IsEnabled) throw new CommandException("menu item " + idName + " is disabled");
            activity.PerformOptionsItemSelected(item);
        }

        void PressDialog(string which)
        {
            var dialog = device.TopDialog ?? throw new CommandException("no dialog is open");
            if (DateTime.TryParseExact(which, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                var datePicker = (dialog as DatePickerDialog) ?? (dialog as AndroidX.Fragment.App.DialogFragment)?.Dialog as DatePickerDialog
                    ?? throw new CommandException("the dialog is not a date picker");
                // the picker keeps the date within its MinDate/MaxDate, as on Android
                long millis = new DateTimeOffset(date).ToUnixTimeMilliseconds();
                if (datePicker.DatePicker.MaxDate != 0 && millis > datePicker.DatePicker.MaxDate) date = DateTimeOffset.FromUnixTimeMilliseconds(datePicker.DatePicker.MaxDate).LocalDateTime.Date;
                if (datePicker.DatePicker.MinDate != 0 && millis < datePicker.DatePicker.MinDate) date = DateTimeOffset.FromUnixTimeMilliseconds(datePicker.DatePicker.MinDate).LocalDateTime.Date;
                datePicker.DatePicker.DateTime = date;
                datePicker.Callback?.Invoke(datePicker, new DatePickerDialog.DateSetEventArgs(date));
                datePicker.Dismiss();
                return;
            }
            if (int.TryParse(which, out int n))
            {
                if (dialog is AndroidX.AppCompat.Widget.PopupMenu popup)
                {
                    var items = ((Android.Views.Menu)popup.Menu).Items.Where(i => i.IsVisible).ToList();
                    if (n < 0 || n >= items.Count) throw new CommandException("the popup menu has no item " + n);
                    popup.PerformItemClick(items[n]);
                    return;
                }
                var list = printer.TouchableRoots().SelectMany(ScreenPrinter.VisibleViews).FirstOrDefault(v => v is ListView || v is RecyclerView)
                    ?? throw new CommandException("the dialog has no list");
                var name = device.Resources.IdName(list.Id) ?? throw new CommandException("the dialog's list has no id");
                TapRow(name, n, false);
                return;
            }
            var alert = dialog as AlertDialog ?? (dialog as AndroidX.Fragment.App.DialogFragment)?.Dialog as AlertDialog
                ?? throw new CommandException("the dialog has no buttons of its own; tap the ids in it");
            DialogButtonType type;
            switch (which)
            {
                case "positive": type = DialogButtonType.Positive; break;
                case "negative": type = DialogButtonType.Negative; break;
                case "neutral": type = (DialogButtonType)(-3); break;
                default: throw new CommandException("dialog positive|negative|neutral|N|YYYY-MM-DD");
            }
            if (alert is DatePickerDialog picker && type == DialogButtonType.Positive)
            {
                picker.Callback?.Invoke(picker, new DatePickerDialog.DateSetEventArgs(picker.DatePicker.DateTime));
                picker.Dismiss();
                return;
            }
            if (!alert.ButtonActions.TryGetValue(type, out var action)) throw new CommandException("the dialog has no " + which + " button");
            var button = alert.GetButton((int)type);
            if (button != null && button.PerformClick()) return;
            action.Handler?.Invoke(alert, new DialogClickEventArgs((int)type));
            if (dialog is AndroidX.Fragment.App.DialogFragment fragment) fragment.Dismiss();
            else alert.Dismiss();
        }

        void Swipe(string idName, int n, string direction)
        {
            if (direction != "left" && direction != "right") throw new CommandException("swipe ID N left|right");
            var v = Find(idName);
            switch (v)
            {
                case RecyclerView recycler:
                    var helper = recycler.TouchHelpers.FirstOrDefault() ?? throw new CommandException(idName + " rows cannot be swiped");
                    if (!helper.PerformSwipe(n, direction == "left" ? ItemTouchHelper.Left : ItemTouchHelper.Right)) throw new CommandException("row " + n + " of " + idName + " cannot be swiped " + direction);
                    return;
                case ViewPager pager:
                    pager.CurrentItem += direction == "left" ? 1 : -1;
                    return;
                default:
                    throw new CommandException(idName + " cannot be swiped");
            }
        }

        /// <summary>A long press on row FROM of a recycler view, dragged to row TO (ItemTouchHelper).</summary>
        void Drag(string idName, int from, int to)
        {
            var recycler = Find(idName) as RecyclerView ?? throw new CommandException(idName + " is not a recycler view");
            var helper = recycler.TouchHelpers.FirstOrDefault() ?? throw new CommandException(idName + " rows cannot be dragged");
            if (!helper.PerformDrag(from, to)) throw new CommandException("row " + from + " of " + idName + " cannot be dragged");
        }

        /// <summary>The barcode goes to the scanner running now (ZXing stand-in) as the real ZXing.Result.</summary>
        void Scan(string barcode)
        {
            if (!Scanner.See(new ZXing.Result(barcode, null, null, FormatOf(barcode)))) throw new CommandException("the scanner is not running");
        }

        static ZXing.BarcodeFormat FormatOf(string barcode)
        {
            if (barcode.All(char.IsDigit))
            {
                switch (barcode.Length)
                {
                    case 8: return ZXing.BarcodeFormat.EAN_8;
                    case 12: return ZXing.BarcodeFormat.UPC_A;
                    case 13: return ZXing.BarcodeFormat.EAN_13;
                }
            }
            return barcode.Contains("://") ? ZXing.BarcodeFormat.QR_CODE : ZXing.BarcodeFormat.CODE_128;
        }

        /// <summary>The picture the camera or gallery gives next (Plugin.Media stand-in), and the file a file chooser returns.</summary>
        void Pick(string file)
        {
            var path = Path.GetFullPath(file);
            if (!File.Exists(path)) throw new CommandException("no file " + path);
            var media = Type.GetType("Plugin.Media.CrossMedia, Plugin.Media")?.GetProperty("Current")?.GetValue(null);
            media?.GetType().GetProperty("PicturePath", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.SetValue(media, path);
            device.PickedFile = path;
        }

        /// <summary>An intent from outside: an activity of the app by class name, or a link (scheme://...) its filters take.</summary>
        void StartActivity(string what)
        {
            Intent intent;
            if (what.Contains("://")) intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(what));
            else
            {
                var type = device.ActivityTypes.FirstOrDefault(t => string.Equals(t.Name, what, StringComparison.OrdinalIgnoreCase) || string.Equals(t.FullName, what, StringComparison.OrdinalIgnoreCase))
                    ?? throw new CommandException("no activity " + what);
                intent = new Intent(Application.Context, type);
            }
            device.Launch(intent);
        }

        /// <summary>
        /// The phone's clock passes the interval of the app's running timers (System.Timers.Timer kept in a static
        /// field): each one's Elapsed handlers run now, on the UI thread, so the phone waits for them. The number fired.
        /// </summary>
        int ElapseTimers()
        {
            var handlers = typeof(System.Timers.Timer).GetField("_onIntervalElapsed", BindingFlags.Instance | BindingFlags.NonPublic);
            var timers = RunningTimers();
            foreach (var timer in timers)
                (handlers?.GetValue(timer) as System.Timers.ElapsedEventHandler)?.Invoke(timer, new System.Timers.ElapsedEventArgs(DateTime.Now));
            return timers.Count;
        }

        List<System.Timers.Timer> RunningTimers() => Device.LoadableTypes(device.App).Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => f.FieldType == typeof(System.Timers.Timer))
            .Select(f => f.GetValue(null) as System.Timers.Timer)
            .Where(t => t != null && t.Enabled).ToList();

        #endregion

        public void Dispose()
        {
            device.Main.Invoke(() =>
            {
                foreach (var activity in device.Activities.Reverse().ToArray()) activity.Finish();
            });
            device.Main.WaitIdle(TimeSpan.FromSeconds(5));
            // The app's process ends with the phone: its timers stop.
            foreach (var timer in RunningTimers()) timer.Stop();
            device.Dispose();
            Environment.SetEnvironmentVariable("HOME", homeBefore);
            if (api != null)
            {
                api.Dispose();
                if (Environment.GetEnvironmentVariable("EVVEDOR_API_URL") == api.BaseUrl) Environment.SetEnvironmentVariable("EVVEDOR_API_URL", null);
            }
        }
    }
}
