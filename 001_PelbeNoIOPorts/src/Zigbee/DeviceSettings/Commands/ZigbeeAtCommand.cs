/*
 * Base for AT commands sent to a local radio as binary API frames. ToByteArray assembles, in
 * order: start byte 0x7E, a length, API identifier 0x08, a frame id, the two-character command
 * from GetCommand, the value from GetValue, and a checksum. Each instance takes its frame id at
 * construction from a counter shared by all AT commands. Send only queues the command with
 * SerialCommandCenterModuleManager and reports no outcome.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Utility;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Commands
{
    public abstract class ZigbeeAtCommand : ISerialCommand
    {
        #region Consts

        protected const int RepeatedCommandAttemptCount = 10;
        public const string BroadcastAddress = "000000000000FFFF";
        
        const byte StartByte = 0x7E;
        const byte ApiIdentifier = 0x08;
        /// <summary>
        /// Counts the API identifier, frame id and two command bytes. The length field is therefore
        /// 4 plus the value length, for example 5 for one value byte.
        /// </summary>
        const int defaultLength = 4;

        #endregion

        #region Constructors

        protected ZigbeeAtCommand(string comPort)
        {
            DestinationAddress = comPort;
            FrameId = GetNextFrameId();
        }

        #endregion

        #region Receiver Properties

        public string DestinationAddress { get; }

        public bool IsResponseRequired { get; }

        public int MaximumWaitForResponseMessageMilliseconds { get; }

        public byte FrameId { get; }

        #endregion

        #region Methods

        public byte[] ToByteArray()
        {
            var frame = new List<byte>();
            
            // create the command part
            var commandBytes = GetCommand();
            var valueBytes = GetValue();

            frame.Add(StartByte);
            frame.AddRange(((short)(defaultLength + valueBytes.Length)).GetBytes());
            frame.Add(ApiIdentifier);
            frame.Add(FrameId);
            frame.AddRange(commandBytes);
            frame.AddRange(valueBytes);

            // The whole frame built so far is passed to GetZigbeeChecksum, and the result is
            // appended as the last byte.
            frame.Add(CommandUtility.GetZigbeeChecksum(frame));
            
            return frame.ToArray();
        }

        public bool IsValidResponse(ISerialMessage message)
        {
            // Returns false for every message, so no reply is matched to an AT command through
            // this method.
            return false;
        }

        /// <summary>
        /// Returns an unsuccessful result immediately, whatever later happens to the queued
        /// command.
        /// </summary>
        public SendCommandCompletedArgs Send()
        {
            SerialCommandCenterModuleManager.Instance.QueueMessage(this);
            return new SendCommandCompletedArgs(false, null, this);
        }

        protected abstract byte[] GetCommand();

        protected abstract byte[] GetValue();

        #endregion
        
        #region InternalMethods
        
            //Frame ID needs to be int between 0 and 255 that is not zero.  Best to auto increment this.
            static byte _currentFrameId;
            
            /// <summary>
            /// Increments the shared counter and skips 0 on wrap, so ids run from 1 to 255 and then
            /// restart at 1.
            /// </summary>
            static byte GetNextFrameId()
            {
                if ((_currentFrameId = (byte)((_currentFrameId + 1))) == 0)
                {
                    _currentFrameId++;
                }
                return _currentFrameId;
            }

        #endregion
    }
}
