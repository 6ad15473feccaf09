/*
 * Kinds of Ethernet bridge; TcpCcm picks its TCP port from this value.
 */
namespace PelbeNo.IO.Ports.IP
{
	public enum EthernetCcmType
	{
		Digi = 0,
		RaspberryPiSer2Net = 1
	}
}
