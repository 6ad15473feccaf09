/*
 * Turns frames addressed to this adapter into typed target messages. The base parser accepts only
 * frames whose destination equals TargetCommand.AdapterSourceAddress. CreateMessage then reads the
 * message id from the payload, builds the matching TargetMessage subclass, publishes it on the
 * event hub and returns it to the parser, which yields it.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.RS485.Target.Messages;

namespace PelbeNo.IO.Ports.RS485.Target
{
    public class TargetMessageFactory : RS485MessageFactory
    {
        public TargetMessageFactory() : base(TargetCommand.AdapterSourceAddress)
        {
        }

        #region Methods

        protected override ISerialMessage CreateMessage()
        {
            // A payload shorter than two bytes has no id, so nothing is published and null is
            // yielded.
            var messageId = GetMessageId(Data);

            if (messageId == null)
            {
                return null;
            }

            var message = (TargetMessageType) messageId.Value;
            TargetMessage serialMessage = null;

            // Each known type is both published and returned. An id with no matching case leaves
            // serialMessage null, so null is yielded and nothing is published.
            switch (message)
            {
                case TargetMessageType.ClientNegativeAcknowledge:
                    serialMessage = new ClientNegativeAcknowledge(SourceAddress, Data);
                    EventHub.Publish((ClientNegativeAcknowledge)serialMessage);
                    break;
                case TargetMessageType.ClientAcknowledge:
                    serialMessage = new ClientAcknowledge(SourceAddress, Data);
                    EventHub.Publish((ClientAcknowledge)serialMessage);
                    break;
                case TargetMessageType.ClientDiscoveryHit:
                    serialMessage = new ClientDiscoveryHit(SourceAddress, Data);
                    EventHub.Publish((ClientDiscoveryHit)serialMessage);
                    break;
                case TargetMessageType.ClientHitInformationResponse:
                    // The ClientHitInformationResponse id is built as a ClientHitRequestResponse.
                    serialMessage = new ClientHitRequestResponse(SourceAddress, Data);
                    EventHub.Publish((ClientHitRequestResponse)serialMessage);
                    break;
                case TargetMessageType.ClientPing:
                    serialMessage = new ClientPing(SourceAddress, Data);
                    EventHub.Publish((ClientPing)serialMessage);
                    break;
                case TargetMessageType.ClientBootloadVersionResponse:
                    serialMessage = new ClientBootloaderVersionResponse(SourceAddress, Data);
                    EventHub.Publish((ClientBootloaderVersionResponse)serialMessage);
                    break;
                case TargetMessageType.ClientApplicationVersionResponse:
                    serialMessage = new ClientApplicationVersionResponse(SourceAddress, Data);
                    EventHub.Publish((ClientApplicationVersionResponse)serialMessage);
                    break;
                case TargetMessageType.ClientChecksumResponse:
                    serialMessage = new ClientChecksumResponse(SourceAddress, Data);
                    EventHub.Publish((ClientChecksumResponse)serialMessage);
                    break;
                case TargetMessageType.ClientWritePageRequestResponse:
                    serialMessage = new ClientWritePageRequestResponse(SourceAddress, Data);
                    EventHub.Publish((ClientWritePageRequestResponse)serialMessage);
                    break;
                case TargetMessageType.ClientOperationalModeResponse:
                   serialMessage = new ClientOperationalModeResponse(SourceAddress, Data);
                   EventHub.Publish((ClientOperationalModeResponse)serialMessage);
                   break;
            }

            return serialMessage;
        }

        /// <summary>
        /// The id is the first two payload bytes, converted by ToByteFromAscii from index 0.
        /// </summary>
        private static byte? GetMessageId(ICollection<byte> data)
        {
            return data.Count < 2 ? (byte?) null : data.ToByteFromAscii(0);
        }
        #endregion
    }
}
