/*
 * Pairs the ServerApiQuit command type with the fixed ASCII text QUIT.
 */
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
    public class ServerApiQuit : ServerAsciiCommand
    {
        public ServerApiQuit(ISerialPortCommunicator communicator) : base(UsbDeviceCommandType.ServerApiQuit, communicator)
        {
        }

        /// <summary>
        /// Fixed text with no arguments, unlike the erase command.
        /// </summary>
        protected override string Command => "QUIT";
    }
}
