using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;

namespace PelbeNo.IO.Ports.IP
{
    public class ImpinjService
    {
        private const int BroadcastPort = 5353;
        private readonly IPAddress _multiCastGroup = IPAddress.Parse("224.0.0.251");
        /// <summary>
        /// Filled only by the receive callback and emptied at the start of each FindDevices call.
        /// </summary>
        private readonly List<ITcpDeviceFindResult> _foundCommunicators = new List<ITcpDeviceFindResult>();

        public ImpinjService()
        {
            ImpinjIpAddresses = new List<IPAddress>();
            //Initialize the destination end points
            RfidBroadCastEndPoint = new IPEndPoint(_multiCastGroup, BroadcastPort);

            //Create an endpoint for this machine's ip-address
            LocalEndPoint = new IPEndPoint(IPAddress.Any, 0);

            // The client is bound to port 0, so the system picks a free local port and query
            // replies come back to that port.
            _impinjClient = new UdpClient();
            //Bind client to the port we will receive messages on

            _impinjClient.Client.Bind(LocalEndPoint);
            //Join the multicast group
            try
            {
                // A failed join is ignored; the query can still be sent and replies to the bound
                // port still received.
                _impinjClient.JoinMulticastGroup(_multiCastGroup);
            }
            catch (Exception)
            {
                
            }
            // Started once here, so receiving runs for the life of the object and not per
            // FindDevices call.
            StartImpinjReceive();
        }

        public List<IPAddress> ImpinjIpAddresses { get; set; }
        private readonly UdpClient _impinjClient;
        private IPEndPoint RfidBroadCastEndPoint { get; set; }
        private IPEndPoint LocalEndPoint { get; set; }

        public async Task<IEnumerable<ITcpDeviceFindResult>> FindDevices()
        {
            _foundCommunicators.Clear();
            await SendDiscoveryRequest();
            await Task.Delay(500);
            return _foundCommunicators;
        }

        private async Task SendDiscoveryRequest()
        {
            // The query is rebuilt from hex on every call; a send failure is swallowed, and
            // FindDevices then just returns whatever arrives in the window.
            var impinjSwitchRequest = "000000000001000000000000055f6c6c7270045f746370056c6f63616c00000c0001".HexToByteArray();
            try
            {
                await _impinjClient.SendAsync(impinjSwitchRequest, impinjSwitchRequest.Length, RfidBroadCastEndPoint);
            }
            catch
            {
                // ignored
            }
        }

        private void StartImpinjReceive()
        {
            try
            {
                // If BeginReceive throws, the exception is swallowed and no further datagrams are
                // received by this instance.
                _impinjClient.BeginReceive(ImpinjDataReceived, null);
            }
            catch (Exception)
            {
                
            }
            
        }

        private void ImpinjDataReceived(IAsyncResult ar)
        {
            byte[] receiveBytes;
            var groupEndPoint = new IPEndPoint(0, 0);
            try
            {
                // EndReceive fills groupEndPoint with the sender; on failure the method returns
                // without re-arming, so the receive chain stops there.
                receiveBytes = _impinjClient.EndReceive(ar, ref groupEndPoint);
            }
            catch (Exception)
            {
                return;
            }

            // Lower-casing makes the "speedwayr" match case-insensitive and is why the version key
            // is searched in lower case.
            var resultString = Encoding.ASCII.GetString(receiveBytes).ToLower();
            if (resultString.Contains("speedwayr"))
            {
                var ipAddress = groupEndPoint.Address.ToString();
                var macAddress = NetworkHelper.GetMacAddress(ipAddress);
                var applicationVersion = GetApplicationVersion(resultString);
                // A reply is stored only if its MAC lookup gave a non-empty value and no stored
                // result already has that MAC.
                if (!string.IsNullOrEmpty(ipAddress) && !string.IsNullOrEmpty(macAddress) && _foundCommunicators.All(x => x.MacAddress != macAddress))
                {
                    _foundCommunicators.Add(new TcpDeviceFindResult(macAddress, ipAddress, applicationVersion));
                }
            }
            // Re-armed after every datagram that reached this point, matching or not, so unrelated
            // mDNS traffic does not stop receiving.
            StartImpinjReceive();
        }

        /// <summary>
        /// Returns the text after "vendor-version=" (15 characters) up to the next '?', or to the
        /// end when there is none; e.g. "...vendor-version=5.14.0?x" gives "5.14.0". Without the
        /// key it returns DisplayResources.Unknown.
        /// </summary>
        private string GetApplicationVersion(string result)
        {
            if (result.Contains("vendor-version="))
            {
                var applicationVersionStart = result.Substring(result.IndexOf("vendor-version=") + 15);
                var applicationVersionEnd = applicationVersionStart.IndexOf('?');
                return applicationVersionEnd >= 0 ? applicationVersionStart.Substring(0, applicationVersionEnd) : applicationVersionStart;
            }
            return DisplayResources.Unknown;
        }

        /// <summary>
        /// Enumerable.Range(50000, 500) covers ports 50000 to 50499; the first one not held by an
        /// active UDP listener is returned, and FirstOrDefault gives 0 when all are taken, which
        /// triggers the exception.
        /// </summary>
        private int GetLocalPort()
        {
            //get a list of all port numbers in range 
            var allPorts = Enumerable.Range(50000, 500);

            //get a list of all Host UDP port numbers
            var activePorts = IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners().Where(x => x.Port >= 50000 && x.Port <= 50500).Select(x => x.Port);

            //return the first unused port
            var localPort = allPorts.Except(activePorts).FirstOrDefault();
            if (localPort <= 0)
            {
                throw new Exception("No Local UDP Ports Available");
            }
            return localPort;
        }

    }
}
