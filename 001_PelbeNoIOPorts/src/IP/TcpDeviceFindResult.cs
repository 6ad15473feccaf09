/*
 * Holds one discovered TCP device and gives it value equality over MAC, name, IP, version and
 * device type, so results can be compared or deduplicated in sets and dictionaries.
 */
using PelbeNo.Common.Enums;
using System;

namespace PelbeNo.IO.Ports.IP
{
    public class TcpDeviceFindResult : ITcpDeviceFindResult
    {
        /// <summary>
        /// IP address and device type are copied from the communicator, so it must not be null.
        /// </summary>
        public TcpDeviceFindResult(ITcpCommunicator tcpCommunicator, string macAddress, string name, string applicationVersion = null)
        {
            TcpCommunicator = tcpCommunicator;
            MacAddress = macAddress;
            Name = name;
            IpAddress = tcpCommunicator.HostName;
            DeviceType = tcpCommunicator.DeviceType;
            ApplicationVersion = applicationVersion;
        }

        public TcpDeviceFindResult(DeviceType deviceType, string macAddress, string ipAddress, string applicationVersion)
            : this(macAddress, ipAddress, applicationVersion)
        {
            DeviceType = deviceType;
        }

        /// <summary>
        /// Leaves Name and TcpCommunicator null; DeviceType keeps its default unless the
        /// four-argument overload sets it.
        /// </summary>
        public TcpDeviceFindResult(string macAddress, string ipAddress, string applicationVersion)
        {
            MacAddress = macAddress;
            IpAddress = ipAddress;
            ApplicationVersion = applicationVersion;
        }

        public ITcpCommunicator TcpCommunicator { get; private set; }

        public string MacAddress { get; private set; }

        public string Name { get; private set; }

        public string IpAddress { get; private set; }

        public string ApplicationVersion { get; private set; }

        public DeviceType DeviceType { get; private set; }

        /// <summary>
        /// TcpCommunicator is left out, so results from different communicators for the same device
        /// compare equal; string comparison is ordinal and case-sensitive.
        /// </summary>
        protected bool Equals(TcpDeviceFindResult other)
        {
            return string.Equals(MacAddress, other.MacAddress) && string.Equals(Name, other.Name) && string.Equals(IpAddress, other.IpAddress) && string.Equals(ApplicationVersion, other.ApplicationVersion) && DeviceType == other.DeviceType;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requiring the exact same type keeps a derived result from equalling a base one.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((TcpDeviceFindResult)obj);
        }

        /// <summary>
        /// Multiplying by 397 before each XOR means swapped field values hash differently; null
        /// strings count as 0 and the device type enters as its short value. Overflow wraps in the
        /// default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            return ((((((MacAddress != null ? MacAddress.GetHashCode() : 0) * 397) ^ (Name != null ? Name.GetHashCode() : 0)) * 397) ^
                    (IpAddress != null ? IpAddress.GetHashCode() : 0)) * 397 ^ (ApplicationVersion != null ? ApplicationVersion.GetHashCode() : 0)) * 397 ^ ((short)DeviceType);
        }
    }
}
