// Stand-in for MvvmLight's Android helpers (GalaSoft.MvvmLight.Helpers, MvvmLightAndroidSupport): bindings that copy
// values both ways through INotifyPropertyChanged and the views' change events, SetCommand, and the observable
// RecyclerView adapter with its caching view holder. Also the GalaSoft.MvvmLight.Views namespace the app imports.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.App;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace GalaSoft.MvvmLight.Helpers
{
    public enum BindingMode { Default = 0, OneTime = 1, OneWay = 2, TwoWay = 3 }

    public abstract class Binding
    {
        public BindingMode Mode { get; protected set; }
        public abstract void Detach();
    }

    // Follows both member paths (e.g. () => ViewModel.Username.Value and () => _username.Text): every object along the
    // source path that raises PropertyChanged for the next member is watched; TwoWay also watches the target view's
    // change event (Text → TextChanged, Checked → CheckedChange, Rating → RatingBarChange, else <Name>Changed).
    public class Binding<TSource, TTarget> : Binding
    {
        private readonly PathWatcher _source, _target;
        private bool _updating;

        public Binding(object source, Expression<Func<TSource>> sourcePropertyExpression, Expression<Func<TTarget>> targetPropertyExpression, BindingMode mode)
        {
            Mode = mode;
            _source = new PathWatcher(sourcePropertyExpression.Body, mode == BindingMode.OneTime ? null : UpdateTarget);
            if (targetPropertyExpression == null) return;
            _target = new PathWatcher(targetPropertyExpression.Body, null);
            if (mode == BindingMode.TwoWay) _target.WatchElementEvent(UpdateSource);
            UpdateTarget();
        }

        public TSource Value => (TSource)_source.Value;

        private void UpdateTarget()
        {
            if (_target == null || _updating) return;
            if (!AndroidDevice.IsUiThread) { AndroidDevice.Post(UpdateTarget); return; }
            _updating = true;
            try { _target.Value = Convert<TTarget>(_source.Value); }
            finally { _updating = false; }
        }

        private void UpdateSource()
        {
            if (_updating) return;
            _updating = true;
            try { _source.Value = Convert<TSource>(_target.Value); }
            finally { _updating = false; }
        }

        private static T Convert<T>(object value)
            => value is T t ? t : typeof(T) == typeof(string) ? (T)(object)value?.ToString() : default;

        public override void Detach()
        {
            _source.Detach();
            _target?.Detach();
        }

        private sealed class PathWatcher
        {
            private readonly object _root;
            private readonly List<MemberInfo> _members = new List<MemberInfo>();
            private readonly Action _changed;
            private readonly List<INotifyPropertyChanged> _watched = new List<INotifyPropertyChanged>();
            private (object Element, EventInfo Event, Delegate Handler) _elementEvent;

            public PathWatcher(Expression body, Action changed)
            {
                if (body is UnaryExpression { NodeType: ExpressionType.Convert } convert) body = convert.Operand;
                while (body is MemberExpression m) { _members.Insert(0, m.Member); body = m.Expression; }
                if (_members.Count == 0) throw new ArgumentException("A binding needs a property or field path, such as () => ViewModel.Name");
                _root = body == null ? null : body is ConstantExpression c ? c.Value : Expression.Lambda(body).Compile().DynamicInvoke();
                _changed = changed;
                if (changed != null) Watch();
            }

            // The object holding the last member, e.g. the EditText of () => _username.Text.
            private object Element
            {
                get
                {
                    var o = _root;
                    for (var i = 0; i < _members.Count - 1 && (o != null || IsStatic(_members[i])); i++) o = Get(_members[i], o);
                    return o;
                }
            }

            public object Value
            {
                get { var e = Element; return e == null && !IsStatic(_members.Last()) ? null : Get(_members.Last(), e); }
                set
                {
                    var e = Element;
                    if (e == null && !IsStatic(_members.Last())) return;
                    if (_members.Last() is PropertyInfo p) p.SetValue(e, value); else ((FieldInfo)_members.Last()).SetValue(e, value);
                }
            }

            private void Watch()
            {
                var o = _root;
                for (var i = 0; i < _members.Count; i++)
                {
                    if (o is INotifyPropertyChanged npc) { npc.PropertyChanged += OnPropertyChanged; _watched.Add(npc); }
                    if (i == _members.Count - 1 || (o == null && !IsStatic(_members[i]))) break;
                    o = Get(_members[i], o);
                }
            }

            private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                var o = _root;
                var i = 0;
                for (; i < _members.Count && o != sender; i++) o = o == null && !IsStatic(_members[i]) ? null : Get(_members[i], o);
                if (o != sender || i >= _members.Count) return;
                if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != _members[i].Name) return;
                Unwatch();
                Watch();
                _changed();
            }

            public void WatchElementEvent(Action changed)
            {
                var element = Element;
                if (element == null) return;
                var name = _members.Last().Name;
                var eventName = name switch { "Text" => "TextChanged", "Checked" => "CheckedChange", "Rating" => "RatingBarChange", _ => name + "Changed" };
                var ev = element.GetType().GetEvent(eventName);
                if (ev == null) return;
                Action<object, EventArgs> handler = (s, a) => changed();
                var d = Delegate.CreateDelegate(ev.EventHandlerType, handler.Target, handler.Method);
                ev.AddEventHandler(element, d);
                _elementEvent = (element, ev, d);
            }

            private void Unwatch()
            {
                foreach (var npc in _watched) npc.PropertyChanged -= OnPropertyChanged;
                _watched.Clear();
            }

            public void Detach()
            {
                Unwatch();
                _elementEvent.Event?.RemoveEventHandler(_elementEvent.Element, _elementEvent.Handler);
            }

            private static bool IsStatic(MemberInfo m) => m is FieldInfo f ? f.IsStatic : ((PropertyInfo)m).GetMethod?.IsStatic ?? false;
            private static object Get(MemberInfo m, object o) => m is PropertyInfo p ? p.GetValue(o) : ((FieldInfo)m).GetValue(o);
        }
    }

    public static class Extensions
    {
        public static Binding<TSource, TTarget> SetBinding<TSource, TTarget>(this object source,
            Expression<Func<TSource>> sourcePropertyExpression, Expression<Func<TTarget>> targetPropertyExpression = null,
            BindingMode mode = BindingMode.Default)
            => new Binding<TSource, TTarget>(source, sourcePropertyExpression, targetPropertyExpression, mode);

        public static void SetCommand(this object element, ICommand command) => SetCommand(element, "Click", command);

        // Runs the command when the element raises the event; a view is enabled only while the command can execute.
        public static void SetCommand(this object element, string eventName, ICommand command)
        {
            var ev = element.GetType().GetEvent(eventName) ?? throw new ArgumentException($"Event not found: {eventName}");
            Action<object, EventArgs> handler = (s, a) => { if (command.CanExecute(null)) command.Execute(null); };
            ev.AddEventHandler(element, Delegate.CreateDelegate(ev.EventHandlerType, handler.Target, handler.Method));
            if (element is View view)
            {
                view.Enabled = command.CanExecute(null);
                command.CanExecuteChanged += (s, a) => view.Enabled = command.CanExecute(null);
            }
        }
    }

    public static class ExtensionsAndroid
    {
        public static ObservableRecyclerAdapter<TItem, CachingViewHolder> GetRecyclerAdapter<TItem>(this IList<TItem> list,
            Action<CachingViewHolder, TItem, int> bindViewHolderDelegate, int cellLayoutId, Action<int, View, int, View> clickCallback = null)
            => new ObservableRecyclerAdapter<TItem, CachingViewHolder>
            {
                DataSource = list,
                BindViewHolderDelegate = bindViewHolderDelegate,
                CellLayoutId = cellLayoutId,
                ClickCallback = clickCallback
            };
    }

    // A RecyclerView adapter over a list that follows its INotifyCollectionChanged; items are inflated from CellLayoutId
    // (or made by CreateViewHolderDelegate) and bound by BindViewHolderDelegate.
    public class ObservableRecyclerAdapter<TItem, THolder> : RecyclerView.Adapter, INotifyPropertyChanged where THolder : RecyclerView.ViewHolder
    {
        private IList<TItem> _dataSource;
        private int _oldPosition = -1;
        private View _oldView;
        private TItem _selectedItem;

        public event PropertyChangedEventHandler PropertyChanged;

        public IList<TItem> DataSource
        {
            get => _dataSource;
            set
            {
                if (_dataSource is INotifyCollectionChanged oldList) oldList.CollectionChanged -= OnCollectionChanged;
                _dataSource = value;
                if (value is INotifyCollectionChanged newList) newList.CollectionChanged += OnCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        public int CellLayoutId { get; set; }
        public Action<THolder, TItem, int> BindViewHolderDelegate { get; set; }
        public Func<ViewGroup, int, THolder> CreateViewHolderDelegate { get; set; }
        // Called on an item tap with (previous position, previous view, new position, new view).
        public Action<int, View, int, View> ClickCallback { get; set; }

        public TItem SelectedItem
        {
            get => _selectedItem;
            private set { _selectedItem = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedItem))); }
        }

        public override int ItemCount => _dataSource?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (CreateViewHolderDelegate != null) return CreateViewHolderDelegate(parent, viewType);
            var view = LayoutInflater.From(parent.Context).Inflate(CellLayoutId, parent, false);
            return new CachingViewHolder(view) { ClickCallback = OnItemClick };
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            => BindViewHolderDelegate?.Invoke((THolder)holder, _dataSource[position], position);

        public void OnItemClick(int position, View view)
        {
            if (position < 0 || position >= ItemCount) return;
            var (oldPosition, oldView) = (_oldPosition, _oldView);
            _oldPosition = position;
            _oldView = view;
            SelectedItem = _dataSource[position];
            ClickCallback?.Invoke(oldPosition, oldView, position, view);
        }

        /// <summary>
        /// Any change (add, remove, move, replace or reset) refreshes the whole list here, while
        /// the MvvmLight adapter sends item-level notifications such as NotifyItemInserted or
        /// NotifyItemRemoved for the changed positions.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
    }

    public class CachingViewHolder : RecyclerView.ViewHolder
    {
        private readonly Dictionary<int, View> _cache = new Dictionary<int, View>();
        private Action<int, View> _clickCallback;

        public CachingViewHolder(View itemView) : base(itemView) { }

        // Called with (AdapterPosition, ItemView) when the item view is tapped.
        public Action<int, View> ClickCallback
        {
            get => _clickCallback;
            set
            {
                if (_clickCallback == null && value != null) ItemView.Click += OnItemViewClick;
                else if (_clickCallback != null && value == null) ItemView.Click -= OnItemViewClick;
                _clickCallback = value;
            }
        }

        public TView FindCachedViewById<TView>(int id) where TView : View
        {
            if (!_cache.TryGetValue(id, out var view)) _cache[id] = view = ItemView?.FindViewById(id);
            return view as TView;
        }

        private void OnItemViewClick(object sender, EventArgs e) => _clickCallback?.Invoke(AdapterPosition, ItemView);
    }
}

namespace GalaSoft.MvvmLight.Views
{
    // Placeholder: the app imports the namespace without using a type from it (and there must be no View here).
    public interface INavigationService { }
}
