/*
 * Splits a raw serial byte stream into fixed 12-byte packets and turns each valid packet into a
 * typed message. Bytes from ProcessData go into a buffer that persists between calls. While one
 * packet's worth is buffered, the checksum is verified, the type byte picks a message class, the
 * message is published and returned, and its bytes are removed. A packet with a bad checksum or an
 * unknown type loses only its first byte, so parsing slides forward until it realigns.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;
using PelbeNo.IO.Ports.SRRF.Messages;

namespace PelbeNo.IO.Ports.SRRF
{
	public class SrrfMessageFactory : ISerialMessageFactory
	{
		/// <summary>
		/// Bytes 0-3 are the destination, 4-7 the source, 8-9 the data, 10 the type and 11 the
		/// checksum. The indexes below derive from these lengths, and PacketSize must stay
		/// ChecksumStartingIndex + 1.
		/// </summary>
		private const int PacketSize = 12;
		private const int DestinationAddressLength = sizeof(uint);
		private const int SourceAddressLength = sizeof(uint);
		private const int DataLength = 2 * sizeof(byte);
		private const int PacketTypeLength = 1;

		private const int DestinationStartingIndex = 0;
		private const int SourceAddressStartingIndex = DestinationAddressLength;
		private const int DataStartingIndex = SourceAddressStartingIndex + SourceAddressLength;
		private const int PacketTypeStartingIndex = DataStartingIndex + DataLength;
		private const int ChecksumStartingIndex = PacketTypeStartingIndex + PacketTypeLength;

		/// <summary>
		/// Holds bytes not yet consumed, and a partial packet waits here for later calls. It is a
		/// plain List with no locking, so ProcessData and ClearBuffer calls must not overlap.
		/// </summary>
		private readonly List<byte> _dataToProcess = new List<byte>();

		private IEventHub _eventHub;

		public SrrfMessageFactory()
		{
			// Resolved once here. Every parsed message is published on this hub as well as
			// returned.
			_eventHub = Container.GetObject<IEventHub>();
		}

		public IEnumerable<ISerialMessage> ProcessData(IEnumerable<byte> newData)
		{
			List<ISerialMessage> returnValue = new List<ISerialMessage>();

			_dataToProcess.AddRange(newData);

			// With 13 bytes whose first is noise, a checksum mismatch at index 11 drops that byte,
			// and the next pass parses the remaining 12. Fewer than 12 leftover bytes stay
			// buffered.
			while (_dataToProcess.Count >= PacketSize)
			{
				ISerialMessage message = ParseMessage();

				if (message != null)
				{
					returnValue.Add(message);
					// Only a successful parse removes a whole packet. A null result, from a bad
					// checksum or an unknown type, drops one byte.
					RemoveProcessedMessage();
				}
				else
					_dataToProcess.RemoveAt(0);
			}

			return returnValue;
		}

		/// <summary>
		/// Discards every buffered byte, partial packets included, so earlier bytes can't combine
		/// with later data.
		/// </summary>
		public void ClearBuffer()
		{
			_dataToProcess.Clear();
		}

		private ISerialMessage ParseMessage()
		{
			if (!IsCurrentChecksumEqualToCalculatedChecksum())
				return null;

			return CreateMessage();
		}

		private bool IsCurrentChecksumEqualToCalculatedChecksum()
		{
			// Sums bytes 0 through 10 and compares the result with byte 11. The loop guarantees at
			// least 12 bytes, so index 11 exists.
			return GetCurrentChecksum() == SrrfUtility.GetCalculatedChecksum(_dataToProcess.Take(ChecksumStartingIndex));
		}

		private byte GetCurrentChecksum()
		{
			return _dataToProcess[ChecksumStartingIndex];
		}

		private ISerialMessage CreateMessage()
		{
			// Each address is read as a 32-bit value and written as eight uppercase hex digits, so
			// 0x0012ABCD gives "0012ABCD".
			string destinationAddress	= _dataToProcess.ToUInt32(DestinationStartingIndex).ToString("X8");
			string sourceAddress		= _dataToProcess.ToUInt32(SourceAddressStartingIndex).ToString("X8");

			List<byte> data = _dataToProcess.Skip(DataStartingIndex).Take(DataLength).ToList();

			SrrfMessageType packetType = (SrrfMessageType)_dataToProcess[PacketTypeStartingIndex];

			ISerialMessage returnValue = null;

			// Types without a case leave the result null. The casts make each Publish argument's
			// static type the concrete class rather than ISerialMessage.
			switch (packetType)
			{
				case SrrfMessageType.Ping:
					returnValue = new ClientPing(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientPing)returnValue);
					break;

				case SrrfMessageType.DeviceTypeResponse:
					returnValue = new ClientDeviceTypeResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientDeviceTypeResponse)returnValue);
					break;

				case SrrfMessageType.SyncResponse:
					returnValue = new ClientSyncResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientSyncResponse)returnValue);
					break;

				case SrrfMessageType.StressXStatusResponse:
					returnValue = new ClientStressXRemoteStatusResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientStressXRemoteStatusResponse)returnValue);
					break;

				case SrrfMessageType.StressXRemoteShockReponse:
					returnValue = new ClientStressXRemoteShockReponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientStressXRemoteShockReponse)returnValue);
					break;

				case SrrfMessageType.SessionActiveResponse:
					returnValue = new ClientSessionActiveResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientSessionActiveResponse)returnValue);
					break;

				case SrrfMessageType.SetModeReponse:
					returnValue = new ClientSetModeReponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientSetModeReponse)returnValue);
					break;

				case SrrfMessageType.SoftwareVersionMajorResponse:
					returnValue = new ClientSoftwareVersionMajorResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientSoftwareVersionMajorResponse)returnValue);
					break;

				case SrrfMessageType.SoftwareVersionMinorResponse:
					returnValue = new ClientSoftwareVersionMinorResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientSoftwareVersionMinorResponse)returnValue);
					break;

				case SrrfMessageType.SoftwareVersionModifierReponse:
					returnValue = new ClientSoftwareVersionModifierReponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientSoftwareVersionModifierReponse)returnValue);
					break;

				case SrrfMessageType.HardwareVersionResponse:
					returnValue = new ClientHardwareVersionResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientHardwareVersionResponse)returnValue);
					break;

				case SrrfMessageType.StartSessionResponse:
					returnValue = new ClientStartSessionResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientStartSessionResponse)returnValue);
					break;

				case SrrfMessageType.SyncedToDeviceResponse:
					returnValue = new ClientSyncedToDeviceResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientSyncedToDeviceResponse)returnValue);
					break;

				case SrrfMessageType.SetShockLevelResponse:
					returnValue = new ClientSetShockLevelResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientSetShockLevelResponse)returnValue);
					break;

				case SrrfMessageType.AmoutOfTimesHit:
					returnValue = new ClientAmountOfTimesShotResponse(destinationAddress, sourceAddress, data);
					_eventHub.Publish((ClientAmountOfTimesShotResponse)returnValue);
					break;
			};

			return returnValue;
		}

		private void RemoveProcessedMessage()
		{
			_dataToProcess.RemoveRange(0, PacketSize);
		}
	}
}
