/*
 * Decodes an end-of-game event; after the base class confirms the event, it reads the 16-bit game
 * duration at byte 5 and a raw end code byte at byte 7, so the payload needs at least eight bytes.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientEventEndGame : ClientEventBase
    {
        private const int GameDurationInSecondsDataPosition = 5;
        private const int EndCodeDataPosition = 7;

        public ClientEventEndGame(string sourceAddress, List<byte> data) : base(IrTacticalMessageType.ClientEventEndGame, sourceAddress, data)
        {
            GameDurationInSeconds = data.ToInt16(GameDurationInSecondsDataPosition);
            EndCode = data[EndCodeDataPosition];
        }

        public short GameDurationInSeconds { get; private set; }
        public byte EndCode { get; private set; }
    }
}
