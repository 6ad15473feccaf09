/*
 * Parses a byte stream into frames without loss across calls. ProcessData appends each chunk to a
 * persistent buffer and drives a step machine: start byte, 2-byte length, API id, 8-byte source
 * address, RSSI, option byte, payload, checksum. When a step lacks bytes, it stops until the next
 * chunk arrives. Every consumed byte is also copied into _rawMesssage so the checksum can be
 * checked. A valid frame moves to Complete, where the subclass's CreateMessages reads
 * SourceAddress and Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Utility;

namespace PelbeNo.IO.Ports.Zigbee
{
    public abstract class ZigbeeMessageFactory : ISerialMessageFactory
    {
        #region Enums

        /// <summary>
        /// The values must stay consecutive because SkipStep moves forward by incrementing:
        /// ApiIdentifier to SourceAddress, and RSSI to PacketOption to Data.
        /// </summary>
        protected enum ZigbeeMessageStep
        {
            StartByte = 0,
            DataLength = 1,
            ApiIdentifier = 2,
            SourceAddress = 3,
            RSSI = 4,
            PacketOption = 5,
            Data = 6,
            Checksum = 7,
            Complete = 8
        }

		#endregion

        #region Constants

        private const byte StartByte = 0x7E;
        private const int DataLengthByteCount = 2;
        private const int SourceAddressByteCount = 8;
        /// <summary>
        /// 11 header bytes plus 1 payload byte. Shorter lengths discard the frame and restart the
        /// search for a start byte.
        /// </summary>
        private const int MinimumSupportedDataLength = 12;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Resolved from Container once, when the factory is built.
        /// </summary>
        protected readonly IEventHub EventHub;

        /// <summary>
        /// SourceAddress and Data are filled during parsing and read by CreateMessages while the
        /// frame is being completed.
        /// </summary>
        protected string SourceAddress;
        protected List<byte> Data;

        private readonly List<byte> _dataToProcess = new List<byte>();
		private readonly List<byte> _rawMesssage = new List<byte>();
        /// <summary>
        /// Set by a step that needs more bytes. It ends the loop until the next ProcessData call.
        /// </summary>
        private bool _waitingOnMoreData;
        /// <summary>
        /// Payload length: the frame length minus the 11 header bytes.
        /// </summary>
        private int _instructionLength;
        private ZigbeeMessageStep _buildStep;

        #endregion Fields

        #region Constructors

        protected ZigbeeMessageFactory()
        {
            EventHub = Container.GetObject<IEventHub>();
        }

        #endregion Constructors

        #region Abstract Protected Methods

        protected abstract IEnumerable<ISerialMessage> CreateMessages();

        #endregion Abstract Protected Methods

        #region Public Methods

        public IEnumerable<ISerialMessage> ProcessData(IEnumerable<byte> newData)
        {
            var messages = new List<ISerialMessage>();
            _dataToProcess.AddRange(newData);
            // Cleared because the new bytes may now satisfy the step that was waiting.
            _waitingOnMoreData = false;

            // The Complete condition lets a frame whose checksum was the last buffered byte still
            // be built while the buffer is empty. A chunk holding two whole frames yields messages
            // for both.
            while ((_dataToProcess.Count > 0 && !_waitingOnMoreData) || _buildStep == ZigbeeMessageStep.Complete)
            {
                switch (_buildStep)
                {
                    case ZigbeeMessageStep.StartByte:
                        ParseStartByte();
                        break;

                    case ZigbeeMessageStep.DataLength:
                        ParseDataLength();
                        break;

                    case ZigbeeMessageStep.SourceAddress:
                        ParseSourceAddress();
                        break;

                    case ZigbeeMessageStep.Data:
                        ParseData();
                        break;

                    case ZigbeeMessageStep.Checksum:
                        ParseChecksum();
                        break;

                    case ZigbeeMessageStep.ApiIdentifier:
                    case ZigbeeMessageStep.RSSI:
                    case ZigbeeMessageStep.PacketOption:
                        SkipStep();
                        break;

                    case ZigbeeMessageStep.Complete:
                        // The step is reset before CreateMessages so parsing continues with the
                        // next frame.
                        _buildStep = ZigbeeMessageStep.StartByte;
                        messages.AddRange(CreateMessages());
                        break;
                }
            }

            return messages;
        }

        /// <summary>
        /// Drops only unread bytes. The current step and partial raw frame are kept, so parsing
        /// resumes at the same step with the next chunk.
        /// </summary>
        public void ClearBuffer()
        {
            _dataToProcess.Clear();
        }

        #endregion Public Methods

        #region Private Methods

        private void ParseStartByte()
        {
            // Bytes other than 0x7E are discarded one at a time while looking for the next frame
            // start.
            if (_dataToProcess[0] == StartByte)
            {
                // Cleared at the start byte so the raw copy holds only this frame.
                _rawMesssage.Clear();
                _buildStep = ZigbeeMessageStep.DataLength;
            }

            RemoveProcessed(1);
        }

        private void ParseDataLength()
        {
            if (_dataToProcess.Count < DataLengthByteCount)
            {
                _waitingOnMoreData = true;
                return;
            }

            var dataLength = _dataToProcess.ToInt16(0);
            // For example, a length of 14 gives a 3-byte payload.
            _instructionLength = dataLength - CommandUtility.ZigbeeDataLengthByteFluff;
            _buildStep = dataLength < MinimumSupportedDataLength ? ZigbeeMessageStep.StartByte : ZigbeeMessageStep.ApiIdentifier;
            RemoveProcessed(DataLengthByteCount);
        }

        private void ParseSourceAddress()
        {
            if (_dataToProcess.Count < SourceAddressByteCount)
            {
                _waitingOnMoreData = true;
                return;
            }

            SourceAddress = _dataToProcess.ToString(0, SourceAddressByteCount);
            _buildStep = ZigbeeMessageStep.RSSI;
            RemoveProcessed(SourceAddressByteCount);
        }

        private void ParseData()
        {
            if(_instructionLength == 0)
            {
                _buildStep = ZigbeeMessageStep.Checksum;
                Data = new List<byte>();
                return;
            }

            if(_dataToProcess.Count < _instructionLength)
            {
                _waitingOnMoreData = true;
                return;
            }

            // The frame's payload, handed to CreateMessages through Data.
            Data = _dataToProcess.Take(_instructionLength).ToList();
            _buildStep = ZigbeeMessageStep.Checksum;
            RemoveProcessed(_instructionLength);
        }

        private void ParseChecksum()
        {
			// Calculate checksum
			var checksum = CommandUtility.GetZigbeeChecksum(_rawMesssage);

			// Validate checksum sent and calculated
            _buildStep = _dataToProcess[0] == checksum ? ZigbeeMessageStep.Complete : ZigbeeMessageStep.StartByte;
            RemoveProcessed(1);
        }

		private void SkipStep()
		{
			// Relies on the enum order to reach the following step.
			_buildStep ++;
			RemoveProcessed(1);
		}

		private void RemoveProcessed(int count)
		{
			// Records the consumed bytes before removing them, keeping _rawMesssage in step with
			// what has been parsed.
			_rawMesssage.AddRange(_dataToProcess.Take(count));
			_dataToProcess.RemoveRange(0, count);
		}
		#endregion Private Methods
	}
}
