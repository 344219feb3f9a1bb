// Stand-in for GalaSoft.MvvmLight (MvvmLightLibs), which NuGet does not serve here:
// ViewModelBase, RelayCommand and SimpleIoc, with only the members the app calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using CommonServiceLocator;

namespace GalaSoft.MvvmLight
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
                return false;
            field = newValue;
            RaisePropertyChanged(propertyExpression);
            return true;
        }

        protected bool Set<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
                return false;
            field = newValue;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        public virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace GalaSoft.MvvmLight.Command
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute();
        }
    }
}

namespace GalaSoft.MvvmLight.Ioc
{
    // One instance per registered type, created on first request; constructor parameters are resolved from the container.
    public class SimpleIoc : IServiceLocator
    {
        public static SimpleIoc Default { get; } = new SimpleIoc();

        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();
        private readonly object _lock = new object();

        public void Register<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
        {
            // Registering a type again replaces its factory here, whereas SimpleIoc throws.
            lock (_lock) _factories[typeof(TInterface)] = () => Create(typeof(TClass));
        }

        public void Register<TClass>() where TClass : class
        {
            lock (_lock) _factories[typeof(TClass)] = () => Create(typeof(TClass));
        }

        public void Register<TClass>(Func<TClass> factory) where TClass : class
        {
            lock (_lock) _factories[typeof(TClass)] = factory;
        }

        public bool IsRegistered<T>()
        {
            lock (_lock) return _factories.ContainsKey(typeof(T));
        }

        public void Reset()
        {
            lock (_lock)
            {
                _factories.Clear();
                _instances.Clear();
            }
        }

        public TService GetInstance<TService>() => (TService)GetInstance(typeof(TService));

        public object GetInstance(Type serviceType)
        {
            Func<object> factory;
            lock (_lock)
            {
                if (_instances.TryGetValue(serviceType, out var existing))
                    return existing;
                if (!_factories.TryGetValue(serviceType, out factory))
                    throw new ActivationException("Type not found in cache: " + serviceType.FullName);
            }
            var instance = factory();
            lock (_lock)
            {
                if (_instances.TryGetValue(serviceType, out var raced))
                    return raced;
                _instances[serviceType] = instance;
            }
            return instance;
        }

        private object Create(Type type)
        {
            // Picks the constructor with the most parameters, whereas SimpleIoc throws when a type
            // has several public constructors and none is marked preferred.
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var args = ctor.GetParameters().Select(p => GetInstance(p.ParameterType)).ToArray();
            return ctor.Invoke(args);
        }

        public object GetService(Type serviceType) => GetInstance(serviceType);
        /// <summary>
        /// The key is ignored here, so every key gives the one default instance, whereas SimpleIoc
        /// keeps a separate instance per key.
        /// </summary>
        public object GetInstance(Type serviceType, string key) => GetInstance(serviceType);
        /// <summary>
        /// Only the default instance is returned, not every keyed instance SimpleIoc would list.
        /// </summary>
        public IEnumerable<object> GetAllInstances(Type serviceType) => new[] { GetInstance(serviceType) };
        public TService GetInstance<TService>(string key) => GetInstance<TService>();
        public IEnumerable<TService> GetAllInstances<TService>() => new[] { GetInstance<TService>() };
    }
}
