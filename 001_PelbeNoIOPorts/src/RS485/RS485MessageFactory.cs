/*
 * Incremental parser that turns a stream of RS-485 bytes into messages. It keeps a byte buffer and
 * the current frame step across calls, so a frame split over several reads is still assembled.
 * ProcessData appends the new bytes, then runs the step handlers in frame order: STX, destination,
 * source, length, data, checksum, ETX. Each handler either moves its field into a raw copy of the
 * frame or flags that more bytes are needed. A wrong destination, checksum or ETX drops back to
 * hunting for STX. A subclass's CreateMessage builds the message from SourceAddress and Data once
 * every check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.RS485
{
    public abstract class RS485MessageFactory : ISerialMessageFactory
    {
        #region Constructors

		protected RS485MessageFactory(string identifier)
        {
            DestinationId = identifier;
            // The event hub is fetched from the shared container once and kept for the factory's
            // lifetime. Subclasses publish decoded messages through it.
            EventHub = Container.GetObject<IEventHub>();
        }

        #endregion

        #region Consts & Enums

        private const byte StartOfText = 0x02;

        private const byte EndOfText = 0x03;

        private const int SourceAddressLength = 7;

        private const int DestinationIdLength = 7;

        private const int DataLengthLength = 2;

        private const int ChecksumLength = 4;

        #endregion

        #region Fields

        /// <summary>
        /// Bytes received but not yet consumed by a step handler. They survive between ProcessData
        /// calls.
        /// </summary>
        readonly List<byte> _dataToProcess = new List<byte>();

        /// <summary>
        /// Consumed bytes of the current frame, from its STX onward. They are used only to compute
        /// the checksum.
        /// </summary>
        readonly List<byte> _rawMesssage = new List<byte>();

        private MessageBuildStep _buildStep;

        /// <summary>
        /// Set when a handler needs more bytes than are buffered. It ends the loop, and the next
        /// ProcessData call clears it.
        /// </summary>
        private bool _waitingOnMoreData;

        #endregion

        #region Properties

        /// <summary>
        /// A frame's destination field must equal this string exactly for the frame to be accepted.
        /// </summary>
        protected readonly string DestinationId;

        protected string SourceAddress;

        protected int DataLength;

        protected List<byte> Data;

        protected readonly IEventHub EventHub;

        #endregion

        #region Methods

        /// <summary>
        /// This is an iterator, so nothing runs until the caller enumerates the result, not even
        /// buffering newData. Bytes passed to a call whose result is never enumerated are therefore
        /// never buffered. A yielded item is whatever CreateMessage returns, and it can be null.
        /// </summary>
        public IEnumerable<ISerialMessage> ProcessData(IEnumerable<byte> newData)
        {
            _dataToProcess.AddRange(newData);
            _waitingOnMoreData = false;

            // The loop also runs while the step is Create, so a frame whose ETX was the last
            // buffered byte is still emitted. Every other step runs only when at least one byte is
            // buffered, which lets the STX and ETX handlers read index 0 without a count check.
            while ((_dataToProcess.Count > 0 && !_waitingOnMoreData) || _buildStep == MessageBuildStep.Create)
            {
                switch (_buildStep)
                {
                    case MessageBuildStep.Stx:
                        ParseStartText();
                        break;
                    case MessageBuildStep.DestinationId:
                        ParseDestinationId();
                        break;
                    case MessageBuildStep.SourceAddress:
                        ParseSourceAddress();
                        break;
                    case MessageBuildStep.DataLength:
                        ParseDataLength();
                        break;
                    case MessageBuildStep.Data:
                        ParseData();
                        break;
                    case MessageBuildStep.Checksum:
                        ParseChecksum();
                        break;
                    case MessageBuildStep.Etx:
                        ParseEndText();
                        break;
                    case MessageBuildStep.Create:
                        // The step is reset before the yield. If the caller stops enumerating
                        // here, the next call starts hunting for a new frame and any leftover
                        // bytes stay buffered.
                        _buildStep = MessageBuildStep.Stx;
                        yield return CreateMessage();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                
            }
        }

        protected abstract ISerialMessage CreateMessage();

        /// <summary>
        /// Drops unparsed bytes but keeps the current step, so a half-parsed frame continues with
        /// whatever bytes arrive next. Reset also returns to STX hunting and empties the raw copy.
        /// </summary>
        public void ClearBuffer()
        {
            _dataToProcess.Clear();
        }

        public void Reset()
        {
            _buildStep = MessageBuildStep.Stx;
            _rawMesssage.Clear();
            ClearBuffer();
        }

        /// <summary>
        /// Any byte other than STX is consumed and ignored, which resynchronises the parser after
        /// noise or a rejected frame. The raw copy is cleared before the STX is appended, so the
        /// checksum covers only this frame.
        /// </summary>
        private void ParseStartText()
        {
            if (_dataToProcess[0] == StartOfText)
            {
                _rawMesssage.Clear();
                _buildStep = MessageBuildStep.DestinationId;
            }

            RemoveProcessed(1);
        }

        /// <summary>
        /// Waits until the whole seven-byte field is buffered. On a mismatch the seven bytes are
        /// still consumed and the step returns to STX. The rest of that frame is then skipped byte
        /// by byte, unless one of its bytes is 0x02.
        /// </summary>
        private void ParseDestinationId()
        {
            if (_dataToProcess.Count < DestinationIdLength)
            {
                _waitingOnMoreData = true;
                return;
            }

            var destinationId = Encoding.ASCII.GetString(_dataToProcess.Take(DestinationIdLength).ToArray());
            _buildStep = destinationId.Equals(DestinationId) ? MessageBuildStep.SourceAddress : MessageBuildStep.Stx;
            RemoveProcessed(DestinationIdLength);
        }

        private void ParseSourceAddress()
        {
            if (_dataToProcess.Count < SourceAddressLength)
            {
                _waitingOnMoreData = true;
                return;
            }

            SourceAddress = Encoding.ASCII.GetString(_dataToProcess.Take(SourceAddressLength).ToArray());
            _buildStep = MessageBuildStep.DataLength;
            RemoveProcessed(SourceAddressLength);
        }

        /// <summary>
        /// The two-byte length field at the front of the buffer is converted with ToByteFromAscii.
        /// </summary>
        private void ParseDataLength()
        {
            if (_dataToProcess.Count < DataLengthLength)
            {
                _waitingOnMoreData = true;
                return;
            }

            DataLength = _dataToProcess.ToByteFromAscii(0);
            _buildStep = MessageBuildStep.Data;
            RemoveProcessed(DataLengthLength);
        }

        /// <summary>
        /// A zero length sets an empty payload and moves on without consuming anything. Otherwise
        /// the whole payload must be buffered first: for example, DataLength 5 with only 3 bytes
        /// buffered waits for the next call.
        /// </summary>
        private void ParseData()
        {
            if (DataLength == 0)
            {
                _buildStep = MessageBuildStep.Checksum;
                Data  = new List<byte>();
                return;
            }

            if (_dataToProcess.Count < DataLength)
            {
                _waitingOnMoreData = true;
                return;
            }

            Data = _dataToProcess.Take(DataLength).ToList();
            _buildStep = MessageBuildStep.Checksum;
            RemoveProcessed(DataLength);
        }

        /// <summary>
        /// The four checksum bytes are converted with ToUInt16FromAscii and compared with the sum
        /// of the raw copy, which at this point holds STX through the payload. On a mismatch the
        /// frame is dropped and hunting for STX resumes.
        /// </summary>
        private void ParseChecksum()
        {
            if (_dataToProcess.Count < ChecksumLength)
            {
                _waitingOnMoreData = true;
                return;
            }

            ushort checksum = _dataToProcess.ToUInt16FromAscii(0);

            var rawMessageChecksum = GetRawMessageChecksum();

            _buildStep = rawMessageChecksum == checksum ? MessageBuildStep.Etx : MessageBuildStep.Stx;
            RemoveProcessed(ChecksumLength);
        }

        /// <summary>
        /// Only an exact ETX completes the frame; any other byte discards it.
        /// </summary>
        private void ParseEndText()
        {
            var etxByte = _dataToProcess[0];
            _buildStep = etxByte == EndOfText ? MessageBuildStep.Create : MessageBuildStep.Stx;
            RemoveProcessed(1);
        }

        /// <summary>
        /// Adds every raw byte into a ushort that wraps on overflow, skipping any byte equal to
        /// 0x02 or 0x03, including inside the payload. Example: STX followed by 0x41 and 0x42 sums
        /// to 0x83. A total of 65,600 would wrap to 64.
        /// </summary>
        private ushort GetRawMessageChecksum()
        {
            var messageBytes = _rawMesssage.Where(messageByte => messageByte != StartOfText && messageByte != EndOfText);

            ushort checksum = 0;
            checksum = messageBytes.Aggregate(checksum,
                (current, messageByte) => (ushort) (current + messageByte));

            return checksum;
        }

        /// <summary>
        /// Copies the consumed bytes to the raw copy, in order, before removing them. This keeps
        /// the checksum input in step with parsing.
        /// </summary>
        private void RemoveProcessed(int count)
        {
            _rawMesssage.AddRange(_dataToProcess.Take(count));
            _dataToProcess.RemoveRange(0, count);
        }

        private enum MessageBuildStep
        {
            Stx,
            DestinationId,
            SourceAddress,
            DataLength,
            Data,
            Checksum,
            Etx,
            Create
        }
        #endregion
    }
}
