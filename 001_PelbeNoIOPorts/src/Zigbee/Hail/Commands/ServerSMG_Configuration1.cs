/*
 * Holds a device configuration that the server sets as properties: flag bits, radio channel, sound
 * levels, IR output settings, feedback timings, muzzle colour and magazine size. GetHailData
 * writes them in a fixed order, so the byte layout follows the order of its statements, not the
 * order in which properties are declared or assigned. SetFlag and GetFlag give bitwise access to
 * ConfigFlags. Nothing is validated, so any byte or ushort value goes straight into the payload.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerSMG_Configuration1 : ZigbeeHailCommand
    {
        /// <summary>
        /// Only the destination is taken here; every setting starts at its type default of zero
        /// until the caller assigns it before serialization.
        /// </summary>
        public ServerSMG_Configuration1(string destinationAddress) : base(HailCommandType.SMG_Configuration1, HailPacketFlags.None, destinationAddress)
        {
        }

        public SMG_Configuration1Flags ConfigFlags { get; set; }

        public byte ZigbeeChannel { get; set; }

        public byte SoundGunIndex { get; set; }
        public byte SoundMasterLevel { get; set; }
        public byte SoundChannel1Level { get; set; }
        public byte SoundChannel2Level { get; set; }

        public ushort IrId { get; set; }
        public byte IrOutputMode { get; set; }
        public ushort IrCoherentTicks { get; set; }
        public ushort IrIncoherentTicks { get; set; }
        public byte IrAmount { get; set; }
        public byte IrLane { get; set; }

        public ushort FeedbackRecoilTimeMS { get; set; }
        public ushort FeedbackVibrateTimeMS { get; set; }
        public ushort FeedbackVibrateDelayTimeMS { get; set; }
        public ushort FeedbackMuzzleTimeMS { get; set; }
        public byte FeedbackMuzzleColorRed { get; set; }
        public byte FeedbackMuzzleColorGreen { get; set; }
        public byte FeedbackMuzzleColorBlue { get; set; }

        public byte BehaviorMagazineSize { get; set; }

        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();

            // The flags are cast to uint before conversion, so they take a uint's width in the
            // payload whatever the enum's underlying type.
            bytes.AddRange(((uint)ConfigFlags).GetBytes());

            // Single-byte fields are appended directly and multi-byte ones go through GetBytes, so
            // reordering any of these lines changes the payload layout.
            bytes.Add(ZigbeeChannel);

            bytes.Add(SoundGunIndex);
            bytes.Add(SoundMasterLevel);
            bytes.Add(SoundChannel1Level);
            bytes.Add(SoundChannel2Level);

            bytes.AddRange(IrId.GetBytes());
            bytes.Add(IrOutputMode);
            bytes.AddRange(IrCoherentTicks.GetBytes());
            bytes.AddRange(IrIncoherentTicks.GetBytes());
            bytes.Add(IrAmount);
            bytes.Add(IrLane);

            bytes.AddRange(FeedbackRecoilTimeMS.GetBytes());
            bytes.AddRange(FeedbackVibrateTimeMS.GetBytes());
            bytes.AddRange(FeedbackVibrateDelayTimeMS.GetBytes());
            bytes.AddRange(FeedbackMuzzleTimeMS.GetBytes());
            bytes.Add(FeedbackMuzzleColorRed);
            bytes.Add(FeedbackMuzzleColorGreen);
            bytes.Add(FeedbackMuzzleColorBlue);

            bytes.Add(BehaviorMagazineSize);

            return bytes.ToArray();
        }

        public void SetFlag(bool value, SMG_Configuration1Flags flag)
        {
            // Setting ORs the bits in and clearing ANDs with their complement, so other flags are
            // left alone; for example, flags A|B followed by SetFlag(false, A) leaves B.
            if (value) ConfigFlags |= flag;
            else ConfigFlags &= ~flag;
        }

        public bool GetFlag(SMG_Configuration1Flags flag)
        {
            // Returns true when any bit of the given mask is set, so a mask that combines several
            // flags reports true even if only one of them is on.
            return (ConfigFlags & flag) != 0;
        }
    }
}
