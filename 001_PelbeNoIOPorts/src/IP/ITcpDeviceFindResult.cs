/*
 * One device found on the network: its communicator, identity, address, version and type.
 */
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.IP
{
	public interface ITcpDeviceFindResult
	{
		ITcpCommunicator TcpCommunicator { get; }
		string MacAddress { get; }
		string Name { get; }
		string IpAddress { get; }
		string ApplicationVersion { get; }
		DeviceType DeviceType { get; }
    }
}
