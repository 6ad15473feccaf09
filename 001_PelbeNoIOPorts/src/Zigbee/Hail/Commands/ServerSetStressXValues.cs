/*
 * Sets a stress level on devices in shock mode. The payload is three bytes: StressXFlags, the
 * fixed ShockMode value, then Level. ForceControl reads and writes the AssertControl bit of
 * StressXFlags. The broadcast constructor also turns StaggerResponse on.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerSetStressXValues : ZigbeeHailCommand
    {
        // This packet is always shock mode.
        private const byte ShockMode = 4;
        
        public ServerSetStressXValues(StressXLevel level) : this(BroadcastAddress, level)
        {
            StaggerResponse = true;
        }
        public ServerSetStressXValues(string destinationAddress, StressXLevel level)
            : base(HailCommandType.ServerSetStressXValues, HailPacketFlags.RequiresAcknowledgment, destinationAddress)
        {
            Level = level;
        }
        public StressXLevel Level { get; set; }
        public SetStressXValueFlags StressXFlags { get; set; }
        public bool ForceControl
        {
            get { return StressXFlags.HasFlag(SetStressXValueFlags.AssertControl); }
            set { SetStressXFlag(value, SetStressXValueFlags.AssertControl); }
        }
        protected override byte[] GetHailData()
        {
            // Each element is a single byte, so the enums are cast down. The flags byte is zero
            // unless ForceControl or StressXFlags is set first.
            return new List<byte>
                {
                    (byte) StressXFlags,
                    ShockMode,
                    (byte) Level
                }.ToArray();
        }

        private void SetStressXFlag(bool value, SetStressXValueFlags flag)
        {
            // Other bits of StressXFlags keep their values.
            if (value) StressXFlags |= flag;
            else StressXFlags &= ~flag;
        }
    }
}
