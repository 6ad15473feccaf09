/*
 * Sends a status command carrying the minimum and maximum status rates to each host device address
 * that has not yet acknowledged, then waits briefly before the next round. Acknowledgments arrive
 * through an event hub subscription made in the private constructor. The handler marks the
 * matching address as acknowledged and signals a wait handle, which wakes the sending loop early.
 * SetStatus blocks until every address is acknowledged or Cancel is called. Dispose removes the
 * subscription.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Collections;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// Sends zigbee status requests to all the device in a given list and waits for an 
    /// acknowledgment response from each. It will resend the status requests indefinitely
    /// until a response has been heard from all the devices in the list.
    /// </summary>
    public class MatchStatusSetter : IDisposable
    {
        private const int WaitForResponseMilliseconds = 50;

        /// <summary>
        /// Pairs each zigbee address with whether it has acknowledged. Entries start false and are
        /// only ever set to true.
        /// </summary>
        private readonly ConcurrentBag<KeyValueObject<string, bool>> _deviceStatuses;
        private readonly IEventHub _eventHub;
        private bool _cancelLoading;
        private bool _disposed;

        /// <summary>
        /// Chaining to the private constructor sets the rates and subscribes to acknowledgments
        /// before the address list is built.
        /// </summary>
        public MatchStatusSetter(IEnumerable<IMatchHostDevice> hostDevices, short minimumStatusRateMilliseconds, short maximumStatusRateMilliseconds) : this(minimumStatusRateMilliseconds, maximumStatusRateMilliseconds)
        {
            var statuses = hostDevices
                .Select(x => new KeyValueObject<string, bool>(x.ZigbeeAddress, false));

            _deviceStatuses = new ConcurrentBag<KeyValueObject<string, bool>>(statuses);
        }

        public MatchStatusSetter(IMatchHostDevice hostDevice, short minimumStatusRateMilliseconds, short maximumStatusRateMilliseconds) : this(minimumStatusRateMilliseconds, maximumStatusRateMilliseconds)
        {
            _deviceStatuses = new ConcurrentBag<KeyValueObject<string, bool>>
            {
                new KeyValueObject<string, bool>(hostDevice.ZigbeeAddress, false)
            }; 
        }

        private readonly AutoResetEvent _acknowledgeReceivedAutoResetEvent = new AutoResetEvent(false);

        private MatchStatusSetter(short minimumStatusRateMilliseconds, short maximumStatusRateMilliseconds)
        {
            MinimumStatusRateMilliseconds = minimumStatusRateMilliseconds;
            MaximumStatusRateMilliseconds = maximumStatusRateMilliseconds;

            //subscribe to events
            _eventHub = Container.GetObject<IEventHub>();
            _eventHub.Subscribe<ClientAcknowledgment>(OnClientAcknowledgment);
        }

        public short MinimumStatusRateMilliseconds { get; set; }
        public short MaximumStatusRateMilliseconds { get; set; }

        public void SetStatus()
        {
            // An empty device list makes this condition false at once, so SetStatus returns
            // without sending anything.
            while (!_cancelLoading && _deviceStatuses.Any(x => !x.Value))
            {
                // The snapshot is taken once per round, so only addresses still unacknowledged are
                // resent. Acknowledgments that arrive while sending do not change the array being
                // iterated.
                var statusAddresses = _deviceStatuses
                    .Where(x => !x.Value)
                    .Select(x => x.Key)
                    .ToArray();

                foreach (var hostAddress in statusAddresses)
                {
                    new ServerSetStatus(hostAddress, MinimumStatusRateMilliseconds, MaximumStatusRateMilliseconds).Send();

                    // Checking after each send lets Cancel stop a round partway through, rather
                    // than after every remaining device.
                    if (_cancelLoading)
                    {
                        break;
                    }
                }

                // Returns as soon as any acknowledgment sets the event, or otherwise after 50 ms.
                // For example, with three devices where one answers, the next round resends only
                // to the other two.
                _acknowledgeReceivedAutoResetEvent.WaitOne(WaitForResponseMilliseconds);
            }
        }

        public void Cancel()
        {
            _cancelLoading = true;
        }

        private void OnClientAcknowledgment(ClientAcknowledgment clientAcknowledgment)
        {
            var address = clientAcknowledgment.SourceAddress;
            // Acknowledgments from addresses not in the list are ignored and do not wake the loop.
            var hostDeviceStatus = _deviceStatuses.FirstOrDefault(x => x.Key == address);

            if (hostDeviceStatus == null)
            {
                return;
            }

            hostDeviceStatus.Value = true;
            _acknowledgeReceivedAutoResetEvent.Set();
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            lock (this)
            {
                // The lock and flag make repeated Dispose calls return without unsubscribing a
                // second time.
                if (_disposed)
                {
                    return;
                }

                if (disposing)
                {
                    _eventHub.Unsubscribe<ClientAcknowledgment>(OnClientAcknowledgment);
                }

                // Indicate that the instance has been disposed.
                _disposed = true;
            }
        }
    }
}
