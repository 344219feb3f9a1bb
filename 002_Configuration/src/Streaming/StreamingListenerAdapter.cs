/*
 * Connects managed EventHandler<StateChangedEventArgs> subscribers to the Java-facing
 * IStreamingListener callback. CreateFromHandler builds an adapter for one handler and records it
 * in a static registry. GetFromHandler finds the adapter again and RemoveHandler drops it. When
 * Java reports a state change, the int states and label map are converted and the handler is
 * called with the StreamingAnalytics instance as sender.
 */
using Android.Runtime;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Object = Java.Lang.Object;

namespace jalvoLio.Streaming
{

	internal sealed class StreamingListenerAdapter: Object, IStreamingListener
    {
        /// <summary>
        /// Keys are WeakReference objects, which compare by identity, so a handler can't be found
        /// by key lookup and GetFromHandler scans the entries instead. As a value here, the adapter
        /// stays alive until it is removed.
        /// </summary>
        static readonly ConcurrentDictionary<WeakReference<EventHandler<StateChangedEventArgs>>, StreamingListenerAdapter> registry
            = new ConcurrentDictionary<WeakReference<EventHandler<StateChangedEventArgs>>, StreamingListenerAdapter>();
        readonly StreamingAnalytics _streamingAnalytics;
        readonly WeakReference<EventHandler<StateChangedEventArgs>> _handlerRef;
        // The event's delegate is referenced by nothing else: held here, it lives as long as the registry holds this adapter.
        readonly EventHandler<StateChangedEventArgs> _handler;
        public WeakReference<EventHandler<StateChangedEventArgs>> HandlerRef => _handlerRef;
        #region Constructors
        StreamingListenerAdapter(StreamingAnalytics streamingAnalytics, EventHandler<StateChangedEventArgs> handler)
        {
            _streamingAnalytics = streamingAnalytics;
            _handler = handler;
            _handlerRef = new WeakReference<EventHandler<StateChangedEventArgs>>(handler);
        }
        #endregion

        #region Registry
        public static StreamingListenerAdapter GetFromHandler(EventHandler<StateChangedEventArgs> handler)
        {
            var listener = default(StreamingListenerAdapter);
            foreach (var pairKV in registry)
            {
                // Delegate == compares target and method, so a separately created delegate for the
                // same method on the same object matches the stored one; the scan stops at the
                // first match.
                if (pairKV.Key.TryGetTarget(out EventHandler<StateChangedEventArgs> referent) && referent == handler)
                {
                    listener = pairKV.Value;
                    break;
                }
            }
            return listener;
        }
        public static StreamingListenerAdapter CreateFromHandler(StreamingAnalytics streamingAnalytics, EventHandler<StateChangedEventArgs> handler)
        {
            var listener = new StreamingListenerAdapter(streamingAnalytics, handler);
            // The key is the adapter's own new WeakReference, so TryAdd never finds a duplicate.
            // Registering the same handler twice gives two entries, and each RemoveHandler call
            // removes only one of them.
            registry.TryAdd(listener.HandlerRef, listener);
            return listener;
        }

        public static void RemoveHandler(EventHandler<StateChangedEventArgs> handler)
        {
            var listener = GetFromHandler(handler);
            if (listener != null)
            {
                var dummy = default(StreamingListenerAdapter);
                // Removal needs the exact key object stored with the adapter, because
                // WeakReference keys match only by identity.
                registry.TryRemove(listener.HandlerRef, out dummy);
            }
        }
        #endregion

        #region Methods
        void OnStateChanged(State oldState, State newState, IReadOnlyDictionary<string, string> eventLabels, long timeDelta)
        {
            EventHandler<StateChangedEventArgs> handler;

            // Guards against a missing or collected target. While the adapter holds _handler, the
            // target stays reachable.
            if (_handlerRef != null && _handlerRef.TryGetTarget(out handler) && handler != null)
            {
                handler(_streamingAnalytics, new StateChangedEventArgs(oldState, newState, eventLabels, timeDelta));
            }
        }

        #endregion

        #region IStreamingListener implementation

        public void OnStateChanged(int oldState, int newState, IDictionary<string, string> eventLabels, long timeDelta)
        {
            // The ints are cast to State with no range check, so an unknown code becomes an
            // unnamed State value.
            OnStateChanged((State)oldState, (State)newState, eventLabels.ToReadOnlyDictionary(), timeDelta);
        }
        #endregion
    }
}
