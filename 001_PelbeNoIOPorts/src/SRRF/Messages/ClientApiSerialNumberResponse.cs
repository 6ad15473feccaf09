/*
 * Parses an API reply that carries a serial number. If the text contains "$" and is longer than
 * eight characters, its first eight characters are read as hexadecimal into Esn.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientApiSerialNumberResponse : DeviceMessage
	{
		private const int EsnLength = 8;
		private readonly bool _isValidAcknowledgement;

		public ClientApiSerialNumberResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeBootloaderCommand, comPort, data)
		{
			string message = GetMessage();

			// For "0012ABCD$", the length is 9, EsnAsString is "0012ABCD" and Esn is 0x0012ABCD.
			// If hex parsing fails, EsnAsString stays set, Esn stays 0 and the reply is invalid.
			if (message.Contains("$") && message.Length > EsnLength)
			{
				EsnAsString = message.Substring(0, EsnLength);

				uint esn;

				if (uint.TryParse(EsnAsString, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out esn))
				{
					Esn = esn;
					_isValidAcknowledgement = true;
				}
			}
		}

		public override bool IsValidAcknowledgement => _isValidAcknowledgement;

		public string EsnAsString { get; private set; }

		public UInt32 Esn { get; private set; }
	}
}
