/*
 * Resends acknowledgement-required Zigbee hail commands on a background thread until each is
 * acknowledged, aborted or replaced. Add stores a command and wakes the thread; the thread
 * snapshots the pending list under the lock, sends each entry in turn, pauses and repeats while
 * anything remains. Event hub handlers for ClientAcknowledgment and SerialCommandAborted remove
 * commands from the same list, so callers, the send thread and the hub all share it and touch it
 * only under _lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class ZigbeeHailCommandSenderCollection : IDisposable
    {
        private const int WaitBetweenCommandsMilliseconds = 25;
        private const int WaitBetweenIterationsMilliseconds = 100;
        private readonly object _lock = new object();
        /// <summary>
        /// Starts unsignalled, so the send thread blocks until the first Add or Stop.
        /// </summary>
        private readonly ManualResetEvent _manualResetEvent = new ManualResetEvent(false);
        private readonly Thread _sendThread;
        private readonly List<ZigbeeHailCommand> _zigbeeHailCommands = new List<ZigbeeHailCommand>();
        private bool _cancelled;
        protected bool Disposed;
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();

        public ZigbeeHailCommandSenderCollection()
        {
            _eventHub.Subscribe<ClientAcknowledgment>(OnClientAcknowledgment);
            _eventHub.Subscribe<SerialCommandAborted>(OnCommandAborted);
            _sendThread = new Thread(SendThread) {IsBackground = true};
            _sendThread.Start();
        }

        public event EventHandler<ZigbeeCommandAcknowledgedEventArgs> ZigbeeCommandAcknowledged;

        public void Add(ZigbeeHailCommand zigbeeHailCommand)
        {
            zigbeeHailCommand.RequiresAcknowledgement = true;

            lock (_lock)
            {
                // Keeps at most one pending command per destination: a newer command for the same
                // address replaces the older one.
                _zigbeeHailCommands.RemoveAll(x => x.DestinationAddress == zigbeeHailCommand.DestinationAddress);
                _zigbeeHailCommands.Add(zigbeeHailCommand);
            }

            // Set after the lock is released, this wakes a send thread that parked on an empty
            // list.
            _manualResetEvent.Set();
        }

        public void Stop()
        {
            _cancelled = true;
            _manualResetEvent.Set();
        }

        private void OnClientAcknowledgment(ClientAcknowledgment clientAcknowledgment)
        {
            lock (_lock)
            {
                ZigbeeHailCommand containsCommand = _zigbeeHailCommands.FirstOrDefault(clientAcknowledgment.IsAcknowledgementFor);
                // Remove runs only when a match was found; the event is raised only if this call
                // took the command off the list, and its handlers run while _lock is held.
                bool removed = containsCommand != null && _zigbeeHailCommands.Remove(containsCommand);

                if (removed)
                {
                    ZigbeeCommandAcknowledged?.Invoke(this, new ZigbeeCommandAcknowledgedEventArgs(containsCommand));
                }
            }
        }

        private void OnCommandAborted(SerialCommandAborted abort)
        {
            lock (_lock)
            {
                // If a command, that requires an acknowledgment, aborts the resending of such
                // will never occur.
                ZigbeeHailCommand containsCommand = _zigbeeHailCommands.FirstOrDefault(x => x == abort.Command);

                if (containsCommand != null)
                {
                    _zigbeeHailCommands.Remove(containsCommand);
                }
            }
        }

        private void SendThread(object state)
        {
            while (!_cancelled)
            {
                if (!_manualResetEvent.WaitOne())
                {
                    return;
                }

                ZigbeeHailCommand[] commandsToSend;

                lock (_lock)
                {
                    // Sending works from this copy outside the lock, so a command acknowledged
                    // mid-round can still be sent once more in that round.
                    commandsToSend = _zigbeeHailCommands.ToArray();
                }

                if (!commandsToSend.Any())
                {
                    // An empty list parks the thread until the next Add or Stop instead of
                    // spinning.
                    _manualResetEvent.Reset();
                    continue;
                }

                foreach (ZigbeeHailCommand zigbeeHailCommand in commandsToSend)
                {
                    zigbeeHailCommand.Send();
                    Thread.Sleep(WaitBetweenCommandsMilliseconds);
                }

                // With 4 pending commands a round waits 4 × 25 + 100 = 200 ms plus send time
                // before the list is read again.
                Thread.Sleep(WaitBetweenIterationsMilliseconds);
            }
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (_lock)
            {
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    _eventHub.Unsubscribe<ClientAcknowledgment>(OnClientAcknowledgment);
                    _eventHub.Unsubscribe<SerialCommandAborted>(OnCommandAborted);

                    // Free any other managed objects here.
                    _cancelled = true;
                    _zigbeeHailCommands.Clear();
                    _manualResetEvent.Dispose();
                    _sendThread.Abort();
                }

                Disposed = true;
            }
        }

        #endregion
    }
}
