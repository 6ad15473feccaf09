/*
 * Decodes a game-start event whose only extra field is a 32-bit start tick count read from bytes 5
 * to 8, after the base class has handled and confirmed the session and event fields.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientEventStartGame : ClientEventBase
    {
        private const int StartTimeTickCountDataPosition = 5;

        public ClientEventStartGame(string sourceAddress, List<byte> data) : base(IrTacticalMessageType.ClientEventStartGame, sourceAddress, data)
        {
            StartTimeTickCount = data.ToInt32(StartTimeTickCountDataPosition);
        }

        public int StartTimeTickCount { get; private set; }
    }
}
