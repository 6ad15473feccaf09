/*
 * Describes an Ethernet CCM that was found and also implements IUsbArmoryDevice, so it can stand
 * in for an armory device. Versions and address come from the software information; the MAC
 * address comes from the TCP communicator.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice;

namespace TalroDor.Common.EventArguments
{
    public class EthernetCcmFoundEventArgs : EventArgs, IUsbArmoryDevice
    {
        // constructor to use when device was created from an ack
        public EthernetCcmFoundEventArgs(object sender, IDeviceSoftwareInformation deviceSoftwareInformation, ITcpCommunicator tcpCommunicator, string zigbeeChannel = null)
        {
            Sender = sender;
            ApplicationVersion = deviceSoftwareInformation.SoftwareVersion;
            LoaderVersion = deviceSoftwareInformation.BootloaderVersion;
            ZigbeeId = deviceSoftwareInformation.Address;
            ZigbeeChannel = zigbeeChannel;
            // A null tcpCommunicator leaves MacAddress null. deviceSoftwareInformation is read
            // without a check.
            MacAddress = tcpCommunicator?.MacAddress;
        }

        public object Sender { get; }

        public DeviceType DeviceType => DeviceType.CurrentConnectionModelEthernet;

        /// <summary>
        /// Always reports a valid acknowledgement. The null and 0 members below are fixed values,
        /// not read from the device.
        /// </summary>
        public bool IsValidAcknowledgement => true;
        public string ZigbeeId { get; }
        public string ZigbeeChannel { get; }

        public string ShortRangeRadioFrequencyId => null;
        public string ApplicationVersion { get; }
        public string LoaderVersion { get; }
        public string CommVersion => null;
        public string FileVersion => null;
        public string AudioVersion => null;
        public string MacAddress { get; }
        public long? Mileage => null;
        public short LocalId => 0;

        /// <summary>
        /// Does nothing, so LocalId stays 0 whatever id is passed.
        /// </summary>
        public void UpdateLocalId(short localId)
        { }
    }
}
