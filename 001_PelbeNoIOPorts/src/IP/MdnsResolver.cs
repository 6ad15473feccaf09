using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PelbeNo.IO.Ports.IP
{
    /// <summary>
    /// A generic mDNS (Multicast DNS) resolver for IPv4/IPv6 on Windows.
    /// - Caller specifies the protocol to discover (e.g., "_lightwave._tcp" or "_http._tcp").
    /// - Collects PTR -> SRV (target+port) -> TXT (properties) -> A/AAAA (IPs).
    /// - Builds list of MdnsResult objects, preferring IPv4 addresses.
    /// </summary>
    public class MdnsResolver
    {
        private const string MulticastIpV4 = "224.0.0.251";
        private const string MulticastIpV6 = "FF02::FB";
        private const int MulticastPort = 5353;

        /// <summary>
        /// Performs a discovery for the given mDNS service protocol (e.g., "_http._tcp")
        /// and returns a list of all responding instances that advertise that protocol.
        /// </summary>
        /// <param name="protocol">
        /// A case-insensitive protocol string such as "_http._tcp" or "_http._tcp.local".
        /// </param>
        /// <param name="timeoutMilliseconds">
        /// How long to wait for responses before returning (default: 2000ms).
        /// </param>
        /// <returns>
        /// Returns a List of MdnsResult (possibly empty if nothing was found within the timeout window).
        /// </returns>
        public static async Task<List<MdnsResult>> ResolveAsync(string protocol, int timeoutMilliseconds = 2000, bool enableDebugLogging = false)
        {
            // Null, empty or whitespace-only protocols are rejected before any socket is opened.
            if (string.IsNullOrWhiteSpace(protocol))
            {
                throw new ArgumentException("Protocol is required.", nameof(protocol));
            }

            // Normalize: ensure it ends with ".local"
            protocol = NormalizeProtocol(protocol);

            // Prepare multicast endpoints
            IPEndPoint endpointV4 = new IPEndPoint(IPAddress.Parse(MulticastIpV4), MulticastPort);
            IPEndPoint endpointV6 = new IPEndPoint(IPAddress.Parse(MulticastIpV6), MulticastPort);

            // Build one mDNS question packet for the protocol + ".local"
            byte[] queryPacket = BuildQueryPacket(protocol);

            // internal map: full instance name -> (targetHost, port, txtProperties)
            var instanceMap = new Dictionary<string, InternalDeviceRecord>(StringComparer.OrdinalIgnoreCase);
            // map: target host -> list of A/AAAA addresses
            var hostToIpMap = new Dictionary<string, List<IPAddress>>(StringComparer.OrdinalIgnoreCase);

            // Materialized once so the join loop and the sender loop walk the same adapter list.
            var localAddresses = GetLocalAddresses().ToList();
            List<UdpClient> socketsToCleanup = new List<UdpClient>();

            using (CancellationTokenSource cts = new CancellationTokenSource())
            {
                // ----- Listener V4 (port 5353) -----
                UdpClient receiverV4 = new UdpClient(AddressFamily.InterNetwork);
                // ReuseAddress must be set before Bind, otherwise binding 5353 fails whenever
                // another mDNS responder on the machine already holds the port.
                receiverV4.Client.SetSocketOption(
                    SocketOptionLevel.Socket,
                    SocketOptionName.ReuseAddress,
                    true
                );
                receiverV4.Client.Bind(new IPEndPoint(IPAddress.Any, MulticastPort));
                socketsToCleanup.Add(receiverV4);

                // ----- Listener V6 (port 5353) -----
                UdpClient receiverV6 = null;
                try
                {
                    // Any failure while creating or binding the IPv6 listener leaves discovery
                    // running on IPv4 alone.
                    receiverV6 = new UdpClient(AddressFamily.InterNetworkV6);
                    receiverV6.Client.SetSocketOption(
                        SocketOptionLevel.Socket,
                        SocketOptionName.ReuseAddress,
                        true
                    );
                    receiverV6.Client.Bind(new IPEndPoint(IPAddress.IPv6Any, MulticastPort));
                    socketsToCleanup.Add(receiverV6);
                }
                catch
                {
                    receiverV6 = null; // V6 not supported, continue with V4 only
                }

                // Join multicast groups on each local subnet
                foreach (var adapter in localAddresses)
                {
                    try
                    {
                        if (adapter.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            // Joining per local address makes the group membership apply on every
                            // interface, not just the default route.
                            receiverV4.JoinMulticastGroup(IPAddress.Parse(MulticastIpV4), adapter.Address);
                        }
                        else if (receiverV6 != null &&
                                 adapter.Address.AddressFamily == AddressFamily.InterNetworkV6 &&
                                 adapter.IPv6Index > 0)
                        {
                            // IPv6 group joins are keyed by interface index, so adapters with no
                            // usable index (-1) are skipped.
                            receiverV6.JoinMulticastGroup(adapter.IPv6Index, IPAddress.Parse(MulticastIpV6));
                        }
                    }
                    catch
                    {
                        // ignore any adapter that doesn’t support multicast
                    }
                }

                // Start background listeners
                StartListenerTask(receiverV4, protocol, instanceMap, hostToIpMap, cts.Token, enableDebugLogging);
                if (receiverV6 != null)
                {
                    StartListenerTask(receiverV6, protocol, instanceMap, hostToIpMap, cts.Token, enableDebugLogging);
                }

                // Create a dedicated “sender” UdpClient per adapter so QUERY packets go out on each interface
                foreach (var adapter in localAddresses)
                {
                    try
                    {
                        // Binding to the adapter's own address with an ephemeral port forces the
                        // query out through that specific interface.
                        UdpClient senderClient = new UdpClient(new IPEndPoint(adapter.Address, 0));
                        senderClient.MulticastLoopback = true;
                        // 255 is the hop limit mDNS expects on outgoing multicast packets.
                        senderClient.Ttl = 255;
                        socketsToCleanup.Add(senderClient);

                        if (adapter.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            senderClient.JoinMulticastGroup(IPAddress.Parse(MulticastIpV4), adapter.Address);
                            await senderClient.SendAsync(queryPacket, queryPacket.Length, endpointV4);
                        }
                        else if (adapter.Address.AddressFamily == AddressFamily.InterNetworkV6 &&
                                 adapter.IPv6Index > 0)
                        {
                            senderClient.JoinMulticastGroup(adapter.IPv6Index, IPAddress.Parse(MulticastIpV6));
                            await senderClient.SendAsync(queryPacket, queryPacket.Length, endpointV6);
                        }

                        // Responders may reply unicast to the sender's ephemeral port, so each
                        // sender also listens.
                        StartListenerTask(senderClient, protocol, instanceMap, hostToIpMap, cts.Token, enableDebugLogging);
                    }
                    catch
                    {
                        // If sending on this adapter fails, skip and continue
                    }
                }

                // Wait for the specified timeout before we stop collecting
                await Task.Delay(timeoutMilliseconds);

                // Cancel all listeners
                cts.Cancel();
                // Closing the sockets is what actually ends the listeners, because a pending
                // ReceiveAsync does not observe the token; the resulting exception is swallowed
                // inside the listener.
                foreach (var client in socketsToCleanup)
                {
                    try { client.Close(); } catch { }
                    try { client.Dispose(); } catch { }
                }
            }

            // Build the final list:
            var results = new List<MdnsResult>();

            foreach (KeyValuePair<string, InternalDeviceRecord> kvp in instanceMap)
            {
                string instanceName = kvp.Key;
                InternalDeviceRecord record = kvp.Value;

                // Responses for other services share the multicast group and land in the same map,
                // so they are filtered out here.
                if (!IsInstanceForProtocol(instanceName, protocol))
                {
                    continue;
                }

                // We have at least the PTR; SRV/TXT may or may not have arrived.
                // Try to get Addrs from hostToIpMap if we know record.TargetHost
                var resolvedAddresses = new List<IPAddress>();

                if (!string.IsNullOrWhiteSpace(record.TargetHost) &&
                    hostToIpMap.TryGetValue(record.TargetHost, out var ips))
                {
                    resolvedAddresses.AddRange(ips.Distinct());
                }

                // PreferIpAddress → will return a non‐null IPAddress for nearly any real device,
                // because even if it came only via AAAA, you’ll still get that IP back.
                var chosenAddress = PreferIpAddress(resolvedAddresses);

                // Port stays null and IPAddress stays null when the SRV or A/AAAA records never
                // arrived within the timeout.
                results.Add(new MdnsResult
                {
                    DisplayName = GetDisplayName(instanceName),
                    IPAddress = chosenAddress,                          // <— can be null if really no IP arrived
                    IPAddresses = resolvedAddresses.Distinct().ToList(),
                    Port = record.Port,
                    MacAddress = ExtractProperty(record.Properties, "mac", "macaddress", "mac_address")?.ToUpper(),
                    Version = ExtractProperty(record.Properties, "version", "ver", "v", "firmware"),
                    Properties = new Dictionary<string, string>(record.Properties, StringComparer.OrdinalIgnoreCase)
                });
            }

            // Return all matches, ordered by display name
            return results.OrderBy(r => r.DisplayName, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Normalize any user-supplied protocol so that it ends with ".local".
        /// </summary>
        private static string NormalizeProtocol(string protocol)
        {
            protocol = protocol.Trim();
            if (!protocol.EndsWith(".local", StringComparison.OrdinalIgnoreCase))
            {
                protocol = protocol + ".local";
            }

            return protocol;
        }

        /// <summary>
        /// Check whether an mDNS instance name (e.g., "MyDevice._http._tcp.local")
        /// contains the specified protocol (e.g., "_http._tcp.local").
        /// </summary>
        private static bool IsInstanceForProtocol(string instanceName, string protocol)
        {
            // The extra equality check accepts a record named exactly after the protocol itself,
            // not only "Instance.<protocol>".
            return instanceName.EndsWith("." + protocol, StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(instanceName, protocol, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Choose “best” IPAddress out of all resolved addresses:
        ///   • IPv4 preferred over IPv6
        /// </summary>
        private static IPAddress PreferIpAddress(IEnumerable<IPAddress> addresses)
        {
            // A null input yields an empty list, so the method returns null rather than throwing.
            List<IPAddress> list = (addresses != null ? addresses.ToList() : null) ?? new List<IPAddress>();

            return list.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)
                  ?? list.FirstOrDefault();
        }

        /// <summary>
        /// Starts a background task that continuously receives and parses incoming mDNS packets.
        /// </summary>
        private static void StartListenerTask(
            UdpClient client,
            string protocol,
            Dictionary<string, InternalDeviceRecord> instanceMap,
            Dictionary<string, List<IPAddress>> hostToIpMap,
            CancellationToken token,
            bool enableDebugLogging)
        {
            // Fire-and-forget: the task ends when its socket is closed or a malformed receive
            // throws.
            Task.Run(async () =>
            {
                try
                {
                    while (!token.IsCancellationRequested)
                    {
                        UdpReceiveResult result = await client.ReceiveAsync();
                        // Packets no longer than the 12-byte DNS header carry no records and are
                        // dropped.
                        if (result.Buffer.Length <= 12)
                            continue;

                        // Several listener tasks share both dictionaries; locking instanceMap
                        // alone also serializes every write to hostToIpMap, since all writes
                        // happen inside ParseResponse.
                        lock (instanceMap)
                        {
                            ParseResponse(
                                result.Buffer,
                                protocol,
                                instanceMap,
                                hostToIpMap,
                                enableDebugLogging
                            );
                        }
                    }
                }
                catch
                {
                    // Ignore when the UDP client is closed or cancellation is requested
                }
            }, token);
        }

        /// <summary>
        /// Given a dictionary of TXT properties, find the first matching key name (case-insensitive).
        /// </summary>
        private static string ExtractProperty(Dictionary<string, string> properties, params string[] possibleKeys)
        {
            foreach (var key in possibleKeys)
            {
                // A linear scan is used even though the dictionary is already case-insensitive;
                // the first alias in possibleKeys order wins.
                var actualKey = properties.Keys.FirstOrDefault(k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase));
                if (actualKey != null)
                    return properties[actualKey];
            }

            return null;
        }

        /// <summary>
        /// Enumerates all “local” IPv4 or non-link-local IPv6 addresses (skipping loopback/tunnel/virtual).
        /// </summary>
        private static IEnumerable<AdapterInfo> GetLocalAddresses()
        {
            // The "virtual" name filter drops hypervisor and VPN adapters, so discovery never runs
            // on those interfaces.
            IEnumerable<NetworkInterface> adapters = NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.OperationalStatus == OperationalStatus.Up)
                .Where(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Where(i => i.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                .Where(i => !i.Description.ToLowerInvariant().Contains("virtual"))
                .Where(i => !i.Name.ToLowerInvariant().Contains("virtual"));

            var result = new List<AdapterInfo>();

            foreach (var adapter in adapters)
            {
                IPInterfaceProperties props = adapter.GetIPProperties();
                int ipv6Index = -1;

                // Only bother IPv6 if the adapter supports it
                if (adapter.Supports(NetworkInterfaceComponent.IPv6))
                {
                    try
                    {
                        ipv6Index = props.GetIPv6Properties().Index;
                    }
                    catch
                    {
                        // If it fails, we’ll treat IPv6 as unsupported
                    }
                }

                foreach (var uip in props.UnicastAddresses)
                {
                    var ip = uip.Address;
                    if (IPAddress.IsLoopback(ip))
                        continue;

                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        // The IPv6 index is stored on IPv4 entries too, but only IPv6 entries ever
                        // use it.
                        result.Add(new AdapterInfo { Address = ip, IPv6Index = ipv6Index });
                    }
                    else if (ip.AddressFamily == AddressFamily.InterNetworkV6 &&
                             !ip.IsIPv6LinkLocal &&
                             !ip.IsIPv6Multicast)
                    {
                        result.Add(new AdapterInfo { Address = ip, IPv6Index = ipv6Index });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one raw mDNS DNS‐PTR query for the fully normalized protocol + ".local".
        /// </summary>
        private static byte[] BuildQueryPacket(string protocol)
        {
            using (var ms = new MemoryStream())
            {
                // DNS Header (12 bytes)
                byte[] header = new byte[]
                {
                    0x00, 0x00, // TransactionID
                    0x00, 0x00, // Flags (standard query)
                    0x00, 0x01, // QDCOUNT = 1
                    0x00, 0x00, // ANCOUNT = 0
                    0x00, 0x00, // NSCOUNT = 0
                    0x00, 0x00  // ARCOUNT = 0
                };
                ms.Write(header, 0, header.Length);

                // QNAME = protocol + ".local" split into labels
                string fullQuery = protocol; // e.g. "_http._tcp.local"
                // RemoveEmptyEntries tolerates stray dots; each label must stay within 63 bytes
                // because its length is written as one byte.
                string[] parts = fullQuery.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string part in parts)
                {
                    ms.WriteByte((byte)part.Length);
                    byte[] partBytes = Encoding.ASCII.GetBytes(part);
                    ms.Write(partBytes, 0, partBytes.Length);
                }
                ms.WriteByte(0x00); // Terminate QNAME

                // QTYPE = 12 (PTR), QCLASS = 1 (IN)
                ms.Write(new byte[] { 0x00, 0x0C, 0x00, 0x01 }, 0, 4);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Parses a raw mDNS packet and updates:
        ///   - instances: PTR → (TargetHost, Port, TXTProperties)
        ///   - hosts: Host → List of A/AAAA IPs
        /// </summary>
        private static void ParseResponse(
            byte[] data,
            string targetProtocol,
            Dictionary<string, InternalDeviceRecord> instances,
            Dictionary<string, List<IPAddress>> hosts,
            bool enableDebugLogging)
        {
            try
            {
                int offset = 12; // Skip fixed DNS header

                // Skip Questions section entirely
                int questionCount = (data[4] << 8) | data[5];
                // The Questions section is skipped without parsing so that offset lands on the
                // first resource record.
                for (int q = 0; q < questionCount; q++)
                {
                    ReadName(data, ref offset);
                    offset += 4; // skip QTYPE + QCLASS
                }

                // Read total RR count = ANCOUNT + NSCOUNT + ARCOUNT
                int answerCount = (data[6] << 8) | data[7];
                int authorityCount = (data[8] << 8) | data[9];
                int additionalCount = (data[10] << 8) | data[11];
                int totalRR = answerCount + authorityCount + additionalCount;

                for (int i = 0; i < totalRR; i++)
                {
                    if (offset >= data.Length)
                        break;

                    string resourceName = ReadName(data, ref offset);

                    int type = (data[offset] << 8) | data[offset + 1];
                    offset += 2;

                    // Class (skip or parse if needed)
                    int classVal = (data[offset] << 8) | data[offset + 1];
                    offset += 2;

                    // TTL: 4 bytes
                    offset += 4;

                    // RDLENGTH: 2 bytes
                    int rdLength = (data[offset] << 8) | data[offset + 1];
                    offset += 2;

                    int rdataEnd = offset + rdLength;
                    // A record whose declared RDATA runs past the packet aborts the rest of that
                    // packet.
                    if (rdataEnd > data.Length)
                        break;

                    if (enableDebugLogging)
                    {
                        Console.WriteLine($"mDNS RR: name={resourceName}, type={type}, len={rdLength}");
                    }

                    // Only process PTR, SRV, TXT or A/AAAA RRs
                    if (type == 12) // PTR
                    {
                        // A PTR record only registers the instance name; its SRV, TXT and address
                        // records may come in this packet or in later ones.
                        string ptrTarget = ReadName(data, ref offset);
                        if (!instances.ContainsKey(ptrTarget))
                            instances[ptrTarget] = new InternalDeviceRecord();

                        if (enableDebugLogging)
                        {
                            Console.WriteLine($"  PTR -> {ptrTarget}");
                        }
                    }
                    else if (type == 33) // SRV
                    {
                        // Skip Priority(2)+Weight(2)+Port(2)
                        int srvPriority = (data[offset] << 8) | data[offset + 1];
                        int srvWeight = (data[offset + 2] << 8) | data[offset + 3];
                        int srvPort = (data[offset + 4] << 8) | data[offset + 5];
                        offset += 6;

                        string targetHost = ReadName(data, ref offset);
                        if (!instances.ContainsKey(resourceName))
                            instances[resourceName] = new InternalDeviceRecord();

                        instances[resourceName].TargetHost = targetHost;
                        instances[resourceName].Port = srvPort;

                        if (enableDebugLogging)
                        {
                            Console.WriteLine($"  SRV -> host={targetHost}, port={srvPort}");
                        }
                    }
                    else if (type == 16) // TXT
                    {
                        // resourceName is the instance name already
                        if (!instances.ContainsKey(resourceName))
                            instances[resourceName] = new InternalDeviceRecord();

                        ParseTxtRecord(data, offset, rdLength, instances[resourceName].Properties);

                        if (enableDebugLogging)
                        {
                            Console.WriteLine($"  TXT -> {string.Join(", ", instances[resourceName].Properties.Select(kv => kv.Key + "=" + kv.Value))}");
                        }
                    }
                    else if (type == 1 || type == 28) // A or AAAA
                    {
                        // Extract raw IP bytes
                        byte[] addrBytes = new byte[type == 1 ? 4 : 16];
                        Array.Copy(data, offset, addrBytes, 0, addrBytes.Length);

                        // Addresses are keyed by host name, which is later matched against the SRV
                        // target name.
                        if (!hosts.TryGetValue(resourceName, out List<IPAddress> addrList))
                        {
                            addrList = new List<IPAddress>();
                            hosts[resourceName] = addrList;
                        }

                        IPAddress ip = new IPAddress(addrBytes);
                        // Avoid duplicates
                        if (!addrList.Any(x => x.Equals(ip)))
                            addrList.Add(ip);

                        if (enableDebugLogging)
                        {
                            Console.WriteLine($"  ADDR -> {ip.ToString()}");
                        }
                    }

                    // Move offset to the start of the next RR
                    offset = rdataEnd;
                }
            }
            catch
            {
                // Swallow any malformed packet errors
            }
        }

        /// <summary>
        /// Reads a (possibly compressed) DNS name from the packet’s current offset, advancing offset accordingly.
        /// </summary>
        private static string ReadName(byte[] data, ref int offset)
        {
            List<string> labels = new List<string>();
            int orig = offset;
            bool hitPointer = false;
            int safety = 0;

            while (offset < data.Length)
            {
                // The 50-iteration cap stops pointer loops, e.g. a pointer that points to itself,
                // from running forever.
                if (safety++ > 50) break;

                byte labelLength = data[offset++];
                if (labelLength == 0)
                    break;

                // Top two bits set mark a compression pointer with a 14-bit target; for example,
                // C0 0C points to offset 12.
                if ((labelLength & 0xC0) == 0xC0)
                {
                    int pointer = ((labelLength & 0x3F) << 8) | data[offset++];
                    // Only the first pointer decides where parsing resumes: two bytes past that
                    // pointer.
                    if (!hitPointer)
                        orig = offset;

                    offset = pointer;
                    hitPointer = true;
                }
                else
                {
                    if (offset + labelLength > data.Length)
                        break;

                    labels.Add(Encoding.UTF8.GetString(data, offset, labelLength));
                    offset += labelLength;
                }
            }

            if (!hitPointer)
                orig = offset;

            offset = orig;
            return string.Join(".", labels);
        }

        /// <summary>
        /// Parses TXT‐record strings (length‐prefixed key=value) into a dictionary.
        /// </summary>
        private static void ParseTxtRecord(byte[] data, int offset, int length, Dictionary<string, string> properties)
        {
            int end = offset + length;
            while (offset < end)
            {
                byte strLength = data[offset++];
                // A zero-length string or a string overrunning the RDATA ends TXT parsing for this
                // record.
                if (strLength == 0 || (offset + strLength) > end)
                    break;

                string txtEntry = Encoding.UTF8.GetString(data, offset, strLength);
                int sep = txtEntry.IndexOf('=');
                if (sep > 0)
                {
                    string key = txtEntry.Substring(0, sep);
                    string value = txtEntry.Substring(sep + 1);
                    properties[key] = value;
                }
                else
                {
                    // A key with no '=' is stored as a present flag with an empty value; a leading
                    // '=' (sep 0) also takes this path, so the whole entry becomes the key.
                    properties[txtEntry] = string.Empty;
                }

                offset += strLength;
            }
        }

        /// <summary>
        /// Extracts the “instance label” (first segment before the first '.').
        /// </summary>
        private static string GetDisplayName(string instanceName)
        {
            int dot = instanceName.IndexOf('.');
            // A leading dot (index 0) returns the whole name instead of an empty label.
            return (dot > 0) ? instanceName.Substring(0, dot) : instanceName;
        }

        /// <summary>
        /// Simple holder for Adapter IP + IPv6 index.
        /// </summary>
        private class AdapterInfo
        {
            public IPAddress Address { get; set; }
            public int IPv6Index { get; set; }
        }

        /// <summary>
        /// Internal per‐instance record to accumulate SRV+TXT info before converting to MdnsResult.
        /// </summary>
        private class InternalDeviceRecord
        {
            public string TargetHost { get; set; }
            public int? Port { get; set; }
            public Dictionary<string, string> Properties { get; set; } =
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }
    }
}
