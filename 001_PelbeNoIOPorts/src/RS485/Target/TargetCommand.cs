/*
 * Base for commands sent to RS-485 targets. ToByteArray wraps the payload from GetCommandData in a
 * full frame: STX, destination, this adapter's source address, ASCII length, payload, ASCII
 * checksum and ETX. Send hands the command to one Communicator shared by every command.
 * IsValidResponse matches replies to ResponseMessageType by message id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target
{
    public abstract class TargetCommand : RS485Command
    {
        #region Constructors

        /// <summary>
        /// A null responseMessage leaves ResponseMessageType null, so IsResponseRequired is false.
        /// </summary>
        protected TargetCommand(string destinationAddress, TargetMessageType? responseMessage = null)
            : base(destinationAddress)
        {
            if (responseMessage.HasValue)
            {
                ResponseMessageType = responseMessage;
            }

            ResponseTimeoutMilliseconds = DefaultResponseTimeoutMilliseconds;
        }
        #endregion
        
        #region Properties

        /// <summary>
        /// Static, so one communicator serves every command. Until it is set, Send returns an
        /// unsuccessful result without sending anything.
        /// </summary>
        public static ISerialPortCommunicator Communicator { get; set; }

        public TargetMessageType? ResponseMessageType { get; protected set; }

        /// <summary>
        /// A broadcast never requires a reply, even when a response type is set.
        /// </summary>
        public override bool IsResponseRequired => DestinationAddress != BroadcastAddress && ResponseMessageType.HasValue;

        public int ResponseTimeoutMilliseconds { get; set; }

        public override int MaximumWaitForResponseMessageMilliseconds => 200;

        #endregion

        #region Consts

        /// <summary>
        /// Written as the source of every frame. TargetMessageFactory also requires it as the
        /// destination of incoming frames.
        /// </summary>
        internal const string AdapterSourceAddress = "CCMCCM1";

        protected const string BroadcastAddress = "FFFFFFF";

        protected const byte StartOfText = 0x02;

        protected const byte EndOfText = 0x03;

        protected const int DefaultResponseTimeoutMilliseconds = 400;

        #endregion

        #region Methods

        public override byte[] ToByteArray()
        {
            var commandData = GetCommandData();
            var dataLengthByteArray = GetDataLengthByteArray(commandData);

            var fullMessageBeforeChecksum = new List<byte>
                                            {
                                                StartOfText
                                            };
            // A null destination is written as seven zero bytes. Any other address is written as
            // is, so it must be seven ASCII characters to fill the seven-byte field the receiving
            // parser reads.
            fullMessageBeforeChecksum.AddRange(DestinationAddress?.GetBytes(PelbeNo.Common.Enums.StringEncoding.ASCII) ?? new byte[7]);
            fullMessageBeforeChecksum.AddRange(AdapterSourceAddress.GetBytes(PelbeNo.Common.Enums.StringEncoding.ASCII));
            fullMessageBeforeChecksum.AddRange(dataLengthByteArray);
            fullMessageBeforeChecksum.AddRange(commandData);
            // The checksum covers everything added so far except the STX, which is why it is
            // computed before ETX is appended.
            fullMessageBeforeChecksum.AddRange(GetChecksumByteArray(fullMessageBeforeChecksum));
            fullMessageBeforeChecksum.Add(EndOfText);

            return fullMessageBeforeChecksum.ToArray();
        }

        protected abstract byte[] GetCommandData();

        /// <summary>
        /// The payload length is cast to byte before conversion, so a 256-byte payload would be
        /// written as length 0.
        /// </summary>
        protected virtual byte[] GetDataLengthByteArray(byte[] dataByteArray)
        {
            var hex = ConvertUtility.ByteToAsciiHex((byte) dataByteArray.Length);
            var hexString = string.Join(string.Empty, hex);
            return Encoding.ASCII.GetBytes(hexString);
        }

        /// <summary>
        /// Adds the bytes into a ushort that wraps past 65,535, skipping any 0x02 value. The sum is
        /// then written as ASCII text through UInt16ToAsciiHex.
        /// </summary>
        protected virtual byte[] GetChecksumByteArray(IEnumerable<byte> message)
        {
            var checksum = message.Where(messageByte => messageByte != StartOfText)
                .Aggregate<byte, ushort>(0, (current, messageByte) => (ushort) (current + messageByte));

            var hex = ConvertUtility.UInt16ToAsciiHex(checksum);
            var hexString = string.Join(string.Empty, hex);
            return Encoding.ASCII.GetBytes(hexString);
        }

        /// <summary>
        /// A null result from the communicator is also replaced by an unsuccessful result, so
        /// callers never receive null.
        /// </summary>
        public override SendCommandCompletedArgs Send()
        {
            return Communicator == null ? new SendCommandCompletedArgs(false, null, this) : 
                                          Communicator.SendCommand(this, ResponseTimeoutMilliseconds) ?? 
                                          new SendCommandCompletedArgs(false, null, this);
            
        }

        /// <summary>
        /// Sends amount times in a row and discards every result. Zero or a negative amount sends
        /// nothing.
        /// </summary>
        public virtual void SendRepeated(int amount)
        {
            for (var i = 0; i < amount; i++)
            {
                Send();
            }
        }

        /// <summary>
        /// Matches by id only; the reply's source address is not compared with DestinationAddress.
        /// </summary>
        public override bool IsValidResponse(ISerialMessage message)
        {
            return message is TargetMessage targetMessage && ResponseMessageType != null &&
                   targetMessage.Id == (byte)ResponseMessageType.Value;
        }

        #endregion
    }
}
