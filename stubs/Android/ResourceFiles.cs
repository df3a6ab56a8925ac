// Stand-in for the Android platform: the app's compiled resources, read from the resource files beside the app (Resources/layout, menu, values) and its Resource class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources: the ids of the app's Resource class (found by reflection), and the files of
    /// the Resources folder copied beside the app: layouts and menus become views and menu items, values
    /// give strings, string arrays and colours.
    /// </summary>
    internal sealed class ResourceFiles
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly XNamespace AppNs = "http://schemas.android.com/apk/res-auto";

        /// <summary>Resource class nested type → resource type as written in XML (@layout/x, @string/x...).</summary>
        static readonly Dictionary<string, string> TypeNames = new Dictionary<string, string>
        {
            ["Animation"] = "anim", ["Animator"] = "animator", ["Array"] = "array", ["Attribute"] = "attr", ["Boolean"] = "bool",
            ["Color"] = "color", ["Dimension"] = "dimen", ["Drawable"] = "drawable", ["Font"] = "font", ["Id"] = "id",
            ["Integer"] = "integer", ["Interpolator"] = "interpolator", ["Layout"] = "layout", ["Menu"] = "menu",
            ["Mipmap"] = "mipmap", ["Plurals"] = "plurals", ["Raw"] = "raw", ["String"] = "string", ["Style"] = "style", ["Xml"] = "xml",
        };

        readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
        readonly Dictionary<int, (string Type, string Name)> names = new Dictionary<int, (string, string)>();
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();
        readonly Dictionary<string, string> colors = new Dictionary<string, string>();

        /// <summary>android:imeOptions → EditorInfo action ids.</summary>
        static readonly Dictionary<string, int> ImeActions = new Dictionary<string, int>
        {
            ["actionGo"] = 2, ["actionSearch"] = 3, ["actionSend"] = 4, ["actionNext"] = 5, ["actionDone"] = 6,
        };
        readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type>();
        readonly Assembly app;

        public ResourceFiles(Assembly app)
        {
            this.app = app;
            Folder = Path.Combine(Path.GetDirectoryName(app.Location) ?? ".", "Resources");
            var resource = app.GetType("EvveDor.Mobile.SydneyAndroid.Resource")
                ?? Android.App.Device.LoadableTypes(app).FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            if (resource != null) AddIds(resource, false);
            AddIds(typeof(Android.Resource), true);
            LoadValues();
        }

        /// <summary>The Resources folder beside the app.</summary>
        public string Folder { get; }

        /// <summary>View classes a layout names that the platform does not have (shown as plain views or frames).</summary>
        public ISet<string> UnknownViews { get; } = new SortedSet<string>();

        /// <summary>Resources the files or the Resource class lack (aapt would have refused them): ids, strings.</summary>
        public ISet<string> Missing { get; } = new SortedSet<string>();

        void AddIds(Type resource, bool platform)
        {
            foreach (var nested in resource.GetNestedTypes())
            {
                if (!TypeNames.TryGetValue(nested.Name, out var type)) continue;
                if (platform) type = "android:" + type;
                if (!ids.TryGetValue(type, out var byName)) ids[type] = byName = new Dictionary<string, int>();
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(int)) continue;
                    int value = (int)field.GetValue(null);
                    byName[field.Name] = value;
                    if (!names.ContainsKey(value)) names[value] = (type, field.Name);
                }
            }
        }

        /// <summary>The id of a resource by type and name; the platform's own resources are named "android:type".</summary>
        public int GetIdentifier(string name, string type)
        {
            if (!ids.TryGetValue(type, out var byName)) return 0;
            if (byName.TryGetValue(name, out var id)) return id;
            if (type.StartsWith("android:"))
            {
                // android.R names are snake case; the binding's are Pascal case.
                var pascal = name.Replace("_", "");
                foreach (var pair in byName) if (string.Equals(pair.Key, pascal, StringComparison.OrdinalIgnoreCase)) return pair.Value;
                return 0;
            }
            // When no name matches exactly, this falls back to a match that ignores letter case.
            // Android's getIdentifier matches names exactly and gives 0 otherwise.
            foreach (var pair in byName) if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase)) return pair.Value;
            return 0;
        }

        /// <summary>The type and name of a resource id, or null.</summary>
        public (string Type, string Name)? NameOf(int id) => names.TryGetValue(id, out var n) ? n : ((string, string)?)null;

        /// <summary>The name of an id of the app's Resource.Id, or null.</summary>
        public string IdName(int id) => names.TryGetValue(id, out var n) && n.Type == "id" ? n.Name : null;

        #region Values

        void LoadValues()
        {
            var folder = Path.Combine(Folder, "values");
            if (!Directory.Exists(folder)) return;
            foreach (var file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                XDocument doc;
                try { doc = XDocument.Load(file); }
                catch (System.Xml.XmlException) { continue; }
                foreach (var e in doc.Root.Elements())
                {
                    var name = (string)e.Attribute("name");
                    if (name == null) continue;
                    switch (e.Name.LocalName)
                    {
                        case "string": strings[name] = Unescape(InnerText(e)); break;
                        case "string-array":
                        case "array": arrays[name] = e.Elements("item").Select(i => Unescape(InnerText(i))).ToArray(); break;
                        case "color": colors[name] = e.Value.Trim(); break;
                        case "item" when (string)e.Attribute("type") == "string": strings[name] = Unescape(InnerText(e)); break;
                    }
                }
            }
        }

        /// <summary>The element's text; markup inside (b, i, u) is kept as text without the tags.</summary>
        static string InnerText(XElement e) => string.Concat(e.Nodes().Select(n => n is XElement x ? InnerText(x) : n is XText t ? t.Value : ""));

        /// <summary>aapt's unescaping: quotes group, \n \t \' \" \\ and \@ are escapes.</summary>
        static string Unescape(string raw)
        {
            var text = raw.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"') text = text.Substring(1, text.Length - 2);
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    char n = text[++i];
                    sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public string GetString(int id)
        {
            var name = NameOf(id);
            if (name == null || name.Value.Type != "string") throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
            if (strings.TryGetValue(name.Value.Name, out var text)) return text;
            // A string id that the Resource class knows but the values files lack gives its own
            // name here and is recorded in Missing. Android's getString throws
            // Resources.NotFoundException for an id it cannot resolve.
            lock (Missing) Missing.Add("string " + name.Value.Name + " is not in Resources/values");
            return name.Value.Name;
        }

        public string[] GetStringArray(int id)
        {
            var name = NameOf(id);
            if (name == null || !arrays.TryGetValue(name.Value.Name, out var items)) throw new NotFoundException("Array resource ID #0x" + id.ToString("x"));
            return items.Select(i => ResolveText(i)).ToArray();
        }

        public int GetColor(int id)
        {
            var name = NameOf(id);
            if (name == null || !colors.TryGetValue(name.Value.Name, out var value)) throw new NotFoundException("Color resource ID #0x" + id.ToString("x"));
            return ParseColor(value);
        }

        int ParseColor(string value)
        {
            if (value.StartsWith("@color/")) return colors.TryGetValue(value.Substring(7), out var other) ? ParseColor(other) : 0;
            if (value.StartsWith("@android:color/"))
            {
                // Only white and black are known here, and any other platform colour gives 0.
                // Android defines more, such as transparent and darker_gray, each with its own
                // value.
                switch (value.Substring(15))
                {
                    case "white": return unchecked((int)0xFFFFFFFF);
                    case "black": return unchecked((int)0xFF000000);
                    default: return 0;
                }
            }
            if (!value.StartsWith("#")) return 0;
            var hex = value.Substring(1);
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6) hex = "FF" + hex;
            return unchecked((int)uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }

        /// <summary>A text attribute: "@string/x" from the values, anything else as written.</summary>
        public string ResolveText(string value)
        {
            if (value == null) return null;
            if (value.StartsWith("@string/"))
            {
                if (strings.TryGetValue(value.Substring(8), out var text)) return text;
                lock (Missing) Missing.Add("string " + value.Substring(8) + " is not in Resources/values");
                return value.Substring(8);
            }
            if (value.StartsWith("@android:string/"))
            {
                // Only four platform strings are known, and only in English. Any other name gives
                // back the bare name, where Android returns the platform's localized text.
                switch (value.Substring(16))
                {
                    case "ok": return "OK";
                    case "cancel": return "Cancel";
                    case "yes": return "Yes";
                    case "no": return "No";
                    default: return value.Substring(16);
                }
            }
            return value.StartsWith("@") ? value : Unescape(value);
        }

        public sealed class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        #endregion

        #region Layouts

        /// <summary>The resource file of the given folder and name (Resources/layout/main.xml), any letter case.</summary>
        string FindFile(string folder, string name)
        {
            var dir = Path.Combine(Folder, folder);
            var exact = Path.Combine(dir, name + ".xml");
            if (File.Exists(exact)) return exact;
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        public View Inflate(Context context, int resource, ViewGroup root, bool attachToRoot)
        {
            var name = NameOf(resource);
            if (name == null || (name.Value.Type != "layout" && name.Value.Type != "android:layout"))
                throw new NotFoundException("Layout resource ID #0x" + resource.ToString("x"));
            View view;
            // Any platform layout becomes a bare TextView here. Android's simple_spinner_item and
            // simple_spinner_dropdown_item have their own padding, size and text style, and the
            // drop-down one is a CheckedTextView.
            if (name.Value.Type == "android:layout")
            {
                // The platform's simple item layouts: one text view with the id text1.
                view = new TextView(context) { Id = Android.Resource.Id.Text1 };
            }
            else
            {
                var file = FindFile("layout", name.Value.Name) ?? throw new NotFoundException("Layout file Resources/layout/" + name.Value.Name + ".xml is missing");
                var rootElement = XDocument.Load(file).Root;
                if (rootElement.Name.LocalName == "merge")
                {
                    // attachToRoot is not checked here, so a merge root with a given root and
                    // attachToRoot false still attaches its children. Android's LayoutInflater
                    // throws an InflateException in that case.
                    if (root == null) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                    AddChildren(context, rootElement, root);
                    return root;
                }
                view = CreateTree(context, rootElement, root);
            }
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        void AddChildren(Context context, XElement element, ViewGroup group)
        {
            foreach (var child in element.Elements())
            {
                var view = CreateTree(context, child, group);
                if (view != null && view.Parent == null) group.AddView(view);
            }
        }

        /// <summary>The view of an element and its children; null for elements that add no view of their own.</summary>
        View CreateTree(Context context, XElement element, ViewGroup parent)
        {
            var tag = element.Name.LocalName;
            switch (tag)
            {
                case "requestFocus":
                    return null;
                case "include":
                    {
                        var layout = (string)element.Attribute("layout");
                        var included = layout != null && layout.StartsWith("@layout/") ? FindFile("layout", layout.Substring(8)) : null;
                        if (included == null) throw new NotFoundException("Included layout " + layout + " is missing");
                        var rootElement = XDocument.Load(included).Root;
                        if (rootElement.Name.LocalName == "merge")
                        {
                            AddChildren(context, rootElement, parent);
                            return null;
                        }
                        var view = CreateTree(context, rootElement, parent);
                        ApplyAttributes(view, element);
                        return view;
                    }
                case "fragment":
                case "androidx.fragment.app.FragmentContainerView":
                    {
                        var frame = new FrameLayout(context);
                        ApplyAttributes(frame, element);
                        var className = (string)element.Attribute(AndroidNs + "name") ?? (string)element.Attribute("class");
                        if (className != null && context is AndroidX.Fragment.App.FragmentActivity activity)
                        {
                            var type = FindType(className);
                            if (type == null || !typeof(AndroidX.Fragment.App.Fragment).IsAssignableFrom(type)) throw new InvalidOperationException("Fragment class " + className + " not found");
                            var fragment = (AndroidX.Fragment.App.Fragment)Activator.CreateInstance(type);
                            activity.SupportFragmentManager.AttachInflated(fragment, frame);
                        }
                        return frame;
                    }
            }

            var viewType = tag == "view" ? FindType((string)element.Attribute("class")) : ViewType(tag);
            View result;
            // A class that cannot be found becomes a plain view, or a frame if the element has
            // children, and its name is recorded in UnknownViews. Android's LayoutInflater throws
            // an InflateException for a class it cannot find.
            if (viewType == null || viewType.IsAbstract || !typeof(View).IsAssignableFrom(viewType))
            {
                UnknownViews.Add(tag == "view" ? (string)element.Attribute("class") : tag);
                result = element.HasElements ? new FrameLayout(context) : new View(context);
            }
            else result = CreateView(viewType, context);
            ApplyAttributes(result, element);
            if (result is ViewGroup group) AddChildren(context, element, group);
            return result;
        }

        static View CreateView(Type type, Context context)
        {
            var ctor = type.GetConstructor(new[] { typeof(Context) });
            if (ctor != null) return (View)ctor.Invoke(new object[] { context });
            ctor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length > 0 && c.GetParameters()[0].ParameterType == typeof(Context))
                ?? throw new InvalidOperationException("View class " + type.FullName + " has no constructor taking a Context");
            var args = ctor.GetParameters().Select((p, i) => i == 0 ? context : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            return (View)ctor.Invoke(args);
        }

        /// <summary>A layout tag's class: plain names from Android.Widget, Android.Views and Android.Webkit; dotted (Java) names matched to .NET names.</summary>
        Type ViewType(string tag)
        {
            if (viewTypes.TryGetValue(tag, out var cached)) return cached;
            Type type;
            if (!tag.Contains('.'))
            {
                var platform = typeof(View).Assembly;
                type = platform.GetType("Android.Widget." + tag) ?? platform.GetType("Android.Views." + tag) ?? platform.GetType("Android.Webkit." + tag);
            }
            else type = FindType(tag);
            viewTypes[tag] = type;
            return type;
        }

        /// <summary>A class by its Java or .NET name, in the platform stand-in, the app and the assemblies loaded.</summary>
        Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.StartsWith(".")) name = "EvveDor.Mobile.SydneyAndroid" + name;
            var dotnet = name.StartsWith("com.google.android.material.") ? name.Substring(4) : name;
            var assemblies = new[] { typeof(View).Assembly, app }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct();
            Type byShortName = null;
            foreach (var assembly in assemblies)
                foreach (var type in Android.App.Device.LoadableTypes(assembly))
                {
                    if (string.Equals(type.FullName, dotnet, StringComparison.OrdinalIgnoreCase)) return type;
                    if (byShortName == null && type.Name == dotnet.Substring(dotnet.LastIndexOf('.') + 1) && assembly == app) byShortName = type;
                }
            return byShortName;
        }

        /// <summary>
        /// Only the attributes below are applied. Android's inflater applies every attribute the
        /// view's class reads, such as sizes, margins, padding, gravity and text style.
        /// </summary>
        void ApplyAttributes(View view, XElement element)
        {
            var id = (string)element.Attribute(AndroidNs + "id");
            if (id != null) view.Id = ResolveId(id);

            var text = (string)element.Attribute(AndroidNs + "text");
            if (text != null && view is TextView textView) textView.Text = ResolveText(text);

            var hint = (string)element.Attribute(AndroidNs + "hint");
            if (hint != null && view is TextView hinted) hinted.Hint = ResolveText(hint);

            switch ((string)element.Attribute(AndroidNs + "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "visible": view.Visibility = ViewStates.Visible; break;
            }

            if ((string)element.Attribute(AndroidNs + "checked") == "true" && view is CompoundButton button) button.Checked = true;

            var ime = (string)element.Attribute(AndroidNs + "imeOptions");
            // Only the first of several '|'-joined imeOptions values is used here. Android
            // combines all of them, for example an action together with flags such as
            // flagNoExtractUi.
            if (ime != null && view is TextView field && ImeActions.TryGetValue(ime.Split('|')[0], out var action)) field.ImeOptions = (Android.Views.InputMethods.ImeAction)action;
            if ((string)element.Attribute(AndroidNs + "enabled") == "false") view.Enabled = false;

            var src = (string)element.Attribute(AndroidNs + "src") ?? (string)element.Attribute(AppNs + "srcCompat");
            if (src != null && src.StartsWith("@drawable/") && view is ImageView image) image.SetImageResource(GetIdentifier(src.Substring(10), "drawable"));

            // app:layoutManager="androidx.recyclerview.widget.LinearLayoutManager": the list lays out its rows without code
            if (((string)element.Attribute(AppNs + "layoutManager"))?.EndsWith("LinearLayoutManager") == true && view is AndroidX.RecyclerView.Widget.RecyclerView list)
                list.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(view.Context));
        }

        /// <summary>"@+id/x", "@id/x" → Resource.Id.x; "@android:id/x" → Android.Resource.Id.</summary>
        int ResolveId(string value)
        {
            if (value.StartsWith("@android:id/")) return GetIdentifier(value.Substring(12), "android:id");
            int slash = value.IndexOf('/');
            var name = slash >= 0 ? value.Substring(slash + 1) : value;
            int id = GetIdentifier(name, "id");
            if (id == 0) lock (Missing) Missing.Add("Resource.Id." + name + " is not in the app's Resource class");
            return id == 0 ? -1 : id;
        }

        #endregion

        #region Menus

        public void InflateMenu(int menuRes, IMenu target)
        {
            var name = NameOf(menuRes);
            if (name == null || name.Value.Type != "menu") throw new NotFoundException("Menu resource ID #0x" + menuRes.ToString("x"));
            var file = FindFile("menu", name.Value.Name) ?? throw new NotFoundException("Menu file Resources/menu/" + name.Value.Name + ".xml is missing");
            if (!(target is Menu menu)) return;
            AddItems(XDocument.Load(file).Root, menu);
        }

        /// <summary>Items in order; items of groups and submenus are added after their parent.</summary>
        void AddItems(XElement element, Menu menu)
        {
            foreach (var e in element.Elements())
            {
                switch (e.Name.LocalName)
                {
                    case "group":
                        AddItems(e, menu);
                        break;
                    case "item":
                        var id = (string)e.Attribute(AndroidNs + "id");
                        var item = menu.Add(id == null ? 0 : ResolveId(id), ResolveText((string)e.Attribute(AndroidNs + "title")) ?? "");
                        if ((string)e.Attribute(AndroidNs + "visible") == "false") item.SetVisible(false);
                        if ((string)e.Attribute(AndroidNs + "enabled") == "false") item.SetEnabled(false);
                        // Submenu items are added to the same flat menu, after their parent item.
                        // Android gives the parent item a SubMenu that holds them.
                        foreach (var sub in e.Elements().Where(s => s.Name.LocalName == "menu")) AddItems(sub, menu);
                        break;
                }
            }
        }

        #endregion
    }
}
