/*
 * Lists the entries returned by SettingsViewModel.GetSystemLog in a vertical RecyclerView. Each
 * entry gets one listitem_admin_log row, filled with its timestamp and message. The view model is
 * the container's cached SettingsViewModel, resolved in OnCreate before the list is built.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Helpers;
using GalmeDor.Contracts.Models;
using GalmeDor.Driod.Helpers;
using GalmeDor.ViewModels;

namespace GalmeDor.Droid.Views
{
    // The app's own log, newest first.
    public class AdminLogging : FragmentBase
    {
        public override string DefaultPageTitle => "Admin log";
        public override string Key => "adminlogging";
        public override string SelectedTabKey => "settings";

        private SettingsViewModel ViewModel { get; set; }

        public static AdminLogging NewInstance()
        {
            return new AdminLogging { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Resolved here so it exists before OnViewCreated asks it for the log.
            ViewModel = ServiceLocator.Current.GetInstance<SettingsViewModel>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_admin_logging);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var list = view.FindViewById<RecyclerView>(Resource.Id.admin_log_list);
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            // The adapter is made from the log collection itself and calls BindLogEntry for each
            // row. The log is read once, when the view is created.
            list.SetAdapter(ViewModel.GetSystemLog().GetRecyclerAdapter(BindLogEntry, Resource.Layout.listitem_admin_log));

            // Recorded only on first creation, not on restore.
            if (savedInstanceState == null)
                AnalyticsHelper.SendView("Admin log");
        }

        /// <summary>
        /// Rows are recycled, so both text views are set on every bind. The holder caches the views
        /// it finds by id.
        /// </summary>
        private void BindLogEntry(CachingViewHolder holder, ILog entry, int position)
        {
            holder.FindCachedViewById<TextView>(Resource.Id.admin_log_timestamp).Text = entry.Timestamp;
            holder.FindCachedViewById<TextView>(Resource.Id.admin_log_message).Text = entry.Message;
        }
    }
}
