// Stand-in for a phone's screen: what the app shows, as text (activity, views, dialog, toasts, what went outside the app).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;

namespace AndroidHost
{
    /// <summary>
    /// Prints the screen: the top activity's title and menu, its visible views as a tree (id, class,
    /// text or hint, state, list rows), the dialog on top, then the toasts, browser pages, shares and
    /// errors since the last print. Views without id, text or a role are left out, their children kept.
    /// </summary>
    sealed class ScreenPrinter
    {
        readonly Device device;
        readonly HashSet<string> unknownViewsTold = new HashSet<string>();
        readonly HashSet<string> alarmsTold = new HashSet<string>();
        int browserTold;

        readonly List<Exception> traced = new List<Exception>();

        public ScreenPrinter(Device device) { this.device = device; }

        /// <summary>
        /// Every exception thrown in the app's own code, caught or not, is printed as a trace line:
        /// the app catches and drops many, this shows them (EVVEDOR_TRACE_EXCEPTIONS=1).
        /// </summary>
        public void TraceExceptions()
        {
            AppDomain.CurrentDomain.FirstChanceException += (sender, e) =>
            {
                var thrower = new System.Diagnostics.StackTrace(e.Exception, false).GetFrames().Select(f => f.GetMethod()).FirstOrDefault();
                if (thrower?.DeclaringType?.Assembly != device.App && !new System.Diagnostics.StackTrace(1, false).GetFrames().Any(f => f.GetMethod()?.DeclaringType?.Assembly == device.App)) return;
                lock (traced) traced.Add(e.Exception);
            };
        }

        /// <summary>Where input goes: the scanner's overlay while it runs, the top dialog's views while a dialog shows, else the activity's.</summary>
        public IEnumerable<View> TouchableRoots()
        {
            if (Scanner.Covers(device.Top))
            {
                var overlay = Scanner.Overlay;
                return overlay == null ? Enumerable.Empty<View>() : new[] { overlay };
            }
            var dialog = device.TopDialog;
            if (dialog != null) return DialogViews(dialog);
            var content = device.Top?.ContentView;
            return content == null ? Enumerable.Empty<View>() : new[] { content };
        }

        static IEnumerable<View> DialogViews(object dialog)
        {
            switch (dialog)
            {
                case AndroidX.Fragment.App.DialogFragment fragment:
                    if (fragment.View != null) yield return fragment.View;
                    if ((fragment.Dialog as AlertDialog)?.View is View inner) yield return inner;
                    break;
                case AlertDialog alert when alert.View != null:
                    yield return alert.View;
                    break;
            }
        }

        /// <summary>The views shown, depth first: visible ones, and a drawer's panels only while it is open.</summary>
        public static IEnumerable<View> VisibleViews(View root)
        {
            if (root == null || root.Visibility != ViewStates.Visible) yield break;
            yield return root;
            if (!(root is ViewGroup group)) yield break;
            foreach (var child in ShownChildren(group))
                foreach (var v in VisibleViews(child)) yield return v;
        }

        static IEnumerable<View> ShownChildren(ViewGroup group)
        {
            var children = group.Children.ToList();
            // Android's DrawerLayout keeps its main content as the first child and the drawer
            // panels after it, so while no drawer is open only that first child is on screen.
            if (group is AndroidX.DrawerLayout.Widget.DrawerLayout drawer && !drawer.IsDrawerOpen) return children.Take(1);
            return children;
        }

        public string Print()
        {
            var sb = new StringBuilder();
            var activity = device.Top;
            if (activity == null) sb.AppendLine("== (the app is closed)");
            else
            {
                PrintBar(sb, activity);
                if (activity.ContentView != null) PrintTree(sb, activity.ContentView, 1);
            }
            var dialog = device.TopDialog;
            if (dialog != null) PrintDialog(sb, dialog);
            if (Scanner.Covers(device.Top))
            {
                sb.AppendLine("scanner: the camera is scanning (scan BARCODE; back cancels)" + (Scanner.IsTorchOn ? ", torch on" : ""));
                if (Scanner.Overlay != null) PrintTree(sb, Scanner.Overlay, 1);
            }
            foreach (var toast in device.TakeToasts()) sb.AppendLine("toast: " + toast);
            foreach (var outside in device.TakeOutside()) sb.AppendLine(outside);
            foreach (var page in BrowserPages()) sb.AppendLine("browser: " + page);
            var alarms = device.Alarms();
            foreach (var alarm in alarms) if (alarmsTold.Add(alarm)) sb.AppendLine("alarm set: " + alarm);
            alarmsTold.IntersectWith(alarms);
            foreach (var name in device.Resources.UnknownViews)
                if (unknownViewsTold.Add(name)) sb.AppendLine("warning: layout class " + name + " is not in the Android stand-in; shown as a plain view");
            foreach (var missing in device.Resources.Missing.ToList())
                if (unknownViewsTold.Add(missing)) sb.AppendLine("warning: " + missing);
            foreach (var e in device.Main.TakeErrors()) sb.AppendLine("error: " + Describe(e));
            lock (traced)
            {
                foreach (var e in traced) sb.AppendLine("trace: " + Describe(e) + " " + OneLine(e.StackTrace ?? ""));
                traced.Clear();
            }
            return sb.ToString();
        }

        void PrintBar(StringBuilder sb, Activity activity)
        {
            string title = activity.Title, subtitle = null;
            bool barShown = true;
            if (activity is AndroidX.AppCompat.App.AppCompatActivity compat)
            {
                title = compat.SupportActionBar.Title;
                subtitle = compat.SupportActionBar.Subtitle;
                barShown = compat.SupportActionBar.IsShowing;
            }
            sb.Append("== ").Append(activity.GetType().Name);
            if (barShown && !string.IsNullOrEmpty(title)) sb.Append(" \"").Append(title).Append('"');
            if (barShown && !string.IsNullOrEmpty(subtitle)) sb.Append(" - ").Append(subtitle);
            sb.AppendLine();
            var items = activity.OptionsMenu?.Items.Where(i => i.IsVisible).ToList();
            if (items != null && items.Count > 0) sb.AppendLine("menu: " + string.Join(", ", items.Select(MenuItemText)));
        }

        string MenuItemText(Android.Views.MenuItem item)
            => (device.Resources.IdName(item.ItemId) ?? "?") + (string.IsNullOrEmpty(item.Title) ? "" : " \"" + item.Title + "\"") + (item.IsEnabled ? "" : " [disabled]");

        void PrintTree(StringBuilder sb, View view, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            bool shown = Worth(view);
            if (shown) sb.Append(' ', depth * 2).AppendLine(Line(view));
            int inner = shown ? depth + 1 : depth;
            switch (view)
            {
                case ListView list:
                    for (int i = 0; i < list.Children.Count; i++) PrintRow(sb, i, list.Children[i], inner);
                    return;
                case RecyclerView recycler:
                    for (int i = 0; i < recycler.ViewHolders.Count; i++) PrintRow(sb, i, recycler.ViewHolders[i].ItemView, inner);
                    return;
                case Spinner _:
                    return;
                case ViewGroup group:
                    foreach (var child in ShownChildren(group)) PrintTree(sb, child, inner);
                    return;
            }
        }

        void PrintRow(StringBuilder sb, int position, View row, int depth)
        {
            sb.Append(' ', depth * 2).Append('[').Append(position).Append(']');
            if (Worth(row)) sb.Append(' ').Append(Line(row));
            sb.AppendLine();
            if (row is ViewGroup group) foreach (var child in ShownChildren(group)) PrintTree(sb, child, depth + 1);
        }

        bool Worth(View view)
            => device.Resources.IdName(view.Id) != null || view.Id > 0
               || (view is TextView t && (!string.IsNullOrEmpty(t.Text) || !string.IsNullOrEmpty(t.Hint)))
               || Labels(view).Any()
               || view is AdapterView || view is RecyclerView || view is ViewPager || view is Android.Webkit.WebView;

        string Line(View view)
        {
            var sb = new StringBuilder();
            var id = device.Resources.IdName(view.Id);
            if (id != null) sb.Append(id).Append(' ');
            else if (view.Id > 0) sb.Append('#').Append(view.Id).Append(' ');
            sb.Append(view.GetType().Name);
            switch (view)
            {
                case TextView text:
                    if (!string.IsNullOrEmpty(text.Text)) sb.Append(" \"").Append(OneLine(text.Text)).Append('"');
                    else if (!string.IsNullOrEmpty(text.Hint)) sb.Append(" hint \"").Append(OneLine(text.Hint)).Append('"');
                    if (!string.IsNullOrEmpty(text.Error)) sb.Append(" error \"").Append(OneLine(text.Error)).Append('"');
                    if (view is CompoundButton button) sb.Append(button.Checked ? " [x]" : " [ ]");
                    break;
                case Spinner spinner:
                    sb.Append(" selected ").Append(spinner.SelectedItemPosition);
                    var options = new List<string>();
                    for (int i = 0; spinner.Adapter != null && i < spinner.Adapter.Count; i++) options.Add(RowText(spinner.Adapter.GetView(i, null, spinner)));
                    if (options.Count > 0) sb.Append(" of: ").Append(string.Join(" | ", options.Select((o, i) => i + " " + o)));
                    break;
                case ListView list:
                    sb.Append(" rows ").Append(list.Children.Count);
                    break;
                case RecyclerView recycler:
                    sb.Append(" rows ").Append(recycler.ViewHolders.Count);
                    break;
                case ViewPager pager:
                    sb.Append(" page ").Append(pager.CurrentItem).Append(" of ").Append(pager.Adapter?.Count ?? 0);
                    break;
                case Android.Webkit.WebView web:
                    sb.Append(" url ").Append(web.Url ?? "(none)");
                    break;
                case ImageView image when image.ImageResource != 0:
                    sb.Append(" image ").Append(device.Resources.NameOf(image.ImageResource)?.Name ?? image.ImageResource.ToString());
                    break;
                case ImageView picture when picture.ImageBitmap != null:
                    sb.Append(" picture of ").Append(picture.ImageBitmap.Data?.Length ?? 0).Append(" bytes");
                    break;
                case Google.Android.Material.TextField.TextInputLayout layout when !string.IsNullOrEmpty(layout.Error):
                    sb.Append(" error \"").Append(OneLine(layout.Error)).Append('"');
                    break;
            }
            foreach (var label in Labels(view)) sb.Append(' ').Append(label.Name.ToLowerInvariant()).Append(" \"").Append(OneLine(label.Value)).Append('"');
            if (!view.Enabled) sb.Append(" [disabled]");
            if (view.HasFocus) sb.Append(" [focused]");
            return sb.ToString();
        }

        /// <summary>Texts of views other than text views (a field frame's hint, a toolbar's title...): their string properties Text, Hint, Title, Subtitle, Query.</summary>
        static IEnumerable<(string Name, string Value)> Labels(View view)
        {
            if (view is TextView) yield break;
            foreach (var name in new[] { "Title", "Subtitle", "Text", "Hint", "Query" })
            {
                var property = view.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property == null || property.PropertyType != typeof(string) || property.GetIndexParameters().Length > 0) continue;
                if (property.GetValue(view) is string value && value.Length > 0) yield return (name, value);
            }
        }

        /// <summary>A dialog's own string property (a progress dialog's title or message), when the AlertDialog ones are empty.</summary>
        static string DialogText(object dialog, string suffix)
        {
            foreach (var property in dialog.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                if (property.Name.EndsWith(suffix) && property.PropertyType == typeof(string) && property.GetIndexParameters().Length == 0 && property.GetValue(dialog) is string value && value.Length > 0)
                    return value;
            return null;
        }

        /// <summary>The texts of a row view, joined.</summary>
        static string RowText(View row)
        {
            var texts = VisibleViews(row).OfType<TextView>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t)).ToList();
            return texts.Count == 0 ? "(no text)" : OneLine(string.Join(" / ", texts));
        }

        static string OneLine(string text) => text.Replace("\r", "").Replace("\n", "\\n");

        void PrintDialog(StringBuilder sb, object dialog)
        {
            switch (dialog)
            {
                case AndroidX.AppCompat.Widget.PopupMenu popup:
                    var items = ((Android.Views.Menu)popup.Menu).Items.Where(i => i.IsVisible).ToList();
                    sb.AppendLine("popup menu: " + string.Join(", ", items.Select((item, i) => i + " " + MenuItemText(item))));
                    return;
                case AndroidX.Fragment.App.DialogFragment fragment:
                    sb.AppendLine("dialog " + fragment.GetType().Name + ":");
                    if (fragment.Dialog is AlertDialog inner) PrintAlert(sb, inner);
                    if (fragment.View != null) PrintTree(sb, fragment.View, 1);
                    return;
                case AlertDialog alert:
                    sb.AppendLine("dialog " + alert.GetType().Name + ":");
                    PrintAlert(sb, alert);
                    return;
                default:
                    sb.AppendLine("dialog " + dialog.GetType().Name);
                    return;
            }
        }

        void PrintAlert(StringBuilder sb, AlertDialog alert)
        {
            var title = DialogText(alert, "Title");
            var message = DialogText(alert, "Message");
            if (!string.IsNullOrEmpty(title)) sb.AppendLine("  title \"" + OneLine(title) + "\"");
            if (!string.IsNullOrEmpty(message)) sb.AppendLine("  message \"" + OneLine(message) + "\"");
            if (alert is DatePickerDialog picker) sb.AppendLine("  date " + picker.DatePicker.DateTime.ToString("yyyy-MM-dd"));
            if (alert.View != null) PrintTree(sb, alert.View, 1);
            var buttons = new List<string>();
            foreach (var pair in alert.ButtonActions.OrderByDescending(p => (int)p.Key))
                buttons.Add(ButtonName(pair.Key) + " \"" + pair.Value.Text + "\"");
            // Android's DatePickerDialog sets an OK positive button of its own, so when
            // ButtonActions holds no positive entry one is listed first, as the phone would show
            // it.
            if (alert is DatePickerDialog && !alert.ButtonActions.ContainsKey(Android.Content.DialogButtonType.Positive)) buttons.Insert(0, "positive \"OK\"");
            if (buttons.Count > 0) sb.AppendLine("  buttons: " + string.Join(", ", buttons));
        }

        static string ButtonName(Android.Content.DialogButtonType type)
        {
            switch ((int)type)
            {
                // These are Android's DialogInterface button constants: BUTTON_POSITIVE is -1,
                // BUTTON_NEGATIVE -2 and BUTTON_NEUTRAL -3; any other key prints as its number.
                case -1: return "positive";
                case -2: return "negative";
                case -3: return "neutral";
                default: return ((int)type).ToString();
            }
        }

        /// <summary>Pages opened with Xamarin.Essentials' Browser since the last print.</summary>
        IEnumerable<string> BrowserPages()
        {
            var browser = Type.GetType("Xamarin.Essentials.Browser, Xamarin.Essentials");
            var opened = browser?.GetProperty("Opened", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(null) as IReadOnlyList<Uri>;
            if (opened == null) yield break;
            for (; browserTold < opened.Count; browserTold++) yield return opened[browserTold].ToString();
        }

        /// <summary>The exception and where in the app it was thrown.</summary>
        string Describe(Exception e)
        {
            var where = new System.Diagnostics.StackTrace(e, false).GetFrames()
                .Select(f => f.GetMethod())
                .FirstOrDefault(m => m?.DeclaringType?.Assembly == device.App);
            return e.GetType().Name + ": " + OneLine(e.Message) + (where == null ? "" : " (in " + Plain(where) + ")");
        }

        /// <summary>Class.Method, for lambdas and async methods the ones written in the source.</summary>
        static string Plain(MethodBase method)
        {
            var type = method.DeclaringType;
            string name = method.Name;
            while (type.Name.StartsWith("<") && type.DeclaringType != null)
            {
                if (name == "MoveNext") name = type.Name;
                type = type.DeclaringType;
            }
            var written = System.Text.RegularExpressions.Regex.Match(name, @"<(\w+)>");
            return type.Name + "." + (written.Success ? written.Groups[1].Value : name);
        }
    }
}
