/*
 * Obtains a client status response over one serial port. If the first request fails, it toggles
 * USB operation and asks once more. TryRequest returns success as a bool and keeps any exception
 * text in Message. The status sender and the USB toggler share the same communicator and are
 * disposed together.
 */
using System;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ServerStatusAndUsbOperationRequester : IDisposable
    {
        private readonly ServerStatusSender _serverStatusSender;
        private readonly UsbOperationToggler _usbOperationToggler;
        private bool _disposed;

        public ServerStatusAndUsbOperationRequester(PelbeNo.IO.Ports.ISerialPortCommunicator serialPortCommunicator)
        {
            _serverStatusSender = new ServerStatusSender(serialPortCommunicator);
            _usbOperationToggler = new UsbOperationToggler(serialPortCommunicator);
        }

        /// <summary>
        /// This stays null until the status sender has received a response for this port.
        /// </summary>
        public PelbeNo.IO.Ports.UsbDevice.Messages.ClientStatusResponse ClientStatusResponse => _serverStatusSender.ClientStatusResponse;
        public string Message { get; private set; }

        public bool TryRequest()
        {
            try
            {
                Request();
                return true;
            }
            catch (Exception exception)
            {
                Message = exception.ToString();
                return false;
            }
        }

        private void Request()
        {
            var successful = _serverStatusSender.TrySend();
            if (successful)
            {
                return;
            }
            // TrySend swallows the first failure's exception; if the retry's Send fails too, its
            // exception reaches TryRequest, which stores it in Message.
            _usbOperationToggler.Toggle();
            _serverStatusSender.Send();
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
                if (disposing)
                {
                    _serverStatusSender.Dispose();
                    _usbOperationToggler.Dispose();
                }
                _disposed = true;
            }
        }
    }
}
