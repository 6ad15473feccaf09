/*
 * Runs a device through an enable-then-disable USB operation cycle and restarts it after each
 * setting. Two setters for the same port, one per state, share a single restarter. Toggle runs
 * them in a fixed order and lets any exception escape, while TryToggle catches it and keeps its
 * text in Message. Dispose releases all three helpers.
 */
using System;
using PelbeNo.IO.Ports;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class UsbOperationToggler : IDisposable
    {
        private readonly DeviceRestarter _deviceRestarter;
        private readonly UsbOperationSetter _usbOperationSetterOff;
        private readonly UsbOperationSetter _usbOperationSetterOn;

        private bool _disposed;

        public UsbOperationToggler(ISerialPortCommunicator serialPortCommunicator)
        {
            _deviceRestarter = new DeviceRestarter(serialPortCommunicator);
            _usbOperationSetterOff = new UsbOperationSetter(serialPortCommunicator, false);
            _usbOperationSetterOn = new UsbOperationSetter(serialPortCommunicator, true);
        }

        /// <summary>
        /// Holds the text of the most recent TryToggle failure. A later success does not clear it.
        /// </summary>
        public string Message { get; private set; }

        public bool TryToggle()
        {
            try
            {
                Toggle();
                return true;
            }
            catch(Exception e)
            {
                // Steps that completed before the failure are not undone, so the device may be
                // left enabled.
                Message = e.ToString();
                return false;
            }
        }
        public void Toggle()
        {
            // The order is enable, restart, disable, restart. A step that throws stops the
            // remaining steps.
            _usbOperationSetterOn.Send();
            _deviceRestarter.Send();

            _usbOperationSetterOff.Send();
            _deviceRestarter.Send();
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
                    _deviceRestarter.Dispose();
                    _usbOperationSetterOff.Dispose();
                    _usbOperationSetterOn.Dispose();
                }

                _disposed = true;
            }
        }

    }
}
