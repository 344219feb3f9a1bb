// Stand-in for Glide (Com.Bumptech.Glide, .Request): loads are recorded in AndroidDevice.SdkCalls; no image is fetched.
using Android.App;
using Android.Widget;

namespace Com.Bumptech.Glide
{
    public static class Glide
    {
        public static RequestManager With(AndroidX.Fragment.App.Fragment fragment) => new RequestManager();
        public static RequestManager With(Android.Content.Context context) => new RequestManager();
    }

    public class RequestManager : Java.Lang.Object
    {
        public RequestBuilder Load(string url) => new RequestBuilder(url);
    }

    public class RequestBuilder : Java.Lang.Object
    {
        private readonly string _url;
        internal RequestBuilder(string url) => _url = url;
        public RequestBuilder Apply(Request.RequestOptions options) => this;
        /// <summary>
        /// Into only records the URL and view name, and the options passed to Apply are ignored;
        /// real Glide fetches and shows the image.
        /// </summary>
        public void Into(ImageView view) => AndroidDevice.Record($"Glide.Load {_url} into {view?.IdName ?? "view"}");
    }
}

namespace Com.Bumptech.Glide.Request
{
    public class RequestOptions : Java.Lang.Object
    {
        public RequestOptions CenterCrop() => this;
        public RequestOptions SkipMemoryCache(bool skip) => this;
        public RequestOptions DontAnimate() => this;
        public RequestOptions Placeholder(int resourceId) => this;
        public RequestOptions Error(int resourceId) => this;
    }
}
