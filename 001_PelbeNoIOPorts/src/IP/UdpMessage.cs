using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PelbeNo.IO.Ports.IP
{
    /// <summary>
    /// A datagram from a client machine: UTF-8 text that starts with the machine's MAC address,
    /// any further fields following after a '|'. The sender's address is kept as IpAddress.
    /// </summary>
    public class UdpMessage
    {
        public UdpMessage(UdpReceiveResult udpReceiveResult)
        {
            IpAddress = udpReceiveResult.RemoteEndPoint.Address;
            Message = Encoding.UTF8.GetString(udpReceiveResult.Buffer);
            MacAddress = Message.Split('|')[0].Trim();
        }

        public IPAddress IpAddress { get; }
        public string MacAddress { get; }
        public string Message { get; }
    }
}
