/*
 * Plays one media item by loading an HTML page into a WebView that pulls in the JW Player script
 * and sets it up with the item's file and poster image. The item arrives as JSON under MEDIA_KEY
 * in the fragment arguments and is deserialized in OnCreate. OnViewCreated then either shows the
 * video or, when there is no internet, shows a take-over error view. The Try Again button runs
 * ShowVideo again once the device is connected. ShowTakeOverErrorView switches the WebView and the
 * error layout as a pair, setting one Gone when the other is Visible. The share menu entry is
 * enabled once the media has a file URL.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.Driod.Helpers;
using GalmeDor.NewModels;
using GalmeDor.Services;
using JetBrains.Annotations;
using Newtonsoft.Json;
using System;
using Xamarin.Essentials;

namespace GalmeDor.Droid.Views
{
    public class JwPlayerView : FragmentBase
    {
        /// <summary>
        /// The layout root, set in OnCreateView. The visibility properties check it for null and do
        /// nothing, or return false, until it is set.
        /// </summary>
        private View _view;

        public const String MEDIA_KEY = "Media";

        /// <summary>
        /// Null when the arguments are absent or deserialization throws. ShowVideo and
        /// ShareMenuItemSelected check it before use.
        /// </summary>
        private IMedia _media;

        public override string DefaultPageTitle => "";

        public override string Key => "home";

        public override string SelectedTabKey => "home";

        public bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

        [NotNull]
        public static JwPlayerView NewInstance()
        {
            // An empty Bundle means OnCreate always finds Arguments. Until JSON is stored under
            // MEDIA_KEY, _media stays null and ShowVideo shows the error view.
            return new JwPlayerView
            {
                Arguments = new Bundle()
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;

            var args = Arguments;
            if (args != null)
                DeserializeMedia(args);
            // The analytics view is sent here, once per creation, and only when the media has a
            // non-empty name.
            if(_media != null)
                if (!String.IsNullOrEmpty(_media.Name))
                    AnalyticsHelper.SendView(_media.Name);
        }

        private void DeserializeMedia(Bundle args)
        {
            try
            {   
                // The JSON is deserialized into the concrete Media type because the field is typed
                // as the interface. Any exception, including one from invalid JSON, leaves _media
                // null.
                _media = JsonConvert.DeserializeObject<Media>(args.GetString(MEDIA_KEY));
            }
            catch (Exception)
            {
                _media = null;
                // This runs in OnCreate, before _view exists, so the properties skip it and
                // nothing changes on screen. The error view appears later, when ShowVideo finds
                // _media null or the device is offline.
                ShowTakeOverErrorView(true);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.JWPlayerPage, container, false);
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // set TryAgain textview
            var tryAgainButton = view.FindViewById<Button>(Resource.Id.tryAgainButtonHome);
            // The handler only acts while connected. Taps made offline leave the error view in
            // place.
            tryAgainButton.Click += (s, e) =>
            {
                if (IsConnected) {
                    ShowTakeOverErrorView(false);
                    ShowVideo();
                }
            };

            // Connectivity is checked before loading, so an offline start shows the error view
            // instead of an empty player.
            if (!IsConnected)
            {
                ShowTakeOverErrorView(true);
                return;
            }
            ShowVideo();
        }

        private void ShowVideo()
        {
            if (_media != null)
            {
                if (!String.IsNullOrEmpty(_media.Name))
                    SetToolbarTitle(_media.Name);

                // The player is built only when both the file and the poster image are present.
                // The title and the share option are handled apart from this check.
                if (!String.IsNullOrEmpty(_media.File) && !String.IsNullOrEmpty(_media.ImageUrl))
                {
                    // WebPlayer usage JW Player
                    var webPlayer = _view.FindViewById<WebView>(Resource.Id.webPlayer);
                    webPlayer.Settings.JavaScriptEnabled = true;

                    // The player CDN is the base URL, so references in the page resolve against
                    // it. The last argument is the history URL.
                    webPlayer.LoadDataWithBaseURL("https://cdn.jwplayer.com/v2", BuildJWPlayerHtml(), "text/html", "utf-8", "");
                }

                // Only null is checked here, not empty, so an empty file string still enables
                // sharing.
                if (_media.File != null)
                    ShareLinkReadyUpdateMenu();
            }
            else
            {
                ShowTakeOverErrorView(true);
            }
        }

        public override void ShareMenuItemSelected()
        {
            if (_media != null && _media.File != null)
                Sharing.ShowShareSheet(this, _media.File, _media.Name);
        }

        private string BuildJWPlayerHtml()
        {
            // The size is computed from the device metrics. For example, a height of 1920 and a
            // width of 1080 give "1820" and "1060", inserted as strings. The file and image are
            // wrapped by ToJsString, so each is emitted as a quoted, escaped string literal.
            string html = "<html><head><script src=\"https://cdn.jwplayer.com/libraries/YOUR_PLAYER_ID.js\"></script></head>" +
                        "<body style=\"background-color:black;\"><div id=\"myElement\"></div>" +
                        "<script type=\"text/JavaScript\">jwplayer(\"myElement\").setup({" +
                        "\"file\": " + ToJsString(_media.File) + "," +
                        "\"image\": " + ToJsString(_media.ImageUrl) + "," +
                        "\"height\": \"" + (DeviceHelper.DeviceHeight - 100).ToString() + "\"," +
                        "\"width\": \"" + (DeviceHelper.DeviceWidth - 20).ToString() + "\"," +
                        "});</script></body></html>";

            return html;
        }

        private static string ToJsString(string value)
        {
            // Produces a double-quoted JSON string literal, which is also a valid JavaScript
            // literal. EscapeHtml also escapes characters such as < and >, so the value can sit
            // inside a script element.
            return JsonConvert.ToString(value, '"', StringEscapeHandling.EscapeHtml);
        }

        #region Properties

        private void ShowTakeOverErrorView(bool show)
        {
            HomeMainContentViewVisible = !show;
            HomeTakeOverErrorViewVisible = show;
        }
        /// <summary>
        /// The setter uses Gone rather than Invisible, so the hidden WebView takes no layout space.
        /// </summary>
        private bool HomeMainContentViewVisible
        {
            get
            {
                if (_view == null)
                    return false;

                return _view.FindViewById<WebView>(Resource.Id.webPlayer).Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                    _view.FindViewById<WebView>(Resource.Id.webPlayer).Visibility = value
                        ? ViewStates.Visible
                        : ViewStates.Gone;
            }
        }

        private bool HomeTakeOverErrorViewVisible
        {
            get
            {
                if (_view == null)
                    return false;

                return _view.FindViewById<LinearLayout>(Resource.Id.HomeTakeOverErrorView).Visibility ==
                       ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                    _view.FindViewById<LinearLayout>(Resource.Id.HomeTakeOverErrorView).Visibility = value
                        ? ViewStates.Visible
                        : ViewStates.Gone;
            }
        }

        #endregion
    }
}
