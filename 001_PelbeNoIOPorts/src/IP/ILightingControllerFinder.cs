using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelbeNo.IO.Ports.IP
{
	/// <summary>
	/// Searches the network for lighting controllers.
	/// </summary>
	public interface ILightingControllerFinder
	{
		/// <summary>
		/// Searches the network for lighting controllers
		/// </summary>
		/// <param name="manualIpAddress">Optional IP address to direct connect to</param>
		Task<IEnumerable<ILightingDeviceFindResult>> FindDevices(string manualIpAddress);
	}

	public interface ILightingDeviceFindResult
	{
		string IpAddress { get; }
		string MacAddress { get; }
		string Name { get; }
		string Serial { get; }
		string FirmwareVersion { get; }
	}
}
