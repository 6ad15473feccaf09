/*
 * Abstract base for RS-485 commands. It stores only the destination address. Subclasses such as
 * TargetCommand supply framing, reply matching, reply timing and sending.
 */
namespace PelbeNo.IO.Ports.RS485
{
    public abstract class RS485Command : ISerialCommand
    {
        #region Constructors

        /// <summary>
        /// The address is stored as given and can be changed later, because it is settable.
        /// TargetCommand reads it each time it builds a frame or decides whether a reply is needed.
        /// </summary>
        protected RS485Command(string destinationAddress)
        {
            DestinationAddress = destinationAddress;
        }

        #endregion

        #region Receiver Properties

        public string DestinationAddress { get; set; }

        public abstract bool IsResponseRequired { get; }

        public abstract int MaximumWaitForResponseMessageMilliseconds { get; }

        public byte FrameId { get; }

        #endregion

        #region Methods

        public abstract byte[] ToByteArray();

        public abstract bool IsValidResponse(ISerialMessage message);

        public abstract SendCommandCompletedArgs Send();

        #endregion
    }

}
