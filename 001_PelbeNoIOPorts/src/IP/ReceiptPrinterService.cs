/*
 * Finds receipt printers on the local IPv4 network by UDP broadcast. SendDiscoveryRequest
 * broadcasts a fixed ASCII request from the local address on port 22223 to port 22222.
 * ReceiveBroadcast listens on port 22223 and records the sender of each matching reply in
 * PrinterIpAddresses. The constructor resolves the local address once; with no IPv4 address
 * GetIpAddress returns an empty string and IPAddress.Parse throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PelbeNo.IO.Ports.IP
{
    public class ReceiptPrinterService
    {
        private const int BroadcastPort = 22222;

        private const int IcePort = 22223;

        public ReceiptPrinterService()
        {
            PrinterBroadCastEndPoint = new IPEndPoint(IPAddress.Broadcast, BroadcastPort);
            LocalEndPoint = new IPEndPoint(IPAddress.Parse(GetIpAddress()), IcePort);
            PrinterIpAddresses = new List<IPAddress>();
        }

        public List<IPAddress> PrinterIpAddresses { get; set; }

        private IPEndPoint PrinterBroadCastEndPoint { get; set; }

        private IPEndPoint LocalEndPoint { get; set; }

        public void SendDiscoveryRequest()
        {
            char packetSeparator = (char)0x1C;
            string requestStr = "STR_BCAST\0\0\0\0\0\0\0RQ" + "1.0.0" + "\0\0" + packetSeparator + "d1";

            byte[] receiptPrinterRequest = Encoding.ASCII.GetBytes(requestStr);
            using (Socket printerSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Binding to LocalEndPoint makes the request leave from port 22223, the port
                // replies are expected on.
                printerSocket.Bind(LocalEndPoint);
                using (UdpClient printerClient = new UdpClient { Client = printerSocket })
                {
                    printerClient.Send(receiptPrinterRequest, receiptPrinterRequest.Length, PrinterBroadCastEndPoint);
                }
            }
        }

        public void ReceiveBroadcast()
        {
            using (UdpClient receiver = new UdpClient(IcePort, AddressFamily.InterNetwork))
            {
                // The loop has no exit condition, so the method blocks the calling thread and ends
                // only when Receive throws.
                while (true)
                {
                    IPEndPoint remoteIpEndPoint = null;
                    var bytesReceived = receiver.Receive(ref remoteIpEndPoint);

                    // Lower-casing makes the "tsp" match case-insensitive; every matching reply
                    // appends its address, so repeated replies leave duplicates.
                    var request = Encoding.ASCII.GetString(bytesReceived).ToLower();
                    if (request.Contains("tsp"))
                    {
                        PrinterIpAddresses.Add(remoteIpEndPoint.Address);
                    }
                }
            }
        }

        private static string GetIpAddress()
        {
            var host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            // Takes the first IPv4 address in the order DNS lists them for this host.
            var ip = host.AddressList.FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork);
            if (ip != null)
            {
                return ip.ToString();
            }

            return string.Empty;
        }
    }
}
