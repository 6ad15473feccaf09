/*
 * Decodes a configuration payload for an SMG device into typed properties. The constructor skips
 * the first five bytes and reads 30 bytes in fixed order with a BinaryReader, using the project's
 * _BE reads for the 16- and 32-bit fields. The flag word stays private and is changed or tested
 * only through SetFlag and GetFlag. PublishMessage sends the object on EventHub.
 */
using System.Collections.Generic;
using System.IO;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
	public class ClientSMG_Configuration1 : ZigbeeHailMessage
	{
		public ClientSMG_Configuration1(string sourceAddress, List<byte> data) : base(HailMessageType.SMG_Configuration1, sourceAddress, data)
		{
			// The stream covers data from index 5 to the end. Fewer than five bytes makes the
			// MemoryStream constructor throw, and fewer than 35 in total ends in an
			// EndOfStreamException partway through the reads below.
			BinaryReader binReader = new BinaryReader(new MemoryStream(data.ToArray(), 5, data.Count - 5));

			// The read order is the wire order; moving any line shifts every later field.
			ConfigFlags = (SMG_Configuration1Flags)binReader.ReadUInt32_BE();
			ZigbeeChannel = binReader.ReadByte();
			SoundGunIndex = binReader.ReadByte();
			SoundMasterLevel = binReader.ReadByte();
			SoundChannel1Level = binReader.ReadByte();
			SoundChannel2Level = binReader.ReadByte();
			IrId = binReader.ReadUInt16_BE();
			IrOutputMode = binReader.ReadByte();
			IrCoherentTicks = binReader.ReadUInt16_BE();
			IrIncoherentTicks = binReader.ReadUInt16_BE();
			IrAmount = binReader.ReadByte();
			IrLane = binReader.ReadByte();
			FeedbackRecoilTimeMS = binReader.ReadUInt16_BE();
			FeedbackVibrateTimeMS = binReader.ReadUInt16_BE();
			FeedbackVibrateDelayTimeMS = binReader.ReadUInt16_BE();
			FeedbackMuzzleTimeMS = binReader.ReadUInt16_BE();
			FeedbackMuzzleColorRed = binReader.ReadByte();
			FeedbackMuzzleColorGreen = binReader.ReadByte();
			FeedbackMuzzleColorBlue = binReader.ReadByte();
			BehaviorMagazineSize = binReader.ReadByte();
		}

		private SMG_Configuration1Flags ConfigFlags { get; set; }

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

		public void SetFlag(bool value, SMG_Configuration1Flags flag)
		{
			if (value)
			{
				ConfigFlags |= flag;
			}
			else
			{
				// Clears the bits by ANDing with the complement; for example, flags 0110 cleared
				// with 0010 become 0100.
				ConfigFlags = (SMG_Configuration1Flags)((uint)ConfigFlags & (~(uint)flag));
			}
		}

		public bool GetFlag(SMG_Configuration1Flags flag)
		{
			// Returns true if any bit of flag is set, so a multi-bit mask does not need all of its
			// bits present.
			return (ConfigFlags & flag) != 0;
		}

		public override void PublishMessage()
		{
			EventHub.Publish(this);
		}
	}
}
