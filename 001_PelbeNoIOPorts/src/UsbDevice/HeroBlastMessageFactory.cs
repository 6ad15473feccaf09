/*
 * Recognises replies from a HeroBlast device by testing text against each response type's
 * IsValidMessage, and builds the first type that matches. One private method serves both roles the
 * base needs. As BufferContainsValidMessage it runs with publishing off and reports whether any
 * type matched. As CreateMessage it runs on the prefix the base matched, publishes the built
 * message on the event hub and returns it. Both roles use the same tests in the same order, so
 * they agree on which text forms a message.
 */
using PelbeNo.Common;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice
{
    public class HeroBlastMessageFactory : DeviceMessageFactory
    {
        public HeroBlastMessageFactory(string comPort)
          : base(comPort)
        {
        }



        protected override bool BufferContainsValidMessage(string messageBuffer)
        {
            // Builds and discards a message object only to learn whether any type matches, with
            // publishing off so the check raises no event. Its MessageData comes from the current
            // MessageIndex, which during ProcessData's first whole-buffer test is whatever the
            // previous DetermineMessage left.
            return null != CreateMessage(messageBuffer, false);
        }

        protected override ISerialMessage CreateMessage()
        {
            // Message is the shortest prefix DetermineMessage found valid and MessageData holds
            // its bytes, so only that prefix is parsed and published.
            return CreateMessage(Message, true);
        }

        private ISerialMessage CreateMessage(string message, bool publishToEventHub)
        {
            // Checks run in this order and the first match returns, so if a string passes several
            // IsValidMessage tests, moving a block changes which type it becomes.
            if (ClientHeroBlastChangeMemoryModeResponse.IsValidMessage(message))
            {
                // MessageData gives each message its own copy of the prefix bytes.
                var heroBlastMessage = new ClientHeroBlastChangeMemoryModeResponse(ComPort, MessageData);
                // Publishing only on the CreateMessage path keeps validity checks from raising
                // events for a message that is then built and published again.
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;

            }
            if (ClientHeroBlastEraseSpifiResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastEraseSpifiResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;

            }
            if (ClientHeroBlastWriteSpifiResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastWriteSpifiResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastVerifySpifiResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastVerifySpifiResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastEraseNuvotonResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastEraseNuvotonResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastWriteNuvotonResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastWriteNuvotonResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastApplicationEraseSectorResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastApplicationEraseSectorResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastApplicationStartResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastApplicationStartResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastApplicationVerifyResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastApplicationVerifyResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastApplicationWriteResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastApplicationWriteResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastCommunicationOpenResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastCommunicationOpenResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastBootloaderStartResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastBootloaderStartResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            // Binary-mode responses are still matched here by their text; the base's separate
            // byte-247 test can accept a prefix that none of these blocks recognises.
            if (ClientHeroBlastBinaryWriteAudioDataResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastBinaryWriteAudioDataResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastBinaryWriteGraphicDataResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastBinaryWriteGraphicDataResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastEnterBinaryModeResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastEnterBinaryModeResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastExitBinaryModeResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastExitBinaryModeResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            if (ClientHeroBlastPrintToScreenResponse.IsValidMessage(message))
            {
                var heroBlastMessage = new ClientHeroBlastPrintToScreenResponse(ComPort, MessageData);
                if (publishToEventHub)
                    EventHub.Publish(heroBlastMessage);
                return heroBlastMessage;
            }
            // As a validity answer, null means keep waiting; returned from CreateMessage, it
            // yields a null item while the base still removes the prefix bytes.
            return null;
        }
    }
}
