/*
 * Turns detections from the shared PortUtility instance into usable devices. Each
 * DeviceHardwareInformation goes to the factory, and the returned IUsbDevice then runs its own
 * device type lookup. On success the monitor either rewrites the matching FTDI chip's EEPROM and
 * cycles the port, or announces the device with a serial or HID communicator. Progress goes out on
 * the event hub as UsbDeviceDetectionStatus values, and announced devices are both raised through
 * DeviceConnected and published. StartMonitor starts live detection and then scans what is already
 * attached; RefreshDevices only rescans.
 */
using System;
using FTD2XX_NET;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Hid;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
	public class UsbDeviceMonitor : IUsbDeviceMonitor, IDisposable
	{
        private readonly PortUtility _portUtility;
        private readonly IEventHub _eventHub;
        private readonly IUsbDeviceFactory _usbDeviceFactory;

        public event EventHandler<UsbDeviceConnectedEventArgs> DeviceConnected;

        /// <summary>
        /// When false, devices that report RequiresEepromUpdate are announced like any other device
        /// instead of being rewritten.
        /// </summary>
        private readonly bool _enableUpdateEeProm;

        /// <summary>
        /// Resolves the event hub and the factory from Container.
        /// </summary>
        public UsbDeviceMonitor(bool enableUpdateEEProm = true) : this(Container.GetObject<IEventHub>(), Container.GetObject<IUsbDeviceFactory>(), enableUpdateEEProm) 
        {
        }

        public UsbDeviceMonitor(IEventHub eventHub, IUsbDeviceFactory usbDeviceFactory, bool enableUpdateEEProm = true)
        {
            _usbDeviceFactory = usbDeviceFactory;
            _enableUpdateEeProm = enableUpdateEEProm;
            _eventHub = eventHub;
            _portUtility = PortUtility.Instance;
            // The handler is attached here and never detached. Dispose disposes the shared
            // PortUtility, which stops its watchers for every monitor using it.
            _portUtility.DeviceConnected += PortUtilityDeviceConnected;
        }

        public void StartMonitor()
        {
            // Watchers start before the scan, so a device attached during the scan is still seen;
            // such a device may then be handled twice.
            _portUtility.StartUsbDetection();
            CheckCurrentlyConnectedDevices(false);
        }

        public void StopMonitor()
        {
            _portUtility.StopUsbDetection();
        }

        /// <summary>
        /// Queries the FTDI device count and list, waits 500 ms, then calls CyclePort on the same
        /// FTDI object. A count of zero yields an empty list.
        /// </summary>
        public void CycleFtdi()
        {
            uint numDevs = 0;

            FTDI ftdi = new FTDI();
            ftdi.GetNumberOfDevices(ref numDevs);
            FTDI.FT_DEVICE_INFO_NODE[] devicesList = new FTDI.FT_DEVICE_INFO_NODE[(int)numDevs];
            ftdi.GetDeviceList(devicesList);
            System.Threading.Thread.Sleep(500);
            ftdi.CyclePort();
        }

        public void RefreshDevices()
        {
            CheckCurrentlyConnectedDevices(true);
        }

        public void Dispose()
        {
            _portUtility.Dispose();
        }

        private void CheckCurrentlyConnectedDevices(bool isRefresh)
        {
            foreach (var device in _portUtility.GetUsbDevicePorts())
            {
                // Startup scans ask the factory to publish open-communication failures; refreshes
                // pass false to suppress them.
                CreateUsbDevice(device, !isRefresh);
            }
        }

        private void CreateUsbDevice(DeviceHardwareInformation deviceHardwareInformation, bool publishOpenCommunicationFailure)
        {
            var usbDevice = _usbDeviceFactory.GetUsbDevice(deviceHardwareInformation, publishOpenCommunicationFailure);
            // A null from the factory means this hardware information does not become a device,
            // and nothing further happens.
            if (usbDevice == null) return;
            // Subscribing before StartDeviceTypeFind ensures the completion is not missed even if
            // the lookup finishes immediately.
            usbDevice.DeviceTypeFindComplete += DeviceTypeFindComplete;
            usbDevice.StartDeviceTypeFind();
        }

        private void PortUtilityDeviceConnected(object sender, DeviceConnectionEventArgs e)
        {
            // Only COM devices produce the Detected status; every device, COM or not, still goes
            // to the factory.
            if (e.DeviceHardwareInformation.IsComDevice)
            {
                SendDeviceDetectionStatus(UsbDeviceDetectionStatus.Detected);
            }

            CreateUsbDevice(e.DeviceHardwareInformation, true);
        }

        private void SendDeviceDetectionStatus(UsbDeviceDetectionStatus status)
        {
            _eventHub?.Publish(new UsbDeviceDetectionStatusEventArgs(status));
        }

        /// <summary>
        /// On failure nothing is published or raised. In both cases the handler detaches, so each
        /// lookup is handled once.
        /// </summary>
        private void DeviceTypeFindComplete(object sender, DeviceTypeFindCompleteEventArgs e)
        {
            var device = (IUsbDevice)sender;
            if (e.Success)
            {
                if (_enableUpdateEeProm && device.RequiresEepromUpdate)
                {
                    SendDeviceDetectionStatus(UsbDeviceDetectionStatus.UpdatingEeprom);
                    // This branch raises no DeviceConnected. The device is announced only if it is
                    // detected again later and no longer needs the update.
                    UpdateEprom(device);
                }
                else
                {
                    SendDeviceDetectionStatus(UsbDeviceDetectionStatus.Found);
                    // The announcement, including HID communicator creation, runs on a thread-pool
                    // thread so this completion handler returns at once.
                    System.Threading.ThreadPool.QueueUserWorkItem(OnDeviceConnectedThread, device);
                }
            }
            device.DeviceTypeFindComplete -= DeviceTypeFindComplete;
        }

        private void UpdateEprom(IUsbDevice usbDevice)
        {
            // The COM port name is captured first because it is the only key used to find this
            // device among the FTDI devices.
            string comPort = usbDevice.ComPort;

            // The device's serial port is released before the FTDI driver opens the chip directly.
            usbDevice.SerialPortCommunicator.Dispose();

            // Determine the number of FTDI devices connected to the machine
            uint numDevs = 0;

            FTDI ftdi = new FTDI();
            ftdi.GetNumberOfDevices(ref numDevs);
            FTDI.FT_DEVICE_INFO_NODE[] devicesList = new FTDI.FT_DEVICE_INFO_NODE[(int)numDevs];
            ftdi.GetDeviceList(devicesList);

            // Loop through the devices found
            for (uint i = 0; i < numDevs; i++)
            {
                // Skip unknown devices
                if (devicesList[i].Type != FTDI.FT_DEVICE.FT_DEVICE_UNKNOWN)
                {
                    // Open the device
                    ftdi.OpenByLocation(devicesList[i].LocId);

                    // Get the COM port name
                    string com;
                    // Each known-type FTDI device is opened by its location and asked for its COM
                    // name; the first one whose name equals the captured port is the target.
                    ftdi.GetCOMPort(out com);

                    // Only the first match is handled. The break after the switch ends the loop
                    // even when the chip type is neither BM nor 232R, in which case nothing is
                    // written.
                    if (comPort == com)
                    {
                        switch (devicesList[i].Type)
                        {
                            // The read-modify-write keeps every EEPROM field except vendor ID,
                            // product ID, the serial number flag, description and manufacturer.
                            case FTDI.FT_DEVICE.FT_DEVICE_BM:
                                FTDI.FT232B_EEPROM_STRUCTURE ftData1 = new FTDI.FT232B_EEPROM_STRUCTURE();
                                // Read in the FT232B device EEPROM values
                                ftdi.ReadFT232BEEPROM(ftData1);

                                ftData1.VendorID = 0x403;
                                ftData1.ProductID = usbDevice.GetDeviceProductId();
                                ftData1.SerNumEnable = false;
                                ftData1.Description = GetDescription(usbDevice.DeviceType);
                                ftData1.Manufacturer = "FENTETRO";

                                ftdi.WriteFT232BEEPROM(ftData1);
                                break;
                            case FTDI.FT_DEVICE.FT_DEVICE_232R:
                                FTDI.FT232R_EEPROM_STRUCTURE ftData2 = new FTDI.FT232R_EEPROM_STRUCTURE();
                                // Read in the FT232R device EEPROM values
                                ftdi.ReadFT232REEPROM(ftData2);

                                ftData2.VendorID = 0x403;
                                ftData2.ProductID = usbDevice.GetDeviceProductId();
                                ftData2.SerNumEnable = false;
                                ftData2.Description = GetDescription(usbDevice.DeviceType);
                                ftData2.Manufacturer = "FENTETRO";

                                ftdi.WriteFT232REEPROM(ftData2);
                                break;
                        }

                        break;
                    }
                }
            }

            // Waits 500 ms and cycles the port so the chip re-enumerates with its new descriptors;
            // this runs whether or not a match was written.
            System.Threading.Thread.Sleep(500);
            ftdi.CyclePort();
        }

        private string GetDescription(DeviceType deviceType)
        {
            // Any device type other than CalnoNexDevice gets the second description.
            return deviceType == DeviceType.CalnoNexDevice ? "CalnoNex Device" : "irTactical Device";
        }

        private void OnDeviceConnectedThread(object state)
        {
            // A state that is not an IUsbDevice, or a HID device without a communicator, produces
            // no event.
            var usbDeviceConnectedEventArgs = GetUsbDeviceConnectedEventArgs(state as IUsbDevice);
            if (usbDeviceConnectedEventArgs == null) return;
            // Local subscribers are raised first, then the same arguments are published on the
            // event hub.
            DeviceConnected?.Invoke(this, usbDeviceConnectedEventArgs);
            _eventHub.Publish(usbDeviceConnectedEventArgs);
        }

        private static UsbDeviceConnectedEventArgs GetUsbDeviceConnectedEventArgs(IUsbDevice usbDevice)
        {
            if (usbDevice == null) return null;
            // COM devices reuse the serial communicator they already hold. Other devices need a
            // HID communicator created from the device type and DeviceId, and if none is created
            // the device is not announced.
            if (usbDevice.IsComDevice) return new UsbDeviceConnectedEventArgs(usbDevice, usbDevice.SerialPortCommunicator, null);
            var hidCommunicator = HidCommunicator.Create(usbDevice.DeviceType, usbDevice.DeviceHardwareInformation.DeviceId);
            return hidCommunicator != null ? new UsbDeviceConnectedEventArgs(usbDevice, null, hidCommunicator) : null;
        }
	}
}
