// The device stand-in's screen as text: the current activity's visible views, one a line, then what is in front of it
// (dialogs, popup menu) and what it showed during the step (toasts, snackbars, Acr.UserDialogs loading and messages).
//   == MainActivity ==
//     #btnlandingLogin Button "Sign in"
//     #txtEmail EditText hint="Email"
//     #rvRecipes RecyclerView
//       [0]
//         #title TextView "Soup"
//   dialog "Title" "Message" [OK] [Cancel]
//   toast "Saved"
// A view gets a line when it has an id, shows text (or a hint), or is a list; other layouts only hold their children.
// Gone or invisible views and everything inside them are left out. Lists (RecyclerView, ExpandableListView, ViewPager,
// Spinner) print their items as [N] lines, each item's views indented under it; * marks a spinner's or pager's current item.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Acr.UserDialogs;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.ViewPager.Widget;

namespace AndroidHost
{
    public sealed partial class Device
    {
        private string Render()
        {
            var sb = new StringBuilder();
            var activity = AndroidDevice.CurrentActivity;
            if (_browserPage != null) sb.AppendLine($"== browser: {_browserPage} == (back returns to the app)");
            else if (activity == null) sb.AppendLine("== no activity ==");
            else
            {
                sb.AppendLine($"== {activity.GetType().Name} ==");
                Children(sb, activity.Window.DecorView, 2);
                foreach (var dialog in AndroidDevice.Dialogs.ToList())
                {
                    var line = "dialog";
                    if (dialog is AlertDialog alert)
                    {
                        if (!string.IsNullOrEmpty(alert.Title)) line += " " + Quote(alert.Title);
                        if (!string.IsNullOrEmpty(alert.Message)) line += " " + Quote(alert.Message);
                        foreach (var b in alert.ButtonTexts) line += $" [{b}]";
                    }
                    sb.AppendLine(line);
                    Children(sb, dialog.Window.DecorView, 2);
                }
                foreach (var popup in AndroidDevice.PopupMenus.ToList())
                {
                    sb.Append("popup");
                    for (var i = 0; i < popup.Menu.Size(); i++)
                    {
                        var item = popup.Menu.GetItem(i);
                        sb.Append($" [{item}{(item.IsEnabled ? "" : " enabled=false")}]");
                    }
                    sb.AppendLine();
                }
            }
            foreach (var toast in New(AndroidDevice.Toasts, ref _toastsSeen)) sb.AppendLine("toast " + Quote(toast));
            foreach (var snackbar in New(AndroidDevice.Snackbars, ref _snackbarsSeen)) sb.AppendLine("snackbar " + Quote(snackbar));
            if (UserDialogs.Instance is UserDialogs dialogs)
            {
                if (dialogs.LoadingTitle != null) sb.AppendLine("loading " + Quote(dialogs.LoadingTitle));
                foreach (var message in New(dialogs.Messages, ref _messagesSeen)) sb.AppendLine("message " + Quote(message));
            }
            return sb.ToString();
        }

        // Toasts, snackbars and messages are shown once: in the screen after the step that showed them.
        private static List<string> New(List<string> all, ref int seen)
        {
            if (seen > all.Count) seen = 0;
            var fresh = all.Skip(seen).ToList();
            seen = all.Count;
            return fresh;
        }

        private static void Children(StringBuilder sb, View view, int indent)
        {
            if (view is not ViewGroup group) return;
            for (var i = 0; i < group.ChildCount; i++) Render(sb, group.GetChildAt(i), indent);
        }

        private static void Render(StringBuilder sb, View view, int indent)
        {
            if (view.Visibility != ViewStates.Visible) return;
            if (Describe(view) is { } line) sb.Append(' ', indent).AppendLine(line);
            if (view is Spinner spinner)
            {
                for (var i = 0; i < (spinner.Adapter?.Count ?? 0); i++)
                    sb.Append(' ', indent + 2).AppendLine($"[{i}] {Quote(spinner.Adapter.GetItemText(i))}{(i == spinner.SelectedItemPosition ? " *" : "")}");
                return;
            }
            if (!IsList(view)) { Children(sb, view, indent); return; }
            var list = (ViewGroup)view;
            for (var i = 0; i < list.ChildCount; i++)
            {
                var item = list.GetChildAt(i);
                if (item.Visibility != ViewStates.Visible) continue;
                sb.Append(' ', indent + 2).AppendLine($"[{i}]{(view is ViewPager pager && pager.CurrentItem == i ? " *" : "")}");
                Render(sb, item, indent + 4);
            }
        }

        // "#id Type "text" state…", or null for a view without id, text or items.
        private static string Describe(View view)
        {
            var parts = new List<string>();
            if (view.IdName != null) parts.Add("#" + view.IdName);
            parts.Add(view.GetType().Name);
            var count = parts.Count;
            switch (view)
            {
                case EditText field:
                    parts.Add(Quote(field.Text));
                    if (field.Text.Length == 0 && !string.IsNullOrEmpty(field.Hint)) parts[parts.Count - 1] = "hint=" + Quote(field.Hint);
                    break;
                case TextView text:
                    if (text.Text.Length > 0) parts.Add(Quote(text.Text));
                    else if (!string.IsNullOrEmpty(text.Hint)) parts.Add("hint=" + Quote(text.Hint));
                    if (text is CompoundButton button) parts.Add(button.Checked ? "checked" : "unchecked");
                    break;
                case RatingBar bar:
                    parts.Add($"rating={bar.Rating.ToString(CultureInfo.InvariantCulture)}/{bar.NumStars}");
                    break;
                case WebView web when web.Url != null:
                    parts.Add("url=" + web.Url);
                    break;
                case VideoView video when video.VideoPath != null:
                    parts.Add("video=" + video.VideoPath + (video.IsPlaying ? " playing" : ""));
                    break;
                case SwipeRefreshLayout refresh when refresh.Refreshing:
                    parts.Add("refreshing");
                    break;
            }
            if (view.IdName == null && parts.Count == count && !IsList(view) && view is not Spinner) return null;
            if (!view.Enabled) parts.Add("enabled=false");
            return string.Join(" ", parts);
        }

        private static string Quote(string s)
            => "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";
    }
}
