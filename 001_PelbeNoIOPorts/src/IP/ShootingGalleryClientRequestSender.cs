/*
 * Sends named commands to shooting-gallery clients as "name|arguments" text. Commands go either as
 * a UDP broadcast to port 5000 or over a new TCP connection to one client's IP on port 5011. The
 * public Try methods wrap the private senders and turn a SocketException into false. Each send
 * opens and closes its own socket, so the instance holds no connection state beyond the broadcast
 * endpoint.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PelbeNo.IO.Ports.IP
{
    public class ShootingGalleryClientRequestSender : IDisposable
    {
        public const string CountDownMessage = "CountDown";
        public const string FindMessage = "Find";
        public const string FlickerMessage = "Flicker";
        public const string PingMessage = "Ping";
        public const string RunGameMessage = "RunGame";
        public const string ShowMessage = "Show";
        public const string ShutDownMessage = "ShutDownMessage";
        public const string StartGameMessage = "StartGame";
        public const string StopGameMessage = "StopGame";
        public const string UpdateMessage = "Update";

        private const int DefaultTcpPort = 5011;
        private const int DefaultUdpPort = 5000;

        private readonly IPEndPoint _ipEndPoint;
        private bool _disposed;

        public ShootingGalleryClientRequestSender() : this(DefaultUdpPort)
        {
        }

        private ShootingGalleryClientRequestSender(int port)
        {
            // The broadcast address sends one datagram to every host on the local segment that
            // listens on the port, which is 5000 by default.
            _ipEndPoint = new IPEndPoint(IPAddress.Broadcast, port);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns false only for a SocketException, such as a refused connection; a malformed or
        /// null ipString makes IPAddress.Parse throw FormatException or ArgumentNullException,
        /// which reach the caller.
        /// </summary>
        public bool TrySendTcp(string name, string arguments,
            string ipString)
        {
            try
            {
                SendTcp(name, arguments, ipString);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public bool TrySendUdp(string name, string arguments)
        {
            try
            {
                SendUdp(name, arguments);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private void Dispose(bool disposing)
        {
            lock (this)
            {
                // A second Dispose returns early, and the lock makes the check and the set a
                // single step across threads.
                if (_disposed)
                {
                    return;
                }
                _disposed = true;
            }
        }

        private ShootingGalleryClientRequest GetShootingGalleryClientRequest(string name, string
            arguments)
        {
            var shootingGalleryClientRequest = new ShootingGalleryClientRequest
            {
                Name = name,
                Arguments = arguments
            };
            return shootingGalleryClientRequest;
        }

        private IPEndPoint GetTcpIpEndPoint(string ipString)
        {
            var ipEndPoint = new IPEndPoint(IPAddress.Parse(ipString), DefaultTcpPort);
            return ipEndPoint;
        }

        private void SendTcp(string name, string arguments, string ipString)
        {
            using (var tcpClient = new TcpClient())
            {
                var tcpIpEndPoint = GetTcpIpEndPoint(ipString);
                tcpClient.Connect(tcpIpEndPoint);
                var networkStream = tcpClient.GetStream();
                // The pipe and arguments are added only when arguments is non-empty, so Ping goes
                // as "Ping" while Flicker with "Red" goes as "Flicker|Red".
                if (!string.IsNullOrEmpty(arguments))
                {
                    name = $"{name}|{arguments}";
                }
                var messageAsBytes = Encoding.UTF8.GetBytes(name);
                // The four-byte length prefix uses the machine's byte order, which is
                // little-endian on x86/x64: "Flicker|Red" gives 11 as bytes 0B 00 00 00, followed
                // by the 11 UTF-8 bytes.
                var messageLength = BitConverter.GetBytes(messageAsBytes.Length);
                networkStream.Write(messageLength, 0, 4);
                networkStream.Write(messageAsBytes, 0, messageAsBytes.Length);
            }
        }

        private void SendUdp(string name, string arguments)
        {
            var shootingGalleryClientRequest = GetShootingGalleryClientRequest(name,
                arguments);
            var bytes = SerializeShootingGalleryClientRequestToBytes(
                shootingGalleryClientRequest);
            using (var udpClient = new UdpClient())
            {
                // Unlike TCP, no length prefix is sent, because the datagram boundary marks the
                // end of the message.
                udpClient.Send(bytes, bytes.Length, _ipEndPoint);
            }
        }

        private byte[] SerializeShootingGalleryClientRequestToBytes(ShootingGalleryClientRequest
            shootingGalleryClientRequest)
        {
            // Unlike TCP, the pipe is always written, and a null Arguments interpolates as empty,
            // so Find becomes "Find|" and CountDown with 3 becomes "CountDown|3".
            var bytes = Encoding.UTF8.GetBytes($"{shootingGalleryClientRequest.Name}" +
                $"|{shootingGalleryClientRequest.Arguments}");
            return bytes;
        }
    }
}
