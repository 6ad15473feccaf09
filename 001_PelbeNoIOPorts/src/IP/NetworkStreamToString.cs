/*
 * Accumulates ASCII text read from a TCP client's stream: each TryRead reads at least one block,
 * keeps reading while bytes are already waiting, and appends everything to Value.
 */
using System.Net.Sockets;
using System.Text;

namespace PelbeNo.IO.Ports.IP
{
    public class NetworkStreamToString
    {
        private const int DefaultBufferSize = 1024;

        private readonly byte[] _buffer;

        private readonly NetworkStream _networkStream;

        private readonly StringBuilder _stringBuilder;

        public NetworkStreamToString(TcpClient tcpClient)
            : this(tcpClient.GetStream(), DefaultBufferSize)
        {
        }

        private NetworkStreamToString(NetworkStream networkStream, int bufferSize)
        {
            _networkStream = networkStream;
            _buffer = new byte[bufferSize];
            _stringBuilder = new StringBuilder();
        }

        public string Value => _stringBuilder.ToString();

        /// <summary>
        /// Only a SocketException becomes false; any other exception from Read, including the one
        /// thrown below, reaches the caller.
        /// </summary>
        public bool TryRead()
        {
            try
            {
                Read();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private void Read()
        {
            if (!_networkStream.CanRead)
            {
                throw new System.NullReferenceException();
            }

            // The first Read blocks until data arrives; at end of stream it returns 0 bytes and
            // nothing is appended. DataAvailable only sees bytes already received, so a message
            // that arrives in pieces may need another TryRead.
            do
            {
                var bytesRead = _networkStream.Read(_buffer, 0, _buffer.Length);
                string socketString = Encoding.ASCII.GetString(_buffer, 0, bytesRead);
                _stringBuilder.Append(socketString);
            }
            while (_networkStream.DataAvailable);
        }
    }
}
