/*
 * Routes typed payloads to handlers that subscribed for the same payload type. A thread-safe
 * dictionary maps each payload type to one private subscriber list, created the first time that
 * type is published, subscribed or unsubscribed. Each list guards its handler set with its own
 * lock. Publishing looks up the list by the compile-time type argument, so a handler for a base
 * type does not receive a derived payload published under the derived type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.Common
{
    public class EventHub : IEventHub
    {
        #region Event Subscriber
        /// <summary>
        /// Holds the handlers for one payload type. It is created only through GetEvent, so exactly
        /// one instance exists per type until ClearSubscriptions.
        /// </summary>
        private class EventSubscriber<TPayload>
        {
            #region Fields

            /// <summary>
            /// A set, so adding the same delegate twice stores it once and it runs once per
            /// publish.
            /// </summary>
            private readonly HashSet<Action<TPayload>> _subscriptions;
            /// <summary>
            /// Guards the set for publish, subscribe and unsubscribe, which can run on different
            /// threads.
            /// </summary>
            private readonly object _subscriptionLock = new object();
            #endregion


            #region Constructors

            public EventSubscriber()
            {
                _subscriptions = new HashSet<Action<TPayload>>();
            }
            #endregion

            /// <summary>
            /// Handlers run one after another on the publishing thread while the lock is held. A
            /// handler that throws stops the remaining handlers, and the exception reaches the
            /// caller.
            /// </summary>
            public void Publish(TPayload payload)
            {
                lock (_subscriptionLock)
                {
                    // Iterates over a snapshot, so a handler that subscribes or unsubscribes
                    // during a publish does not break the loop. Because the lock is re-entrant,
                    // such a call from the same thread does not deadlock.
                    foreach (Action<TPayload> subscription in _subscriptions.ToList())
                    {
                        subscription?.Invoke(payload);

                    }
                }

            }

            /// <summary>
            /// A null handler is ignored here rather than rejected.
            /// </summary>
            public void Subscribe(Action<TPayload> action)
            {

                if (action == null)
                {
                    return;
                }

                lock (_subscriptionLock)
                {
                    _subscriptions.Add(action);
                }
            }

            public void Unsubscribe(Action<TPayload> action)
            {
                if (action == null)
                {
                    return;
                }

                lock (_subscriptionLock)
                {
                    _subscriptions.Remove(action);
                }
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Maps a payload type to its boxed subscriber list. The value must be cast back with the
        /// matching type argument.
        /// </summary>
        private readonly ConcurrentDictionary<Type, object> _events;
        #endregion

        #region Constructor

        public EventHub()
        {
            _events = new ConcurrentDictionary<Type, object>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Publishing a type nobody subscribed to still creates an empty list, and the call does
        /// nothing.
        /// </summary>
        public void Publish<TEventArgs>(TEventArgs args) where TEventArgs : class
        {
            EventSubscriber<TEventArgs> ev = GetEvent<TEventArgs>();
            ev.Publish(args);

        }

        public void Subscribe<TEventArgs>(Action<TEventArgs> action) where TEventArgs : class
        {
            EventSubscriber<TEventArgs> ev = GetEvent<TEventArgs>();
            ev.Subscribe(action);
        }

        public void Unsubscribe<TEventArgs>(Action<TEventArgs> action) where TEventArgs : class
        {
            EventSubscriber<TEventArgs> ev = GetEvent<TEventArgs>();
            ev.Unsubscribe(action);
        }

        public void ChangeSubscription<TEventArgs>(Action<TEventArgs> action, bool subscribe) where TEventArgs : class
        {
            if (subscribe)
            {
                this.Subscribe(action);
                return;
            }

            this.Unsubscribe(action);
        }

        /// <summary>
        /// Drops every list. Later calls start from fresh, empty lists, so earlier handlers are
        /// gone for good.
        /// </summary>
        public void ClearSubscriptions()
        {
            _events.Clear();
        }

        private EventSubscriber<TEventArgs> GetEvent<TEventArgs>() where TEventArgs : class
        {


            // GetOrAdd makes concurrent first calls for one type agree on a single stored list.
            // The cast cannot fail because the value under typeof(T) is always created with the
            // same T.
            return (EventSubscriber<TEventArgs>)_events.GetOrAdd(typeof(TEventArgs), x => new EventSubscriber<TEventArgs>());

        }
        #endregion
    }
}
