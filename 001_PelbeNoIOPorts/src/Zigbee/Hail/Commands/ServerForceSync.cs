/*
 * Builds a force-sync hail command whose payload is a single flag byte followed by a fixed
 * device-type value. OverwriteSync is a bool view over one bit of ForceSyncFlag: reading tests the
 * bit, and writing goes through SetStatusRequestFlag.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerForceSync : ZigbeeHailCommand
    {
        public ServerForceSync(string destinationAddress, bool overwriteSync) : this(destinationAddress)
        {
            OverwriteSync = overwriteSync;
        }

        private ServerForceSync(string destinationAddress) : base(HailCommandType.ServerForceSync, HailPacketFlags.None, destinationAddress)
        {
        }

        public bool OverwriteSync
        {
            get { return ForceSyncFlag.HasFlag(ForceSyncFlags.OverwriteCurrentSync); }
            set { SetStatusRequestFlag(value, ForceSyncFlags.OverwriteCurrentSync); }
        }

        public ForceSyncFlags ForceSyncFlag { get; set; }

        private static short DeviceType { get { return 0x000d; } }

        private void SetStatusRequestFlag(bool value, ForceSyncFlags flag)
        {
            if (value)
            {
                ForceSyncFlag |= flag;
            }
            else
            {
                // Clears only the given bit by masking through a byte round-trip, and leaves any
                // other flag bits unchanged.
                ForceSyncFlag = (ForceSyncFlags)((byte)ForceSyncFlag & ~(byte)flag);
            }
        }

        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>
            {
                (byte)ForceSyncFlag
            };
            // The constant 0x000d is serialised by the short GetBytes extension and appended after
            // the flag byte.
            bytes.AddRange(DeviceType.GetBytes());
            return bytes.ToArray();
        }
    }
}
