/*
 * Sixteen-bit flags naming the light segments a flash covers, with combined masks for each side,
 * each end and the whole device.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum FlashSegmentDataLocationFlag : ushort
    {
        NewSequence = 1 << 0,
        /// <summary>
        /// Bit 1 has no name. The segment bits run from 2 to 11, so the front has six segments and
        /// the rear four.
        /// </summary>
        LeftFrontLow = 1 << 2,
        LeftFrontMiddle = 1 << 3,
        LeftFrontHigh = 1 << 4,
        RightFrontHigh = 1 << 5,
        RightFrontMiddle = 1 << 6,
        RightFrontLow = 1 << 7,
        LeftRearLow = 1 << 8,
        LeftRearHigh = 1 << 9,
        RightRearHigh = 1 << 10,
        RightRearLow = 1 << 11,
        AllFrontLeft = LeftFrontLow | LeftFrontMiddle | LeftFrontHigh,
        AllFrontRight = RightFrontHigh | RightFrontMiddle | RightFrontLow,
        AllRearLeft = LeftRearLow | LeftRearHigh,
        AllRearRight = RightRearHigh | RightRearLow,
        AllLeft = AllFrontLeft | AllRearLeft,
        AllRight = AllFrontRight | AllRearRight,
        AllFront = AllFrontLeft | AllFrontRight,
        AllRear = AllRearLeft | AllRearRight,
        /// <summary>
        /// All combines the ten segment bits into 0x0FFC (4092) and leaves out NewSequence.
        /// </summary>
        All = AllLeft | AllRight,
    }
}
