/*
 * Keeps a list of pending server flash commands and resends them from a thread-pool loop until
 * each one is acknowledged. Add appends a flash and wakes the loop. Acknowledgment events from the
 * event hub remove the flash that matches the packet number and address. Stop or Dispose ends the
 * loop. The list is shared by callers, the loop and the event handler, and each of them touches it
 * only under a lock on this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ServerFlashAndAcknowledgementSenderCollection : IDisposable
    {
        private bool _cancelled;
        private readonly IEventHub _eventHub;
        protected bool Disposed;

        public ServerFlashAndAcknowledgementSenderCollection()
            : this(Container.GetObject<IEventHub>())
        {
        }

        private readonly List<ServerFlash> _commands = new List<ServerFlash>();
        /// <summary>
        /// This is a manual-reset event, so after the first Add it stays set: WaitOne then returns
        /// at once on every pass, and the loop keeps resending whatever is still pending.
        /// </summary>
        private readonly ManualResetEvent _threadControl = new ManualResetEvent(false);

        public ServerFlashAndAcknowledgementSenderCollection(IEventHub eventHub)
        {
            _eventHub = eventHub;
            _eventHub.Subscribe<ClientAcknowledgment>(OnClientAcknowledgment);
            // The sending loop starts as soon as the object is built, before anything has been
            // added.
            ThreadPool.QueueUserWorkItem(_ => SendThread());
        }

        public void Add(string destinationAddress, ServerFlashType serverFlashType)
        {
            var serverFlash = new ServerFlash(destinationAddress, serverFlashType);
            lock (this)
            {
                _commands.Add(serverFlash);
            }
            _threadControl.Set();
        }


        public void Stop()
        {
            _cancelled = true;
            // Signalling here wakes the loop, so it rechecks the cancel flag and exits instead of
            // waiting.
            _threadControl.Set();
        }

        private void SendThread()
        {
            while (!_cancelled && _threadControl.WaitOne())
            {
                IEnumerable<ServerFlash> serverFlashes;
                lock (this)
                {
                    // Copying the list lets Send run outside the lock while acknowledgments remove
                    // items, so a flash acknowledged during a pass may still be sent once more in
                    // that pass.
                    serverFlashes = _commands.ToArray();
                }
                foreach (var serverFlash in serverFlashes)
                {
                    serverFlash.Send();
                    // Sends are spaced 25 ms apart; for example, four pending flashes make one
                    // pass last at least 100 ms.
                    Thread.Sleep(25);
                }
            }
        }

        private void OnClientAcknowledgment(ClientAcknowledgment clientAcknowledgment)
        {
            lock (this)
            {
                // A flash matches only when its packet number equals the acknowledgment number and
                // its destination equals the acknowledgment's source; only the first match is
                // removed.
                var command = _commands.FirstOrDefault(x => x.PacketNumber == clientAcknowledgment.AcknowledgmentNumber && x.DestinationAddress == clientAcknowledgment.SourceAddress);
                if (command != null)
                {
                    _commands.Remove(command);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }
                if (disposing)
                {
                    _eventHub.Unsubscribe<ClientAcknowledgment>(OnClientAcknowledgment);
                    _cancelled = true;
                    _threadControl.Dispose();
                }
                Disposed = true;
            }
        }
    }
}
