/*
 * Drives loading of game devices onto host devices through a Zigbee command queue. A loop resends
 * commands to hosts still loading. Registration callbacks mark each matching host as successful
 * and wake the loop early once every command has the success status.
 */
using System;
using System.Threading;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Common.Enums;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class DeviceRequestor : IDisposable
    {
        /// <summary>
        /// Upper bound on each wait between resend rounds; the wait ends sooner when the handler
        /// signals SuccessAutoReset.
        /// </summary>
        protected const int MaxWaitMilliseconds = 300;
        
        private readonly IBaseExecutorContext _baseExecutorContext;
        private readonly ZigbeeCommandQue _zigbeeCommandQue;

        /// <summary>
        /// Starts unsignaled and is set only when every queued command reports success, so an early
        /// wake lets the loop recheck its condition and exit.
        /// </summary>
        protected readonly AutoResetEvent SuccessAutoReset = new AutoResetEvent(false);

        private bool _disposed;
        public DeviceRequestor(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQue zigbeeCommandQue)
        {
            _baseExecutorContext = baseExecutorContext;
            _zigbeeCommandQue = zigbeeCommandQue;
        }

        public bool Execute()
        {
            EventHubBinder<ClientDeviceRegistration>.Bind(SendPendingDevices, OnClientDeviceRegistration);
            // Checked after Bind returns: true only if not cancelled and every command reached
            // LoadingGameDevicesSuccess; a cancel gives false even if all succeeded.
            return !_baseExecutorContext.CancellationPending &&
                   _zigbeeCommandQue.AllCommandsHaveStatus(HostDeviceLoadingStatus.LoadingGameDevicesSuccess);
        }

        private void OnClientDeviceRegistration(ClientDeviceRegistration clientDeviceRegistration)
        {
            if (_baseExecutorContext.CancellationPending)
                return;
            // Registrations from addresses without a matching HostDeviceViewModel are ignored.
            var hostDevice = _zigbeeCommandQue.FindLoadableDevice(clientDeviceRegistration.SourceAddress) as HostDeviceViewModel;
            if (hostDevice is null)
                return;
            hostDevice.UpdateSlaveDevices(clientDeviceRegistration.SlaveDevices);
            hostDevice.Status = HostDeviceLoadingStatus.LoadingGameDevicesSuccess;
            if (_zigbeeCommandQue.AllCommandsHaveStatus(HostDeviceLoadingStatus.LoadingGameDevicesSuccess))
            {
                SuccessAutoReset.Set();
            }
        }

        private void SendPendingDevices()
        {
            while (!_baseExecutorContext.CancellationPending &&
                   !_zigbeeCommandQue.AllCommandsHaveStatus(HostDeviceLoadingStatus.LoadingGameDevicesSuccess))
            {
                // Each round targets devices still in LoadingGameDevices, so hosts already marked
                // successful by the handler are not resent.
                _zigbeeCommandQue.SendCommandsForDevicesWithLoadingStatus(HostDeviceLoadingStatus.LoadingGameDevices, 25);
                SuccessAutoReset.WaitOne(MaxWaitMilliseconds);
            }
        }

        #region IDispose

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            lock (this)
            {
                // This guard makes repeated Dispose calls harmless.
                if (_disposed)
                {
                    return;
                }

                if (disposing)
                {
                    SuccessAutoReset.Dispose();
                }

                _disposed = true;
            }
        }

        #endregion
    }
}
