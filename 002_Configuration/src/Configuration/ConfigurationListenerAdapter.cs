/*
 * Connects managed EventHandler delegates to the Java IConfigurationListener callback.
 * CreateFromHandler wraps a handler and its sender in an adapter and records the adapter in a
 * static registry. Later, the Java side calls OnConfigurationChanged with an int, which is cast to
 * ConfigurationType and passed to the handler as ConfigurationChangedEventArgs. GetFromHandler and
 * RemoveHandler find an adapter again by delegate equality, so any delegate equal to the
 * registered one can unsubscribe. All instances share the registry, which allows concurrent adds
 * and removes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Java.Lang;

namespace jalvoLio
{
    /// <summary>
    /// Adapter class to bridge C# event handler to Android's IConfigurationListener
    /// </summary>
    internal sealed class ConfigurationListenerAdapter : Java.Lang.Object, IConfigurationListener
    {
        /// <summary>
        /// This is the registry key. WeakReference keys compare by reference, so registering two
        /// equal handlers creates two separate entries.
        /// </summary>
        private readonly WeakReference<EventHandler<ConfigurationChangedEventArgs>> _handlerRef;
        private readonly object _sender;
        // The event's delegate is referenced by nothing else: held here, it lives as long as the registry holds this adapter.
        private readonly EventHandler<ConfigurationChangedEventArgs> _handler;

        public WeakReference<EventHandler<ConfigurationChangedEventArgs>> HandlerRef
        {
            get { return this._handlerRef; }
        }

        private ConfigurationListenerAdapter(object sender, EventHandler<ConfigurationChangedEventArgs> handler)
        {
            this._sender = sender;
            this._handler = handler;
            this._handlerRef = new WeakReference<EventHandler<ConfigurationChangedEventArgs>>(handler);
        }

        //Essentialy it is synchronized map. Used for event unsubscription.
        private static readonly ConcurrentDictionary<WeakReference<EventHandler<ConfigurationChangedEventArgs>>, ConfigurationListenerAdapter> registry =
            new ConcurrentDictionary<WeakReference<EventHandler<ConfigurationChangedEventArgs>>, ConfigurationListenerAdapter>();

        public static ConfigurationListenerAdapter GetFromHandler(EventHandler<ConfigurationChangedEventArgs> handler)
        {
            ConfigurationListenerAdapter adapter = null;
            foreach (var item in registry)
            {
                EventHandler<ConfigurationChangedEventArgs> realHandler;
                // Delegate == compares target and method rather than instance, so a newly built
                // delegate for the same method still matches here.
                if (item.Key.TryGetTarget(out realHandler) && (realHandler != null) && realHandler == handler)
                {
                    adapter = item.Value;
                    break;
                }
            }
            return adapter;
        }

        public static ConfigurationListenerAdapter CreateFromHandler(object sender, EventHandler<ConfigurationChangedEventArgs> handler)
        {
            var result = new ConfigurationListenerAdapter(sender, handler);
            registry.TryAdd(result.HandlerRef, result);
            return result;
        }

        public static void RemoveHandler(EventHandler<ConfigurationChangedEventArgs> handler)
        {
            // Only the first matching adapter found is removed, and a handler that was never
            // registered changes nothing.
            ConfigurationListenerAdapter adapter = GetFromHandler(handler);
            if (adapter != null)
            {
                ConfigurationListenerAdapter value;
                registry.TryRemove(adapter.HandlerRef, out value);
            }
        }

        private void OnConfigurationChanged(ConfigurationType configurationType)
        {
            EventHandler<ConfigurationChangedEventArgs> handler;
            if (this._handlerRef != null && this._handlerRef.TryGetTarget(out handler) && (handler != null))
                handler(this._sender, new ConfigurationChangedEventArgs(configurationType));
        }

        /// <summary>
        /// The int is cast without a range check, so a value that matches no ConfigurationType
        /// member is passed on unchanged.
        /// </summary>
        public void OnConfigurationChanged(int configurationType)
        {
            OnConfigurationChanged((ConfigurationType) configurationType);
        }
    }
}
