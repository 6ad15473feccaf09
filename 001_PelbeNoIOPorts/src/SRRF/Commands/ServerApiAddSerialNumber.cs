/*
 * Builds the ASCII command "LEARN " followed by the serial number, for example "LEARN 0012ABCD". A
 * null serial number gives just "LEARN ".
 */
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Commands;
namespace PelbeNo.IO.Ports.SRRF.Commands
{
	public class ServerApiAddSerialNumber : ServerAsciiCommand
	{
		public ServerApiAddSerialNumber(ISerialPortCommunicator communicator, string serialNumber) : base(UsbDeviceCommandType.ServerApiAddSerialNumber, communicator)
		{
			SerialNumber = serialNumber;
		}

		public string SerialNumber { get; private set; }

		protected override string Command => "LEARN " + SerialNumber;
	}
}
