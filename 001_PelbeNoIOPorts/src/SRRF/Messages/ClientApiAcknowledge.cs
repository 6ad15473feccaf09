/*
 * Represents a text reply from the API port. It is a valid acknowledgement when the text from
 * GetMessage contains "OK" anywhere, and the check runs once, at construction.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientApiAcknowledge : DeviceMessage
	{
		private readonly bool _isValidAcknowledgement;

		public ClientApiAcknowledge(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientSrrfAcknowledge, comPort, data)
		{
			string message = GetMessage();

			_isValidAcknowledgement = message.Contains("OK"); 
		}

		public override bool IsValidAcknowledgement => _isValidAcknowledgement;
	}
}
