/*
 * Unsigned 32-bit mask with one bit per configuration field. Bits 0 to 16 are grouped as network,
 * sound, IR, feedback and general.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum SMG_Configuration1Flags : UInt32
    {
        /// <summary>
        /// None (0) selects no field, and all seventeen fields together give 0x1FFFF (131071).
        /// </summary>
        None = 0,

        //Network
        ZigbeeChannel = 1 << 0,

        //Sound Section
        SoundGunIndex = 1 << 1,
        SoundMasterLevel = 1 << 2,
        SoundChannel1Level = 1 << 3,
        SoundChannel2Level = 1 << 4,

        //IR Settings
        IrID = 1 << 5,
        IrOutputMode = 1 << 6,
        IrCoherentTicks = 1 << 7,
        IrIncoherentTicks = 1 << 8,
        IrAmount = 1 << 9,

        /// <summary>
        /// IrLane takes bit 10 (1024), the last of the IR bits.
        /// </summary>
        IrLane = 1 << 10,

        //Feedback
        FeedbackRecoilTimeMS = 1 << 11,
        FeedbackVibrateTimeMS = 1 << 12,
        FeedbackVibrateDelayTimeMS = 1 << 13,
        FeedbackMuzzleTimeMS = 1 << 14,
        FeedbackMuzzleColorRGB = 1 << 15,

        //General
        BehaviorMagazineSize = 1 << 16
    }
}
