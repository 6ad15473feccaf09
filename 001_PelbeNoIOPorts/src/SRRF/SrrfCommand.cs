/*
 * Base for commands sent over the SRRF link. A derived class supplies exactly two data bytes and a
 * command type. ToByteArray frames them with destination and source addresses and a checksum. Send
 * passes the command to the shared static SerialPortCommunicator, which must be assigned before
 * any command is constructed, because the constructor reads its HostAddress as the source.
 * IsValidResponse tests whether a received message answers this command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF
{
    public abstract class SrrfCommand : ISerialCommand
    {
        #region Pseudo abstract fields	
        /// <summary>
        /// If GetData returns any other length, ToByteArray throws InvalidDataException.
        /// </summary>
        public const int RequiredDataLength = 2;
        #endregion

        #region Abstract Methods        
        protected abstract byte[] GetData();
        #endregion

        #region Public Properties	
        public static ISerialPortCommunicator SerialPortCommunicator { get; set; }
        #endregion

        #region Constructor
        protected SrrfCommand(string destinationAddress, SrrfCommandType srrfCommandType)
        {            
            DestinationAddress = destinationAddress;
            SourceAddress = SerialPortCommunicator.HostAddress;
            SrrfCommandType = srrfCommandType;
        }

        /// <summary>
        /// A command that needs a reply but gives no timeout waits 250 ms.
        /// </summary>
        protected SrrfCommand(string destinationAddress, SrrfCommandType srrfCommandType, SrrfMessageType requiredResponseType) : this(destinationAddress, srrfCommandType, requiredResponseType, 250)
        {
        }

        protected SrrfCommand(string destinationAddress, SrrfCommandType srrfCommandType, SrrfMessageType requiredResponseType, int maximumWaitForResponseMessageMilliseconds) : this(destinationAddress, srrfCommandType)
        {
            // Only these constructors set IsResponseRequired; the two-argument constructor leaves
            // it false.
            IsResponseRequired = true;
            RequiredResponseType = requiredResponseType;
            MaximumWaitForResponseMessageMilliseconds = maximumWaitForResponseMessageMilliseconds;
        }
        #endregion

        #region Public Properties		
        public string DestinationAddress { get; private set; }                
        public bool IsResponseRequired { get; private set; }
        public string SourceAddress { get; private set; }
        public SrrfCommandType SrrfCommandType { get; private set; }        
        public SrrfMessageType RequiredResponseType { get; private set; }
        public int MaximumWaitForResponseMessageMilliseconds { get; private set; }
        public byte FrameId { get; }
        #endregion

        #region Public Methods
        public byte[] ToByteArray()
        {
            var data = new List<byte>();
            // Both addresses are parsed as hexadecimal. A non-hex string throws FormatException,
            // and a value wider than 32 bits throws OverflowException.
            data.AddRange(Convert.ToUInt32(DestinationAddress, 16).GetBytes());
            data.AddRange(Convert.ToUInt32(SourceAddress, 16).GetBytes());
            data.AddRange(GetDataIfValid());
            // The command type comes after the data. The checksum is then computed over every byte
            // before it and appended last.
            data.Add((byte)SrrfCommandType);
            data.Add(SrrfUtility.GetCalculatedChecksum(data));
            return data.ToArray();
        }

        private IEnumerable<byte> GetDataIfValid()
        {
            var data = GetData();

            if(data.Length == RequiredDataLength)
            {
                return data;
            }

            throw new System.IO.InvalidDataException("InfraredCommand.ToByteArray");
        }

        public bool IsValidResponse(ISerialMessage message)
        {
            // A command that expects no reply accepts any message, including one that is not an
            // SrrfMessage.
            if (!IsResponseRequired) return true;

            var srrfMessage = message as SrrfMessage;

            if (srrfMessage == null)
                return false;

            return srrfMessage.SrrfMessageType == RequiredResponseType;
        }

        public SendCommandCompletedArgs Send() 
        { 
            return SerialPortCommunicator.SendCommand(this); 
        }                
        #endregion
    }
}
