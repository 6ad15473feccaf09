using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.Zigbee.Utility;

namespace PelbeNo.IO.Ports.Zigbee
{
    /// <summary>
    /// Base for commands sent as transmit API frames. Frame ids come from a static counter shared
    /// by every instance.
    /// </summary>
    public abstract class ZigbeeCommand : ISerialCommand
    {
        private const int DefaultMillisecondsBetweenRepeatedCommand = 20;
        protected const int RepeatedCommandAttemptCount = 10;
        public const string BroadcastAddress = "000000000000FFFF";

        private const byte StartByte = 0x7E;
        private const byte ApiIdentifier = 0;
        private const byte PacketOption = 0;
        private static byte _currentFrameId;

        protected ZigbeeCommand(string destinationAddress) : this(destinationAddress, null)
        {
        }

        protected ZigbeeCommand(string destinationAddress, ISerialPortCommunicator communicator)
        {
            DestinationAddress = destinationAddress;
            Communicator = communicator;
            FrameId = GetNextFrameId();
        }

        protected abstract byte[] GetData();

        /// <summary>
        /// The id wraps from 255 to 1, skipping 0. The static counter is not guarded, so concurrent
        /// construction can repeat ids.
        /// </summary>
        private static byte GetNextFrameId()
        {
            //0 for frame id means don't send a response, avoid using that
            if ((_currentFrameId = (byte) (_currentFrameId + 1)) == 0)
                _currentFrameId++;

            return _currentFrameId;
        }

        public byte FrameId { get; }

        #region Public Properties

        protected ISerialPortCommunicator Communicator { get; }

        protected static Services.IFentetroCommunicatorCollectionService FentetroCommunicatorCollectionService { get; set; }

        public string DestinationAddress { get; set; }

        /// <summary>
        /// Fixed false and 0, so the queue thread never waits for a reply, and SendCommand with the
        /// default wait takes the fire-and-forget path.
        /// </summary>
        public bool IsResponseRequired => false;

        public int MaximumWaitForResponseMessageMilliseconds => 0;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Layout: 0x7E, a 2-byte length, API id, frame id, 8-byte address, option, data, then a
        /// checksum over everything after the first three bytes. A null destination yields an empty
        /// array.
        /// </summary>
        public byte[] ToByteArray()
        {
            if (DestinationAddress == null) return new byte[0];

            var messageBytes = new List<byte>();
            var instructionData = GetData();

            messageBytes.Add(StartByte);
            messageBytes.AddRange(CommandUtility.GetZigbeeDataLengthByteArray(instructionData));
            messageBytes.Add(ApiIdentifier);
            messageBytes.Add(FrameId);
            messageBytes.AddRange(CommandUtility.GetZigbeeAddressByteArray(DestinationAddress));
            messageBytes.Add(PacketOption);
            messageBytes.AddRange(instructionData);
            messageBytes.Add(CommandUtility.GetZigbeeChecksum(messageBytes));

            return messageBytes.ToArray();
        }

        public bool IsValidResponse(ISerialMessage message)
        {
            return false;
        }


        public virtual SendCommandCompletedArgs Send()
        {
            // The commands for zigbee are weak depending on SCCM being able to send a new command.
            // This is a medium term fix of adding to the queue of SCCM to be polled every time we have timer events.
            SerialCommandCenterModuleManager.Instance.QueueMessage(this);
            // Always reports failure, because the command is only queued for a later send.
            return new SendCommandCompletedArgs(false, null, this);
        }

        public void SendRepeated()
        {
            SendRepeated(DefaultMillisecondsBetweenRepeatedCommand);
        }

        public void SendRepeated(int millisecondsBetweenCommand)
        {
            SendRepeated(millisecondsBetweenCommand, RepeatedCommandAttemptCount);
        }

        /// <summary>
        /// Sends amount times with no delay, so millisecondsBetweenCommand has no effect.
        /// </summary>
        public void SendRepeated(int millisecondsBetweenCommand, int amount)
        {
            // Worried about timing on Thread.Sleep, as sending too fast will
            // cause commands to fail, which is very bad; as such for now I'm just going to send them all out fast.
            for (var i = 0; i < amount; i++)
            {
                Send();
            }
        }

        public static void SetCommunicatorCollectionService(Services.IFentetroCommunicatorCollectionService fentetroCommunicatorCollectionService)
        {
            FentetroCommunicatorCollectionService = fentetroCommunicatorCollectionService;
        }

        /// <summary>
        /// The next id issued after this is 1.
        /// </summary>
        public static void ResetFrame()
        {
            _currentFrameId = 255;
        }
        #endregion Public Methods
    }
}
