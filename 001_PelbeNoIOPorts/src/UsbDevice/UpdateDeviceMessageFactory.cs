/*
 * Recognizes the replies a device sends while it is being updated and turns them into typed
 * acknowledgement messages. BufferContainsValidMessage accepts the buffer when any of several
 * markers appears. CreateMessage then tests the markers in a fixed order and publishes and returns
 * a message for the first that holds, or returns null. IsRebootingFromCommunicationProcessorUpdate
 * is set by the caller and gates the _App> bootloader prompt.
 */
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice
{
    public class UpdateDeviceMessageFactory : DeviceMessageFactory
    {

        #region Construction

        public UpdateDeviceMessageFactory(string comPort) : base(comPort) { }

        #endregion Construction

        #region Methods

        /// <summary>
        /// Affects only the _App&gt; test in CreateMessage; the validity check ignores it.
        /// </summary>
        public bool IsRebootingFromCommunicationProcessorUpdate { get; set; }

        protected override bool BufferContainsValidMessage(string message)
        {
            var containsOk = MessageContainsCarriageReturn(message, "OK");
            var containsAck = message.Contains("ACK");
            // A buffer containing Core_ is never taken as a bootloader version reply, here or in
            // CreateMessage.
            var containsBoot = MessageContainsCarriageReturn(message, "Boot") && !message.Contains("Core_");
            var containsFullVersionMessage = ContainsFullVersionMessage(message);
            var containsFirmware = MessageContainsCarriageReturn(message, "Firmware");
            var containsBootloaderCommand = message.Contains("q") || message.Contains("_App>");
            // Single characters are enough: any uppercase M or any plus sign anywhere in the
            // buffer makes it valid.
            var containsNegativeAck = message.Contains("M") || message.Contains("+");

            return containsOk || containsAck || containsBoot || containsFullVersionMessage ||
                   containsFirmware || containsBootloaderCommand || containsNegativeAck;
        }

        protected override ISerialMessage CreateMessage()
        {
            ISerialMessage result = null;

            // Order matters. A buffer that passes the OK check yields the settings acknowledgement
            // even if it also holds ACK. ACK is tested last, so a buffer that also holds M or +
            // becomes a negative acknowledgement.
            if (MessageContainsCarriageReturn(Message, "OK"))
            {
                var data = DataToProcess.Take(MessageIndex).ToList();
                var settingsMessage = new ClientAcknowledgeCommandModuleSettings(ComPort, data);
                EventHub.Publish(settingsMessage);

                result = settingsMessage;
            }
            else if (MessageContainsCarriageReturn(Message, "Boot") && !Message.Contains("Core_"))
            {
                var data = DataToProcess.Take(MessageIndex).ToList();
                var bootVersionMessage = new ClientAcknowledgeBootloaderVersion(ComPort, data);
                EventHub.Publish(bootVersionMessage);

                result = bootVersionMessage;
            }
            else if (ContainsSoftwareHardware(Message) || ContainsFullVersionMessage(Message) || Message.Contains("Firmware"))
            {
                var data = DataToProcess.Take(MessageIndex).ToList();
                var firmwareMessage = new ClientAcknowledgeSoftwareVersion(ComPort, data);
                EventHub.Publish(firmwareMessage);

                result = firmwareMessage;
            }
            else if (Message.Contains("q") || Message.Contains("_App>") && IsRebootingFromCommunicationProcessorUpdate)
            {
                var data = DataToProcess.Take(MessageIndex).ToList();
                var bootloaderCommandMessage = new ClientAcknowledgeBootloaderCommand(ComPort, data);
                EventHub.Publish(bootloaderCommandMessage);

                result = bootloaderCommandMessage;
            }
            else if (Message.Contains("M") || Message.Contains("+"))
            {
                var data = DataToProcess.Take(MessageIndex).ToList();
                var negativeAcknowledgeMessage = new ClientNegativeAcknowledge(ComPort, data);
                EventHub.Publish(negativeAcknowledgeMessage);

                result = negativeAcknowledgeMessage;
            }
            else if (Message.Contains("ACK"))
            {
                var data = DataToProcess.Take(MessageIndex).ToList();
                var forceBootloaderMessage = new ClientAcknowledgeForceDeviceBootloader(ComPort, data);
                EventHub.Publish(forceBootloaderMessage);

                result = forceBootloaderMessage;
            }
            return result;
        }

        private bool ContainsSoftwareHardware(string message)
        {
            return message.Contains("Software") && MessageContainsCarriageReturn(message, "Hardware");
        }

        /// <summary>
        /// Needs Device, Application and the Loader check. When the text also has a Device:Core or
        /// Device:SensorCore line, it must also pass IsValidCoreBootVersionMessage.
        /// </summary>
        private bool ContainsFullVersionMessage(string message)
        {
            var containsFullVersionTag = message.Contains("Device") && message.Contains("Application") && MessageContainsCarriageReturn(message, "Loader");
            var containsCoreTag = message.Contains("Device:Core\r") || message.Contains("Device:SensorCore\r");

            if (containsFullVersionTag && containsCoreTag)
            {
                containsFullVersionTag &= ClientAcknowledgeSoftwareVersion.IsValidCoreBootVersionMessage(message);
            }

            return containsFullVersionTag;
        }

        #endregion Methods

    }
}
