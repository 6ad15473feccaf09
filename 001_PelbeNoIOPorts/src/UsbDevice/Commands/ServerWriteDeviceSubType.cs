using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write device sub type command that is sent to the device.
    /// </summary>
    public class ServerWriteDeviceSubType : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerWriteDeviceSubType command with specified communication method, the sub type
        /// and device type.
        /// </summary>
        /// <param name="communicator">The communication method for writing device sub-type</param>
        /// <param name="subType">The sub-type of the device.</param>
        /// <param name="deviceType">The device type</param>
        public ServerWriteDeviceSubType(IFentetroCommunicator communicator, SubType subType, DeviceType deviceType)
            : this(communicator, subType, GetCommandFromDeviceType(deviceType))
        {
        }

        /// <summary>
        /// Instantiates a new ServerWriteDeviceSubType command with specified communication method, command and sub type.
        /// </summary>
        /// <param name="communicator">The communication method for writing device sub-type</param>
        /// <param name="subType">The sub-type of the device.</param>
        /// <param name="command">Base command</param>
        public ServerWriteDeviceSubType(IFentetroCommunicator communicator, SubType subType, string command = "DEVICE_SUB")
            : base(Enums.UsbDeviceCommandType.ServerWriteConsoleDeviceSubType, communicator)
        {
            // The text is fixed at construction, so the sub type is validated here; an unmapped
            // SubType throws ArgumentOutOfRangeException from the constructor rather than at send
            // time. SubType.Rifle with the "SUB_TYPE" form gives "SUB_TYPE 1\r".
            Command = string.Format("{0} {1}\r", command, ConvertSubType(subType));
        }

        /// <summary>
        /// The command text for the sub type writing command.
        /// </summary>
        protected sealed override string Command { get; }

        /// <summary>
        /// Converts provided sub-type to the value recognized by the device.
        /// </summary>
        /// <param name="subType">The sub-type of the device.</param>
        /// <returns>Associated value for the provided sub-type.</returns>
        private static short ConvertSubType(SubType subType)
        {
            // These numbers are the values the device expects, not the enum's own values. Two
            // entries share a value: Rifle2 and M16 both send 2, so the device cannot tell them
            // apart.
            switch (subType)
            {
                case SubType.Rifle:
                    return 1;
                case SubType.Pistol:
                    return 0;
                case SubType.M16:
                    return 2;
                case SubType.M60:
                    return 3;
                case SubType.Lever:
                    return 4;
                case SubType.Shotgun:
                    return 5;
                case SubType.Rifle2:
                    return 2;
                case SubType.DualPistol:
                    return 6;
                default:
                    throw new ArgumentOutOfRangeException(nameof(subType));
            }
        }

        /// <summary>
        /// Gets command form corresponding to provided device type
        /// </summary>
        /// <param name="deviceType"><see cref="DeviceType"/></param>
        /// <returns>Command form</returns>
        private static string GetCommandFromDeviceType(DeviceType deviceType)
        {
            // This table must match the one in ServerRequestDeviceSubType so that reads and writes
            // for a device use the same form; any type not listed gets "DEVICE_SUB".
            switch (deviceType)
            {
                case DeviceType.Ttgb:
                case DeviceType.FenraroGamePlanet:
                case DeviceType.FenraroRaldenor:
                case DeviceType.FenraroRaldenorConsole:
                    return "SUB_TYPE";
                default:
                    return "DEVICE_SUB";
            }

        }
    }
}
