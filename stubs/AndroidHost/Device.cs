// The device stand-in (the phone; no counterpart in the product). It starts the app as Android does (the [Application]
// class, then the activity marked MainLauncher) on its own UI thread, runs the commands a user gives (tap, type, back,
// open a link…), and after each step returns what happened (browser, other intents, errors) and the screen as text.
// Its browser fetches the pages the app opens and hands a redirect to the app when an [IntentFilter] claims it.
// AndroidDevice is static, so one Device runs at a time in a process.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.ViewPager.Widget;

namespace AndroidHost
{
    public sealed partial class Device : IDisposable
    {
        public const string AppAssemblyName = "GalmeDor.Droid";

        public const string Help =
@"commands, one a line:
  screen                     print the screen again
  tap TARGET                 tap a view (tapping a spinner's item LIST[N] selects it)
  tap ""TEXT""                 tap a popup menu item, a dialog button, or else the first view showing that text
  type TARGET TEXT           focus a text field and replace its text with TEXT
  enter TARGET [ACTION]      press the keyboard's action key in a text field: its imeOptions action, else done
                             (or the ACTION given: search, go, send, next, done)
  swipe TARGET left|right|up|down
  refresh TARGET             pull a SwipeRefreshLayout down
  rate TARGET N              set a rating bar to N stars
  back                       the back key (closes the browser, a popup menu or a dialog first)
  open URL                   hand the app a VIEW intent with that data, as a tapped link gives
  quit
TARGET is an id as shown on screen (with or without #), looked up in the window in front (the top dialog, else the
activity), first match in screen order. LIST[N] is item N of a list (the [N] lines under it); LIST[N]/ID is the view
with that id inside item N (nests: LIST[N]/ID[M]/ID2).
";

        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        private readonly BlockingCollection<Action> _jobs = new BlockingCollection<Action>();
        private readonly Thread _thread;
        private readonly Assembly _app;
        private readonly StringBuilder _out = new StringBuilder();
        private string _browserPage;   // the page the browser shows in front of the app, or null
        private int _toastsSeen, _snackbarsSeen, _messagesSeen;

        // app: the app's assembly (default: the one named GalmeDor.Droid); it holds the [Application] and activities.
        public Device(Assembly app = null)
        {
            _app = app;
            _thread = new Thread(() => { foreach (var job in _jobs.GetConsumingEnumerable()) job(); }) { IsBackground = true, Name = "Android UI" };
            _thread.Start();
        }

        // How long (real time) a step waits for work on other threads (HTTP calls) to post back before it ends.
        public int IdleMillis { get; set; } = 500;

        // The screen text printed after the last step.
        public string Screen { get; private set; } = "";

        // What the app threw on the UI thread (each also printed as one "error:" line).
        public List<Exception> Errors { get; } = new List<Exception>();

        // Starts the app; returns the output of the step (the first screen).
        public string Start() => OnUiThread(StartApp);

        // Runs one command line (see Help); returns what happened and the screen after it.
        public string Send(string command) => OnUiThread(() => Run(command));

        // A view by TARGET (as in the commands), or null.
        public View FindView(string target) => OnUiThread(() => Find(target, out _, quiet: true));

        // Runs code on the device's UI thread (to read views or view models as the app left them).
        public T OnUiThread<T>(Func<T> func)
        {
            if (Thread.CurrentThread == _thread) return func();
            T result = default;
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            _jobs.Add(() =>
            {
                try { result = func(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                finally { done.Set(); }
            });
            done.Wait();
            error?.Throw();
            return result;
        }

        public void OnUiThread(Action action) => OnUiThread(() => { action(); return true; });

        public void Dispose()
        {
            _jobs.CompleteAdding();
            if (Thread.CurrentThread != _thread) _thread.Join();
        }

        // ---- steps ----

        private string StartApp()
        {
            _out.Clear();
            AndroidDevice.Reset();
            AndroidDevice.AttachUiThread();
            AndroidDevice.StartActivityHandler = OnStartActivity;
            UserDialogs.Instance = new UserDialogs();
            Errors.Clear();
            _browserPage = null;
            _toastsSeen = _snackbarsSeen = _messagesSeen = 0;
            var app = _app ?? Assembly.Load(AppAssemblyName);
            Guard(() => AndroidDevice.StartApplication());
            var launcher = AndroidDevice.FindMainLauncher();
            if (launcher == null) Line($"error: no activity in {app.GetName().Name} says [Activity(MainLauncher = true)]");
            else Guard(() => AndroidDevice.Launch(launcher));
            return Finish();
        }

        private string Run(string line)
        {
            _out.Clear();
            Guard(() => AndroidDevice.RunPending());   // what other threads posted since the last step
            line = line.Trim();
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "":
                case "screen":
                    break;
                case "tap" when rest != "":
                    Guard(() => Tap(rest));
                    break;
                case "type" when args.Length >= 1:
                    Guard(() => Type(args[0], Unquote(rest.Substring(args[0].Length).Trim())));
                    break;
                case "enter" when args.Length is 1 or 2:
                    Guard(() => Enter(args[0], args.Length == 2 ? args[1] : null));
                    break;
                case "swipe" when args.Length == 2:
                    Guard(() => Swipe(args[0], args[1]));
                    break;
                case "refresh" when args.Length == 1:
                    Guard(() => Refresh(args[0]));
                    break;
                case "rate" when args.Length == 2:
                    Guard(() => Rate(args[0], args[1]));
                    break;
                case "back" when args.Length == 0:
                    Guard(Back);
                    break;
                case "open" when args.Length == 1:
                    Guard(() => Open(args[0]));
                    break;
                case "quit":
                    return "";
                default:
                    return "unknown command: " + line + Environment.NewLine + Help;
            }
            return Finish();
        }

        // Runs the UI thread until idle, then adds the screen to the step's output.
        private string Finish()
        {
            while (true)
            {
                try { AndroidDevice.RunUntilIdle(IdleMillis); break; }
                catch (Exception e) { Crash(e); }
            }
            Screen = Render();
            _out.Append(Screen);
            return _out.ToString();
        }

        private void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Crash(e); }
        }

        private void Crash(Exception e)
        {
            while (e is TargetInvocationException { InnerException: not null } t) e = t.InnerException;
            Errors.Add(e);
            Line($"error: {e.GetType().Name}: {e.Message}");
        }

        private void Line(string text) => _out.AppendLine(text);

        // ---- commands ----

        private void Tap(string target)
        {
            if (target.StartsWith("\"")) { TapText(Unquote(target)); return; }
            var view = Find(target, out var item);
            if (view is Spinner spinner && item >= 0) spinner.SetSelection(item);
            else if (view != null && !view.Tap()) Line($"note: {target} took no tap");
        }

        private void TapText(string text)
        {
            if (AndroidDevice.PopupMenus.LastOrDefault() is { } popup)
            {
                if (!popup.ClickItem(text)) Line($"not found: \"{text}\" (a popup menu is open: tap one of its enabled items, or back)");
                return;
            }
            if (AndroidDevice.Dialogs.LastOrDefault() is AlertDialog alert && alert.ClickButton(text)) return;
            var view = Shown(FrontRoot()).OfType<TextView>().FirstOrDefault(v => string.Equals(v.Text, text, StringComparison.OrdinalIgnoreCase));
            if (view == null) Line($"not found: \"{text}\"");
            else if (!view.Tap()) Line($"note: \"{text}\" took no tap");
        }

        private void Type(string target, string text)
        {
            if (Find(target, out _) is not { } view) return;
            if (view is not EditText field) { Line($"not a text field: {target}"); return; }
            field.RequestFocus();
            field.Text = text;
            field.SetSelection(text.Length);
        }

        private void Enter(string target, string action)
        {
            if (Find(target, out _) is not { } view) return;
            if (view is not TextView field) { Line($"not a text field: {target}"); return; }
            var ime = field.ImeOptions != ImeAction.ImeNull ? field.ImeOptions : ImeAction.Done;
            if (action != null && !Enum.TryParse(action, true, out ime)) { Line($"unknown action: {action} (search, go, send, next, done)"); return; }
            field.OnEditorAction(ime);
        }

        // A fling of 500 px in that direction, as the gesture detectors see it: Down, then Up elsewhere.
        private void Swipe(string target, string direction)
        {
            if (Find(target, out _) is not { } view) return;
            var (dx, dy) = direction.ToLowerInvariant() switch
            {
                "left" => (-500, 0), "right" => (500, 0), "up" => (0, -500), "down" => (0, 500), _ => (0, 0)
            };
            if (dx == 0 && dy == 0) { Line($"unknown direction: {direction} (left, right, up, down)"); return; }
            // Only Down and Up are sent, with no Move events between them and no time passing. A
            // real swipe on Android delivers the Move events too.
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 600, 600));
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 600 + dx, 600 + dy));
        }

        private void Refresh(string target)
        {
            if (Find(target, out _) is not { } view) return;
            for (var v = view; v != null; v = v.Parent)
                if (v is SwipeRefreshLayout layout) { layout.PullToRefresh(); return; }
            Line($"not in a SwipeRefreshLayout: {target}");
        }

        private void Rate(string target, string stars)
        {
            if (Find(target, out _) is not { } view) return;
            if (view is not RatingBar bar) { Line($"not a rating bar: {target}"); return; }
            if (!float.TryParse(stars, NumberStyles.Float, CultureInfo.InvariantCulture, out var rating)) { Line($"not a number: {stars}"); return; }
            bar.Rate(rating);
        }

        private void Back()
        {
            if (_browserPage != null) { CloseBrowser(); return; }
            AndroidDevice.Back();
        }

        // A link tapped outside the app (an email, a message): the activity whose [IntentFilter] claims it, else the launcher.
        private void Open(string url)
        {
            _browserPage = null;
            var target = Claimer(url) ?? AndroidDevice.FindMainLauncher();
            if (target == null) { Line("error: no activity to open " + url); return; }
            Deliver(target, new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
        }

        // ---- finding views ----

        // The window in front: the top dialog, else the current activity (a popup menu has no views).
        private static View FrontRoot()
            => AndroidDevice.Dialogs.LastOrDefault()?.Window.DecorView ?? AndroidDevice.CurrentActivity?.Window.DecorView;

        // TARGET: ID, LIST[N] or LIST[N]/ID (nesting). For a spinner's LIST[N], returns the spinner and item = N.
        private View Find(string target, out int item, bool quiet = false)
        {
            item = -1;
            View scope = AndroidDevice.PopupMenus.Count > 0 ? null : FrontRoot();
            var segments = target.Split('/');
            for (var i = 0; i < segments.Length; i++)
            {
                var m = Regex.Match(segments[i], @"^#?([^\[\]#]+)(?:\[(\d+)\])?$");
                if (!m.Success) { if (!quiet) Line($"bad target: {target} (see the help: any unknown command)"); return null; }
                var name = m.Groups[1].Value;
                var shown = scope == null ? new List<View>() : Shown(scope).ToList();
                var view = shown.FirstOrDefault(v => v.IdName == name) ?? shown.FirstOrDefault(v => string.Equals(v.IdName, name, StringComparison.OrdinalIgnoreCase));
                if (view == null)
                {
                    if (!quiet) Line($"not found: {target}" + (AndroidDevice.PopupMenus.Count > 0 ? " (a popup menu is open: tap \"ITEM\" or back)"
                        : AndroidDevice.Dialogs.Count > 0 ? " (a dialog is in front: tap its views or \"BUTTON\", or back)" : ""));
                    return null;
                }
                if (m.Groups[2].Success)
                {
                    var n = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                    if (view is Spinner spinner && i == segments.Length - 1 && n < (spinner.Adapter?.Count ?? 0)) { item = n; return view; }
                    var items = IsList(view) ? (ViewGroup)view : null;
                    view = items?.GetChildAt(n);
                    if (view == null || view.Visibility != ViewStates.Visible)
                    {
                        if (!quiet) Line($"not found: {target} ({name} has no item {n})");
                        return null;
                    }
                }
                scope = view;
            }
            return scope;
        }

        // The view and its visible descendants, in screen order.
        private static IEnumerable<View> Shown(View view)
        {
            if (view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            if (view is not ViewGroup group) yield break;
            for (var i = 0; i < group.ChildCount; i++)
                foreach (var v in Shown(group.GetChildAt(i))) yield return v;
        }

        // Lists whose children are items, printed [N] and reached as LIST[N] (a spinner's items are its adapter's texts).
        private static bool IsList(View view) => view is RecyclerView or ExpandableListView or ViewPager;

        // ---- intents and the browser ----

        // StartActivityHandler: explicit intents go to AndroidDevice (it launches the activity); web pages to the browser;
        // other VIEW data an activity claims to that activity; everything else (share, mail, store…) is printed.
        private bool OnStartActivity(Context context, Intent intent)
        {
            if (intent.ComponentType != null) return false;
            var data = intent.DataString;
            if (intent.Action == Intent.ActionView && data != null)
            {
                if (data.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || data.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    AndroidDevice.Post(() => Browse(data));
                    return true;
                }
                if (Claimer(data) is { } activity)
                {
                    AndroidDevice.Post(() => Deliver(activity, new Intent(intent)));
                    return true;
                }
            }
            Line("intent: " + Describe(intent));
            return true;
        }

        // The browser comes in front of the app and loads the page, following redirects by hand; a redirect to a URI an
        // activity claims goes to that activity (the browser closes), as Android does.
        private void Browse(string url)
        {
            if (AndroidDevice.CurrentActivity is { } current) AndroidDevice.Stop(current);
            for (var hops = 0; ; hops++)
            {
                HttpResponseMessage response;
                try { response = Task.Run(() => Http.SendAsync(GalmeDor.Repositories.Base.ApiRepository.Redirect(new HttpRequestMessage(HttpMethod.Get, url)))).GetAwaiter().GetResult(); }
                catch (Exception e)
                {
                    ShowPage($"GET {url} -> failed: {(e.InnerException ?? e).Message}");
                    return;
                }
                var status = (int)response.StatusCode;
                var location = response.Headers.Location;
                response.Dispose();
                if (status < 300 || status >= 400 || location == null || hops >= 20)
                {
                    ShowPage($"GET {url} -> {status}");
                    return;
                }
                var next = location.IsAbsoluteUri ? location.OriginalString : new Uri(new Uri(url), location).AbsoluteUri;
                Line($"browser: GET {url} -> {status} {next}");
                if (Claimer(next) is { } activity)
                {
                    _browserPage = null;
                    Deliver(activity, new Intent(Intent.ActionView, Android.Net.Uri.Parse(next)));
                    return;
                }
                if (!next.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !next.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    ShowPage($"no app opens {next}");
                    return;
                }
                url = next;
            }
        }

        private void ShowPage(string page)
        {
            _browserPage = page;
            Line("browser: " + page);
        }

        // Back from the browser: the app's activity comes to the front again.
        private void CloseBrowser()
        {
            _browserPage = null;
            if (AndroidDevice.CurrentActivity is { } activity) AndroidDevice.Resume(activity);
        }

        // A running activity of that class gets the intent as a new intent (OnNewIntent); otherwise one is launched.
        private static void Deliver(Type activityType, Intent intent)
        {
            // Any running instance gets OnNewIntent here, whatever its launch mode. On Android, a
            // standard-mode activity gets a new instance instead.
            var running = AndroidDevice.Activities.LastOrDefault(a => a.GetType() == activityType && !a.IsDestroyed && !a.IsFinishing);
            if (running != null) AndroidDevice.DeliverNewIntent(running, intent);
            else AndroidDevice.Launch(activityType, intent);
        }

        // The activity whose VIEW [IntentFilter] claims the URI: scheme, then host (a leading * matches any subdomain),
        // then path (DataPath exactly, DataPathPrefix(es) as a prefix, DataPathPattern as Android's simple glob), when given.
        private static Type Claimer(string uriText)
        {
            var uri = Android.Net.Uri.Parse(uriText);
            // The first match by priority wins here. Android can show a chooser when several
            // activities claim a link at equal priority.
            foreach (var (activity, filter) in AndroidDevice.IntentFilters().OrderByDescending(f => f.Filter.Priority))
            {
                // Only the action and data are checked; categories are ignored. On Android, a
                // filter needs DEFAULT to receive implicit intents and BROWSABLE for links from a
                // browser.
                if (filter.Actions == null || !filter.Actions.Contains(Intent.ActionView)) continue;
                var schemes = Values(filter.DataScheme, filter.DataSchemes);
                // Schemes match ignoring case here. Android's intent filters match schemes
                // case-sensitively.
                if (!schemes.Any(s => string.Equals(s, uri.Scheme, StringComparison.OrdinalIgnoreCase))) continue;
                var hosts = Values(filter.DataHost, filter.DataHosts);
                if (hosts.Count > 0 && !hosts.Any(h => HostMatches(h, uri.Host ?? ""))) continue;
                var path = uri.Path ?? "";
                var prefixes = Values(filter.DataPathPrefix, filter.DataPathPrefixes);
                var anyPath = filter.DataPath != null || prefixes.Count > 0 || filter.DataPathPattern != null;
                if (anyPath && path != filter.DataPath && !prefixes.Any(p => path.StartsWith(p, StringComparison.Ordinal))
                    && (filter.DataPathPattern == null || !Regex.IsMatch(path, Glob(filter.DataPathPattern)))) continue;
                return activity;
            }
            return null;
        }

        private static List<string> Values(string one, string[] many)
            => (many ?? Array.Empty<string>()).Append(one).Where(v => !string.IsNullOrEmpty(v)).ToList();

        private static bool HostMatches(string pattern, string host)
            => pattern == "*" || string.Equals(pattern, host, StringComparison.OrdinalIgnoreCase)
               || (pattern.StartsWith("*.") && host.EndsWith(pattern.Substring(1), StringComparison.OrdinalIgnoreCase));

        // Android's PATTERN_SIMPLE_GLOB: '.' any character, '*' any number of the character before, '\' escapes.
        private static string Glob(string pattern)
        {
            var sb = new StringBuilder("^");
            for (var i = 0; i < pattern.Length; i++)
            {
                var c = pattern[i];
                if (c == '\\' && i + 1 < pattern.Length) sb.Append(Regex.Escape(pattern[++i].ToString()));
                else if (c == '.') sb.Append('.');
                else if (c == '*') sb.Append('*');
                else sb.Append(Regex.Escape(c.ToString()));
            }
            return sb.Append('$').ToString();
        }

        // One line for an intent nobody on the device opens: action, data, type and extras.
        private static string Describe(Intent intent)
        {
            var parts = new List<string> { Short(intent.Action ?? "(no action)", "android.intent.action.") };
            if (intent.DataString != null) parts.Add(intent.DataString);
            if (intent.Type != null) parts.Add(intent.Type);
            foreach (var key in intent.Extras?.KeySet() ?? Array.Empty<string>())
            {
                var value = intent.Extras.Get(key);
                var text = value switch
                {
                    string s => Quote(s),
                    string[] a => string.Join(",", a.Select(Quote)),
                    Intent i => "{" + Describe(i) + "}",
                    _ => Convert.ToString(value, CultureInfo.InvariantCulture)
                };
                parts.Add(Short(key, "android.intent.extra.") + "=" + text);
            }
            return string.Join(" ", parts);
        }

        private static string Short(string s, string prefix) => s.StartsWith(prefix) ? s.Substring(prefix.Length) : s;

        private static string Unquote(string s)
            => s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
    }
}
