/*
 * Commands whose payload starts with a single id byte. Subclasses add their fields after
 * base.GetData().
 */
namespace PelbeNo.IO.Ports.Zigbee
{
    public abstract class ZigbeeOldCommand : ZigbeeCommand
    {
        protected ZigbeeOldCommand(byte id, string destinationAddress) : this(id, destinationAddress, null)
        {
        }

        protected ZigbeeOldCommand(byte id, string destinationAddress, ISerialPortCommunicator communicator) : base(destinationAddress, communicator)
        {
            Id = id;
        }

        protected override byte[] GetData()
        {
            return new[] { Id };
        }

        #region Public Properties

        public byte Id { get; private set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Sends at once through the communicator's SendCommand. It gives null when no communicator
        /// was supplied.
        /// </summary>
        public override SendCommandCompletedArgs Send()
        {
            return ((IFentetroCommunicator)Communicator)?.SendCommand(this);
        }

        #endregion Public Methods
    }
}
