using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write a Zigbee AT command that is sent to the device.
    /// </summary>
    public class ServerWriteZigbeeATCommand : DeviceCommand
    {
        /// <summary>
        /// Forms the write AT command
        /// </summary>
        private const string WriteCommandForm = "AT{0}{1},WR\r";

        /// <summary>
        /// Forms the get AT command
        /// </summary>
        private const string CommandForm = "AT{0}{1}\r";
         
        /// <summary>
        /// Instantiates a new ServerWriteZigbeeATCommand command with specified communication method and 
        /// AT command.
        /// </summary>
        /// <param name="communicator">The communication method for sending the Zigbee AT command</param>
        /// <param name="atCommand">The Zigbee AT Command to send</param>
        public ServerWriteZigbeeATCommand(IFentetroCommunicator communicator, ATCommand atCommand)
            : this(communicator, atCommand, null, false)
        {
        }

        /// <summary>
        /// Instantiates a new ServerWriteZigbeeATCommand command with specified communication method,
        /// AT command and parameter.
        /// </summary>
        /// <param name="communicator">The communication method for sending the Zigbee AT command</param>
        /// <param name="atCommand">The Zigbee AT Command to send</param>
        /// <param name="parameter">The ATCommand parameter</param>
        public ServerWriteZigbeeATCommand(IFentetroCommunicator communicator, ATCommand atCommand, string parameter)
            : this(communicator, atCommand, parameter, true)
        {
        }

        /// <summary>
        /// Instantiates a new ServerWriteZigbeeATCommand command with specified communication method,
        /// AT command, parameter and write flag.
        /// </summary>
        /// <param name="communicator">The communication method for sending the Zigbee AT command</param>
        /// <param name="atCommand">The Zigbee AT Command to send</param>
        /// <param name="parameter">The ATCommand parameter</param>
        /// <param name="write">Specifies whether this is only a command or a command write</param>
        public ServerWriteZigbeeATCommand(IFentetroCommunicator communicator, ATCommand atCommand, string parameter, bool write)
            : base(UsbDeviceCommandType.ServerWriteZigbeeATCommand, communicator)
        {
            // The one-argument constructor passes a null parameter with write set to false, and
            // the two-argument one passes write set to true, so supplying a parameter always adds
            // ",WR".
            ATCommand = atCommand;
            Parameter = parameter;
            Write = write;
        }

        #region Properties
        /// <summary>
        /// Represents the ATCommand to send
        /// </summary>
        protected ATCommand ATCommand { get; set; }

        /// <summary>
        /// Represents the optional parameter for the AT Command
        /// </summary>
        protected string Parameter { get; set; }

        /// <summary>
        /// Represents whether this a write command or a command only
        /// </summary>
        protected bool Write { get; set; }

        /// <summary>
        /// The command text for the AT command.
        /// </summary>
        protected override string Command => string.Format(Write ? WriteCommandForm : CommandForm, ATCommand, Parameter);
        #endregion

        /// <summary>
        /// Returns the AT command bytes, with the write suffix when this is a command write.
        /// </summary>
        protected override byte[] GetData()
        {
            // This repeats the Command formula instead of calling the base method, so both must be
            // kept in step. ATCommand is written by its enum name, so CH with "0F" gives
            // "ATCH0F,WR\r", and a null parameter gives "ATCH\r".
            var cmd = string.Format(Write ? WriteCommandForm : CommandForm, ATCommand, Parameter);
            return System.Text.Encoding.UTF8.GetBytes(cmd);
        }

    }
}
