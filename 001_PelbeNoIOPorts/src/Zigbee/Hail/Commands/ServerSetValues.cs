/*
 * Combines a stress level and mode with a gun output mode in one payload, where two flag bits say
 * which of them devices should take over. The public constructors pass through a private one that
 * sets the flags from sentinel inputs. That one chains to the address-only constructor, which sets
 * acknowledgment and the default gun mode. GetHailData writes Flags, StressXMode, StressXLevel and
 * GunOutputMode, in that order.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    /// <summary>
    /// Group many SERVER_SET_ command into one packet.
    /// </summary>
    public class ServerSetValues : ZigbeeHailCommand
    {
        /// <summary>
        /// The parameterless form broadcasts with both sentinels, so neither control flag is set
        /// and no acknowledgment is requested.
        /// </summary>
        public ServerSetValues() : this(BroadcastAddress, (GunOutputMode)0xFF, StressXLevel.CurrentLevel) { }

        public ServerSetValues(string destinationAddress, GunOutputMode gunOutputMode) : this(destinationAddress, gunOutputMode, StressXLevel.CurrentLevel) { }
        private ServerSetValues(string destinationAddress, GunOutputMode gunOutputMode, StressXLevel stressXLevel) : this(destinationAddress)
        {
            // StressXLevel.CurrentLevel leaves the flag off, and level and mode keep their
            // defaults. Any other level is forced: level 0 selects Vibrate and anything else
            // selects Shock.
            StressXForceControl = stressXLevel != StressXLevel.CurrentLevel;
            if (StressXForceControl)
            {
                StressXLevel = stressXLevel;
                StressXMode = stressXLevel == 0 ? StressXMode.Vibrate : StressXMode.Shock;
            }
            // 0xFF means the gun is not forced; in that case NormalFire is written instead of the
            // sentinel value.
            GunForceControl = (int) gunOutputMode != 0xFF;
            GunOutputMode = GunForceControl ? gunOutputMode : GunOutputMode.NormalFire;
        }
        
        public ServerSetValues(string destinationAddress)
            : base(HailCommandType.ServerSetValue, HailPacketFlags.None, destinationAddress)
        {
            // Acknowledgment is required only for an addressed device, not for a broadcast.
            RequiresAcknowledgement = destinationAddress != BroadcastAddress;
            GunOutputMode = GunOutputMode.NormalFire;
        }
        public StressXLevel StressXLevel { get; set; }
        public StressXMode StressXMode { get; set; }
        public ServerSetValueFlags Flags { get; set; }
        public GunOutputMode GunOutputMode { get; set; }
        public bool StressXForceControl
        {
            get { return Flags.HasFlag(ServerSetValueFlags.StressXAssertControl); }
            set { SetFlag(value, ServerSetValueFlags.StressXAssertControl); }
        }
        public bool GunForceControl
        {
            get { return Flags.HasFlag(ServerSetValueFlags.GunAssertControl); }
            set { SetFlag(value, ServerSetValueFlags.GunAssertControl); }
        }
        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();
            // Flags are cast to ushort before conversion, while the mode, level and gun mode are
            // each written as one byte.
            bytes.AddRange(((ushort)Flags).GetBytes());
            bytes.Add((byte)StressXMode);
            bytes.Add((byte)StressXLevel);
            bytes.Add((byte)GunOutputMode);
            return bytes.ToArray();
        }

        private void SetFlag(bool value, ServerSetValueFlags flag)
        {
            if (value) Flags |= flag;
            else Flags &= ~flag;
        }
    }
}
