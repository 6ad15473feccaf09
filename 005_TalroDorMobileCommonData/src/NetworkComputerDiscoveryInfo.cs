/*
 * Holds a single settable Name for a network computer discovery entry.
 */
namespace TalroDor.Mobile.Common.Data
{
    public class NetworkComputerDiscoveryInfo
    {
        public NetworkComputerDiscoveryInfo() { }
        public string Name { get; set; }
    }
}
