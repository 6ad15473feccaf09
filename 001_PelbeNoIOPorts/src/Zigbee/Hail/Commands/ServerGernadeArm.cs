/*
 * Builds the payload of a hail command that arms a grenade. It sends the session, arming and
 * detonation timing, IR blast id and power, an RGB colour and blast flags, with no acknowledgment
 * requested. The constructor sets only the destination, so every property stays zero until the
 * caller assigns it.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using static PelbeNo.IO.Ports.Zigbee.Hail.Enums.HailCommandType;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerGernadeArm : ZigbeeHailCommand
    {
        public ServerGernadeArm(string destinationAddress)
            : base(ServerGrenadeArm, HailPacketFlags.None, destinationAddress)
        {
        }

        /// <summary>
        /// An int, whereas DetonationFrequencyMilliseconds is a short. The two are therefore
        /// encoded at different widths.
        /// </summary>
        public int ArmingMilliseconds { get; set; }

        public BlastFlags BlastFlags { get; set; }

        /// <summary>
        /// Element always zero for Arise release
        /// </summary>
        public byte Blue { get; set; }

        public short DetonationFrequencyMilliseconds { get; set; }

        public int DetonationMilliseconds { get; set; }

        /// <summary>
        /// Element always zero for Ares release
        /// </summary>
        public byte Green { get; set; }

        public short IrBlastId { get; set; }

        public IrLedOuput IrBlastPower { get; set; }

        /// <summary>
        /// Red element of color, zero if not used must match all others
        /// </summary>
        public byte Red { get; set; }

        public short SessionId { get; set; }

        /// <summary>
        /// The payload order differs from the order the properties are declared in. This sequence
        /// is the layout the receiver parses.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var returnVal = new List<byte>();

            returnVal.AddRange(SessionId.GetBytes());
            returnVal.AddRange(ArmingMilliseconds.GetBytes());
            returnVal.AddRange(DetonationMilliseconds.GetBytes());
            returnVal.AddRange(DetonationFrequencyMilliseconds.GetBytes());
            returnVal.AddRange(IrBlastId.GetBytes());
            // The power enum and BlastFlags are each sent as a single byte.
            returnVal.Add((byte)IrBlastPower);
            returnVal.Add(Red);
            returnVal.Add(Green);
            returnVal.Add(Blue);
            returnVal.Add((byte)BlastFlags);

            return returnVal.ToArray();
        }
    }
}
