// Stand-in for the Android platform: AndroidX.AppCompat, AndroidX.Core, AndroidX.Preference, AndroidX.DrawerLayout, AndroidX.ViewPager, AndroidX.CardView.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    /// <summary>An activity with an action bar.</summary>
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        ActionBar supportActionBar;

        /// <summary>
        /// This is never null in this stub. In AppCompat it is null when the theme has no action
        /// bar and no toolbar has been set as the support action bar.
        /// </summary>
        public ActionBar SupportActionBar => supportActionBar ??= new ActionBar(this);
    }

    /// <summary>The bar at the top of an activity: title, subtitle, the home button.</summary>
    public partial class ActionBar : Java.Lang.Object
    {
        readonly Activity activity;
        string title;

        internal ActionBar(Activity activity) { this.activity = activity; }

        public string Title
        {
            get => title ?? activity.Title;
            set => title = value;
        }

        public string Subtitle { get; set; }

        internal bool IsShowing { get; private set; } = true;
        internal bool DisplayHomeAsUpEnabled { get; private set; }
        internal bool DisplayShowHomeEnabled { get; private set; }
        internal bool DisplayShowTitleEnabled { get; private set; } = true;
        internal bool HomeButtonEnabled { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;
        public void SetDisplayShowHomeEnabled(bool showHome) => DisplayShowHomeEnabled = showHome;
        public void SetDisplayShowTitleEnabled(bool showTitle) => DisplayShowTitleEnabled = showTitle;
        public void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;
        public void Hide() => IsShowing = false;
    }

    public partial class AlertDialog : Android.App.Dialog
    {
        protected AlertDialog(Context context) : base(context) { }
    }

    public partial class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
    }

    /// <summary>Ties a drawer layout to the action bar's home button.</summary>
    public partial class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        readonly AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout;

        public ActionBarDrawerToggle(Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            this.drawerLayout = drawerLayout;
        }

        /// <summary>
        /// This does nothing in this stub; AndroidX updates the drawer indicator to match the
        /// drawer's open state.
        /// </summary>
        public void SyncState() { }

        public void OnConfigurationChanged(Configuration newConfig) { }

        /// <summary>The home button opens or closes the drawer.</summary>
        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item == null || item.ItemId != Android.Resource.Id.Home) return false;
            if (drawerLayout.IsDrawerOpen) drawerLayout.CloseDrawer(null);
            else drawerLayout.OpenDrawer(null);
            return true;
        }

        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerClosed(View drawerView) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>A toolbar: title, and menu items from a menu resource.</summary>
    public partial class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }

        internal IMenu Menu { get; } = new Menu();

        public void InflateMenu(int resId) => Android.App.Application.Platform.InflateMenu(Context, resId, Menu);
    }

    public partial class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
    }

    /// <summary>A menu popping up by a view; MenuItemClick when the host picks an item.</summary>
    public partial class PopupMenu : Java.Lang.Object
    {
        readonly Context context;

        public PopupMenu(Context context, View anchor) : this(context, anchor, (int)GravityFlags.NoGravity) { }

        public PopupMenu(Context context, View anchor, int gravity)
        {
            this.context = context;
            Anchor = anchor;
        }

        internal View Anchor { get; }
        internal bool IsShowing { get; private set; }

        public IMenu Menu { get; } = new Menu();

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void Inflate(int menuRes) => Android.App.Application.Platform.InflateMenu(context, menuRes, Menu);
        public void Show()
        {
            IsShowing = true;
            Android.App.Application.Platform.ShowDialog(this);
        }

        public void Dismiss()
        {
            IsShowing = false;
            Android.App.Application.Platform.DismissDialog(this);
        }

        /// <summary>A tap on an item of the shown menu.</summary>
        internal bool PerformItemClick(IMenuItem item)
        {
            Dismiss();
            if (MenuItemClick == null) return false;
            var e = new MenuItemClickEventArgs(true, item);
            MenuItemClick(this, e);
            return e.Handled;
        }

        public partial class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            internal bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }
}

namespace AndroidX.Core.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        /// <summary>A colour resource's value (the host reads values/colors.xml).</summary>
        public static int GetColor(Context context, int id) => Android.App.Application.Platform.GetColor(id);
    }

    /// <summary>Content URIs for the app's own files.</summary>
    public partial class FileProvider : ContextCompat
    {
        /// <summary>
        /// This stub builds the URI from the authority and the file's name alone and never throws.
        /// AndroidX maps the file's path through the provider's configured paths and throws
        /// IllegalArgumentException for a file outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
            => Android.Net.Uri.Parse("content://" + authority + "/files/" + Uri.EscapeDataString(file.Name));
    }
}

namespace AndroidX.Core.View
{
    public sealed partial class MenuItemCompat : Java.Lang.Object
    {
        public partial interface IOnActionExpandListener : Android.Runtime.IJavaObject
        {
            bool OnMenuItemActionCollapse(IMenuItem item);
            bool OnMenuItemActionExpand(IMenuItem item);
        }
    }
}

namespace AndroidX.Preference
{
    public partial class PreferenceManager : Java.Lang.Object
    {
        /// <summary>The app's default preferences, kept in the platform's data folder.</summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => SharedPreferences.Open(context.PackageName + "_preferences");
    }

    /// <summary>Preferences: typed values by key, persisted as a file in the data folder.</summary>
    sealed partial class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string path;

        /// <summary>Each line: key, type (s, i, b) and value, tab-separated and escaped.</summary>
        SharedPreferences(string path)
        {
            this.path = path;
            if (!System.IO.File.Exists(path)) return;
            foreach (var line in System.IO.File.ReadAllLines(path))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                var key = Uri.UnescapeDataString(parts[0]);
                var text = Uri.UnescapeDataString(parts[2]);
                switch (parts[1])
                {
                    case "i": values[key] = int.Parse(text, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "b": values[key] = text == "true"; break;
                    default: values[key] = text; break;
                }
            }
        }

        public static SharedPreferences Open(string name)
        {
            var path = System.IO.Path.Combine(Android.App.Application.DataDirectory, "shared_prefs", name + ".txt");
            lock (open)
            {
                if (!open.TryGetValue(path, out var prefs)) open[path] = prefs = new SharedPreferences(path);
                return prefs;
            }
        }

        public string GetString(string key, string defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

        T Get<T>(string key, T defValue)
        {
            // A stored value of another type returns the default in this stub. Android's
            // SharedPreferences throws ClassCastException instead.
            lock (values) return values.TryGetValue(key, out var v) && v is T t ? t : defValue;
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        void Apply(Dictionary<string, object> changes)
        {
            lock (values)
            {
                foreach (var change in changes)
                {
                    if (change.Value == null) values.Remove(change.Key);
                    else values[change.Key] = change.Value;
                }
                var lines = new List<string>();
                foreach (var pair in values)
                {
                    string type = pair.Value is int ? "i" : pair.Value is bool ? "b" : "s";
                    string text = pair.Value is bool b ? (b ? "true" : "false") : Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture);
                    lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + type + "\t" + Uri.EscapeDataString(text ?? ""));
                }
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                System.IO.File.WriteAllLines(path, lines);
            }
        }

        /// <summary>Pending changes; a null value removes the key.</summary>
        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();

            public Editor(SharedPreferences prefs) { this.prefs = prefs; }

            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutInt(string key, int value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor Remove(string key) { changes[key] = null; return this; }

            public bool Commit()
            {
                // Commit returns true or throws in this stub. Android returns false when writing
                // the file fails.
                prefs.Apply(changes);
                changes.Clear();
                return true;
            }
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    /// <summary>A layout with a drawer that slides in from the side.</summary>
    public partial class DrawerLayout : ViewGroup
    {
        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }

        internal bool IsDrawerOpen { get; private set; }

        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);

        /// <summary>There are no shadows here.</summary>
        public void SetDrawerShadow(int resId, int gravity) { }

        internal void OpenDrawer(View drawerView)
        {
            if (IsDrawerOpen) return;
            IsDrawerOpen = true;
            foreach (var l in listeners.ToArray()) l.OnDrawerOpened(drawerView);
        }

        public void CloseDrawer(View drawerView)
        {
            if (!IsDrawerOpen) return;
            IsDrawerOpen = false;
            foreach (var l in listeners.ToArray()) l.OnDrawerClosed(drawerView);
        }

        public partial interface IDrawerListener : Android.Runtime.IJavaObject
        {
            void OnDrawerOpened(View drawerView);
            void OnDrawerClosed(View drawerView);
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    /// <summary>
    /// Pages side by side; the current page is shown: a fragment of a FragmentPagerAdapter, or the view
    /// a plain adapter's InstantiateItem puts into the pager. Changing the page tells the listeners.
    /// </summary>
    public partial class ViewPager : ViewGroup
    {
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        PagerAdapter adapter;
        int currentItem;
        bool layoutRequested;
        AndroidX.Fragment.App.Fragment shownFragment;

        public ViewPager(Context context) : base(context) { }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null) adapter.DataSetChanged -= OnDataSetChanged;
                adapter = value;
                if (value != null) value.DataSetChanged += OnDataSetChanged;
                currentItem = 0;
                RequestLayout();
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            set
            {
                // With no adapter, the value is kept unclamped in this stub. ViewPager ignores a
                // CurrentItem set while it has no adapter or no pages.
                int item = adapter == null ? value : Math.Max(0, Math.Min(value, adapter.Count - 1));
                if (item == currentItem) return;
                currentItem = item;
                foreach (var l in listeners.ToArray()) l.OnPageSelected(item);
                RequestLayout();
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        void OnDataSetChanged(object sender, EventArgs e) => RequestLayout();

        void RequestLayout()
        {
            if (layoutRequested) return;
            layoutRequested = true;
            Android.App.Application.Platform.Post(LayoutPage);
        }

        void LayoutPage()
        {
            layoutRequested = false;
            if (shownFragment != null) shownFragment.FragmentManager?.DetachNow(shownFragment);
            shownFragment = null;
            RemoveAllViews();
            // Only the current page is created in this stub. ViewPager also keeps the neighbouring
            // pages created, one on each side by default.
            if (adapter == null || adapter.Count == 0) return;
            if (adapter is AndroidX.Fragment.App.FragmentPagerAdapter fragments)
            {
                shownFragment = fragments.GetItem(currentItem);
                (Context as AndroidX.Fragment.App.FragmentActivity)?.SupportFragmentManager.AttachInflated(shownFragment, this);
                return;
            }
            // A plain adapter puts the page into the pager itself.
            adapter.GetType().GetMethod("InstantiateItem", new[] { typeof(ViewGroup), typeof(int) })?.Invoke(adapter, new object[] { this, currentItem });
        }

        public partial interface IOnPageChangeListener : Android.Runtime.IJavaObject
        {
            void OnPageSelected(int position);
        }

        public partial class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageSelected(int position) { }
        }
    }

    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        /// <summary>Raised when the pages changed and the pager should show them again.</summary>
        internal event EventHandler DataSetChanged;

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }
}

namespace AndroidX.CardView.Widget
{
    public partial class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
    }
}

namespace AndroidX.Core.App
{
    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            string title;
            string text;
            Android.App.PendingIntent contentIntent;
            bool autoCancel;

            public Builder(Context context) { }

            public Builder SetContentTitle(string title) { this.title = title; return this; }
            public Builder SetContentText(string text) { this.text = text; return this; }
            public Builder SetContentIntent(Android.App.PendingIntent intent) { contentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { this.autoCancel = autoCancel; return this; }
            /// <summary>
            /// The icon is dropped in this stub. Android refuses to post a notification that has no
            /// valid small icon.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;

            public Android.App.Notification Build() => new Android.App.Notification(title, text, contentIntent, autoCancel);
        }
    }

    /// <summary>Posts notifications; the stand-in keeps the ones shown, by id, for the host to print.</summary>
    public partial class NotificationManagerCompat : Java.Lang.Object
    {
        static readonly NotificationManagerCompat instance = new NotificationManagerCompat();
        readonly Dictionary<int, Android.App.Notification> posted = new Dictionary<int, Android.App.Notification>();

        public static NotificationManagerCompat From(Context context) => instance;

        internal IReadOnlyDictionary<int, Android.App.Notification> Posted => posted;

        public void Notify(int id, Android.App.Notification notification)
        {
            lock (posted) posted[id] = notification;
        }
    }
}
