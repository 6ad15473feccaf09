/*
 * Sends a USB operation on or off command over one serial port and blocks until the event hub
 * reports a device application restart request for that same COM port, or until a timeout. The
 * constructor subscribes the handler and builds the command. Send issues the command and then
 * waits on the shared AutoResetEvent, which only the handler sets. Dispose unsubscribes the
 * handler and releases the wait handle.
 */
using System;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class UsbOperationSetter : IDisposable
    {
        /// <summary>
        /// Milliseconds Send waits for the matching restart request before it throws.
        /// </summary>
        private const int WaitTime = 3000;
        /// <summary>
        /// Starts unset, and each Set releases one wait. A Set that arrives before WaitOne stays
        /// pending until the next wait consumes it.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        private readonly ISerialPortCommunicator _serialPortCommunicator;
        private readonly ServerSetUsbOperation _serverSetUsbOperation;

        private bool _disposed;

        public UsbOperationSetter(
            ISerialPortCommunicator serialPortCommunicator,
            bool usbOperationEnabled)
        {
            _serialPortCommunicator = serialPortCommunicator;

            // This subscription lasts until Dispose removes it.
            _eventHub.Subscribe<ClientRequestConsoleDeviceApplicationRestart>(
                OnClientRequestConsoleDeviceApplicationRestart);

            _serverSetUsbOperation = new ServerSetUsbOperation(
                serialPortCommunicator,
                usbOperationEnabled);
        }


        public void Send()
        {
            _serverSetUsbOperation.Send();

            // Blocks the calling thread for up to WaitTime. It returns true only if the handler
            // signaled first.
            var success = _autoResetEvent.WaitOne(WaitTime);

            if (success == false)
            {
                // Names the requested state in the error. For example, an enabled value of true
                // gives "failed to send usb device on".
                var endingMessage = _serverSetUsbOperation.UsbOperationEnabled
                    ? "on"
                    : "off";

                throw new CombatWindowsViewModelsException(
                    $"failed to send usb device {endingMessage}");
            }
        }


        private void OnClientRequestConsoleDeviceApplicationRestart(
            ClientRequestConsoleDeviceApplicationRestart obj)
        {
            // Requests from other COM ports are ignored, so another device's restart cannot
            // release this wait.
            if (obj.ComPort.Equals(_serialPortCommunicator.ComPort) == false)
            {
                return;
            }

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
                if (_disposed)
                {
                    return;
                }

                // Managed cleanup runs only when called from Dispose(). The _disposed flag makes
                // repeated calls do nothing.
                if (disposing)
                {
                    _autoResetEvent.Dispose();

                    _eventHub.Unsubscribe<ClientRequestConsoleDeviceApplicationRestart>(
                        OnClientRequestConsoleDeviceApplicationRestart);
                }

                _disposed = true;
            }
        }
    }
}
