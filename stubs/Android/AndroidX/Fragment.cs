// Stand-in for AndroidX.Fragment (AndroidX.Fragment.App): fragments, FragmentActivity and a fragment manager whose
// transactions run inline, with the fragment lifecycle, containers and a back stack (PopBackStack(name, flags) waits, as
// on Android, for the next commit or the UI thread's next turn).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        private FragmentManager _childManager;
        internal bool Created, Started;
        internal ViewGroup Container;
        internal void DispatchToChildren(Action<Fragment> action) => _childManager?.Dispatch(action);
        internal void DestroyChildren() { _childManager?.DestroyAll(); _childManager = null; }

        public Fragment() { }

        public Bundle Arguments { get; set; }
        public FragmentActivity Activity => FragmentManager?.Activity;
        public Android.Content.Context Context => Activity;
        public Android.Views.View View { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public FragmentManager ParentFragmentManager => FragmentManager;
        public FragmentManager ChildFragmentManager => _childManager ??= new FragmentManager(() => Activity, () => View);
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public bool IsAdded { get; internal set; }
        public bool IsResumed { get; internal set; }
        public bool IsHidden { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null && View.Visibility == ViewStates.Visible;
        public bool IsDetached => FragmentManager == null;
        public bool IsRemoving { get; internal set; }
        public bool HasOptionsMenu { get; set; }
        /// <summary>
        /// Fragment resources here are the system resources, so GetString below looks only in
        /// those; in AndroidX they are the resources of the attached context.
        /// </summary>
        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);

        public string GetString(int resId) => Resources.GetString(resId);
        public FragmentActivity RequireActivity() => Activity ?? throw new InvalidOperationException($"Fragment {this} not attached to an activity.");
        public Android.Content.Context RequireContext() => RequireActivity();
        public Android.Views.View RequireView() => View ?? throw new InvalidOperationException($"Fragment {this} did not return a View.");

        public virtual void OnAttach(Android.Content.Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnHiddenChanged(bool hidden) { }
    }

    public class FragmentActivity : Activity
    {
        private FragmentManager _manager;
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => _manager ??= new FragmentManager(() => this, () => Window.DecorView);

        // Back pops the fragment back stack first, as AndroidX does.
        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0) SupportFragmentManager.PopBackStackImmediate();
            else base.OnBackPressed();
        }

        // Fragments follow the activity: started after it starts, resumed after it resumes, paused and stopped before it.
        internal override void PerformStart() { base.PerformStart(); SupportFragmentManager.Dispatch(f => { if (!f.Started) { f.Started = true; f.OnStart(); } }); }
        internal override void PerformResume() { base.PerformResume(); SupportFragmentManager.Dispatch(f => { if (!f.IsResumed) { f.IsResumed = true; f.OnResume(); } }); }
        internal override void PerformPause() { SupportFragmentManager.Dispatch(f => { if (f.IsResumed) { f.IsResumed = false; f.OnPause(); } }); base.PerformPause(); }
        internal override void PerformStop() { SupportFragmentManager.Dispatch(f => { if (f.Started) { f.Started = false; f.OnStop(); } }); base.PerformStop(); }
        internal override void PerformDestroy() { SupportFragmentManager.DestroyAll(); base.PerformDestroy(); }
    }

    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;
        private readonly Func<FragmentActivity> _activity;
        private readonly Func<Android.Views.View> _root;
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>();
        private readonly Queue<Action> _pending = new Queue<Action>();

        internal FragmentManager(Func<FragmentActivity> activity, Func<Android.Views.View> root) { _activity = activity; _root = root; }

        internal FragmentActivity Activity => _activity();
        public IList<Fragment> Fragments => _added.ToList();
        public int BackStackEntryCount => _backStack.Count;
        public event EventHandler BackStackChanged;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);
        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag);
        public bool ExecutePendingTransactions()
        {
            var ran = _pending.Count > 0;
            while (_pending.Count > 0) _pending.Dequeue()();
            return ran;
        }

        /// <summary>
        /// Pops at once, unlike AndroidX, where PopBackStack() is queued for the main thread, so
        /// BackStackEntryCount has already dropped when this call returns.
        /// </summary>
        public void PopBackStack() => PopBackStackImmediate();
        public bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0) return false;
            var last = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            last.Reverse();
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        // Queued: BackStackEntryCount keeps the old count until the pop runs.
        public void PopBackStack(string name, int flags)
        {
            _pending.Enqueue(() => PopBackStackImmediate(name, flags));
            AndroidDevice.Post(() => ExecutePendingTransactions());
        }

        // Pops down to the entry with that name (and that entry too with PopBackStackInclusive); null name: everything.
        public bool PopBackStackImmediate(string name, int flags)
        {
            ExecutePendingTransactions();
            var index = name == null ? 0 : _backStack.FindLastIndex(t => t.Name == name);
            if (index < 0) return false;
            if (name != null && (flags & PopBackStackInclusive) == 0) index++;
            var popped = _backStack.Count > index;
            while (_backStack.Count > index) PopBackStackImmediate();
            return popped;
        }

        internal void PushBackStack(FragmentTransaction transaction)
        {
            _backStack.Add(transaction);
            BackStackChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void Dispatch(Action<Fragment> action)
        {
            foreach (var f in _added.ToList())
            {
                if (f.View == null) continue;
                action(f);
                f.DispatchToChildren(action);
            }
        }

        internal void DestroyAll()
        {
            foreach (var f in _added.ToList()) Remove(f, keepState: false);
            _backStack.Clear();
        }

        internal void AddToView(ViewGroup container, Fragment fragment, string tag) => Add(fragment, container, container.Id, tag);

        internal void Add(Fragment fragment, int containerId, string tag)
        {
            ViewGroup container = null;
            if (containerId != 0)
                container = _root()?.FindViewById(containerId) as ViewGroup
                    ?? throw new ArgumentException($"No view found for id {AndroidDevice.IdName(containerId) ?? containerId.ToString()} for fragment {fragment.GetType().Name}");
            Add(fragment, container, containerId, tag);
        }

        // Attach and create (once), then the view into its container, then started and resumed as far as the activity is.
        private void Add(Fragment fragment, ViewGroup container, int containerId, string tag)
        {
            fragment.FragmentManager = this;
            fragment.Id = containerId;
            fragment.Tag = tag ?? fragment.Tag;
            fragment.Container = container;
            fragment.IsRemoving = false;
            _added.Add(fragment);
            fragment.IsAdded = true;
            if (!fragment.Created)
            {
                fragment.Created = true;
                fragment.OnAttach(Activity);
                fragment.OnCreate(null);
            }
            var view = fragment.OnCreateView(LayoutInflater.From(Activity), container, null);
            fragment.View = view;
            if (view != null)
            {
                container?.AddView(view);
                if (fragment.IsHidden) view.Visibility = ViewStates.Gone;
            }
            fragment.OnViewCreated(view, null);
            fragment.OnActivityCreated(null);
            fragment.OnViewStateRestored(null);
            var activity = Activity;
            if (activity == null || activity.IsStarted) { fragment.Started = true; fragment.OnStart(); }
            if (activity == null || activity.IsResumed) { fragment.IsResumed = true; fragment.OnResume(); }
        }

        // Paused, stopped, view destroyed; kept created when it waits on the back stack, else destroyed and detached.
        internal void Remove(Fragment fragment, bool keepState)
        {
            if (!_added.Remove(fragment)) return;
            fragment.IsRemoving = true;
            if (fragment.IsResumed) { fragment.IsResumed = false; fragment.OnPause(); }
            if (fragment.Started) { fragment.Started = false; fragment.OnStop(); }
            fragment.DestroyChildren();
            fragment.OnDestroyView();
            if (fragment.View != null) fragment.Container?.RemoveView(fragment.View);
            fragment.View = null;
            fragment.IsAdded = false;
            if (keepState) return;
            fragment.OnDestroy();
            fragment.OnDetach();
            fragment.Created = false;
            fragment.FragmentManager = null;
        }

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            if (fragment.IsHidden == hidden) return;
            fragment.IsHidden = hidden;
            if (fragment.View != null) fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.OnHiddenChanged(hidden);
        }

        internal IEnumerable<Fragment> InContainer(int containerId) => _added.Where(f => f.Id == containerId).ToList();
    }

    // Runs its operations when committed; kept on the back stack (if asked) so that popping reverses them.
    public class FragmentTransaction : Java.Lang.Object
    {
        private enum Op { Add, Replace, Remove, Show, Hide }
        private readonly FragmentManager _manager;
        private readonly List<(Op Op, int Container, Fragment Fragment, string Tag, List<Fragment> Replaced)> _ops
            = new List<(Op, int, Fragment, string, List<Fragment>)>();
        private bool _addToBackStack, _committed;

        internal FragmentTransaction(FragmentManager manager) => _manager = manager;
        internal string Name { get; private set; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => With(Op.Add, containerViewId, fragment, tag);
        public FragmentTransaction Add(Fragment fragment, string tag) => With(Op.Add, 0, fragment, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => With(Op.Replace, containerViewId, fragment, tag);
        public FragmentTransaction Remove(Fragment fragment) => With(Op.Remove, 0, fragment, null);
        public FragmentTransaction Show(Fragment fragment) => With(Op.Show, 0, fragment, null);
        public FragmentTransaction Hide(Fragment fragment) => With(Op.Hide, 0, fragment, null);
        public FragmentTransaction AddToBackStack(string name) { _addToBackStack = true; Name = name; return this; }
        /// <summary>
        /// The animation ids are ignored, here and in the four-argument overload below, so
        /// fragments appear and vanish at once, while AndroidX plays the given animations.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;

        /// <summary>
        /// Runs the transaction before returning, where AndroidX schedules it on the main thread;
        /// it also always returns 0, while AndroidX returns the back stack entry's id after
        /// AddToBackStack and a negative number otherwise.
        /// </summary>
        public int Commit() { _manager.ExecutePendingTransactions(); Run(); return 0; }
        public int CommitAllowingStateLoss() => Commit();
        /// <summary>
        /// AndroidX throws IllegalStateException for CommitNow on a transaction added to the back
        /// stack; this stub runs it and pushes it onto the back stack.
        /// </summary>
        public void CommitNow() => Run();
        public void CommitNowAllowingStateLoss() => Run();

        private FragmentTransaction With(Op op, int container, Fragment fragment, string tag)
        {
            _ops.Add((op, container, fragment, tag, new List<Fragment>()));
            return this;
        }

        private void Run()
        {
            if (_committed) throw new InvalidOperationException("commit already called");
            _committed = true;
            foreach (var (op, container, fragment, tag, replaced) in _ops)
            {
                switch (op)
                {
                    case Op.Replace:
                        foreach (var old in _manager.InContainer(container)) { replaced.Add(old); _manager.Remove(old, _addToBackStack); }
                        _manager.Add(fragment, container, tag);
                        break;
                    case Op.Add: _manager.Add(fragment, container, tag); break;
                    case Op.Remove: _manager.Remove(fragment, _addToBackStack); break;
                    case Op.Show: _manager.SetHidden(fragment, false); break;
                    case Op.Hide: _manager.SetHidden(fragment, true); break;
                }
            }
            if (_addToBackStack) _manager.PushBackStack(this);
        }

        internal void Reverse()
        {
            for (var i = _ops.Count - 1; i >= 0; i--)
            {
                var (op, container, fragment, tag, replaced) = _ops[i];
                switch (op)
                {
                    case Op.Replace:
                        _manager.Remove(fragment, false);
                        foreach (var old in replaced) _manager.Add(old, container, old.Tag);
                        break;
                    case Op.Add: _manager.Remove(fragment, false); break;
                    case Op.Remove: _manager.Add(fragment, fragment.Id, fragment.Tag); break;
                    case Op.Show: _manager.SetHidden(fragment, true); break;
                    case Op.Hide: _manager.SetHidden(fragment, false); break;
                }
            }
        }
    }
}
