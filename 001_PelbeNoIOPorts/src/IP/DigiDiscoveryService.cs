/*
 * Discovers devices by sending one fixed discovery datagram from every active, non-loopback IPv4
 * address, both to the broadcast address and to a multicast group, then collecting replies for a
 * fixed time. For each local address, a UdpClient bound to that address and the discovery port
 * starts a background receive loop. That loop checks each reply and adds it to one shared list
 * under a lock, keeping only the first reply from each sender IP. After all sends, the method
 * waits the timeout, cancels the token and closes every client, which ends the pending receives. A
 * bind or send failure on one address is logged and the loop moves to the next address.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace PelbeNo.IO.Ports.IP
{
    public class DigiDiscoveryService
    {
        /// <summary>
        /// Used both as the local port each socket binds to and as the destination port of the
        /// discovery datagrams.
        /// </summary>
        private const int SendPort = 2362;
        private const string AddpMulticastIp = "224.0.5.128";

        public static async Task<List<DigiResponse>> DiscoverAsync(int timeoutMilliseconds = 2000)
        {
            var responses = new List<DigiResponse>();
            var clients = new List<UdpClient>();

            // Build the 14-byte ADDP discovery frame
            var magic = Encoding.ASCII.GetBytes("DIGI");
            var digiCommand = new List<byte>(magic);
            digiCommand.AddRange(new byte[]
            {
                0x00, 0x01, // Command: Discover
                0x00, 0x06, // Payload size: 6 bytes
                0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF // MAC Broadcast
            });
            // Converted once so every send on every interface reuses the same 14-byte buffer.
            var digiCommandArray = digiCommand.ToArray();

            var broadcastEndpoint = new IPEndPoint(IPAddress.Broadcast, SendPort);
            var multicastEndpoint = new IPEndPoint(IPAddress.Parse(AddpMulticastIp), SendPort);

            // The token is only checked between receives, so a loop blocked in ReceiveAsync is
            // actually ended by closing its client below; the resulting exception lands in the
            // loop's empty catch.
            using (var cts = new CancellationTokenSource())
            {
                var localIPs = GetLocalIPv4Addresses().ToList();
                Console.WriteLine($"\n[DEBUG] Found {localIPs.Count} active IPv4 interfaces.");

                foreach (var ip in localIPs)
                {
                    try
                    {
                        var client = new UdpClient(AddressFamily.InterNetwork);
                        // The option is set before Bind because it only takes effect for a later
                        // bind; it lets one socket per local address share port 2362.
                        client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        // Binding to one interface address means this socket sends from, and
                        // receives on, that address only, so replies are collected per interface.
                        client.Client.Bind(new IPEndPoint(ip, SendPort));
                        client.EnableBroadcast = true;
                        clients.Add(client);
                        Console.WriteLine($"[DEBUG] Successfully bound to {ip}:{SendPort}");

                        // Concurrent Listening Thread
                        _ = Task.Run(async () =>
                        {
                            try
                            {
                                while (!cts.Token.IsCancellationRequested)
                                {
                                    var receiveTask = client.ReceiveAsync();
                                    var result = await receiveTask;
                                    // Every datagram is logged, valid or not; a reply shorter than
                                    // 16 bytes or not starting with the ASCII magic is ignored,
                                    // and the 16-byte minimum guarantees the six MAC bytes at
                                    // offsets 10 to 15 exist.
                                    Console.WriteLine($"[DEBUG] Received {result.Buffer.Length} bytes from {result.RemoteEndPoint.Address}");

                                    // Verification: minimum size and magic header
                                    if (result.Buffer.Length >= 16 &&
                                        Encoding.ASCII.GetString(result.Buffer, 0, 4) == "DIGI")
                                    {
                                        // Read MAC from header index 10 (6 bytes)
                                        var macString = BitConverter.ToString(result.Buffer, 10, 6).Replace("-", ":");

                                        // Loops for different interfaces run concurrently and all
                                        // write to the same list, so the check and the add are
                                        // done under one lock.
                                        lock (responses)
                                        {
                                            // A device reached by both the broadcast and the
                                            // multicast send, or through two interfaces, is stored
                                            // once; its first reply's data is kept.
                                            if (!responses.Any(r => r.DeviceIp.Equals(result.RemoteEndPoint.Address)))
                                            {
                                                Console.WriteLine($"[DEBUG] --> Added valid Digi device: {macString} at {result.RemoteEndPoint.Address}");
                                                responses.Add(new DigiResponse
                                                {
                                                    DeviceIp = result.RemoteEndPoint.Address,
                                                    MacAddress = macString,
                                                    RawData = result.Buffer
                                                });
                                            }
                                        }
                                    }
                                }
                            }
                            catch { /* Ignore errors on close */ }
                        }, cts.Token);

                        // The receive loop is started before sending; since the socket is already
                        // bound, an early reply is buffered by the socket even if the loop has not
                        // yet called ReceiveAsync.
                        await client.SendAsync(digiCommandArray, digiCommandArray.Length, broadcastEndpoint);
                        await client.SendAsync(digiCommandArray, digiCommandArray.Length, multicastEndpoint);
                    }
                    catch (Exception ex) { Console.WriteLine($"[DEBUG] Failed to bind to {ip}: {ex.Message}"); }
                }

                // The wait is fixed, so the call always takes at least timeoutMilliseconds, even
                // when replies arrive at once or no socket could be bound.
                await Task.Delay(timeoutMilliseconds);
                cts.Cancel();
                foreach (var c in clients) { c.Close(); c.Dispose(); }
            }
            return responses;
        }

        /// <summary>
        /// Yields every IPv4 unicast address of interfaces that are up, not loopback and support
        /// IPv4, so an interface with two addresses gets two sockets.
        /// </summary>
        private static IEnumerable<IPAddress> GetLocalIPv4Addresses()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback && i.Supports(NetworkInterfaceComponent.IPv4))
                .SelectMany(i => i.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address);
        }

        /// <summary>
        /// RawData is the whole received datagram, header included; MacAddress is the six bytes
        /// from offset 10 as colon-separated uppercase hex pairs.
        /// </summary>
        public class DigiResponse
        {
            public IPAddress DeviceIp { get; set; }
            public string MacAddress { get; set; }
            public byte[] RawData { get; set; }
        }
    }
}
