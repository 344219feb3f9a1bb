using System.Collections.Generic;
using Android.Views;
using GalaSoft.MvvmLight.Helpers;
using GalmeDor.Droid.Activities;
using GalmeDor.Droid.UI;

namespace GalmeDor.Droid.Views
{
    // Base of the app's pages: the page's keys, its inflater and bindings, and its part of MainActivity's toolbar.
    public abstract class FragmentBase : AndroidX.Fragment.App.Fragment, INavigationFragment
    {
        private LayoutInflater _inflater;

        public abstract string DefaultPageTitle { get; }

        public abstract string Key { get; }

        public abstract string SelectedTabKey { get; }

        protected virtual string Channel => string.Empty;

        protected List<Binding> _bindings = new List<Binding>();

        // True when the page's view is built again after coming back to it (back key, or a tab shown again).
        protected bool IsBackNavigation { get; private set; }

        protected LayoutInflater Inflater => _inflater ?? Activity?.LayoutInflater;

        // What this page shows in MainActivity's toolbar; MainActivity shows it again when the page comes back.
        internal string ToolbarTitle { get; set; }
        internal bool ToolbarBackButtonVisible { get; set; }
        internal bool ToolbarTitleLogoVisible { get; set; }
        internal bool ShareLinkReady { get; set; }
        internal bool BottomToolBarVisible { get; set; }

        protected View Initialise(LayoutInflater inflater, ViewGroup container, int layoutId)
        {
            _inflater = inflater;
            return inflater.Inflate(layoutId, container, false);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            foreach (var binding in _bindings)
                binding.Detach();
            _bindings.Clear();
            IsBackNavigation = true;
        }

        protected bool CheckFragmentSafe()
        {
            return IsAdded && Activity != null && !Activity.IsFinishing && View != null;
        }

        protected void SetToolbarTitle(string title)
        {
            ToolbarTitle = title;
            MainActivity.Instance?.UpdateToolbar(this);
        }

        protected void ShowToolbarBackButton()
        {
            ToolbarBackButtonVisible = true;
            MainActivity.Instance?.UpdateToolbar(this);
        }

        protected void HideToolbarBackButton()
        {
            ToolbarBackButtonVisible = false;
            MainActivity.Instance?.UpdateToolbar(this);
        }

        // The toolbar's share button: shown once the page has a link to share, and tapping it calls this.
        public virtual void ShareMenuItemSelected()
        {
        }

        protected void ShareLinkReadyUpdateMenu()
        {
            ShareLinkReady = true;
            MainActivity.Instance?.UpdateToolbar(this);
        }
    }
}
