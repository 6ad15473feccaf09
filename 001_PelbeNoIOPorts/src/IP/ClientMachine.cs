using System.Net;

namespace PelbeNo.IO.Ports.IP
{
    /// <summary>
    /// A client machine, known by the MAC address of the first message it sent.
    /// </summary>
    public class ClientMachine
    {
        public ClientMachine(UdpMessage udpMessage)
        {
            MacAddress = udpMessage.MacAddress;
            IpAddress = udpMessage.IpAddress;
        }

        public string MacAddress { get; }
        public IPAddress IpAddress { get; }
    }
}
