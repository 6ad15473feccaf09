/*
 * Sends a restart command to a serial-port device and blocks until the event hub reports that the
 * device on the same COM port acknowledged the restart, or three seconds pass. The constructor
 * subscribes the acknowledgement handler, which signals a shared auto-reset event that Send waits
 * on after sending. Dispose unsubscribes the handler and releases the event.
 */
using System;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class DeviceRestarter : IDisposable
    {
        /// <summary>
        /// Milliseconds Send waits for the acknowledgement.
        /// </summary>
        private const int WaitTime = 3000;
        /// <summary>
        /// An acknowledgement set before Send starts waiting stays pending and is consumed by the
        /// next wait.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        private readonly ISerialPortCommunicator _serialPortCommunicator;
        private readonly ServerRestartConsoleDevice _serverRestartConsoleDevice;
        private bool _disposed;

        public DeviceRestarter(ISerialPortCommunicator serialPortCommunicator)
        {
            _serialPortCommunicator = serialPortCommunicator;
            _serverRestartConsoleDevice = new ServerRestartConsoleDevice(_serialPortCommunicator);

            _eventHub.Subscribe<ClientAcknowledgeConsoleDeviceRestartComplete>(
                OnClientAcknowledgeConsoleDeviceRestartComplete);
        }

        public void Send()
        {
            _serverRestartConsoleDevice.Send();
            var waitResult = _autoResetEvent.WaitOne(WaitTime);

            // False means no matching acknowledgement arrived within WaitTime.
            if (!waitResult)
                throw new CombatWindowsViewModelsException("failed to reset device");
        }

        private void OnClientAcknowledgeConsoleDeviceRestartComplete(
            ClientAcknowledgeConsoleDeviceRestartComplete obj)
        {
            // Only acknowledgements from this communicator's port release the wait.
            if(!obj.ComPort.Equals(_serialPortCommunicator.ComPort))
                return;

            _autoResetEvent.Set();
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
                // Later calls return here under the lock, so cleanup runs once even if Dispose is
                // called concurrently.
                if (_disposed) return;
                if (disposing)
                {
                    _autoResetEvent.Dispose();
                    _eventHub.Unsubscribe<ClientAcknowledgeConsoleDeviceRestartComplete>(
                        OnClientAcknowledgeConsoleDeviceRestartComplete);
                }
                _disposed = true;
            }
        }
    }
}
