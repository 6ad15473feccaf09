/*
 * Read-only settings for one Ethernet bridge device and its Zigbee network.
 */
namespace PelbeNo.IO.Ports.IP
{
	public interface IEthernetCcmArmoryDevice
	{
		bool IsEnabled { get; }
		string IpAddress { get; }
		string ZigbeeAddress { get; }
		string ZigbeeChannel { get; }
		string DeviceName { get; }
    }
}
