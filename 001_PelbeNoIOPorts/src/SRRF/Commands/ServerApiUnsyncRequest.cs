/*
 * Builds the ASCII erase command for a single serial number, tagged with the
 * ServerApiUnsyncRequest command type.
 */
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
    public class ServerApiUnsyncRequest : ServerAsciiCommand
    {
        public ServerApiUnsyncRequest(string serialNumber, ISerialPortCommunicator communicator) : base(UsbDeviceCommandType.ServerApiUnsyncRequest, communicator)
        {
            SerialNumber = serialNumber;
        }

        public string SerialNumber { get; private set; }

        /// <summary>
        /// Built on each read; for example, ABC123 gives "ERASE ABC123", and a null serial number
        /// gives "ERASE ".
        /// </summary>
        protected override string Command => $"ERASE {SerialNumber}";
    }
}
