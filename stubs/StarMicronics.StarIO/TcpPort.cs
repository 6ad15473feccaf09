// Stand-in for StarMicronics.StarIO's TCP port. Status exchange of this stand-in: it sends ENQ (0x05)
// and reads one status byte; bit 0 offline, bit 1 cover open, bit 2 paper empty, bit 3 drawer
// switch closed, bit 4 paper near empty.
using System;
using System.IO;
using System.Net.Sockets;

namespace StarMicronics.StarIO
{
    internal sealed class TcpPort : IPort
    {
        private const byte StatusRequest = 0x05;

        private readonly TcpClient _client;

        public TcpPort(TcpClient client)
        {
            _client = client;
        }

        public StarPrinterStatus GetParsedStatus()
        {
            int status;
            try
            {
                var stream = _client.GetStream();
                stream.WriteByte(StatusRequest);
                status = stream.ReadByte();
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is InvalidOperationException || e is ObjectDisposedException)
            {
                throw new PortException("Status exchange failed: " + e.Message);
            }

            if (status < 0)
                return null;

            return new StarPrinterStatus
            {
                Offline = (status & 0x01) != 0,
                CoverOpen = (status & 0x02) != 0,
                ReceiptPaperEmpty = (status & 0x04) != 0,
                CompulsionSwitch = (status & 0x08) != 0,
                ReceiptPaperNearEmptyInner = (status & 0x10) != 0
            };
        }

        public void Close()
        {
            _client.Close();
        }
    }
}
