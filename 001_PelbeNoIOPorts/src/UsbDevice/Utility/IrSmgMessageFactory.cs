/*
 * Turns buffers from an IR_SMG or CoreGraphics device on a serial port into typed response
 * messages and publishes each one on the EventHub. BufferContainsValidMessage answers whether the
 * text buffer matches any of thirteen known response patterns. CreateMessage tests the same
 * patterns in the same fixed order, builds the first match and publishes it through Send. The
 * order matters where more than one pattern could match, because only the first match is built.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class IrSmgMessageFactory : DeviceMessageFactory
    {
        public IrSmgMessageFactory(string comPort)
          : base(comPort)
        {
        }

        /// <summary>
        /// The parentheses do not change the result: this is one OR over the thirteen checks, which
        /// stops at the first true one. The binary file-transfer frames that CreateMessage also
        /// handles are not tested here.
        /// </summary>
        protected override bool BufferContainsValidMessage(string messageBuffer)
        {
            return ClientIrSmgApplicationStartResponse.IsValidMessage(messageBuffer) || ClientHeroBlastBootloaderStartResponse.IsValidMessage(messageBuffer) || (ClientHeroBlastApplicationEraseSectorResponse.IsValidMessage(messageBuffer) || ClientHeroBlastApplicationWriteResponse.IsValidMessage(messageBuffer)) || (ClientHeroBlastApplicationVerifyResponse.IsValidMessage(messageBuffer) || ClientHeroBlastChangeMemoryModeResponse.IsValidMessage(messageBuffer) || (ClientEraseSpifiSectorResponse.IsValidMessage(messageBuffer) || ClientHeroBlastWriteSpifiResponse.IsValidMessage(messageBuffer))) || (ClientAcknowledgeSoftwareVersion.IsValidCoreBootVersionMessage(messageBuffer) || ClientCoreGraphicsConsoleResponse.IsValidMessage(messageBuffer) || (ClientCoreGraphicsBootloaderStartResponse.IsValidMessage(messageBuffer) || ClientAcknowledgeDeviceTypeSet.IsValidMessage(messageBuffer)) || ClientCoreDeviceTypeMessage.IsValidMessage(messageBuffer));
        }

        protected override ISerialMessage CreateMessage()
        {
            // Each test reads Message, while each message object is built from MessageData; both
            // come from the base class.
            if (ClientIrSmgApplicationStartResponse.IsValidMessage(Message))
                return Send(new ClientIrSmgApplicationStartResponse(ComPort, MessageData));
            if (ClientHeroBlastBootloaderStartResponse.IsValidMessage(Message))
                return Send(new ClientHeroBlastBootloaderStartResponse(ComPort, MessageData));
            if (ClientHeroBlastApplicationEraseSectorResponse.IsValidMessage(Message))
                return Send(new ClientHeroBlastApplicationEraseSectorResponse(ComPort, MessageData));
            if (ClientHeroBlastApplicationWriteResponse.IsValidMessage(Message))
                return Send(new ClientHeroBlastApplicationWriteResponse(ComPort, MessageData));
            if (ClientHeroBlastApplicationVerifyResponse.IsValidMessage(Message))
                return Send(new ClientHeroBlastApplicationVerifyResponse(ComPort, MessageData));
            if (ClientHeroBlastChangeMemoryModeResponse.IsValidMessage(Message))
                return Send(new ClientHeroBlastChangeMemoryModeResponse(ComPort, MessageData));
            if (ClientEraseSpifiSectorResponse.IsValidMessage(Message))
                return Send(new ClientEraseSpifiSectorResponse(ComPort, MessageData));
            if (ClientHeroBlastWriteSpifiResponse.IsValidMessage(Message))
                return Send(new ClientHeroBlastWriteSpifiResponse(ComPort, MessageData));
            // Only the core boot form of the version acknowledgement is recognised here, through
            // IsValidCoreBootVersionMessage.
            if (ClientAcknowledgeSoftwareVersion.IsValidCoreBootVersionMessage(Message))
                return Send(new ClientAcknowledgeSoftwareVersion(ComPort, MessageData));
            if (ClientCoreGraphicsConsoleResponse.IsValidMessage(Message))
                return Send(new ClientCoreGraphicsConsoleResponse(ComPort, MessageData));
            if (ClientCoreGraphicsBootloaderStartResponse.IsValidMessage(Message))
                return Send(new ClientCoreGraphicsBootloaderStartResponse(ComPort, MessageData));
            if (ClientAcknowledgeDeviceTypeSet.IsValidMessage(Message))
                return Send(new ClientAcknowledgeDeviceTypeSet(ComPort, MessageData));
            if (ClientCoreDeviceTypeMessage.IsValidMessage(Message))
                return Send(new ClientCoreDeviceTypeMessage(ComPort, MessageData));
            // Reached only when no text pattern matched. The frame is parsed and its Type picks
            // one of four file-transfer messages. Each is built from the frame's Data payload
            // rather than the whole buffer, and any other type falls through to null.
            if (DeviceBinaryMessage.IsValid(MessageData))
            {
                DeviceBinaryMessage deviceBinaryMessage = DeviceBinaryMessage.FromBuffer(MessageData, null);
                switch (deviceBinaryMessage.Type)
                {
                    case UsbDeviceBinaryMessageType.FileTransferInfo:
                        return Send(new ClientFileTransferInfo(ComPort, deviceBinaryMessage.Data));
                    case UsbDeviceBinaryMessageType.FileTransferMissed:
                        return Send(new ClientFileTransferMissed(ComPort, deviceBinaryMessage.Data));
                    case UsbDeviceBinaryMessageType.FileTransferHashResponse:
                        return Send(new ClientFileTransferHashResponse(ComPort, deviceBinaryMessage.Data));
                    case UsbDeviceBinaryMessageType.FileTransferWriteStatus:
                        return Send(new ClientFileTransferWriteStatus(ComPort, deviceBinaryMessage.Data));
                }
            }
            // Null means nothing was recognised and nothing was published.
            return null;
        }

        /// <summary>
        /// Publishes under the concrete type TEntity, so subscribers to that type receive it, then
        /// returns the same instance to CreateMessage.
        /// </summary>
        private ISerialMessage Send<TEntity>(TEntity messageEntity) where TEntity : class, ISerialMessage
        {
            EventHub.Publish<TEntity>(messageEntity);
            return messageEntity;
        }
    }
}
