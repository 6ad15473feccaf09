using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write Zigbee channel command that is sent to the device.
    /// </summary>
    public class ServerWriteZigbeeChannel : ServerWriteZigbeeATCommand
    {
        /// <summary>
        /// Instantiates a new ServerWriteZigbeeChannel command with specified communication method and 
        /// channel.
        /// </summary>
        /// <param name="communicator">The communication method for writing Zigbee channel</param>
        /// <param name="channel">The channel to set on the device</param>
        public ServerWriteZigbeeChannel(IFentetroCommunicator communicator, string channel)
            : base(communicator, ATCommand.CH, channel)
        {
        }
    }
}
