/*
 * Answers discovery probes that phones send over UDP on the local network. The constructor stores
 * its settings, builds the reply info once and starts listening at once, so a new instance is live
 * as soon as it exists. Each datagram whose ASCII text begins with the listen message is logged in
 * Clients, raised through ClientFound and answered on the sender's address; then the next receive
 * is started, so listening is a chain of single asynchronous receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using TalroDor.Common;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Mobile.Common.Data;
using PelbeNo.Common;

namespace TalroDor.Desktop.ViewModels.Mobile.Discovery
{
    /// <summary>
    /// Listens for broadcast messages and responds with this apps info
    /// This is used to find desktop computers from phones
    /// </summary>
    public class PhoneDiscoveryServer
    {
        public delegate void ClientFoundHandler(IPEndPoint client, byte[] data);

        public event ClientFoundHandler ClientFound;

        private readonly IPEndPoint _listenEndPoint;
        private readonly string _listenMessage;
        private readonly int _sendPort;
        private readonly string _sendMessage;
        private readonly NetworkComputerDiscoveryInfo _discoveryInfo;
        private UdpClient _listenClient;
        private UdpClient _sendClient;

        /// <summary>
        /// Last time each sender's probe was seen. IPEndPoint keys compare address and port, so one
        /// phone probing from a new source port gets a second entry. Written from the receive
        /// callback.
        /// </summary>
        public readonly Dictionary<IPEndPoint, DateTime> Clients;

        private const string NetworkComputerDiscoveryInfoStart = ":::";

        public PhoneDiscoveryServer(IPEndPoint listenEndPoint, string listenMessage, int sendPort, string sendMessage)
        {
            _listenEndPoint = listenEndPoint;
            _listenMessage = listenMessage;
            _sendPort = sendPort;
            _sendMessage = sendMessage;
            _discoveryInfo = GetDiscoveryInfo();
            Clients = new Dictionary<IPEndPoint, DateTime>();
            Start();
        }

        private NetworkComputerDiscoveryInfo GetDiscoveryInfo()
        {
            var licenseProvider = Container.GetObject<ILicenseProvider>();
            // With no license provider registered this returns null, and replies then carry only
            // the send message; Name itself may still be null when no computer settings are found.
            if (licenseProvider == null) return null;
            return new NetworkComputerDiscoveryInfo
            {
                Name = licenseProvider?.GetComputerSettings()?.Name
            };
        }

        private void Start()
        {
            _listenClient = new UdpClient(_listenEndPoint.Port);
            try
            {
                // A failed multicast join is ignored; the client stays bound to the port and still
                // receives datagrams sent straight to it.
                _listenClient.JoinMulticastGroup(_listenEndPoint.Address, LocalIpAddress());
            }
            catch (Exception)
            {
            }
            StartReceive();
        }

        private void StartReceive()
        {
            try
            {
                _listenClient.BeginReceive(DataReceived, null);
            }
            catch (Exception)
            {
            }
        }

        private void DataReceived(IAsyncResult ar)
        {
            byte[] data;
            IPEndPoint client = new IPEndPoint(0, 0);
            try
            {
                data = _listenClient.EndReceive(ar, ref client);
            }
            catch(Exception)
            {
                // Returning here skips StartReceive, so no further receive is begun and the server
                // stops answering probes.
                return;
            }
            string message = Encoding.ASCII.GetString(data);
            if (message.StartsWith(_listenMessage))
            {
                Clients[client] = DateTime.Now;
                ClientFound?.Invoke(client, data);
                _sendClient = new UdpClient();
                // The reply goes to the probe's address but on _sendPort, not the port the probe
                // came from, using a new UdpClient for each probe.
                _sendClient.Connect(client.Address, _sendPort);
                string toSend = _discoveryInfo != null ?
                    _sendMessage + " " + NetworkComputerDiscoveryInfoStart + Newtonsoft.Json.JsonConvert.SerializeObject(_discoveryInfo) :
                    _sendMessage;
                // ASCII encodes each character as one byte, so the string length equals the byte
                // count.
                _sendClient.Send(Encoding.ASCII.GetBytes(toSend), toSend.Length);
            }
            StartReceive();
        }

        /// <summary>
        /// Takes the first IPv4 address of the first Ethernet interface with a gateway, else of the
        /// first such Wi-Fi interface. Only one interface of each type is checked, so if it has no
        /// IPv4 address that type yields null, and the result is null when both do.
        /// </summary>
        private IPAddress LocalIpAddress()
        {
            IPAddress address = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(ni => ni.GetIPProperties().GatewayAddresses.Any() && ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet)?
                .GetIPProperties().UnicastAddresses.FirstOrDefault(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)?.Address;
            IPAddress wifiAddress = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(ni => ni.GetIPProperties().GatewayAddresses.Any() && ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)?
                .GetIPProperties().UnicastAddresses.FirstOrDefault(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)?.Address;
            return address ?? wifiAddress;
        }
    }
}
