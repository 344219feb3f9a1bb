// Stand-in for Mono.Android's Android.App: Activity and Application with their lifecycle (driven by AndroidDevice),
// the manifest attributes, and dialogs that the device can read and act on.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Activity : ContextWrapper
    {
        private Window _window;

        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) { }

        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; internal set; }
        // Stand-in: true between OnResume and OnPause.
        public bool IsResumed { get; internal set; }
        internal bool IsStarted { get; set; }
        public Window Window => _window ??= new Window(this);
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        /// <summary>
        /// This reads one device-wide focused view, whatever the activity. On Android, CurrentFocus
        /// gives the focused view within this activity's own window.
        /// </summary>
        public View CurrentFocus => AndroidDevice.FocusedView;

        public void SetContentView(int layoutResID)
        {
            Window.DecorView.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Window.DecorView, true);
        }

        public void SetContentView(View view)
        {
            Window.DecorView.RemoveAllViews();
            Window.DecorView.AddView(view);
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public void RunOnUiThread(Action action)
        {
            if (AndroidDevice.IsUiThread) action(); else AndroidDevice.Post(action);
        }

        // As on Android, the activity goes away after the current step (its OnPause/OnStop/OnDestroy run from the UI queue).
        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AndroidDevice.Post(() => AndroidDevice.Destroy(this));
        }

        public virtual void OnBackPressed() => Finish();
        /// <summary>
        /// This does nothing in this stub. On Android it makes the options menu be prepared again,
        /// so the menu callbacks run again; here they do not.
        /// </summary>
        public void InvalidateOptionsMenu() { }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }

        /// <summary>
        /// The On methods here have empty bodies and nothing checks the calls to them. Android
        /// throws SuperNotCalledException when an override of a lifecycle method does not call the
        /// base method.
        /// </summary>
        internal virtual void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        internal virtual void PerformStart() { IsStarted = true; OnStart(); }
        internal void PerformRestart() => OnRestart();
        internal virtual void PerformResume() { IsResumed = true; OnResume(); }
        internal virtual void PerformPause() { IsResumed = false; OnPause(); }
        internal virtual void PerformStop() { IsStarted = false; OnStop(); }
        internal virtual void PerformDestroy() { IsDestroyed = true; OnDestroy(); }
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
    }

    public class Application : ContextWrapper
    {
        private static Context _context;

        public Application() { }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) { }

        // The running application (a plain one until the device starts the app's [Application] class).
        public static Context Context { get => _context ??= new Application(); internal set => _context = value; }

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Name { get; set; }
        public bool Exported { get; set; }
        public bool NoHistory { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool AllowBackup { get; set; }
        public bool Debuggable { get; set; }
        public bool UsesCleartextTraffic { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) => Actions = actions;
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPath { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataPathPattern { get; set; }
        public string[] DataSchemes { get; set; }
        public string[] DataHosts { get; set; }
        public string[] DataPathPrefixes { get; set; }
        public string Label { get; set; }
        public int Priority { get; set; }
        public bool AutoVerify { get; set; }
    }

    // A shown dialog sits in AndroidDevice.Dialogs until it is dismissed.
    public class Dialog : Java.Lang.Object
    {
        private Window _window;
        public Dialog(Context context) => Context = context;
        public Context Context { get; }
        public Window Window => _window ??= new Window(Context);
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetContentView(View view) { Window.DecorView.RemoveAllViews(); Window.DecorView.AddView(view); }

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            AndroidDevice.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            AndroidDevice.Dialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        private readonly List<(string Text, DialogButtonType Which, EventHandler<DialogClickEventArgs> Handler)> _buttons
            = new List<(string, DialogButtonType, EventHandler<DialogClickEventArgs>)>();

        protected AlertDialog(Context context) : base(context) { }

        public string Title { get; private set; }
        public string Message { get; private set; }
        // The view given to Builder.SetView (also the content of Window.DecorView).
        public View CustomView { get; private set; }
        public IEnumerable<string> ButtonTexts { get { foreach (var b in _buttons) yield return b.Text; } }

        // Stand-in for tapping one of the dialog's own buttons by its text: runs its handler and dismisses the dialog.
        public bool ClickButton(string text)
        {
            foreach (var b in _buttons)
            {
                if (!string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase)) continue;
                b.Handler?.Invoke(this, new DialogClickEventArgs(b.Which));
                Dismiss();
                return true;
            }
            return false;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog _dialog;
            public Builder(Context context) => _dialog = new AlertDialog(context);

            public Builder SetTitle(string title) { _dialog.Title = title; return this; }
            public Builder SetMessage(string message) { _dialog.Message = message; return this; }
            public Builder SetView(View view) { _dialog.CustomView = view; _dialog.SetContentView(view); return this; }
            public Builder SetCancelable(bool cancelable) { _dialog.SetCancelable(cancelable); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, DialogButtonType.Positive, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, DialogButtonType.Negative, handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, DialogButtonType.Neutral, handler);
            /// <summary>
            /// This returns the same dialog on every call, and later setter calls still change it.
            /// On Android, Create builds a new dialog from the builder's settings each time.
            /// </summary>
            public AlertDialog Create() => _dialog;
            public AlertDialog Show() { _dialog.Show(); return _dialog; }

            private Builder Button(string text, DialogButtonType which, EventHandler<DialogClickEventArgs> handler)
            {
                // Each call appends an entry, so setting the positive button twice leaves two
                // buttons listed. On Android, the second call replaces the first.
                _dialog._buttons.Add((text, which, handler));
                return this;
            }
        }
    }
}
