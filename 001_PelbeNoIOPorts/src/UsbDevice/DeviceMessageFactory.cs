/*
 * Keeps a rolling byte buffer for one port and splits it into messages, leaving what counts as a
 * message to subclasses. ProcessData appends bytes and, when enumerated, repeatedly calls
 * DetermineMessage. DetermineMessage finds the shortest prefix that BufferContainsValidMessage or
 * the binary test accepts, records it in Message and MessageIndex, has CreateMessage build a
 * message from them and then removes those bytes. Those two fields are shared state that
 * CreateMessage overrides rely on, so they describe the current match only during that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelbeNo.Common;

namespace PelbeNo.IO.Ports.UsbDevice
{
    public abstract class DeviceMessageFactory : ISerialMessageFactory
    {

        protected readonly IEventHub EventHub;
        protected readonly string ComPort;

        protected bool WaitingOnMoreData;

        protected int MessageIndex;
        protected string Message;

        protected abstract bool BufferContainsValidMessage(string messageBuffer);
        protected abstract ISerialMessage CreateMessage();

        /// <summary>
        /// Returns a fresh copy of the matched prefix bytes on each read.
        /// </summary>
        protected List<byte> MessageData
        {
            get
            {
                return DataToProcess.Take(MessageIndex).ToList();
            }
        }


        /// <summary>
        /// Resolves the event hub from the container.
        /// </summary>
        protected DeviceMessageFactory(string comPort)
      : this(comPort, Container.GetObject<IEventHub>())
        {
        }

        protected readonly List<byte> DataToProcess = new List<byte>(1024 * 4);

        protected DeviceMessageFactory(string comPort, IEventHub eventHub)
        {
            EventHub = eventHub;
            ComPort = comPort;
        }

        /// <summary>
        /// Because this is an iterator, nothing runs, not even the appending of newData, until the
        /// result is enumerated.
        /// </summary>
        public IEnumerable<ISerialMessage> ProcessData(IEnumerable<byte> newData)
        {
            const int maxBufferSizeInKBytes = 1;
            const int maxBufferSizeInBytes = maxBufferSizeInKBytes * 1024;
            const int defaultResetSize = 4 * 64;
            // Past 1024 bytes the oldest 256 are dropped before appending; for example, 1100
            // buffered bytes become 844.
            if (DataToProcess.Count > maxBufferSizeInBytes)
            {
                DataToProcess.RemoveRange(0, (defaultResetSize));
            }

            WaitingOnMoreData = false;
            DataToProcess.AddRange(newData);

            var message = Encoding.UTF8.GetString(DataToProcess.ToArray());
            // If the whole buffer holds nothing valid, nothing is yielded and the bytes stay
            // buffered for the next call.
            if (!BufferContainsValidMessage(message) && !BufferContainsValidBinaryMessage(DataToProcess.ToArray()))
                yield break;

            while (DataToProcess.Count > 0 && !WaitingOnMoreData)
            {
                // When no prefix matches, DetermineMessage sets WaitingOnMoreData and returns
                // null, so the last item yielded can be null.
                yield return DetermineMessage();
            }
        }

        public void ClearBuffer()
        {
            DataToProcess.Clear();
        }

        protected ISerialMessage DetermineMessage()
        {
            var successBuffer = new List<byte>();
            MessageIndex = 0;
            Message = string.Empty;
            var isMessageFound = false;
            // Each byte extends the prefix, which is decoded again. For "OK\r" in a factory that
            // accepts "OK", "O" fails and "OK" passes, so MessageIndex becomes 2 and "\r" stays
            // buffered.
            foreach (var test2 in DataToProcess)
            {
                successBuffer.Add(test2);
                Message = Encoding.UTF8.GetString(successBuffer.ToArray());
                MessageIndex += 1;

                if (BufferContainsValidMessage(Message) || BufferContainsValidBinaryMessage(successBuffer.ToArray()))
                {
                    isMessageFound = true;
                    break;

                }
            }

            if (!isMessageFound)
            {
                WaitingOnMoreData = true;
                return null;
            }

            // Must run before RemoveProcessed, since CreateMessage reads the bytes that are about
            // to be removed.
            var message = CreateMessage();

            RemoveProcessed(MessageIndex);

            return message;
        }

        protected virtual bool BufferContainsValidBinaryMessage(byte[] messageBuffer)
        {
            var buffer = messageBuffer.ToList();
            // Byte 247 must be present before the fuller DeviceBinaryMessage check runs.
            if (!buffer.Contains((byte)247))
                return false;
            return Messages.DeviceBinaryMessage.IsValid(messageBuffer);
        }

        protected void RemoveProcessed(int count)
        {
            DataToProcess.RemoveRange(0, count);
        }

        protected bool MessageContainsCarriageReturn(string message, string messageKeyWord)
        {
            // True only if a carriage return occurs at or after the first ordinal occurrence of
            // the keyword.
            var keyWordIndex = message.IndexOf(messageKeyWord, StringComparison.Ordinal);
            if (keyWordIndex < 0)
                return false;
            var subString = message.Substring(keyWordIndex);
            return subString.Contains("\r");
        }
    }

}
