using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to read device sub type command that is sent to the device.
    /// </summary>
    public class ServerRequestDeviceSubType : DeviceCommand
    {
        /// <summary>
        /// The request sub type command form
        /// </summary>
        private readonly string _command;

        /// <summary>
        /// Instantiates a new ServerRequestDeviceSubType command with specified communication method and device type.
        /// </summary>
        /// <param name="communicator">The communication method for retrieving device sub type</param>
        /// <param name="deviceType">The type of device, which selects the command form.</param>
        public ServerRequestDeviceSubType(IFentetroCommunicator communicator, DeviceType deviceType)
            : this(communicator, GetCommandFromDeviceType(deviceType))
        {
        }

        /// <summary>
        /// Instantiates a new ServerRequestDeviceSubType command with specified communication method and command text.
        /// </summary>
        /// <param name="communicator">The communication method for retrieving device sub type</param>
        /// <param name="command">Command text</param>
        public ServerRequestDeviceSubType(IFentetroCommunicator communicator, string command = "DEVICE_SUB")
            : base(Enums.UsbDeviceCommandType.ServerRequestConsoleDeviceSubType, communicator)
        {
            // The carriage return is appended once here, so callers pass the bare command form;
            // passing text that already ends in '\r' would send two terminators.
            _command = command + '\r';
        }

        /// <summary>
        /// The command text for the sub type retrieval command.
        /// </summary>
        protected override string Command => _command;

        /// <summary>
        /// Gets command form corresponding to provided device type
        /// </summary>
        /// <param name="deviceType"><see cref="DeviceType"/></param>
        /// <returns>Command form</returns>
        private static string GetCommandFromDeviceType(DeviceType deviceType)
        {
            // Only these four device types use the "SUB_TYPE" form; every other type, including
            // values added to DeviceType later, falls back to "DEVICE_SUB". This table must match
            // the one in ServerWriteDeviceSubType, or a read and a write for the same device would
            // use different command forms.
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
