/*
 * Represents an acknowledgment hail message. It is built either from received bytes or locally
 * from a packet number to acknowledge, can be matched against a sent ZigbeeHailCommand, and
 * publishes itself on EventHub.
 */
using System;
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientAcknowledgment : ZigbeeHailMessage
    {
        public ClientAcknowledgment(string sourceAddress, byte ackPacketNumber)
            : this(sourceAddress, CreateDataArray(ackPacketNumber))
        {
        }

        public ClientAcknowledgment(string sourceAddress, List<byte> data)
            : base(HailMessageType.Acknowledgment, sourceAddress, data)
        {
        }

        /// <summary>
        /// Lays out five bytes in the order ZigbeeHailCommand writes its header: a zero two-byte
        /// type field, a zero flag byte and a zero packet number, with the acknowledged number at
        /// offset 4.
        /// </summary>
        private static List<byte> CreateDataArray(byte ackPacketNumber)
        {
            var result = new List<byte>();
            result.AddRange(EndianBitExtensions.GetBytes((Int16)0)); //2 bytes
            result.Add(0); //1 bytes
            result.Add(0); //1 bytes
            result.Add(ackPacketNumber);

            return result;
        }

        public override string ToString()
        {
            return $"{GetType().Name} (Id={Id}, Acknowledge Number={AcknowledgmentNumber}, Packet Number={PacketNumber})";
        }

        /// <summary>
        /// True only when the command is non-null, its packet number equals this
        /// AcknowledgmentNumber, and this message came from the command's destination address.
        /// </summary>
        public bool IsAcknowledgementFor(ZigbeeHailCommand zigbeeHailCommand)
        {
            return zigbeeHailCommand != null 
                && zigbeeHailCommand.PacketNumber == AcknowledgmentNumber
                && zigbeeHailCommand.DestinationAddress == SourceAddress;
        }

        public override void PublishMessage()
        {
            EventHub.Publish(this);
        }
    }
}
