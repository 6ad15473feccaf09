/*
 * Searches the network for devices of the given types and returns those found.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.IP
{
	public interface ITcpDeviceFinder
	{
		Task<IEnumerable<ITcpDeviceFindResult>> FindDevices(params DeviceType[] deviceType);
	}
}
