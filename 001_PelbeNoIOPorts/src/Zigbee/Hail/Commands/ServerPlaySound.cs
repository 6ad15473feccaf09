/*
 * Sends a play-sound command whose payload is a single short sound number. The constructor fixes
 * the device type and sound type, and GetPlaySound turns that pair into the number each device
 * family expects.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerPlaySound : ZigbeeHailCommand
    {

        public ServerPlaySound(string destinationAddress, DeviceType deviceType, PlaySoundType soundType) : base(HailCommandType.ServerPlaySound, HailPacketFlags.None, destinationAddress)
        {
            DeviceType = deviceType;
            SoundType = soundType;
        }

        /// <summary>
        /// This field and SoundType are private and set only by the constructor, so the sound
        /// chosen for an instance cannot change after it is created.
        /// </summary>
        private DeviceType DeviceType { get; set; }

        private PlaySoundType SoundType { get; set; }

        /// <summary>
        /// The short is serialized by the GetBytes extension, so the payload holds exactly one
        /// value.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var list = new List<byte>();
            list.AddRange(GetPlaySound().GetBytes());
            return list.ToArray();
        }

        /// <summary>
        /// Looks up the device type first, then the sound type. Any pair not listed, including an
        /// unknown device type, returns 0, and Tagged returns 0 for every device. For example,
        /// Field with AmmoPickup returns 22.
        /// </summary>
        private short GetPlaySound()
        {
            switch (DeviceType)
            {
                // CtShockwave and CsV3Gun share the same three numbers: Idle 44, Respawn 45 and
                // UnTag 43. The extra sound types fall through to 0 for these devices.
                case DeviceType.CtShockwave:
                    switch (SoundType)
                    {
                        case PlaySoundType.Idle:
                            return 44;
                        case PlaySoundType.Respawn:
                            return 45;
                        case PlaySoundType.UnTag:
                            return 43;
                        case PlaySoundType.Tagged:
                            return 0;
                        default:
                            return 0;
                    }
                case DeviceType.CsV3Gun:
                    switch (SoundType)
                    {
                        case PlaySoundType.Idle:
                            return 44;
                        case PlaySoundType.Respawn:
                            return 45;
                        case PlaySoundType.UnTag:
                            return 43;
                        case PlaySoundType.Tagged:
                            return 0;
                        default:
                            return 0;
                    }
                // Field numbers run from 19 for UnTag through 25 for SpecialItemLoop, in the order
                // UnTag, Idle, Respawn, AmmoPickup, NormalUntag, BucketTooltips, SpecialItemLoop.
                case DeviceType.Field:
                    switch (SoundType)
                    {
                        case PlaySoundType.Tagged:
                            return 0;
                        case PlaySoundType.Respawn:
                            return 21;
                        case PlaySoundType.Idle:
                            return 20;
                        case PlaySoundType.UnTag:
                            return 19;
                        case PlaySoundType.AmmoPickup:
                            return 22;
                        case PlaySoundType.NormalUntag:
                            return 23;
                        case PlaySoundType.BucketTooltips:
                            return 24;
                        case PlaySoundType.SpecialItemLoop:
                            return 25;
                        default:
                            return 0;
                    }
                // TerminatorV2Gun uses the same order as Field, with each number one lower, from
                // 18 to 24.
                case DeviceType.TerminatorV2Gun:
                    switch (SoundType)
                    {
                        case PlaySoundType.Tagged:
                            return 0;
                        case PlaySoundType.Respawn:
                            return 20;
                        case PlaySoundType.Idle:
                            return 19;
                        case PlaySoundType.UnTag:
                            return 18;
                        case PlaySoundType.AmmoPickup:
                            return 21;
                        case PlaySoundType.NormalUntag:
                            return 22;
                        case PlaySoundType.BucketTooltips:
                            return 23;
                        case PlaySoundType.SpecialItemLoop:
                            return 24;
                        default:
                            return 0;
                    }
                // BaseStation uses the same order again, with numbers from 14 to 20. A new device
                // type needs its own case here, or every sound for it sends 0.
                case DeviceType.BaseStation:
                    switch (SoundType)
                    {
                        case PlaySoundType.Tagged:
                            return 0;
                        case PlaySoundType.Respawn:
                            return 16;
                        case PlaySoundType.Idle:
                            return 15;
                        case PlaySoundType.UnTag:
                            return 14;
                        case PlaySoundType.AmmoPickup:
                            return 17;
                        case PlaySoundType.NormalUntag:
                            return 18;
                        case PlaySoundType.BucketTooltips:
                            return 19;
                        case PlaySoundType.SpecialItemLoop:
                            return 20;
                        default:
                            return 0;
                    }
                default:
                    return 0;
            }
        }
    }
}
