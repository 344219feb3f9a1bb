// Stand-in for the Android resource system and layout inflater (no SDK counterpart to call): reads the app's
// Resources/layout/*.xml (or its layout-swNdp/ variant when the display is wide enough) and Resources/values/*.xml
// shipped beside its assembly, maps names to the generated Resource class's ids by reflection, and builds views by tag name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Content.Res
{
    internal static class ResourceTable
    {
        private static readonly object Gate = new object();
        private static Type _resource;
        private static string _dir;
        private static readonly Dictionary<string, Dictionary<string, int>> Ids = new Dictionary<string, Dictionary<string, int>>();
        private static readonly Dictionary<string, Dictionary<int, string>> Names = new Dictionary<string, Dictionary<int, string>>();
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> Colors = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> LayoutFiles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, XElement> LayoutCache = new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<(int MinDp, string Dir)> SwLayoutDirs = new List<(int, string)>();
        private static int _nextSyntheticId = 0x7F7F0000;

        public static void Register(Type resourceClass, string directory)
        {
            lock (Gate)
            {
                _resource = resourceClass;
                _dir = directory ?? Path.Combine(Path.GetDirectoryName(resourceClass.Assembly.Location) ?? "", "Resources");
                if (!Directory.Exists(_dir)) _dir = Path.Combine(AppContext.BaseDirectory, "Resources");
                Ids.Clear(); Names.Clear(); Strings.Clear(); Colors.Clear(); LayoutFiles.Clear(); LayoutCache.Clear(); SwLayoutDirs.Clear();
                foreach (var kind in resourceClass.GetNestedTypes())
                {
                    var byName = Ids[kind.Name] = new Dictionary<string, int>();
                    var byId = Names[kind.Name] = new Dictionary<int, string>();
                    foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        var value = (int)f.GetValue(null);
                        byName[f.Name] = value;
                        byId[value] = f.Name;
                    }
                }
                var layoutDir = Path.Combine(_dir, "layout");
                if (Directory.Exists(layoutDir))
                    foreach (var file in Directory.GetFiles(layoutDir, "*.xml"))
                        LayoutFiles[Path.GetFileNameWithoutExtension(file)] = file;
                // Of the qualified resource folders only layout-swNdp is read; values-*,
                // layout-land and the other qualifiers Android would select from are ignored.
                if (Directory.Exists(_dir))
                    foreach (var dir in Directory.GetDirectories(_dir, "layout-sw*dp"))
                        if (int.TryParse(Path.GetFileName(dir).Substring(9).TrimEnd('d', 'p'), out var dp)) SwLayoutDirs.Add((dp, dir));
                var valuesDir = Path.Combine(_dir, "values");
                if (Directory.Exists(valuesDir))
                    foreach (var file in Directory.GetFiles(valuesDir, "*.xml"))
                        foreach (var e in XDocument.Load(file).Root?.Elements() ?? Enumerable.Empty<XElement>())
                        {
                            var name = (string)e.Attribute("name");
                            if (name == null) continue;
                            // Only string and color entries are kept; dimens, integers, bools,
                            // arrays and plurals, which Android also serves from values/, are
                            // skipped.
                            if (e.Name.LocalName == "string") Strings[name] = UnescapeResource(e.Value);
                            else if (e.Name.LocalName == "color") Colors[name] = e.Value.Trim();
                        }
            }
        }

        // Finds the app's Resource class the way Xamarin does: [assembly: ResourceDesigner("…", IsApplication = true)].
        private static void Ensure()
        {
            if (_resource != null) return;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var attr = asm.IsDynamic ? null : asm.GetCustomAttributes<ResourceDesignerAttribute>().FirstOrDefault(a => a.IsApplication);
                if (attr != null && asm.GetType(attr.FullName) is Type t) { Register(t, null); return; }
            }
        }

        private static string Name(string kind, int id)
        {
            Ensure();
            lock (Gate) return Names.TryGetValue(kind, out var m) && m.TryGetValue(id, out var n) ? n : null;
        }

        // The id of Resource.<kind>.<name> (exact name first, then ignoring case); 0 if there is none.
        public static int IdOf(string kind, string name)
        {
            Ensure();
            lock (Gate)
            {
                if (!Ids.TryGetValue(kind, out var m)) return 0;
                if (m.TryGetValue(name, out var id)) return id;
                return m.FirstOrDefault(kv => string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
            }
        }

        public static string IdName(int id) => Name("Id", id);

        // An id for "@+id/name": the Resource.Id value, or a new one kept for the name if the class lacks it.
        public static int IdByName(string name)
        {
            var id = IdOf("Id", name);
            if (id != 0) return id;
            lock (Gate)
            {
                if (!Ids.TryGetValue("Id", out var m)) { Ids["Id"] = m = new Dictionary<string, int>(); Names["Id"] = new Dictionary<int, string>(); }
                if (!m.TryGetValue(name, out id)) { id = _nextSyntheticId++; m[name] = id; Names["Id"][id] = name; }
                return id;
            }
        }

        public static string GetString(int id)
            => StringByName(Name("String", id) ?? throw new Resources.NotFoundException($"String resource ID #0x{id:x}"));

        public static string StringByName(string name)
        {
            Ensure();
            lock (Gate) return Strings.TryGetValue(name, out var s) ? s : throw new Resources.NotFoundException("String resource " + name);
        }

        public static int GetColor(int id)
            => ColorByName(Name("Color", id) ?? throw new Resources.NotFoundException($"Color resource ID #0x{id:x}"));

        public static int ColorByName(string name)
        {
            Ensure();
            string value;
            lock (Gate) value = Colors.TryGetValue(name, out var v) ? v : throw new Resources.NotFoundException("Color resource " + name);
            return ParseColorValue(value);
        }

        // "#…", "@color/name" or "@android:color/white|black|transparent".
        public static int ParseColorValue(string value)
        {
            // Only white, black and transparent are known here; any other @android:color name
            // gives 0 (transparent), unlike Android's framework colours.
            if (value.StartsWith("@android:color/"))
                return value.EndsWith("white") ? Color.White : value.EndsWith("black") ? Color.Black : 0;
            if (value.StartsWith("@color/")) return ColorByName(value.Substring(7));
            return Color.ParseColor(value);
        }

        public static XElement Layout(int id)
            => LayoutByName(Name("Layout", id) ?? throw new InflateException($"No layout with id 0x{id:x} in the app's Resource.Layout"));

        public static XElement LayoutByName(string name)
        {
            Ensure();
            lock (Gate)
            {
                if (!LayoutFiles.TryGetValue(name, out var file))
                    throw new InflateException($"Layout {name} not found in {Path.Combine(_dir ?? "Resources", "layout")}");
                // As on Android, a layout-swNdp variant wins when the screen's smallest width is at least N dp.
                var metrics = Resources.System.DisplayMetrics;
                var smallestWidth = Math.Min(metrics.WidthPixels, metrics.HeightPixels) / metrics.Density;
                foreach (var (_, dir) in SwLayoutDirs.Where(d => d.MinDp <= smallestWidth).OrderByDescending(d => d.MinDp))
                    if (File.Exists(Path.Combine(dir, Path.GetFileName(file)))) { file = Path.Combine(dir, Path.GetFileName(file)); break; }
                if (LayoutCache.TryGetValue(file, out var cached)) return cached;
                return LayoutCache[file] = XDocument.Load(file).Root;
            }
        }

        // Android string rules: surrounding double quotes kept text as is, otherwise whitespace collapses; backslash escapes.
        public static string UnescapeResource(string raw)
        {
            var s = raw.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            else s = string.Join(" ", s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            return UnescapeLiteral(s);
        }

        public static string UnescapeLiteral(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            var sb = new StringBuilder();
            for (var i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                var c = s[++i];
                if (c == 'n') sb.Append('\n');
                else if (c == 't') sb.Append('\t');
                else if (c == 'u' && i + 4 < s.Length && int.TryParse(s.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var code))
                { sb.Append((char)code); i += 4; }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

namespace Android.Views
{
    public class InflateException : Exception
    {
        public InflateException(string message, Exception inner = null) : base(message, inner) { }
    }

    internal static class LayoutXml
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static readonly string[] FrameworkPackages = { "android.widget.", "android.views.", "android.webkit." };
        private static Dictionary<string, Type> _byFullName;
        private static Dictionary<string, List<Type>> _bySimpleName;
        private static int _assemblyCount;

        public static View Inflate(Context context, XElement element, ViewGroup root, bool attachToRoot)
        {
            // Merged children always go into root, or into a new FrameLayout when root is null,
            // whatever attachToRoot is; Android throws an InflateException unless root is given
            // and attachToRoot is true.
            if (element.Name.LocalName == "merge")
            {
                var target = root ?? new FrameLayout(context);
                AddChildren(context, element, target);
                return target;
            }
            var view = CreateTree(context, element, root);
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }

        private static View CreateTree(Context context, XElement element, ViewGroup parent)
        {
            var view = CreateView(context, element);
            Apply(view, element, parent);
            if (view is ViewGroup group) AddChildren(context, element, group);
            return view;
        }

        private static void AddChildren(Context context, XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    // requestFocus and tag are dropped here, whereas Android requests focus on the
                    // parent or sets a tag on it.
                    case "requestFocus":
                    case "tag":
                        break;
                    case "include":
                        Include(context, child, parent);
                        break;
                    case "fragment":
                    case "androidx.fragment.app.FragmentContainerView":
                        Fragment(context, child, parent);
                        break;
                    default:
                        parent.AddView(CreateTree(context, child, parent));
                        break;
                }
            }
        }

        // <include layout="@layout/x" android:id=… android:visibility=… android:layout_…/>: the include's attributes win.
        private static void Include(Context context, XElement include, ViewGroup parent)
        {
            var layout = (string)include.Attribute("layout") ?? throw new InflateException("<include> without layout");
            var element = ResourceTable.LayoutByName(layout.Substring(layout.IndexOf('/') + 1));
            if (element.Name.LocalName == "merge") { AddChildren(context, element, parent); return; }
            var view = CreateTree(context, element, parent);
            // Every android: attribute of the include is applied over the included root, while
            // Android takes only id, visibility and the layout_ attributes from it.
            Apply(view, include, parent);
            parent.AddView(view);
        }

        // <fragment android:name="…"/>: a FrameLayout holding the fragment, added through the activity's fragment manager.
        private static void Fragment(Context context, XElement element, ViewGroup parent)
        {
            var container = new FrameLayout(context);
            Apply(container, element, parent);
            parent.AddView(container);
            var name = Attr(element, "name") ?? (string)element.Attribute("class");
            // The class is matched ignoring case, then by simple name among Fragment subclasses;
            // if nothing matches, no fragment is added, whereas Android needs the exact class name
            // and throws.
            var type = AndroidDevice.AppTypes().FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                ?? AndroidDevice.AppTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(AndroidX.Fragment.App.Fragment)) && string.Equals(t.Name, name?.Split('.').Last(), StringComparison.OrdinalIgnoreCase));
            if (type != null && context is AndroidX.Fragment.App.FragmentActivity activity)
                activity.SupportFragmentManager.AddToView(container, (AndroidX.Fragment.App.Fragment)Activator.CreateInstance(type), Attr(element, "tag"));
        }

        private static View CreateView(Context context, XElement element)
        {
            var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var type = Resolve(name);
            // An unknown tag becomes a FrameLayout if it has children, else a plain View, and is
            // only recorded; Android throws an InflateException instead.
            if (type == null)
            {
                type = element.HasElements ? typeof(FrameLayout) : typeof(View);
                AndroidDevice.Record($"LayoutInflater: unknown tag {name}, made a {type.Name}");
            }
            var attrs = new XmlAttributeSet(element);
            try
            {
                if (type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) is ConstructorInfo withAttrs)
                    return (View)withAttrs.Invoke(new object[] { context, attrs });
                if (type.GetConstructor(new[] { typeof(Context) }) is ConstructorInfo plain)
                    return (View)plain.Invoke(new object[] { context });
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException($"Error inflating class {name}", e.InnerException);
            }
            throw new InflateException($"Class {type.FullName} has no (Context, IAttributeSet) or (Context) constructor");
        }

        // Framework widgets by simple name; AndroidX, Material and the app's own views by their Java or C# full name
        // (ignoring case, "com." dropped), else by class name (AppCompat/Material prefixes dropped); null if unknown.
        public static Type Resolve(string name)
        {
            var index = Index();
            // Tags are matched ignoring case, so "textview" finds TextView, whereas Android's
            // class names are case-sensitive.
            var lower = name.ToLowerInvariant();
            if (!lower.Contains('.'))
                foreach (var package in FrameworkPackages)
                    if (index.TryGetValue(package + lower, out var t)) return t;
            if (index.TryGetValue(lower, out var found)) return found;
            if (lower.StartsWith("com.") && index.TryGetValue(lower.Substring(4), out found)) return found;
            var simple = lower.Split('.').Last();
            foreach (var candidate in new[] { simple, Strip(simple, "appcompat"), Strip(simple, "material") })
                if (_bySimpleName.TryGetValue(candidate, out var list)) return list[0];
            return null;
        }

        private static string Strip(string s, string prefix) => s.StartsWith(prefix) ? s.Substring(prefix.Length) : s;

        private static Dictionary<string, Type> Index()
        {
            var count = AppDomain.CurrentDomain.GetAssemblies().Length;
            if (_byFullName != null && count == _assemblyCount) return _byFullName;
            var types = AndroidDevice.AppTypes().Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && t.FullName != null)
                .OrderBy(t => t.Assembly == typeof(View).Assembly ? 0 : 1).ThenBy(t => t.FullName).ToList();
            var byFull = new Dictionary<string, Type>();
            foreach (var t in types) byFull.TryAdd(t.FullName.ToLowerInvariant().Replace('+', '.'), t);
            _bySimpleName = types.GroupBy(t => t.Name.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.ToList());
            _assemblyCount = count;
            return _byFullName = byFull;
        }

        private static string Attr(XElement e, string name) => (string)e.Attribute(AndroidNs + name);

        private static void Apply(View view, XElement element, ViewGroup parent)
        {
            foreach (var a in element.Attributes().Where(a => a.Name.Namespace == AndroidNs))
            {
                var v = a.Value;
                switch (a.Name.LocalName)
                {
                    case "id": view.Id = ResourceTable.IdByName(v.Substring(v.IndexOf('/') + 1)); break;
                    case "visibility": view.Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible; break;
                    case "enabled": view.Enabled = v == "true"; break;
                    case "clickable": view.Clickable = v == "true"; break;
                    case "focusable": view.Focusable = v == "true"; break;
                    case "focusableInTouchMode": view.FocusableInTouchMode = v == "true"; break;
                    case "keepScreenOn": view.KeepScreenOn = v == "true"; break;
                    case "alpha": view.Alpha = float.Parse(v, CultureInfo.InvariantCulture); break;
                    case "background":
                        if (v.StartsWith("#")) view.SetBackgroundColor(new Color(ResourceTable.ParseColorValue(v)));
                        else view.SetBackgroundResource(ResourceRef(v));
                        break;
                    case "text": if (view is TextView tv) tv.Text = Text(v); break;
                    case "hint": if (view is TextView hv) hv.Hint = Text(v); break;
                    case "imeOptions": if (view is TextView iv) iv.ImeOptions = ImeOption(v); break;
                    case "checked": if (view is CompoundButton cb) cb.Checked = v == "true"; break;
                    case "orientation": if (view is LinearLayout ll) ll.Orientation = v == "vertical" ? Orientation.Vertical : Orientation.Horizontal; break;
                    case "src": if (view is ImageView img) img.SetImageResource(ResourceRef(v)); break;
                    case "numStars": if (view is RatingBar nb) nb.NumStars = int.Parse(v, CultureInfo.InvariantCulture); break;
                    case "rating": if (view is RatingBar rb) rb.Rating = float.Parse(v, CultureInfo.InvariantCulture); break;
                }
            }
            // A missing layout_width or layout_height falls back to wrap_content here; Android
            // throws when a view inside a parent lacks them.
            var width = Attr(element, "layout_width");
            var height = Attr(element, "layout_height");
            if (width == null && height == null && view.LayoutParameters != null) return;
            var p = new ViewGroup.LayoutParams(Dimension(width), Dimension(height));
            var lp = parent != null ? parent.GenerateLayoutParams(p) : new ViewGroup.MarginLayoutParams(p.Width, p.Height);
            if (lp is ViewGroup.MarginLayoutParams m)
            {
                // Here specific margins win over layout_margin, and start/end always map to
                // left/right; on Android layout_margin overrides the others and start/end follow
                // the layout direction.
                var all = Dimension(Attr(element, "layout_margin"));
                m.SetMargins(Margin(element, all, "layout_marginLeft", "layout_marginStart", "layout_marginHorizontal"),
                    Margin(element, all, "layout_marginTop", "layout_marginVertical"),
                    Margin(element, all, "layout_marginRight", "layout_marginEnd", "layout_marginHorizontal"),
                    Margin(element, all, "layout_marginBottom", "layout_marginVertical"));
            }
            if (lp is LinearLayout.LayoutParams llp && Attr(element, "layout_weight") is string weight)
                llp.Weight = float.Parse(weight, CultureInfo.InvariantCulture);
            view.LayoutParameters = lp;
        }

        private static int Margin(XElement element, int all, params string[] names)
            => names.Select(n => Attr(element, n)).FirstOrDefault(v => v != null) is string v ? Dimension(v) : Math.Max(all, 0);

        private static string Text(string value)
        {
            if (value.StartsWith("@string/")) return ResourceTable.StringByName(value.Substring(8));
            // Framework strings are not looked up: "@android:string/ok" gives the text "ok".
            if (value.StartsWith("@android:string/")) return value.Substring(16);
            return ResourceTable.UnescapeLiteral(value);
        }

        // "@drawable/x", "@color/x", "@mipmap/x"… to the id in the matching Resource class (0 if unknown).
        private static int ResourceRef(string value)
        {
            if (!value.StartsWith("@") || !value.Contains('/')) return 0;
            var kind = value.Substring(1, value.IndexOf('/') - 1);
            return ResourceTable.IdOf(char.ToUpperInvariant(kind[0]) + kind.Substring(1), value.Substring(value.IndexOf('/') + 1));
        }

        private static ImeAction ImeOption(string value)
        {
            foreach (var part in value.Split('|'))
                if (part.StartsWith("action") && Enum.TryParse<ImeAction>(part.Substring(6), true, out var action)) return action;
            return ImeAction.ImeNull;
        }

        private static int Dimension(string value)
        {
            switch (value)
            {
                case null: return ViewGroup.LayoutParams.WrapContent;
                case "match_parent":
                case "fill_parent": return ViewGroup.LayoutParams.MatchParent;
                case "wrap_content": return ViewGroup.LayoutParams.WrapContent;
            }
            var digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            if (!float.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out var number)) return 0;
            // Every unit but px is scaled by Density as dp: sp ignores the font scale and pt, in
            // and mm are treated as dp too, e.g. "12sp" at density 2 gives 24.
            return value.EndsWith("px") ? (int)number : (int)(number * Resources.System.DisplayMetrics.Density);
        }
    }
}
