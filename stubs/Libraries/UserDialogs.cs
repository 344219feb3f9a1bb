// Stand-in for Acr.UserDialogs, which NuGet does not serve here: it keeps what it was asked to show
// (the loading title while loading, and the messages) so that the device stand-in can print them.
using System.Collections.Generic;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void ShowLoading(string title = null);
        void HideLoading();
        void Alert(string message);
        void ShowError(string message, int timeoutMillis = 2000);
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        public string LoadingTitle { get; private set; }
        public List<string> Messages { get; } = new List<string>();

        public void ShowLoading(string title = null) => LoadingTitle = title ?? "";
        public void HideLoading() => LoadingTitle = null;
        public void Alert(string message) => Messages.Add(message);
        public void ShowError(string message, int timeoutMillis = 2000) => Messages.Add(message);
    }
}
