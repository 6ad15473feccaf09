/*
 * Turns bytes received on a command-module port into typed reply messages, deciding what counts as
 * a reply partly from which command was sent last. It extends the shared byte buffer of
 * DeviceMessageFactory. The base calls BufferContainsValidMessage on growing prefixes of the
 * received data and, once one qualifies, calls CreateMessage. CreateMessage repeats the same tests
 * in the same order, builds the matching message and publishes it on the event hub. Commands go
 * out through SendCommand, and the communicator's LastSerialCommand then decides whether channel,
 * version, bootloader and address replies are accepted, so those replies are recognised only after
 * their command was sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice
{
    public class CcmMessageFactory : DeviceMessageFactory, ISerialMessageCommandBasedFactory
    {
        /// <summary>
        /// Kept so that every validity check can read LastSerialCommand; the base class receives
        /// only its ComPort.
        /// </summary>
        private readonly IFentetroCommunicator _fentetroCommunicator;
        public CcmMessageFactory(IFentetroCommunicator fentetroCommunicator)
          : base(fentetroCommunicator.ComPort)
        {
            _fentetroCommunicator = fentetroCommunicator;
        }

        public SendCommandCompletedArgs SendCommand(ISerialCommand command)
        {
            // A null command sends nothing and returns null rather than throwing.
            if (command == null)
                return null;
            return command.Send();
        }
        public SendCommandCompletedArgs ClearBufferAndSendCommand(ISerialCommand command)
        {
            // Dropping buffered bytes first keeps leftovers from an earlier exchange from being
            // matched as the reply to this command.
            ClearBuffer();
            return SendCommand(command);
        }


        protected override bool BufferContainsValidMessage(string messageBuffer)
        {
            // "OK" is accepted whatever command was sent; each of the other tests requires a
            // specific last command type.
            return messageBuffer.Contains("OK") || BufferContainsZigbeeChannel(messageBuffer) ||
                   BufferContainsVersion(messageBuffer) ||
                   BufferContainsBootloaderAck(messageBuffer) ||
                   BufferContainsZigbeeAddress(messageBuffer);
        }

        private bool BufferContainsBootloaderAck(string messageBuffer)
        {
            // A "U" anywhere in the buffer counts only after a bootloader verify or a firmware
            // block write.
            return (LastCommandTypeIs(typeof(ServerVerifyZigbeeBootloader)) ||
                   LastCommandTypeIs(typeof(ServerWriteZigbeeFirmwareBlock))) && messageBuffer.Contains("U");
        }

        private bool BufferContainsVersion(string messageBuffer)
        {
            // Any of the listed codes anywhere in the buffer is accepted, but only while the last
            // command is a version request.
            return LastCommandTypeIs(typeof(ServerRequestZigbeeVersion)) && (messageBuffer.Contains("1081") ||
                messageBuffer.Contains("1083") ||
                messageBuffer.Contains("1084") ||
                messageBuffer.Contains("10A1") ||
                messageBuffer.Contains("10A2") ||
                messageBuffer.Contains("10A4") ||
                messageBuffer.Contains("10A5") ||
                messageBuffer.Contains("10CD") ||
                messageBuffer.Contains("10E6") ||
                messageBuffer.Contains("10E8") ||
                messageBuffer.Contains("10EC") ||
                messageBuffer.Contains("10ED") ||
                messageBuffer.Contains("10EE") ||
                messageBuffer.Contains("10EF"));
        }

        private bool BufferContainsZigbeeChannel(string messageBuffer)
        {
            // Matching is by substring, so as the base grows its prefix this succeeds as soon as
            // the first listed character arrives.
            return LastCommandTypeIs(typeof(ServerRequestZigbeeChannel)) && (messageBuffer.Contains("B") || //11
                messageBuffer.Contains("C") || //12
                messageBuffer.Contains("D") || //13
                messageBuffer.Contains("E") || //14
                messageBuffer.Contains("F") || //15
                messageBuffer.Contains("10") || //16
                messageBuffer.Contains("11") || //17
                messageBuffer.Contains("12") || //18
                messageBuffer.Contains("13") || //19
                messageBuffer.Contains("14") || //20
                messageBuffer.Contains("15") || //21
                messageBuffer.Contains("16") || //22
                messageBuffer.Contains("17")); //23
        }

        private bool BufferContainsZigbeeAddress(string messageBuffer)
        {
            // Unlike LastCommandTypeIs, the "as" cast also accepts subclasses of
            // ServerRequestZigbeeAddress.
            var command = _fentetroCommunicator.LastSerialCommand as ServerRequestZigbeeAddress;
            if (command == null)
                return false;
            var cleanBuffer = messageBuffer.Trim();
            // Whitespace such as a trailing carriage return is trimmed before counting, so a
            // 6-character reply is accepted only when RequestHighByte is set and an 8-character
            // one only when it is not.
            return (command.RequestHighByte && cleanBuffer.Length == 6) ||
                   (!command.RequestHighByte && cleanBuffer.Length == 8);
        }

        protected override ISerialMessage CreateMessage()
        {
            ISerialMessage message = null;
            // Message holds the prefix the base matched and MessageIndex its byte length; the
            // branch order mirrors BufferContainsValidMessage, so "OK" wins when several tests
            // hold.
            if (Message.Contains("OK"))
            {
                var messageData = DataToProcess.Take(MessageIndex).ToList();
                var ccmMessage = new ClientAcknowledgeCommandModuleSettings(ComPort, messageData);
                EventHub.Publish(ccmMessage);
                message = ccmMessage;
            }
            else if (BufferContainsZigbeeChannel(Message))
            {
                var messageData = DataToProcess.Take(MessageIndex).ToList();
                // List.Remove drops only the first byte of value 13, and nothing if none is
                // present.
                messageData.Remove(13);  //remove carriage return
                var ccmMessage = new ClientAcknowledgeCommandModuleZigbeeChannel(ComPort, messageData);
                EventHub.Publish(ccmMessage);
                message = ccmMessage;
            }
            else if (BufferContainsVersion(Message))
            {
                var messageData = DataToProcess.Take(MessageIndex).ToList();
                messageData.Remove(13);  //remove carriage return
                var ccmSoftwareInformation = new ClientZigbeeVersionResponse(ComPort, messageData);
                EventHub.Publish(ccmSoftwareInformation);
                message = ccmSoftwareInformation;
            }
            else if (BufferContainsBootloaderAck(Message))
            {
                var messageData = DataToProcess.Take(MessageIndex).ToList();
                messageData.Remove(13); //remove carriage return
                var ccmBootloaderAck = new ClientZigbeeBootloaderAck(ComPort, messageData);
                EventHub.Publish(ccmBootloaderAck);
                message = ccmBootloaderAck;
            }
            else if (BufferContainsZigbeeAddress(Message))
            {
                var messageData = DataToProcess.Take(MessageIndex).ToList();
                messageData.Remove(13); //remove carriage return
                var ccmZigbeeAddress = new ClientZigbeeAddressResponse(ComPort, messageData);
                EventHub.Publish(ccmZigbeeAddress);
                message = ccmZigbeeAddress;
            }
            // Null when no branch matches, for example a prefix accepted only by the base's binary
            // test; the base still discards those bytes.
            return message;
        }

        /// <summary>
        /// Compares exact runtime types, so subclasses don't match; false when no command has been
        /// sent.
        /// </summary>
        private bool LastCommandTypeIs(Type type)
        {
            return _fentetroCommunicator.LastSerialCommand != null && _fentetroCommunicator.LastSerialCommand.GetType() == type;
        }
    }
}
