// Stand-in for Mono.Android's Android.Util, Android.Net, Android.Media, Android.Webkit and the framework's Android.Resource ids.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleListItem1 = 17367043;
        }

        public static class Id
        {
            public const int Content = 16908290;
        }
    }
}

namespace Android.Util
{
    // The console device's screen: a 1080x1920 phone at 3x (360x640 dp). The device may change the values.
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3f;
        public float ScaledDensity { get; set; } = 3f;
        // An int here (the real binding has an enum) because the app divides it by 160f.
        public int DensityDpi { get; set; } = 480;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3 }

    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    // The attributes of one layout XML element, handed to view constructors.
    public class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        private readonly List<XAttribute> _attributes;
        public XmlAttributeSet(XElement element) => _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        public int AttributeCount => _attributes.Count;
        public string GetAttributeName(int index) => _attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => _attributes[index].Value;
        public string GetAttributeValue(string namespaceUri, string name)
            => _attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;
        private readonly System.Uri _uri;

        private Uri(string text)
        {
            _text = text ?? "";
            System.Uri.TryCreate(_text, UriKind.Absolute, out _uri);
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme => _uri?.Scheme ?? (_text.Contains(':') ? _text.Substring(0, _text.IndexOf(':')) : null);
        public string Host => string.IsNullOrEmpty(_uri?.Host) ? null : _uri.Host;
        public string Path => _uri == null ? _text : System.Uri.UnescapeDataString(_uri.AbsolutePath);
        public string Query => string.IsNullOrEmpty(_uri?.Query) ? null : System.Uri.UnescapeDataString(_uri.Query.Substring(1));
        public string Fragment => string.IsNullOrEmpty(_uri?.Fragment) ? null : System.Uri.UnescapeDataString(_uri.Fragment.Substring(1));
        public string LastPathSegment => Path?.Split('/').LastOrDefault(s => s.Length > 0);

        public string GetQueryParameter(string key)
        {
            if (string.IsNullOrEmpty(_uri?.Query)) return null;
            foreach (var pair in _uri.Query.Substring(1).Split('&'))
            {
                var i = pair.IndexOf('=');
                var name = UnescapeQuery(i < 0 ? pair : pair.Substring(0, i));
                if (name == key) return i < 0 ? "" : UnescapeQuery(pair.Substring(i + 1));
            }
            return null;
        }

        private static string UnescapeQuery(string s) => System.Uri.UnescapeDataString(s.Replace('+', ' '));
        public override string ToString() => _text;
    }
}

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        public bool Looping { get; set; }
        public float LeftVolume { get; private set; } = 1f;
        public float RightVolume { get; private set; } = 1f;
        public void SetVolume(float leftVolume, float rightVolume) { LeftVolume = leftVolume; RightVolume = rightVolume; }

        public interface IOnPreparedListener : Android.Runtime.IJavaObject
        {
            void OnPrepared(MediaPlayer mp);
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebView : Android.Views.ViewGroup
    {
        public WebView(Android.Content.Context context) : base(context) { }
        public WebView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public WebSettings Settings { get; } = new WebSettings();
        // Stand-in: what the page was loaded from.
        public string Url { get; private set; }
        public string Data { get; private set; }
        /// <summary>
        /// Only records the address: nothing is fetched or shown, while Android's WebView loads the
        /// page.
        /// </summary>
        public void LoadUrl(string url) { Url = url; Data = null; }
        /// <summary>
        /// mimeType, encoding and historyUrl are ignored and the data is only stored, not rendered
        /// as Android's WebView does.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) { Url = baseUrl; Data = data; }
    }
}
