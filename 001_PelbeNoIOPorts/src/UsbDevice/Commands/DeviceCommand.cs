using System.Text;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents the foundation of any command class sent to the device
    /// </summary>
    public abstract class DeviceCommand : ISerialCommand
    {
        /// <summary>
        /// Instantiates a new device command with the specified command type and communication method
        /// </summary>
        protected DeviceCommand(UsbDeviceCommandType commandType, IFentetroCommunicator communicator)
        {
            // The communicator may be null; construction does not check it, and Send reports
            // failure instead of throwing.
            UsbDeviceCommandType = commandType;
            Communicator = communicator;
        }

        #region Properties

        /// <summary>
        /// Represents the destination address to send command to
        /// </summary>
        public string DestinationAddress { get; set; }

        /// <summary>
        /// Represents the command id
        /// </summary>
        public byte Id => (byte) UsbDeviceCommandType;

        /// <summary>
        /// Determines whether this command requires an immediate response to be effective
        /// </summary>
        public virtual bool IsResponseRequired => false;

        /// <summary>
        /// Represents the amount of time in milliseconds the command will wait for an immediate response message that will be
        /// correlated to the command
        /// </summary>
        public virtual int MaximumWaitForResponseMessageMilliseconds => 5;

        /// <summary>
        /// Represents the command frame id for tracking purposes
        /// </summary>
        public byte FrameId { get; }

        /// <summary>
        /// Represents the communication method for command transport
        /// </summary>
        protected IFentetroCommunicator Communicator { get; set; }

        /// <summary>
        /// Represents the console message id
        /// </summary>
        protected UsbDeviceCommandType UsbDeviceCommandType { get; }

        #endregion

        /// <summary>
        /// Determines whether response is received for the command
        /// </summary>
        /// <param name="message">The message received from the device</param>
        /// <returns>Whether the message acknowledges the command is valid in succeeding operations</returns>
        public virtual bool IsValidResponse(ISerialMessage message)
        {
           // By default no message counts as a response, so any command that waits on a reply must
           // override this together with IsResponseRequired.
           return false;
        }

        /// <summary>
        /// Sends the command via method given by constructor
        /// </summary>
        /// <returns>Whether the command was successfully sent and communication method</returns>
        public virtual SendCommandCompletedArgs Send()
        {
            // A missing communicator gives an unsuccessful result carrying this command, so
            // callers must check the returned args rather than catch an exception.
            if (Communicator == null)
                return new SendCommandCompletedArgs(false, null,this);

            return Communicator.SendCommand(this);
        }

        /// <summary>
        /// Returns the command bytes.
        /// </summary>
        /// <returns>The command bytes.  This should include any terminating bytes required by the end device.</returns>
        public byte[] ToByteArray()
        {
            // This is the single public way to get the bytes. Subclasses change the wire format by
            // overriding GetData, not this method.
            return GetData();
        }

        /// <summary>
        /// Returns the command bytes.
        /// </summary>
        /// <returns>The command bytes.  This should include any terminating bytes required by the end device.</returns>
        protected virtual byte[] GetData()
        {
            // By default the bytes are the UTF-8 encoding of Command with nothing added, so any
            // terminator must be part of Command itself.
            return Encoding.UTF8.GetBytes(Command);
        }

        /// <summary>
        /// The command text for this command request/write
        /// </summary>
        protected abstract string Command { get; }
    }
}
