/*
 * Reader connection state; Opened is an alias sharing Connected's value.
 */
namespace PelbeNo.IO.Ports.RFID.Enums
{
	public enum RfidConnectionState
	{
		Disconnected,
		Connected,
		Opened = Connected
	}
}
