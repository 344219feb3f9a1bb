// Stand-in for the Android system itself (no counterpart in the SDK): what the console device uses to run the app.
// It starts the application and activities and drives their lifecycle, owns the UI thread's queue, routes intents
// the app starts, and keeps what is on screen besides activities (dialogs, popup menus, toasts, snackbars).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public static class AndroidDevice
    {
        private static readonly object Gate = new object();
        private static readonly Queue<Action> Queue = new Queue<Action>();
        private static readonly List<(long Due, long Seq, Action Action)> Delayed = new List<(long, long, Action)>();
        private static readonly List<Activity> Stack = new List<Activity>();
        private static Thread _uiThread;
        private static long _seq;

        // ---- resources ----

        // Registers the app's generated Resource class (normally found through [assembly: ResourceDesigner]) and,
        // optionally, the folder holding layout/ and values/ (default: Resources beside the class's assembly).
        public static void RegisterResources(Type resourceClass, string resourcesDirectory = null)
            => ResourceTable.Register(resourceClass, resourcesDirectory);

        // The name of an id in Resource.Id, and back.
        public static string IdName(int id) => ResourceTable.IdName(id);
        public static int IdByName(string name) => ResourceTable.IdByName(name);

        // ---- the UI thread ----

        // Makes the calling thread the UI thread (it gets a SynchronizationContext that posts to the UI queue, so awaits
        // in the app come back to it). Done automatically by StartApplication and Launch when no thread is attached.
        public static void AttachUiThread()
        {
            _uiThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(UiContext.Instance);
        }

        public static bool IsUiThread => _uiThread == null || Thread.CurrentThread == _uiThread;
        public static SynchronizationContext SynchronizationContext => UiContext.Instance;

        // Device time in milliseconds: only AdvanceTime moves it. Delayed posts run when it passes their due time.
        public static long UptimeMillis { get; private set; }

        public static void Post(Action action)
        {
            lock (Gate) { Queue.Enqueue(action); Monitor.PulseAll(Gate); }
        }

        public static void PostDelayed(Action action, long delayMillis)
        {
            if (delayMillis <= 0) { Post(action); return; }
            lock (Gate) Delayed.Add((UptimeMillis + delayMillis, _seq++, action));
        }

        // Runs everything queued for the UI thread (including what those actions queue), in order; returns the count.
        public static int RunPending()
        {
            var count = 0;
            while (true)
            {
                Action next;
                lock (Gate)
                {
                    if (Queue.Count == 0) return count;
                    next = Queue.Dequeue();
                }
                next();
                count++;
            }
        }

        // Moves device time on and queues the delayed posts that fall due (in due order); does not run them.
        public static void AdvanceTime(long millis)
        {
            lock (Gate)
            {
                UptimeMillis += millis;
                foreach (var d in Delayed.Where(d => d.Due <= UptimeMillis).OrderBy(d => d.Due).ThenBy(d => d.Seq).ToList())
                {
                    Delayed.Remove(d);
                    Queue.Enqueue(d.Action);
                }
            }
        }

        // Runs the UI queue until nothing new arrives for idleMillis of real time (work on other threads, such as HTTP
        // calls, posts back here when it finishes). With runDelayed, device time then jumps to each pending delayed post
        // (up to maxAdvanceMillis past the start, so a post that keeps re-posting itself cannot hold the device).
        public static void RunUntilIdle(int idleMillis = 200, bool runDelayed = true, long maxAdvanceMillis = 60000)
        {
            var start = UptimeMillis;
            while (true)
            {
                RunPending();
                lock (Gate)
                {
                    if (Queue.Count == 0) Monitor.Wait(Gate, idleMillis);
                    if (Queue.Count > 0) continue;
                    if (!runDelayed || Delayed.Count == 0) return;
                }
                long next;
                lock (Gate) next = Delayed.Min(d => d.Due);
                if (next - start > maxAdvanceMillis) return;
                AdvanceTime(Math.Max(0, next - UptimeMillis));
            }
        }

        private sealed class UiContext : SynchronizationContext
        {
            public static readonly UiContext Instance = new UiContext();
            public override void Post(SendOrPostCallback d, object state) => AndroidDevice.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsUiThread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                AndroidDevice.Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
            public override SynchronizationContext CreateCopy() => this;
        }

        // ---- application and activities ----

        // Creates the app's [Application] class (or the given one), makes it Application.Context and runs OnCreate.
        public static Application StartApplication(Type applicationType = null)
        {
            if (_uiThread == null) AttachUiThread();
            applicationType ??= AppTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(Application)) && t.GetCustomAttribute<ApplicationAttribute>() != null);
            var app = applicationType == null ? new Application() : (Application)Create(applicationType);
            Application.Context = app;
            app.OnCreate();
            return app;
        }

        // The activity class whose [Activity] attribute says MainLauncher.
        public static Type FindMainLauncher()
            => AppTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(Activity)) && (t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher ?? false));

        // Every activity class and its [IntentFilter]s, for matching VIEW intents (such as a browser redirect).
        public static IEnumerable<(Type Activity, IntentFilterAttribute Filter)> IntentFilters()
            => AppTypes().Where(t => t.IsSubclassOf(typeof(Activity)))
                .SelectMany(t => t.GetCustomAttributes<IntentFilterAttribute>().Select(f => (t, f)));

        public static IReadOnlyList<Activity> Activities => Stack;
        public static Activity CurrentActivity => Stack.LastOrDefault(a => !a.IsDestroyed);

        // Starts an activity as Android does: the current one is paused and stopped, the new one created, started, resumed.
        public static Activity Launch(Type activityType, Intent intent = null)
        {
            if (_uiThread == null) AttachUiThread();
            var activity = (Activity)Create(activityType);
            activity.Intent = intent ?? new Intent(Intent.ActionMain) { ComponentType = activityType };
            if (CurrentActivity is Activity previous) Stop(previous);
            Stack.Add(activity);
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            return activity;
        }

        // Hands a new intent to a running activity (a singleTop launch, a redirect back from the browser):
        // OnPause, OnNewIntent, then back to resumed.
        public static void DeliverNewIntent(Activity activity, Intent intent)
        {
            if (activity.IsResumed) activity.PerformPause();
            activity.PerformNewIntent(intent);
            Resume(activity);
        }

        // The activity leaves the screen (another app, such as the browser, is in front): OnPause, OnStop.
        public static void Stop(Activity activity)
        {
            if (activity.IsResumed) activity.PerformPause();
            if (activity.IsStarted) activity.PerformStop();
        }

        // The activity comes back to the front: OnRestart/OnStart if it was stopped, then OnResume.
        public static void Resume(Activity activity)
        {
            if (!activity.IsStarted) { activity.PerformRestart(); activity.PerformStart(); }
            if (!activity.IsResumed) activity.PerformResume();
        }

        internal static void Destroy(Activity activity)
        {
            if (activity.IsDestroyed) return;
            var wasTop = CurrentActivity == activity;
            Stop(activity);
            activity.PerformDestroy();
            Stack.Remove(activity);
            if (wasTop && CurrentActivity is Activity next) Resume(next);
        }

        // The back key: closes the top popup menu or (cancelable) dialog, else the current activity's OnBackPressed.
        public static void Back()
        {
            if (PopupMenus.LastOrDefault() is AndroidX.AppCompat.Widget.PopupMenu popup) { popup.Dismiss(); return; }
            if (Dialogs.LastOrDefault() is Dialog dialog) { if (dialog.Cancelable) dialog.Cancel(); return; }
            CurrentActivity?.OnBackPressed();
        }

        // ---- intents the app starts ----

        // Every intent the app started (a chooser is unwrapped to its target), newest last.
        public static List<Intent> StartedIntents { get; } = new List<Intent>();

        // The device's handler for started intents; return true when handled. Unhandled intents that name an activity
        // class are launched here, after the current step; others (browser, share, mail, store) are only recorded.
        public static Func<Context, Intent, bool> StartActivityHandler { get; set; }

        internal static void StartActivity(Context context, Intent intent)
        {
            if (intent.Action == Intent.ActionChooser && intent.GetIntentExtra(Intent.ExtraIntent) is Intent target) intent = target;
            StartedIntents.Add(intent);
            if (StartActivityHandler?.Invoke(context, intent) == true) return;
            if (intent.ComponentType != null && intent.ComponentType.IsSubclassOf(typeof(Activity)))
                Post(() => Launch(intent.ComponentType, intent));
        }

        // ---- what else is on screen ----

        public static List<Dialog> Dialogs { get; } = new List<Dialog>();
        public static List<AndroidX.AppCompat.Widget.PopupMenu> PopupMenus { get; } = new List<AndroidX.AppCompat.Widget.PopupMenu>();
        public static List<string> Toasts { get; } = new List<string>();
        public static List<string> Snackbars { get; } = new List<string>();
        public static View FocusedView { get; internal set; }

        // What the SDK stand-ins (analytics, Glide, push, Facebook, Firebase, billing) were asked, e.g. "Glide.Load https://…".
        public static List<string> SdkCalls { get; } = new List<string>();
        internal static void Record(string call) { lock (SdkCalls) SdkCalls.Add(call); }

        // Forgets everything above (activities, queue, screen, intents, calls, the UI thread), e.g. between two tests.
        public static void Reset()
        {
            lock (Gate) { Queue.Clear(); Delayed.Clear(); }
            Stack.Clear(); Dialogs.Clear(); PopupMenus.Clear(); Toasts.Clear(); Snackbars.Clear(); StartedIntents.Clear();
            lock (SdkCalls) SdkCalls.Clear();
            FocusedView = null;
            StartActivityHandler = null;
            Application.Context = null;
            _uiThread = null;
            UptimeMillis = 0;
        }

        // ---- helpers ----

        internal static IEnumerable<Type> AppTypes()
            => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a =>
            {
                try { return a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
            });

        private static object Create(Type type)
            => type.GetConstructor(Type.EmptyTypes) is ConstructorInfo ctor
                ? ctor.Invoke(null)
                : Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }, null);
    }
}
