using System;
using PelbeNo.Common;

namespace TalroDor.Common.Helpers {
    /// <summary>
    /// This class subscribes to an object in the event hub and unsubscribes when it is
    /// disposed. To be used in conjunction with the using statement.
    /// </summary>
    /// <typeparam name="T">The type of the event hub we should subscribe to</typeparam>
    public class EventHubBinder<T> : IDisposable where T : class {
        /// <summary>
        /// Holds one listener, subscribed during InvokeAction and removed on disposal.
        /// </summary>
        private readonly IEventHub _eventHub;
        private readonly Action<T> _listenerAction;

        private bool _disposed = false;

        public EventHubBinder(Action<T> listenerAction) {
            _eventHub = Container.GetObject<IEventHub>();
            _listenerAction = listenerAction;
        }

        /// <summary>
        /// Binds the event hub to a callback releasing when it is done
        /// </summary>
        /// <param name="action">The action to perform while listening</param>
        /// <param name="onMessageAction">The action to perform when the event hub fires</param>
        public static void Bind(Action action, Action<T> onMessageAction) {
            // Disposal unsubscribes even if the action throws, so the listener never outlives the
            // call.
            using (var eventHubBinder = new EventHubBinder<T>(onMessageAction)) {
                eventHubBinder.InvokeAction(action);
            }
        }

        /// <summary>
        /// Subscribes to the event hub, performs the action and disposes when the this class is
        /// disposed.
        /// </summary>
        /// <param name="action">The action to perform while listening to the event hub</param>
        public void InvokeAction(Action action) {
            // Subscribing before running the action means replies the action triggers are not
            // missed. Calling this twice subscribes the listener twice but disposal unsubscribes
            // once.
            _eventHub.Subscribe(_listenerAction);
            action();
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing) {
            // The disposed flag makes Dispose idempotent. The lock keeps concurrent calls from
            // unsubscribing twice.
            lock (this) {
                if (_disposed) {
                    return;
                }
                // There is no finalizer, so only the explicit Dispose path reaches this and
                // unsubscribes.
                if (disposing) {
                    _eventHub.Unsubscribe(_listenerAction);
                }
                _disposed = true;
            }
        }
    }
}
