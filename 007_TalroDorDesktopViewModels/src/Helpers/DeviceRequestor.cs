/*
 * Requests device registrations from a set of host devices over Zigbee and collects their replies.
 * Request repeats a round of registration requests, one per pending host, until every host has
 * answered or cancellation is pending. Replies arrive through the ClientDeviceRegistration
 * subscription made in the constructor and removed on Dispose. Each matching reply updates the
 * host's slave devices and status and removes the host from the pending dictionary, which is what
 * ends the loop.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using TalroDor.Desktop.ViewModels.Interfaces;

#endregion

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class DeviceRequestor : IDisposable
    {
        /// <summary>
        /// Static, so registration handlers of all requestors in the process run one at a time.
        /// </summary>
        private static readonly object Lock = new object();

        private readonly IBaseExecutorContext _baseExecutorContext;

        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();

        private readonly ConcurrentDictionary<string, HostDeviceViewModel> _hostDeviceViewModels = new ConcurrentDictionary<string, HostDeviceViewModel>();

        private bool _disposed;

        private bool isLiveLoading = false;

        public DeviceRequestor(IEnumerable<HostDeviceViewModel> hostDeviceViewModels, IBaseExecutorContext baseExecutorContext)
        {
            _baseExecutorContext = baseExecutorContext;

            foreach (var hostDeviceViewModel in hostDeviceViewModels)
            {
                // Keyed by Zigbee address; if two hosts share an address, the first one stays and
                // the second is not added.
                _hostDeviceViewModels.TryAdd(hostDeviceViewModel.ZigbeeAddress, hostDeviceViewModel);
            }

            _eventHub.Subscribe<ClientDeviceRegistration>(OnClientDeviceRegistration);
        }
        public DeviceRequestor(HostDeviceViewModel hostDeviceViewModel, IBaseExecutorContext baseExecutorContext)
        {
            isLiveLoading = true;
            _baseExecutorContext = baseExecutorContext;
            
            _hostDeviceViewModels.TryAdd(hostDeviceViewModel.ZigbeeAddress, hostDeviceViewModel);

            _eventHub.Subscribe<ClientDeviceRegistration>(OnClientDeviceRegistration);
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        public bool Request()
        {
            // Each round sends to all pending hosts, waits for the serial queue to drain, then
            // pauses 50 ms so replies can remove hosts before the next round.
            while(!_baseExecutorContext.CancellationPending && _hostDeviceViewModels.Any())
            {
                Send();

                SerialCommandCenterModuleManager.Instance.WaitForQueueToEmpty();
                Thread.Sleep(50);
            }

            // True only when every host has answered. Empty input gives true without sending
            // anything, and cancellation with hosts left gives false.
            return !_hostDeviceViewModels.Any();
        }

        private void Dispose(bool disposing)
        {
            if(_disposed) return;

            lock(Lock)
            {
                if(_disposed) return;

                if(disposing)
                {
                    _eventHub.Unsubscribe<ClientDeviceRegistration>(OnClientDeviceRegistration);
                }
                _disposed = true;
            }
        }

        private void OnClientDeviceRegistration(ClientDeviceRegistration obj)
        {
            if(_baseExecutorContext.CancellationPending)
                return;

            lock(Lock)
            {
                // Checked again inside the lock because cancellation may have been requested while
                // waiting for it.
                if(_baseExecutorContext.CancellationPending)
                    return;

                HostDeviceViewModel hostDeviceViewModel;
                // Replies from addresses that are not pending, including repeats from a host
                // already removed, are ignored.
                if(!_hostDeviceViewModels.TryGetValue(obj.SourceAddress, out hostDeviceViewModel))
                    return;

                hostDeviceViewModel.UpdateSlaveDevices(obj.SlaveDevices);
                hostDeviceViewModel.Status = HostDeviceLoadingStatus.RequestingComplete;
                hostDeviceViewModel.DeviceRequestAttempts = 0;
                _hostDeviceViewModels.TryRemove(obj.SourceAddress, out hostDeviceViewModel);
            }
        }

        private void Send()
        {
            if(_baseExecutorContext.CancellationPending)
                return;
            // Iterates a snapshot, so replies that remove hosts during the round do not disturb
            // it; a host answered mid-round may still get one more request.
            var hostList = _hostDeviceViewModels.Values.ToList();

            foreach(var hostDevice in hostList.TakeWhile(x => !_baseExecutorContext.CancellationPending))
            {
                // Grows by one each round until a reply resets it to zero.
                hostDevice.DeviceRequestAttempts++;
                new ServerRequestDeviceRegistration(hostDevice.ZigbeeAddress).Send();
                Thread.Sleep(25);
            }
        }
    }
}
