// Stand-in for Mono.Android's Android.Content (+ .Res, .PM): Context, Intent, Resources and the manifest enums.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";

        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => Xamarin.Essentials.AppInfo.PackageName;

        public string GetString(int resId) => Resources.GetString(resId);
        public Drawable GetDrawable(int id) => Resources.GetDrawable(id);

        /// <summary>
        /// Only these two names give a service here. Any other name gives null, including the many
        /// services Android provides.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            LayoutInflaterService => LayoutInflater.From(this),
            InputMethodService => InputMethodManager.Instance,
            _ => null
        };

        public virtual void StartActivity(Intent intent) => AndroidDevice.StartActivity(this, intent);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public class ContextWrapper : Context
    {
        private readonly Context _base;
        public ContextWrapper() { }
        public ContextWrapper(Context baseContext) => _base = baseContext;
        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }
        /// <summary>
        /// With no base context, this falls back to the wrapper itself. On Android it is null until
        /// a base context is attached.
        /// </summary>
        public Context BaseContext => _base ?? this;
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000, NewTask = 0x10000000, ClearTop = 0x04000000, SingleTop = 0x20000000,
        NewDocument = 0x00080000, MultipleTask = 0x08000000, ClearTask = 0x00008000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        public Intent() { }
        public Intent(string action) => Action = action;
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        /// <summary>
        /// The context is ignored and only the class is kept, while Android also takes the package
        /// from the context.
        /// </summary>
        public Intent(Context packageContext, global::System.Type type) => ComponentType = type;
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Type = other.Type; Flags = other.Flags; ComponentType = other.ComponentType;
            Extras = other.Extras == null ? null : new Bundle(other.Extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }
        // Stand-in: the activity class an explicit intent names (Java's component).
        public global::System.Type ComponentType { get; set; }

        public static Intent CreateChooser(Intent target, string title)
            => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        private Intent Put(string name, object value) { (Extras ??= new Bundle()).Put(name, value); return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, Intent value) => Put(name, value);

        public bool HasExtra(string name) => Extras?.ContainsKey(name) ?? false;
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public string[] GetStringArrayExtra(string name) => Extras?.GetStringArray(name);
        public int GetIntExtra(string name, int defaultValue) => Extras?.GetInt(name, defaultValue) ?? defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.GetBoolean(name, defaultValue) ?? defaultValue;
        public Intent GetIntentExtra(string name) => Extras?.Get(name) as Intent;

        public override string ToString()
            => $"Intent {{ act={Action} dat={Data} typ={Type} cmp={ComponentType?.FullName} }}";
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(DialogButtonType which) => Which = which;
        public DialogButtonType Which { get; }
    }
}

namespace Android.Content.Res
{
    // One resource table for the app and the system: strings and colours from Resources/values, the device's display metrics.
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public string GetString(int id) => ResourceTable.GetString(id);
        public int GetColor(int id) => ResourceTable.GetColor(id);
        public Drawable GetDrawable(int id) => new Drawable(id);

        public class NotFoundException : global::System.Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80, ScreenSize = 0x400, ScreenLayout = 0x100, Keyboard = 0x10, KeyboardHidden = 0x20,
        SmallestScreenSize = 0x800, UiMode = 0x200, Locale = 0x4, Density = 0x1000
    }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Sensor = 4, FullUser = 13 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
}
