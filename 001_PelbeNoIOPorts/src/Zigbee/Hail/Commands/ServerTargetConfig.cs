/*
 * Configures a target: the session, how long hits are accepted, config flags, and the LED and
 * speaker behaviour at start and on a hit. The constructors chain down to the two-argument one,
 * which stores the session and turns on AcceptHitsFromUnknownSource. Other settings keep their
 * defaults until assigned. GetHailData writes session, timeout and flags, then a mode byte plus
 * parameter for start LED, start speaker, hit LED and hit speaker.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerTargetConfig : ZigbeeHailCommand
    {

        /// <summary>
        /// Session zero is used when the caller supplies none.
        /// </summary>
        private const ushort IgnoreSession = 0;
        public ServerTargetConfig() : this(BroadcastAddress) { }

        public ServerTargetConfig(ushort sessionId) : this(BroadcastAddress, sessionId) { }

        public ServerTargetConfig(string destinationAddress) : this(destinationAddress, IgnoreSession) { }

        public ServerTargetConfig(string destinationAddress, ushort sessionId)
            : base(HailCommandType.ServerTargetConfig, HailPacketFlags.None, destinationAddress)
        {
            SessionId = sessionId;
            // This goes through the property, so only that bit of ConfigFlags changes;
            // ContinueAcceptingHits starts off.
            AcceptHitsFromUnknownSource = true;
        }

        public ushort SessionId { get; set; }

        public uint AcceptHitsTimeoutMs { get; set; }

        public TargetConfigFlags ConfigFlags { get; set; }
        public bool AcceptHitsFromUnknownSource
        {
            get { return ConfigFlags.HasFlag(TargetConfigFlags.AcceptHitsFromUnknownSource); }
            set { SetFlag(value, TargetConfigFlags.AcceptHitsFromUnknownSource); }
        }
        public bool ContinueAcceptingHits
        {
            get { return ConfigFlags.HasFlag(TargetConfigFlags.ContinueAcceptingHits); }
            set { SetFlag(value, TargetConfigFlags.ContinueAcceptingHits); }
        }

        public LEDMode StartLEDMode { get; set; }
        public uint StartLEDParameter { get; set; }
        public SpeakerMode StartSpeakerMode { get; set; }
        public uint StartSpeakerParameter { get; set; }

        public LEDMode OnHitLEDMode { get; set; }
        public uint OnHitLEDParameter { get; set; }
        public SpeakerMode OnHitSpeakerMode { get; set; }
        public uint OnHitSpeakerParameter { get; set; }

        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(SessionId.GetBytes());
            bytes.AddRange(AcceptHitsTimeoutMs.GetBytes());
            // The flags are cast to ushort before conversion.
            bytes.AddRange(((ushort)ConfigFlags).GetBytes());

            // Each mode is cast to one byte and followed at once by its uint parameter, so each
            // mode and parameter pair stays adjacent in the payload.
            bytes.Add((byte)StartLEDMode);
            bytes.AddRange(StartLEDParameter.GetBytes());
            bytes.Add((byte)StartSpeakerMode);
            bytes.AddRange(StartSpeakerParameter.GetBytes());

            bytes.Add((byte)OnHitLEDMode);
            bytes.AddRange(OnHitLEDParameter.GetBytes());
            bytes.Add((byte)OnHitSpeakerMode);
            bytes.AddRange(OnHitSpeakerParameter.GetBytes());

            return bytes.ToArray();
        }

        private void SetFlag(bool value, TargetConfigFlags flag)
        {
            // When one flag is set or cleared, the other flag bits keep their values.
            if (value) ConfigFlags |= flag;
            else ConfigFlags &= ~flag;
        }
    }
}
