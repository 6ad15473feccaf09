/*
 * Builds the payload of a hail command that plays a light pattern on a device. The pattern is a
 * list of timed segments, each giving locations, a duration in 50 ms ticks and a start and end
 * intensity, together with a flag word and a repeat count. Callers either pass segments directly
 * or pick a preset ServerFlashType. The preset constructors resolve the segment array and the
 * repeat count from the same type through two separate switches, so a new type must be added to
 * both. The primary constructor checks the inputs, and GetHailData later serialises the stored
 * fields in a fixed order.
 */
using System;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    using System.Collections.Generic;

    /// <summary>
    /// State is fixed at construction. The segment array is stored by reference without copying, so
    /// changing the caller's array afterwards changes what GetHailData emits.
    /// </summary>
    public class ServerFlash : ZigbeeHailCommand
    {
        /// <summary>
        /// 0x15 is 21 segments. The constructor enforces this limit, and it keeps the count within
        /// the single byte that GetHailData writes for it. The ten-segment circle preset is the
        /// largest preset and fits.
        /// </summary>
        private const int MaxNumberSegments = 0x15;
        /// <summary>
        /// Repeat count returned for looping presets, the largest ushort value. A count of 0 is
        /// rejected by the constructor, so it can never reach the payload.
        /// </summary>
        private const ushort RepeatInfinite = 0xffff;
        private readonly CommandFlagDefinitions _commandFlagDefinitions;

        private readonly FlashSegmentData[] _flashSegmentData;
        private readonly ushort _numberOfTimes;

        /// <summary>
        /// Throws if there are more than 21 segments or the repeat count is 0. An empty array is
        /// accepted, which the Off preset relies on. A null array fails at the Length read with a
        /// NullReferenceException, not an ArgumentException.
        /// </summary>
        public ServerFlash(string destinationAddress, CommandFlagDefinitions commandFlagDefinitions,
            FlashSegmentData[] flashSegmentData, ushort numberOfTimes) : base(HailCommandType.ServerFlash,
            HailPacketFlags.None, destinationAddress)
        {
            if (flashSegmentData.Length > MaxNumberSegments)
            {
                throw new ArgumentException("List too large", "flashSegmentData");
            }

            if (numberOfTimes == 0)
            {
                throw new ArgumentException("Number of Times is 0. Will never run", "numberOfTimes");
            }

            _commandFlagDefinitions = commandFlagDefinitions;
            _numberOfTimes = numberOfTimes;
            _flashSegmentData = flashSegmentData;
        }

        /// <summary>
        /// Defaults the flag word to ProximityUnlockH. GetSegmentData and GetNumberOfTimes run as
        /// constructor arguments, so an unknown type throws ArgumentOutOfRangeException before any
        /// validation in the primary constructor.
        /// </summary>
        public ServerFlash(string destinationAddress, ServerFlashType serverFlashType)
            : this(destinationAddress, CommandFlagDefinitions.ProximityUnlockH,
                GetSegmentData(serverFlashType), GetNumberOfTimes(serverFlashType))
        {
        }

        /// <summary>
        /// Same preset lookup as above, but with a flag word chosen by the caller.
        /// </summary>
        public ServerFlash(string destinationAddress, ServerFlashType serverFlashType,
            CommandFlagDefinitions commandFlagDefinitions)
            : this(destinationAddress, commandFlagDefinitions, GetSegmentData(serverFlashType),
                GetNumberOfTimes(serverFlashType))
        {
        }

        /// <summary>
        /// Sends the preset to a fixed destination address string, using the default flag word.
        /// </summary>
        public ServerFlash(ServerFlashType type) : this("000000000000FFFF", type)
        {
        }

        /// <summary>
        /// Two location groups fade in opposite directions. In segments one and two, the first
        /// group rises 0 to 31 while the second falls 31 to 0; segments three and four reverse
        /// both. NewSequence is set only on the first and third segments. Each segment lasts 10
        /// ticks.
        /// </summary>
        private static FlashSegmentData[] AlternatePulsateSegmentData()
        {
            // 500 / 50 = 10 ticks.
            var duration = Get50MsTicks(500);
            // 0 maps to 0 and 1.0 maps to 31 on the intensity scale.
            var startIntensity = GetIntensityPercentage(0);
            var endIntensity = GetIntensityPercentage(1.0);

            return new List<FlashSegmentData>
            {
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.LeftFrontLow |
                                   FlashSegmentDataLocationFlag.LeftFrontHigh |
                                   FlashSegmentDataLocationFlag.RightFrontHigh |
                                   FlashSegmentDataLocationFlag.RightFrontLow |
                                   FlashSegmentDataLocationFlag.LeftRearLow |
                                   FlashSegmentDataLocationFlag.RightRearLow,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.LeftFrontMiddle |
                                   FlashSegmentDataLocationFlag.RightFrontMiddle |
                                   FlashSegmentDataLocationFlag.LeftRearHigh |
                                   FlashSegmentDataLocationFlag.RightRearHigh,
                    Duration50MsTicks = duration,
                    StartIntensity = endIntensity,
                    EndIntensity = startIntensity
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.LeftFrontLow |
                                   FlashSegmentDataLocationFlag.LeftFrontHigh |
                                   FlashSegmentDataLocationFlag.RightFrontHigh |
                                   FlashSegmentDataLocationFlag.RightFrontLow |
                                   FlashSegmentDataLocationFlag.LeftRearLow |
                                   FlashSegmentDataLocationFlag.RightRearLow,
                    Duration50MsTicks = duration,
                    StartIntensity = endIntensity,
                    EndIntensity = startIntensity
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.LeftFrontMiddle |
                                   FlashSegmentDataLocationFlag.RightFrontMiddle |
                                   FlashSegmentDataLocationFlag.LeftRearHigh |
                                   FlashSegmentDataLocationFlag.RightRearHigh,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                }
            }.ToArray();
        }

        /// <summary>
        /// Ten single-location segments, each set with NewSequence and each fading 31 to 0 over 2
        /// ticks (100 ms). The order runs left front high, middle, low; right front low, middle,
        /// high; right rear high, low; then left rear low, high.
        /// </summary>
        private static FlashSegmentData[] CircleSegmentData()
        {
            var duration = Get50MsTicks(100);
            var startIntensity = GetIntensityPercentage(1);
            var endIntensity = GetIntensityPercentage(0);

            return new List<FlashSegmentData>
            {
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.LeftFrontHigh,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.LeftFrontMiddle,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.LeftFrontLow,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },

                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.RightFrontLow,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },

                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.RightFrontMiddle,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.RightFrontHigh,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },

                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.RightRearHigh,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.RightRearLow,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },

                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.LeftRearLow,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                },

                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.LeftRearHigh,
                    Duration50MsTicks = duration,
                    StartIntensity = startIntensity,
                    EndIntensity = endIntensity
                }
            }.ToArray();
        }

        /// <summary>
        /// Integer division truncates toward zero. 50 ms gives 1 tick, 75 gives 1, 100 gives 2 and
        /// 10000 gives 200, while anything under 50 gives 0. A quotient above 65535 would wrap on
        /// the ushort cast in the default unchecked context.
        /// </summary>
        private static ushort Get50MsTicks(int milliseconds)
        {
            return (ushort) (milliseconds/50);
        }

        /// <summary>
        /// Maps a 0 to 1 fraction onto a 0 to 31 scale and truncates the product. 1 gives 31, 0.7
        /// gives 21.7 so 21, 0.5 gives 15.5 so 15, 0.2 gives 6.2 so 6, and 0.1 gives 3.1 so 3.
        /// </summary>
        private static byte GetIntensityPercentage(double percentage)
        {
            return (byte) (31*percentage);
        }

        /// <summary>
        /// Off returns 1 rather than 0 because the primary constructor rejects a zero count; the
        /// Off pattern itself has no segments. The one-time presets return 1, and the looping
        /// presets return RepeatInfinite. This switch must list the same types as GetSegmentData,
        /// or a preset will throw from one switch but not the other.
        /// </summary>
        private static ushort GetNumberOfTimes(ServerFlashType type)
        {
            switch (type)
            {
                case ServerFlashType.Off:
                case ServerFlashType.CircleOneTime:
                case ServerFlashType.PulsateOneTime:
                case ServerFlashType.HeartbeatOneTime:
                    return 1;
                case ServerFlashType.ShoulderFlash:
                case ServerFlashType.CircleRepeat:
                case ServerFlashType.Pulsate:
                case ServerFlashType.Heartbeat:
                case ServerFlashType.AlternatePulsate:
                case ServerFlashType.SolidOn:
                    return RepeatInfinite;

                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Preset types that share a pattern differ only in the repeat count from GetNumberOfTimes.
        /// The exception is Pulsate versus PulsateOneTime, which also differ in step length: 500 ms
        /// gives 10 ticks and 100 ms gives 2. Off maps to an empty segment list.
        /// </summary>
        private static FlashSegmentData[] GetSegmentData(ServerFlashType type)
        {
            switch (type)
            {
                case ServerFlashType.Off:
                    return OffSegmentData();
                case ServerFlashType.ShoulderFlash:
                    return ShoulderFlashSegmentData();

                case ServerFlashType.CircleRepeat:
                case ServerFlashType.CircleOneTime:
                    return CircleSegmentData();
                case ServerFlashType.Pulsate:
                    return PulsateSegmentData(500);

                case ServerFlashType.PulsateOneTime:
                    return PulsateSegmentData(100);

                case ServerFlashType.AlternatePulsate:
                    return AlternatePulsateSegmentData();

                case ServerFlashType.Heartbeat:
                case ServerFlashType.HeartbeatOneTime:
                    return HeartbeatSegmentData();

                case ServerFlashType.SolidOn:
                    return SolidOnSegmentData();
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Five whole-light segments, each with NewSequence. The pattern rises 3 to 31 in 1 tick,
        /// falls 31 to 6 over 6 ticks, jumps to 15 and rises to 31 in 2 ticks, fades 31 to 0 over 8
        /// ticks, then holds 0 for 4 ticks. One beat is therefore 1 + 6 + 2 + 8 + 4 = 21 ticks,
        /// about 1050 ms.
        /// </summary>
        private static FlashSegmentData[] HeartbeatSegmentData()
        {
            // Union of all ten named positions, with NewSequence left out so each segment can add
            // it.
            var all = FlashSegmentDataLocationFlag.LeftFrontLow |
                      FlashSegmentDataLocationFlag.LeftFrontMiddle |
                      FlashSegmentDataLocationFlag.LeftFrontHigh |
                      FlashSegmentDataLocationFlag.RightFrontHigh |
                      FlashSegmentDataLocationFlag.RightFrontMiddle |
                      FlashSegmentDataLocationFlag.RightFrontLow |
                      FlashSegmentDataLocationFlag.LeftRearLow |
                      FlashSegmentDataLocationFlag.LeftRearHigh |
                      FlashSegmentDataLocationFlag.RightRearHigh |
                      FlashSegmentDataLocationFlag.RightRearLow;

            var flashDataList = new List<FlashSegmentData>
            {
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence | all,
                    Duration50MsTicks = Get50MsTicks(50),
                    StartIntensity = GetIntensityPercentage(0.1),
                    EndIntensity = GetIntensityPercentage(1)
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence | all,
                    Duration50MsTicks = Get50MsTicks(300),
                    StartIntensity = GetIntensityPercentage(1),
                    EndIntensity = GetIntensityPercentage(0.2)
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence | all,
                    Duration50MsTicks = Get50MsTicks(100),
                    StartIntensity = GetIntensityPercentage(0.5),
                    EndIntensity = GetIntensityPercentage(1)
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence | all,
                    Duration50MsTicks = Get50MsTicks(400),
                    StartIntensity = GetIntensityPercentage(1),
                    EndIntensity = GetIntensityPercentage(0)
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence | all,
                    Duration50MsTicks = Get50MsTicks(200),
                    StartIntensity = GetIntensityPercentage(0),
                    EndIntensity = GetIntensityPercentage(0)
                }
            };

            return flashDataList.ToArray();
        }

        /// <summary>
        /// Empty list. GetHailData then writes a segment count of 0 followed by no segment bytes.
        /// </summary>
        private static FlashSegmentData[] OffSegmentData()
        {
            return new FlashSegmentData[0];
        }

        /// <summary>
        /// Two whole-light segments, each lasting durationMilliseconds / 50 ticks. The first ramps
        /// intensity 3 up to 21 and the second ramps it back down from 21 to 3.
        /// </summary>
        private static FlashSegmentData[] PulsateSegmentData(int durationMilliseconds)
        {
            var duration = Get50MsTicks(durationMilliseconds);
            var intensityLow = GetIntensityPercentage(0.1);
            var intensityHigh = GetIntensityPercentage(0.7);
            var all = FlashSegmentDataLocationFlag.LeftFrontLow |
                      FlashSegmentDataLocationFlag.LeftFrontMiddle |
                      FlashSegmentDataLocationFlag.LeftFrontHigh |
                      FlashSegmentDataLocationFlag.RightFrontHigh |
                      FlashSegmentDataLocationFlag.RightFrontMiddle |
                      FlashSegmentDataLocationFlag.RightFrontLow |
                      FlashSegmentDataLocationFlag.LeftRearLow |
                      FlashSegmentDataLocationFlag.LeftRearHigh |
                      FlashSegmentDataLocationFlag.RightRearHigh |
                      FlashSegmentDataLocationFlag.RightRearLow;

            return new List<FlashSegmentData>
            {
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence | all,
                    Duration50MsTicks = duration,
                    StartIntensity = intensityLow,
                    EndIntensity = intensityHigh
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence | all,
                    Duration50MsTicks = duration,
                    StartIntensity = intensityHigh,
                    EndIntensity = intensityLow
                }
            }.ToArray();
        }

        /// <summary>
        /// Shoulder flash. Flash the heighest points for the car position
        /// </summary>
        private static FlashSegmentData[] ShoulderFlashSegmentData()
        {
            // The left front and left rear high points fade 31 to 0 over 2 ticks, then the right
            // front and right rear high points do the same. The first segment computes its end
            // value inline, but it is also 0, the same as intensityLow.
            var duration = Get50MsTicks(100);
            var intensityHigh = GetIntensityPercentage(1);
            var intensityLow = GetIntensityPercentage(0);

            return new List<FlashSegmentData>
            {
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence | 
                                   FlashSegmentDataLocationFlag.LeftFrontHigh |
                                   FlashSegmentDataLocationFlag.LeftRearHigh, 
                    Duration50MsTicks = duration,
                    StartIntensity = intensityHigh,
                    EndIntensity = GetIntensityPercentage(0)
                },
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.RightFrontHigh |
                                   FlashSegmentDataLocationFlag.RightRearHigh,
                    Duration50MsTicks = duration,
                    StartIntensity = intensityHigh,
                    EndIntensity = intensityLow
                }
            }.ToArray();
        }


        /// <summary>
        /// One segment that holds every location at 31 for 10000 ms, which is 200 ticks. Combined
        /// with RepeatInfinite, that segment is replayed rather than left to end.
        /// </summary>
        private static FlashSegmentData[] SolidOnSegmentData()
        {
            return new List<FlashSegmentData>
            {
                new FlashSegmentData
                {
                    LocationFlag = FlashSegmentDataLocationFlag.NewSequence |
                                   FlashSegmentDataLocationFlag.LeftFrontLow |
                                   FlashSegmentDataLocationFlag.LeftFrontMiddle |
                                   FlashSegmentDataLocationFlag.LeftFrontHigh |
                                   FlashSegmentDataLocationFlag.RightFrontHigh |
                                   FlashSegmentDataLocationFlag.RightFrontMiddle |
                                   FlashSegmentDataLocationFlag.RightFrontLow |
                                   FlashSegmentDataLocationFlag.LeftRearLow |
                                   FlashSegmentDataLocationFlag.LeftRearHigh |
                                   FlashSegmentDataLocationFlag.RightRearHigh |
                                   FlashSegmentDataLocationFlag.RightRearLow,
                    Duration50MsTicks = Get50MsTicks(10000),
                    StartIntensity = GetIntensityPercentage(1),
                    EndIntensity = GetIntensityPercentage(1)
                }
            }.ToArray();
        }

        /// <summary>
        /// The layout is the flag word, then the repeat count, then one byte of segment count, then
        /// each segment's own bytes in array order. Byte order and field widths within each part
        /// come from the GetBytes extensions.
        /// </summary>
        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();

            // The flag enum is narrowed to ushort first, so GetBytes serialises it as a ushort
            // regardless of the enum's declared type.
            bytes.AddRange(((ushort) _commandFlagDefinitions).GetBytes());
            bytes.AddRange(_numberOfTimes.GetBytes());
            // This byte cast cannot truncate, because the constructor caps the length at 21.
            bytes.Add((byte) _flashSegmentData.Length);

            foreach (var flashData in _flashSegmentData)
            {
                bytes.AddRange(flashData.GetBytes());
            }

            return bytes.ToArray();
        }
    }
}
