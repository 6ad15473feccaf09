/*
 * Keeps a message listener subscribed to the event hub only while one action runs. Bind creates a
 * binder, and InvokeAction subscribes the listener for messages of type T, then runs the action.
 * The using block then disposes the binder, which unsubscribes the same listener even when the
 * action throws.
 */
using System;
using System.Windows;
using TalroDor.Common.Messages;
using TalroDor.Common;
using TalroDor.Web.Data;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Responses;
using PelbeNo.Windows;
using TalroDor.Windows.ViewModels;
using PelbeNo.Common.Extensions;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class EventHubBinder<T> : IDisposable where T : class
    {
        private readonly IEventHub _eventHub;
        private readonly Action<T> _listenerAction;
        private bool _disposed;

        public EventHubBinder(Action<T> listenerAction)
        {
            // The hub is resolved once, so subscribe and unsubscribe act on the same hub instance.
            _eventHub = Container.GetObject<IEventHub>();
            _listenerAction = listenerAction;
        }

        /// <summary>
        /// Creates an instance of this disposable class.  This will bind the onMessage 
        /// wha until the execution of the action has completely finished.
        /// 
        /// </summary>
        /// <param name="action">Action to execute</param>
        public static void Bind(Action action, Action<T> onMessageAction)
        {
            using (var eventHubBinder = new EventHubBinder<T>(onMessageAction))
                eventHubBinder.InvokeAction(action);
        }

        public void InvokeAction(Action action)
        {
            // Subscribing before the action runs lets messages published during the action reach
            // the listener.
            _eventHub.Subscribe<T>(_listenerAction);
            action();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            lock (this)
            {
                // The flag makes repeated Dispose calls do nothing. The lock keeps two concurrent
                // calls from both unsubscribing.
                if (_disposed) return;
                if (disposing)
                {
                    _eventHub.Unsubscribe<T>(_listenerAction);
                }
                _disposed = true;
            }
        }
    }
}
