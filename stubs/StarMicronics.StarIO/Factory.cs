// Stand-in for StarMicronics.StarIO (Star printer port library, not served by any registry): Factory,
// the one entry point PelbeNo.IO.Star calls. Only "tcp:HOST[:PORT]" port names are handled; the port
// is a TCP connection to a printer or a printer stand-in (default port 9100).
using System;
using System.Net.Sockets;

namespace StarMicronics.StarIO
{
    public sealed class Factory
    {
        private const int DefaultTcpPort = 9100;

        public static Factory I { get; } = new Factory();

        private Factory()
        {
        }

        public IPort GetPort(string portName, string portSettings, int timeoutMilliseconds)
        {
            if (portName == null || !portName.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase))
                throw new PortException("Unsupported port name: " + portName);

            var address = portName.Substring(4);
            var port = DefaultTcpPort;
            var colon = address.LastIndexOf(':');
            if (colon > 0 && int.TryParse(address.Substring(colon + 1), out var parsed))
            {
                port = parsed;
                address = address.Substring(0, colon);
            }

            var client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(address, port).Wait(timeoutMilliseconds))
                    throw new PortException("Timed out opening " + portName);
            }
            catch (Exception e) when (!(e is PortException))
            {
                client.Close();
                throw new PortException("Cannot open " + portName + ": " + e.Message);
            }
            catch
            {
                client.Close();
                throw;
            }

            client.ReceiveTimeout = timeoutMilliseconds;
            client.SendTimeout = timeoutMilliseconds;
            return new TcpPort(client);
        }

        public void ReleasePort(IPort port)
        {
            (port as TcpPort)?.Close();
        }
    }
}
