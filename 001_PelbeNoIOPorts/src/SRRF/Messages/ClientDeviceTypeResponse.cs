/*
 * Reads a device-type reply, where the second data byte is the DeviceType and the first is the
 * SubType. Both are cast directly, so values the enums don't name are kept as plain numbers.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientDeviceTypeResponse : SrrfMessage
	{
		public ClientDeviceTypeResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.DeviceTypeResponse)
		{
			DeviceType = (DeviceType)data[1];
			DeviceSubType = (SubType)data[0];
		}

		public DeviceType DeviceType { get; private set; }

		public SubType DeviceSubType { get; private set; }
	}
}
