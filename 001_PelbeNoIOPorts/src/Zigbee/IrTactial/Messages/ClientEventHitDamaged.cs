/*
 * Hit event reporting damage; all of its fields come from ClientEventHitBase, and only its message
 * type id differs.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientEventHitDamaged : ClientEventHitBase
    {
        public ClientEventHitDamaged(string sourceAddress, List<byte> data) : base(IrTacticalMessageType.ClientEventHitDamaged, sourceAddress, data)
        {
        }
    }
}
