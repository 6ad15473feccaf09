/*
 * Carries a device-manager connection change: whether the link is up, the device's address, its
 * software and bootloader versions, and the serial or TCP communicator that reached it, or a
 * Zigbee channel. Every public constructor chains to the private one, so IsConnected, ZigbeeId and
 * the fixed DeviceType are set first and the variant-specific fields after. Apart from LocalId,
 * every value is fixed once construction ends.
 */
using System;
using System.Windows;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice;

namespace TalroDor.Windows.ViewModels.EventArguments
{
    public class CCMConnectionChangedEventArgs : EventArgs, IUsbArmoryDevice
    {
        /// <summary>
        /// Disconnect-style notice: the address is null and no communicator or version is attached.
        /// </summary>
        public CCMConnectionChangedEventArgs(bool isConnected)
            : this(isConnected, null)
        {
        }

        /// <summary>
        /// The address and both versions are read from deviceSoftwareInformation, so passing null
        /// throws a NullReferenceException before any field is set.
        /// </summary>
        public CCMConnectionChangedEventArgs(bool isConnected, IDeviceSoftwareInformation deviceSoftwareInformation, ISerialPortCommunicator serialPortCommunicator)
            : this(isConnected, deviceSoftwareInformation.Address)
        {
            this.SerialPortCommunicator = serialPortCommunicator;

            this.ApplicationVersion = deviceSoftwareInformation.SoftwareVersion;
            this.LoaderVersion = deviceSoftwareInformation.BootloaderVersion;
        }

        /// <summary>
        /// Takes the address as a plain string, so no software versions are recorded on this path.
        /// </summary>
        public CCMConnectionChangedEventArgs(bool isConnected, string zigbeeAddress, ITcpCommunicator tcpCommunicator)
            : this(isConnected, zigbeeAddress)
        {
            this.TcpCommunicator = tcpCommunicator;            
        }

        /// <summary>
        /// Also dereferences deviceSoftwareInformation for the address and versions; it records a
        /// Zigbee channel in place of a communicator.
        /// </summary>
        public CCMConnectionChangedEventArgs(bool isConnected, IDeviceSoftwareInformation deviceSoftwareInformation, string zigbeeChannel)
            : this(isConnected, deviceSoftwareInformation.Address)
        {
            this.ZigbeeChannel = zigbeeChannel;
            this.ApplicationVersion = deviceSoftwareInformation.SoftwareVersion;
            this.LoaderVersion = deviceSoftwareInformation.BootloaderVersion;
        }

        /// <summary>
        /// Shared base step for every public constructor; DeviceType is always DeviceManager
        /// whichever communicator or channel is supplied.
        /// </summary>
        private CCMConnectionChangedEventArgs(bool isConnected, string zigbeeAddress)
        {
            this.IsConnected = isConnected;
            this.ZigbeeId = zigbeeAddress;
            this.DeviceType = DeviceType.DeviceManager;
        }

        public bool IsConnected { get; private set; }
        public ISerialPortCommunicator SerialPortCommunicator { get; private set; }
        public ITcpCommunicator TcpCommunicator { get; private set; }
        public DeviceType DeviceType { get; private set; }
        public bool IsValidAcknowledgement { get; private set; }
        public string ZigbeeId { get; private set; }
        public string ZigbeeChannel { get; private set; }
        public string ShortRangeRadioFrequencyId { get; private set; }
        public string ApplicationVersion { get; private set; }
        public string LoaderVersion { get; private set; }
        public string CommVersion { get; private set; }
        public string FileVersion { get; private set; }
        public string AudioVersion { get; private set; }
        public long? Mileage { get; private set; }
        public string MacAddress { get; private set; }
        public short LocalId { get; private set; }

        /// <summary>
        /// The only mutator, so LocalId can be assigned after the event has been raised.
        /// </summary>
        public void UpdateLocalId(short localId)
        {
            LocalId = localId;
        }
    }

}
