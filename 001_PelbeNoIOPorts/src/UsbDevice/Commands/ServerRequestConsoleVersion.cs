using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents the version of the console device
    /// </summary>
    public class ServerRequestConsoleVersion : DeviceCommand
    {
        /// <summary>
        /// Represents the get version number command
        /// </summary>
        private const string AcknowledgeCommand = "Version";

        /// <summary>
        /// Instantiates a new request to get console version number with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for retrieving version</param>
        public ServerRequestConsoleVersion(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestConsoleVersion, communicator)
        {
        }

        /// <summary>
        /// Represents the get version number command
        /// </summary>
        protected override string Command => AcknowledgeCommand;

        /// <summary>
        /// Returns the command bytes.
        /// </summary>
        /// <returns>The command bytes.  This should include any terminating bytes required by the end device.</returns>
        protected override byte[] GetData()
        {
            //Add the header 'carriage return'
            var commandBytes = new List<byte> { (byte)'\r' };

            //Add the command data
            commandBytes.AddRange(Encoding.UTF8.GetBytes(AcknowledgeCommand).ToList());

            //Add the terminating 'carriage return'
            commandBytes.Add((byte)'\r');
            // This overrides the default encoding to send a leading carriage return, which the
            // base GetData would not add, so the bytes are '\r' "Version" '\r'. Command still
            // returns the bare word, so the two disagree.
            return commandBytes.ToArray();
        }
    }
}
