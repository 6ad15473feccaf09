/*
 * Pairs the ServerReadESN command type with the fixed ASCII text READ ESN.
 */
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
    public class ServerApiSerialNumberRequest : ServerAsciiCommand
    {
        /// <summary>
        /// The command type passed on is ServerReadESN, whose name differs from the class name.
        /// </summary>
        public ServerApiSerialNumberRequest(ISerialPortCommunicator communicator) : base(UsbDeviceCommandType.ServerReadESN, communicator)
        {
        }

        protected override string Command => "READ ESN";
    }
}
