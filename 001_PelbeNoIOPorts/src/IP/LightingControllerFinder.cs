/*
 * Finds lighting controllers in two ways: an optional HTTP query to a user-supplied IP address and
 * a UDP search sent to a multicast group. The constructor creates an HttpClient with a 500 ms
 * timeout that asks for JSON, and a UdpClient bound to an ephemeral port that joins the discovery
 * group and starts a receive chain that re-arms itself after each datagram. If any of those UDP
 * setup steps throws, the rest are skipped, the chain never starts and only the HTTP query can
 * produce results. FindDevices clears the shared list, awaits the HTTP query, sends the UDP
 * search, waits 250 ms and returns a copy. Errors at every step are swallowed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Helpers;

namespace PelbeNo.IO.Ports.IP
{
    public class LightingControllerFinder : ILightingControllerFinder
    {
        /// <summary>
        /// Example: "(serial=1234) ... (version=2.3.1)" gives serial "1234" and version "2.3.1";
        /// the version allows one to three dot-separated numbers, and ".*" does not cross a
        /// newline.
        /// </summary>
        private const string MosaicUdpDiscoveryRegex = @"\(serial=(\d+)\).*\(version=((?:\d+\.)?(?:\d+\.)?(?:\d+))\)";
        private const string MosaicUdpSearchCommand = "0101000600F8";
        private const string MosaicMulticastDiscoveryIp = "239.192.38.7";
        private const int MosaicMulticastDiscoveryPort = 38007;
        /// <summary>
        /// Written as hex; its three bytes are compared with the start of each received datagram
        /// and stripped before the rest is parsed.
        /// </summary>
        private const string MosaicUdpResponseStartString = "010200";
        public const int MosaicTcpCommunicationPort = 40000;
        private readonly HttpClient _httpClient;
        private readonly UdpClient _discoveryClient;
        private readonly List<ILightingDeviceFindResult> _foundControllers = new List<ILightingDeviceFindResult>();
        private static IPEndPoint MosaicMulticastDiscoveryEndpoint { get; set; } = new IPEndPoint(IPAddress.Parse(MosaicMulticastDiscoveryIp), MosaicMulticastDiscoveryPort);

        /// <summary>
        /// Converted once for the class so each received datagram is compared against the same
        /// array.
        /// </summary>
        private static readonly byte[] MosaicUdpResponseStartArray = MosaicUdpResponseStartString.HexToByteArray();

        public LightingControllerFinder()
        {
            _httpClient = new HttpClient
            {
                Timeout = TimeSpan.FromMilliseconds(500)
            };
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            _discoveryClient = new UdpClient();
            try
            {
                // Bound to port 0 so the system picks a free local port; joining the group after
                // binding is needed before group traffic is received on this socket.
                _discoveryClient.Client.Bind(new IPEndPoint(IPAddress.Any, 0));
                _discoveryClient.JoinMulticastGroup(IPAddress.Parse(MosaicMulticastDiscoveryIp));
                StartUdpDiscoveryReceive();
            }
            catch (Exception)
            {

            }
        }

        public async Task<IEnumerable<ILightingDeviceFindResult>> FindDevices(string manualIpAddress)
        {
            // The HTTP query is awaited first, so a slow or unreachable manual address delays the
            // UDP search by up to the 500 ms HTTP timeout.
            _foundControllers.Clear();
            await SendTcpDiscoveryRequest(manualIpAddress);
            await SendUdpDiscoveryRequest();
            await Task.Delay(250);
            // ToList hands the caller a snapshot; replies arriving after the 250 ms window are not
            // in it and are cleared by the next call.
            return _foundControllers.ToList();
        }

        #region Enttec Mosaic Discovery
        private async Task SendTcpDiscoveryRequest(string manualIpAddress)
        {
            // With no manual address, only the UDP search is used.
            if (string.IsNullOrWhiteSpace(manualIpAddress))
            {
                return;
            }
            try
            {
                // A non-success status makes EnsureSuccessStatusCode throw, and that, a timeout or
                // a JSON error all end in the empty catch with nothing added.
                var response = await _httpClient.GetAsync("http://" + manualIpAddress + "/api/controller");
                response.EnsureSuccessStatusCode();
                // Only the first listed controller is used, and its "type" value is stored as the
                // firmware version; a missing "controllers" list makes Any throw and the result is
                // dropped.
                var controllerListGetResponse = await response.Content.ReadAsAsync<ControllerListGetResponse>();
                if (controllerListGetResponse.Controllers.Any())
                {
                    var controller = controllerListGetResponse.Controllers[0];
                    var macAddress = NetworkHelper.GetMacAddress(manualIpAddress);
                    _foundControllers.Add(new LightingDeviceFindResult(manualIpAddress, macAddress)
                    {
                        Serial = controller.Serial,
                        FirmwareVersion = controller.Type,
                        Name = controller.Name
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        private async Task SendUdpDiscoveryRequest()
        {
            try
            {
                var mosaicDiscoveryCommand = MosaicUdpSearchCommand.HexToByteArray();
                // Sent to the multicast group; replies are handled by the receive chain started in
                // the constructor, not awaited here.
                await _discoveryClient.SendAsync(mosaicDiscoveryCommand, mosaicDiscoveryCommand.Length, MosaicMulticastDiscoveryEndpoint);
            }
            catch (Exception)
            {
            }
        }

        private void StartUdpDiscoveryReceive()
        {
            try
            {
                // If BeginReceive throws, the exception is swallowed and the receive chain ends.
                _discoveryClient.BeginReceive(UdpDiscoveryDataReceived, null);
            }
            catch (Exception)
            {
            }
        }

        private void UdpDiscoveryDataReceived(IAsyncResult ar)
        {
            try
            {
                var remoteIpEndPoint = new IPEndPoint(0, 0);
                var receiveBuffer = _discoveryClient.EndReceive(ar, ref remoteIpEndPoint);
                // Only datagrams starting with the three-byte prefix are treated as controller
                // replies; anything else is ignored.
                var responseFromMosaic = receiveBuffer.Take(MosaicUdpResponseStartArray.Length).ToArray().ArrayEquals(MosaicUdpResponseStartArray);
                if (!responseFromMosaic)
                {
                    // Returning inside the try still runs the finally block, so receiving
                    // continues after an ignored datagram.
                    return;
                }
                // The prefix is removed and the remainder is decoded as ASCII text for the regex.
                receiveBuffer = receiveBuffer.Skip(MosaicUdpResponseStartArray.Length).ToArray();
                var message = Encoding.ASCII.GetString(receiveBuffer);
                var result = ParseMosaicUdpDiscoveryMessage(message, remoteIpEndPoint.Address.ToString());
                DebugOutputMosaicDevice(receiveBuffer, remoteIpEndPoint);
                // Results are kept once per IP address, so a controller already added by the HTTP
                // query is not added again by its UDP reply.
                if (_foundControllers.All(x => x.IpAddress != result.IpAddress))
                {
                    _foundControllers.Add(result);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Re-armed after every outcome, including an EndReceive failure; once the socket
                // is closed, BeginReceive throws, the exception is swallowed and the chain stops.
                StartUdpDiscoveryReceive();
            }
        }

        /// <summary>
        /// Always returns a result with the sender IP and the MAC looked up for it; Serial and
        /// FirmwareVersion are only assigned inside the group-count check and otherwise stay null.
        /// </summary>
        private static LightingDeviceFindResult ParseMosaicUdpDiscoveryMessage(string message, string ipAddress)
        {
            var macAddress = NetworkHelper.GetMacAddress(ipAddress);
            var result = new LightingDeviceFindResult(ipAddress, macAddress);
            var regEx = new Regex(MosaicUdpDiscoveryRegex);
            var match = regEx.Match(message);
            if (match.Groups.Count == 3)
            {
                result.Serial = match.Groups[1].Value;
                result.FirmwareVersion = match.Groups[2].Value;
            }
            return result;
        }

        private static void DebugOutputMosaicDevice(byte[] message, IPEndPoint senderIpEndPoint)
        {
        }
        #endregion
        #region JSON Object Classes

        /// <summary>
        /// Maps the JSON body returned by the controller's /api/controller endpoint; of its fields,
        /// only Name, Serial and Type are read by this class.
        /// </summary>
        private class ControllerListGetResponse
        {
            [JsonProperty("controllers")]
            public List<ControllerGetResponse> Controllers { get; set; }
        }

        private class ControllerGetResponse
        {
            [JsonProperty("ip_address")]
            public string IpAddress { get; set; }

            [JsonProperty("is_network_primary")]
            public bool IsNetworkPrimary { get; set; }

            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("num")]
            public int Number { get; set; }

            [JsonProperty("online")]
            public bool Online { get; set; }

            [JsonProperty("serial")]
            public string Serial { get; set; }

            [JsonProperty("type")]
            public string Type { get; set; }
        }
        #endregion

    }
}
