/*
 * Keeps the connected command center modules (CCMs) keyed by port name, sends queued commands to
 * them from one background thread, and turns their incoming 64-bit frames into hail messages.
 * QueueMessage enqueues and signals a manual-reset event; SendThread wakes, sends one command, and
 * re-signals while work remains. CCM events feed CCM_MessageReceived, which drops
 * near-simultaneous duplicates before publishing, and CCM_LostConnection, which unregisters the
 * module. Adding, removing or losing a CCM raises CommunicatorsUpdated. Dispose wakes the send
 * thread and waits briefly for it before releasing the event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Web.Common;
using PelbeNo.Web.Common.Helpers;

namespace PelbeNo.IO.Ports
{
    public class SerialCommandCenterModuleManager : IDisposable
    {
        /// <summary>
        /// Resolved once in the static constructor and shared by every instance for publishing
        /// CcmCommandSent.
        /// </summary>
        private static readonly IEventHub EventHub;
        /// <summary>
        /// Dispose also uses this as an iteration count: 50 waits of 10 ms give the send thread at
        /// most about 500 ms to finish.
        /// </summary>
        public const int WaitForReplyMilliseconds = 50;

        // Thread-safe singleton instance creation
        private static readonly object LockObject = new object();
        /// <summary>
        /// Set by SendThread as its last step; Dispose polls it to learn the loop has exited.
        /// </summary>
        private bool _sendThreadClosed;

        /// <summary>
        /// Raised by OnCommandCenterModulesUpdated after any CCM add, remove or lost connection.
        /// </summary>
        public EventHandler<CcmsChangedEventArgs> CommunicatorsUpdated;

        static SerialCommandCenterModuleManager()
        {
            EventHub = Container.GetObject<IEventHub>();
        }

        // Lazy singleton implementation
        private static volatile SerialCommandCenterModuleManager _instance;

        /// <summary>
        /// Double-checked locking: the volatile field is read without the lock on the fast path.
        /// The second null check inside the lock ensures that racing threads create only one
        /// instance. The constructor stays public, and each instance built through it starts its
        /// own send thread.
        /// </summary>
        public static SerialCommandCenterModuleManager Instance
        {
            get
            {
                if (_instance != null) return _instance;

                lock (LockObject)
                {
                    if (_instance == null)
                    {
                        _instance = new SerialCommandCenterModuleManager();
                    }
                }

                return _instance;
            }
        }

        public bool HasConnectedCcms => !_ccms.IsEmpty;
        /// <summary>
        /// Set only by SetAddress; defaults to 0.
        /// </summary>
        public short Address { get; private set; }
        public int MessageQueue => _commands.Count;
        /// <summary>
        /// Set by Dispose(bool); SendThread checks it after each wake-up to decide whether to stop.
        /// </summary>
        protected bool Disposed;

        private readonly ConcurrentQueue<ISerialCommand> _commands = new ConcurrentQueue<ISerialCommand>();
        /// <summary>
        /// Keyed by each CCM's PortName; SendThread matches AT command destinations against these
        /// keys.
        /// </summary>
        private readonly ConcurrentDictionary<string, SerialCommandCenterModule> _ccms = new ConcurrentDictionary<string, SerialCommandCenterModule>();
        /// <summary>
        /// Starts unsignalled, so the send thread blocks until the first QueueMessage. Being
        /// manual-reset, it stays signalled until SendThread or ForceClearQueue resets it.
        /// </summary>
        private readonly ManualResetEvent _sendResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Recent received hails that CCM_MessageReceived checks to drop duplicates; created with
        /// size 20.
        /// </summary>
        private readonly Common.Collections.FixedSizeList<ReceivedMessageLog> _recentMessages = new Common.Collections.FixedSizeList<ReceivedMessageLog>(20);

        public SerialCommandCenterModuleManager()
        {
            // Runs as a background thread, so it does not keep the process alive; Dispose is what
            // wakes it to stop.
            new Thread(SendThread) { IsBackground = true }.Start();
        }

        public void SetAddress(short address)
        {
            // Only CCMs registered at this moment receive the new address; the value is also
            // stored for later reads through Address.
            Address = address;
            // update our current CCMs
            foreach (var ccm in _ccms.Values)
            {
                ccm.UpdateMyAddress(address);
            }
        }

        public void QueueMessage(ISerialCommand command)
        {
            _commands.Enqueue(command);
            // Signals after Enqueue so the woken send thread finds the command already in the
            // queue.
            _sendResetEvent.Set();
        }

        public void ForceClearQueue()
        {
            _commands.Clear();
            // Resetting puts the send thread back into waiting; it wakes again only on the next
            // QueueMessage or Dispose.
            _sendResetEvent.Reset();
        }

        private void SendThread()
        {
            // Each pass handles at most one command. Disposed is checked only after a wake-up, so
            // a thread blocked in WaitOne leaves the loop only once the event is set.
            while (_sendResetEvent.WaitOne() == true && Disposed == false)
            {
                if (_commands.TryDequeue(out ISerialCommand command))
                {
                    // AT commands go only to the CCM whose port-name key equals
                    // DestinationAddress; any other command is offered to every CCM. ToList takes
                    // a snapshot, so dictionary changes during sending do not affect this pass.
                    var ccms = command is Zigbee.DeviceSettings.Commands.ZigbeeAtCommand
                        ? _ccms.Where(x => x.Key == command.DestinationAddress).Select(x => x.Value).ToList()
                        : _ccms.Values.ToList();

                    foreach (var ccm in ccms)
                    {
                        try
                        {
                            var response = ccm.Send(command);
                            EventHub.Publish(new CcmCommandSent(command));
                            // Stops at the first CCM that reports success for a non-broadcast
                            // send. A failed or broadcast send moves on to the next CCM, so a
                            // broadcast reaches all of them. An exception from one CCM is
                            // swallowed, and the loop continues with the next.
                            if (response.Success && !response.IsBroadcast)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Keeps the event signalled while commands remain so the next pass runs
                    // without waiting. For example, with three queued commands the loop runs three
                    // passes, then blocks.
                    if (_commands.IsEmpty)
                    {
                        _sendResetEvent.Reset();
                    }
                    else
                    {
                        _sendResetEvent.Set();
                    }
                }
            }
            _sendThreadClosed = true;
        }

        /// <summary>
        /// A CCM whose PortName is already registered replaces the earlier entry. The new module's
        /// LostConnection and MessageRecieved handlers are wired before it becomes visible to
        /// SendThread.
        /// </summary>
        public void AddCcm(IFentetroCommunicator fentetroCommunicator, string name = "")
        {
            var ccm = new SerialCommandCenterModule(fentetroCommunicator, name);
            ccm.LostConnection += CCM_LostConnection;
            ccm.MessageRecieved += CCM_MessageReceived;

            if (_ccms.ContainsKey(ccm.PortName))
            {
                _ccms[ccm.PortName] = ccm;
            }
            else
            {
                _ccms.TryAdd(ccm.PortName, ccm);
            }

            OnCommandCenterModulesUpdated();
        }

        /// <summary>
        /// Unknown port names are ignored and raise no event.
        /// </summary>
        public void RemoveCcm(string portName)
        {
            if (!_ccms.TryRemove(portName, out var ccm))
            {
                return;
            }

            ccm.LostConnection -= CCM_LostConnection;
            ccm.MessageRecieved -= CCM_MessageReceived;

            OnCommandCenterModulesUpdated();
        }

        private void CCM_MessageReceived(object sender, XbeeEventArgs e)
        {
            try
            {
                // Only 64-bit-address frames are turned into hail messages here. Every other frame
                // type is ignored, as is a frame for which the builder returns null.
                if (!(e.BaseRxXBeeFrame is RxXBeeFrame64BitAddress xBeeFrame))
                {
                    return;
                }

                var message = Zigbee.Hail.ZigbeeHailMessageBuilder.Factory(xBeeFrame);
                if (message == null)
                {
                    return;
                }

                var recentMessageLog = new ReceivedMessageLog(message);

                // Contains relies on ReceivedMessageLog.Equals, so the same type, packet number
                // and source within 20 ms count as one message. For example, packet 5 from one
                // source seen twice 10 ms apart is published once; 30 ms apart, it is published
                // twice.
                if (_recentMessages.Contains(recentMessageLog))
                {
                    return;
                }

                _recentMessages.Add(recentMessageLog);

                message.PublishMessage();
            }
            catch (Exception ex)
            {
                // Any failure in building, deduplicating or publishing goes to
                // SmtpHelper.InstanceSmtp.SendException and is not rethrown to the CCM raising the
                // event.
                SmtpHelper.InstanceSmtp.SendException(ex, "error@company.example", "CCM_MessageReceived ERROR");
            }

        }

        private void CCM_LostConnection(object sender, XbeeEventArgs e)
        {
            // Only events raised by a SerialCommandCenterModule are handled.
            if (!(sender is SerialCommandCenterModule ccm))
            {
                return;
            }

            ccm.LostConnection -= CCM_LostConnection;
            ccm.MessageRecieved -= CCM_MessageReceived;

            // The update event fires only if this call removed the entry, so a CCM already removed
            // by RemoveCcm raises nothing.
            if (_ccms.TryRemove(ccm.PortName, out var _))
            {
                OnCommandCenterModulesUpdated();
            }
        }

        private void OnCommandCenterModulesUpdated()
        {
            CommunicatorsUpdated?.Invoke(this, new CcmsChangedEventArgs(this));
        }

        /// <summary>
        /// Polls every 25 ms while commands remain, for at most 500 polls (about 12.5 s), then
        /// returns whether or not the queue drained. If isDoneAction returns true first, the wait
        /// ends early and, when requested, the remaining queue is dropped.
        /// </summary>
        public void WaitForQueueToEmpty(Func<bool> isDoneAction = null, bool forceClearQueueAfterDone = false)
        {
            var count = 0;

            while (MessageQueue > 0 && count++ < 500)
            {
                if (isDoneAction != null && isDoneAction())
                {
                    if (forceClearQueueAfterDone)
                    {
                        ForceClearQueue();
                    }

                    break;
                }

                Thread.Sleep(25);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Locks on the instance so concurrent Dispose calls run one at a time and only the
            // first does the cleanup.
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    try
                    {
                        // Wakes the send thread out of WaitOne. The loop below then polls
                        // _sendThreadClosed every 10 ms for up to WaitForReplyMilliseconds passes
                        // before the event is disposed; errors here are swallowed so Disposed is
                        // still set.
                        _sendResetEvent.Set();

                        var count = 0;
                        while (!_sendThreadClosed && count++ < WaitForReplyMilliseconds)
                        {
                            Thread.Sleep(10);
                        }

                        _sendResetEvent.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }

                Disposed = true;
            }
        }

        /// <summary>
        /// Snapshot of a received hail used for duplicate detection. Received comes from the local
        /// clock when the log is created, not from the message.
        /// </summary>
        public class ReceivedMessageLog
        {
            public ReceivedMessageLog(Zigbee.Hail.ZigbeeHailMessage message)
            {
                Received = DateTime.Now;
                Type = message.Type;
                PacketNumber = message.PacketNumber;
                SourceAddress = message.SourceAddress;
            }

            public DateTime Received { get; }
            public Zigbee.Hail.Enums.HailMessageType Type { get; }
            public byte PacketNumber { get; }
            public string SourceAddress { get; }

            public override bool Equals(object obj)
            {
                try
                {
                    if (!(obj is ReceivedMessageLog other))
                    {
                        return false;
                    }

                    // Entries more than 20 ms apart are never equal, in either order, because the
                    // difference is taken as an absolute value.
                    if (Math.Abs((other.Received - Received).TotalMilliseconds) > 20)
                    {
                        return false;
                    }

                    return Type == other.Type &&
                           PacketNumber == other.PacketNumber &&
                           SourceAddress == other.SourceAddress;
                }
                catch (Exception ex)
                {
                    SmtpHelper.InstanceSmtp.SendException(ex, "error@company.example", "ReceivedMessageLog.Equals ERROR");
                    return false;
                }

            }

            /// <summary>
            /// Leaves out Received, so entries equal under Equals always share a hash code, and
            /// entries differing only in time collide.
            /// </summary>
            public override int GetHashCode()
            {
                return Type.GetHashCode() ^
                       PacketNumber.GetHashCode() ^
                       SourceAddress.GetHashCode();
            }
        }
    }
}
