/*
 * Hit event reporting a kill; it adds no fields and reuses ClientEventHitBase parsing under its
 * own type id.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientEventHitKilled : ClientEventHitBase
    {
        public ClientEventHitKilled(string sourceAddress, List<byte> data) : base(IrTacticalMessageType.ClientEventHitKilled, sourceAddress, data)
        {
        }
    }
}
