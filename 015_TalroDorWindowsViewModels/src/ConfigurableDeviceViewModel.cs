/*
 * Abstract base for view models that configure a device over a serial, TCP or USB HID connection.
 * Each transport constructor first chains to the event-hub constructor, which sets the device
 * information, the Zigbee channel list, both setting statuses and the refresh command. Only after
 * that does the transport constructor store its own communicator. Subclasses supply CanRefresh and
 * RefreshDevice, and the refresh command and Refresh decide when RefreshDevice runs.
 */
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public abstract class ConfigurableDeviceViewModel : BaseViewModel<ConfigurableDeviceViewModel>
    {
        /// <summary>
        /// These are the Zigbee channel codes offered to the user; the base constructor assigns
        /// this array to AvailableZigbeeChannels.
        /// </summary>
        protected string[] ZigbeeChannels =
        {
            "0C", "0D", "0E", "0F", "10", "11", "12", "13", "14", "15", "16", "17"
        };

        /// <summary>
        /// Display strings for battery and wall power, in that order, taken from DisplayResources
        /// for subclasses to offer.
        /// </summary>
        protected string[] PowerSettings =
        {
            DisplayResources.BatteryMode, DisplayResources.WallMode
        };

        protected ConfigurableDeviceViewModel(IDeviceSoftwareInformation deviceInformation,
            ISerialPortCommunicator serialPortCommunicator)
            : this(deviceInformation, Container.GetObject<IEventHub>())
        {
            SerialPortCommunicator = serialPortCommunicator;
        }

        protected ConfigurableDeviceViewModel(IDeviceSoftwareInformation deviceInformation,
            ITcpCommunicator tcpCommunicator)
            : this(deviceInformation, Container.GetObject<IEventHub>())
        {
            TcpCommunicator = tcpCommunicator;
        }

        protected ConfigurableDeviceViewModel(IDeviceSoftwareInformation deviceInformation,
            IUsbHidCommunicator usbHidCommunicator)
            : this(deviceInformation, Container.GetObject<IEventHub>())
        {
            UsbHidCommunicator = usbHidCommunicator;
        }

        /// <summary>
        /// This body runs before the body of any transport constructor, so no communicator property
        /// is set yet while it executes.
        /// </summary>
        protected ConfigurableDeviceViewModel(IDeviceSoftwareInformation deviceInformation, IEventHub eventHub)
        {
            DeviceInformation = deviceInformation;
            AvailableZigbeeChannels = ZigbeeChannels;
            EventHub = eventHub;
            // Both statuses start as SettingsNotReceived until a subclass records a reply from the
            // device.
            CurrentSettingStatus = SettingStatus.SettingsNotReceived;
            CurrentPowerSettingStatus = SettingStatus.SettingsNotReceived;

            // The command passes forceRefresh true, so Refresh skips its own CanRefresh check. The
            // CanRefresh predicate supplied as the second argument is what gates the command
            // instead.
            RefreshCommand = new RelayCommand(p => Refresh(true), p => CanRefresh);
        }

        public abstract bool CanRefresh { get; }

        public IDeviceSoftwareInformation DeviceInformation
        {
            get { return GetValue(c => DeviceInformation); }
            set { SetValue(c => DeviceInformation, value); }
        }

        protected DeviceType DeviceType
        {
            // Returns Undefined instead of reading through a null DeviceInformation.
            get { return DeviceInformation == null ? DeviceType.Undefined : DeviceInformation.DeviceType; }
        }

        public virtual bool IsVisible
        {
            // Requires DeviceInformation to be set, unlike DeviceType; a device in its bootloader
            // is hidden.
            get { return !DeviceInformation.IsInBootloader; }
        }

        public RelayCommand RefreshCommand
        {
            get { return GetValue(c => RefreshCommand); }
            set { SetValue(c => RefreshCommand, value); }
        }

        public ISerialPortCommunicator SerialPortCommunicator
        {
            get { return GetValue(c => SerialPortCommunicator); }
            set { SetValue(c => SerialPortCommunicator, value); }
        }

        public ITcpCommunicator TcpCommunicator
        {
            get { return GetValue(c => TcpCommunicator); }
            set { SetValue(c => TcpCommunicator, value); }
        }

        public IUsbHidCommunicator UsbHidCommunicator
        {
            get { return GetValue(c => UsbHidCommunicator); }
            set { SetValue(c => UsbHidCommunicator, value); }
        }

        public IFentetroCommunicator Communicator
        {
            // Prefers the serial communicator and falls back to TCP. The USB HID communicator is
            // never returned here, so an instance built with only USB HID gets null.
            get { return SerialPortCommunicator ?? (IFentetroCommunicator)TcpCommunicator; }
        }

        public SettingStatus CurrentSettingStatus
        {
            get { return GetValue(c => CurrentSettingStatus); }
            set { SetValue(c => CurrentSettingStatus, value); }
        }

        public SettingStatus CurrentPowerSettingStatus
        {
            get { return GetValue(c => CurrentPowerSettingStatus); }
            set { SetValue(c => CurrentPowerSettingStatus, value); }
        }

        public string[] AvailableZigbeeChannels
        {
            get { return GetValue<ConfigurableVestViewModel, string[]>(c => AvailableZigbeeChannels); }
            set
            {
                SetValue<ConfigurableVestViewModel, string[]>(c => AvailableZigbeeChannels, value);
            }
        }

        public long? Mileage
        {
            get { return GetValue(c => Mileage); }
            set { SetValue(c => Mileage, value, x=>x.DisplayMileage); }
        }

        public bool DisplayMileage
        {
            // Has no storage of its own and is true whenever Mileage holds a value, so a Mileage
            // of 0 gives true and null gives false.
            get { return Mileage.HasValue; }
        }

        protected IEventHub EventHub { get; private set; }

        protected abstract void RefreshDevice();

        public void Refresh(bool forceRefresh)
        {
            // With forceRefresh false, RefreshDevice runs only when CanRefresh is true; with
            // forceRefresh true it runs regardless.
            if (forceRefresh || CanRefresh)
            {
                RefreshDevice();
            }
        }

        protected bool IsComPortMatch(string comPort)
        {
            // Uses the same serial-then-TCP choice as Communicator. If neither is set, reading
            // ComPort throws a NullReferenceException, so a serial or TCP communicator must be
            // present.
            var serialCommunicator = SerialPortCommunicator ?? (IFentetroCommunicator)TcpCommunicator;
            return serialCommunicator.ComPort == comPort;
        }
    }
}
