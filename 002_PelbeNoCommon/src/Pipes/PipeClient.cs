/*
 * Opens an outbound named-pipe connection and writes length-prefixed messages that PipeServer
 * reads back. Connect must come before SendMessage, and Disconnect releases the stream.
 */
using System;
using System.IO.Pipes;

namespace PelbeNo.Common.Pipes
{
    /// <summary>
    /// Sends messages to a <see cref="PipeServer"/> listening on the same named pipe.
    /// </summary>
    public class PipeClient
    {
        const int ConnectTimeoutMilliseconds = 5000;

        NamedPipeClientStream _stream;

        public void Connect(string pipeName)
        {
            PipeName.Split(pipeName, out string server, out string name);
            _stream = new NamedPipeClientStream(server, name, PipeDirection.Out);
            // Throws TimeoutException when no server accepts within five seconds.
            _stream.Connect(ConnectTimeoutMilliseconds);
        }

        public void SendMessage(byte[] message)
        {
            // BitConverter writes the length in the machine's byte order, and the server reads it
            // back with the same class.
            _stream.Write(BitConverter.GetBytes(message.Length), 0, 4);
            _stream.Write(message, 0, message.Length);
            _stream.Flush();
        }

        public void Disconnect()
        {
            _stream?.Dispose();
            _stream = null;
        }
    }
}
