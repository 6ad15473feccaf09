/*
 * Runs a background thread that accepts one client at a time on a named pipe. It reads
 * length-prefixed messages until that client closes, then opens a fresh pipe instance for the next
 * client. MessageReceived handlers run on this listener thread.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace PelbeNo.Common.Pipes
{
    /// <summary>
    /// Listens on a named pipe and raises <see cref="MessageReceived"/> for every message a
    /// <see cref="PipeClient"/> sends. Each message travels as a 4-byte length followed by its bytes.
    /// </summary>
    public class PipeServer
    {
        public delegate void MessageReceivedHandler(byte[] message);

        public event MessageReceivedHandler MessageReceived;

        string _pipeName;
        Thread _listenThread;

        public void Start(string pipeName)
        {
            // Only the bare pipe name is kept; any server part of the path is dropped, because a
            // server stream always creates a local pipe.
            PipeName.Split(pipeName, out _, out _pipeName);
            _listenThread = new Thread(Listen) { IsBackground = true, Name = "PipeServer " + _pipeName };
            _listenThread.Start();
        }

        void Listen()
        {
            while (true)
            {
                using (var stream = new NamedPipeServerStream(_pipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte))
                {
                    stream.WaitForConnection();
                    byte[] message;
                    // A null from ReadMessage means the client closed the pipe, possibly partway
                    // through a message; such a partial message is dropped.
                    while ((message = ReadMessage(stream)) != null)
                    {
                        MessageReceived?.Invoke(message);
                    }
                }
            }
        }

        static byte[] ReadMessage(Stream stream)
        {
            byte[] length = ReadExactly(stream, 4);
            // On a little-endian machine, the length bytes 05 00 00 00 give a body of 5 bytes.
            return length == null ? null : ReadExactly(stream, BitConverter.ToInt32(length, 0));
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    return null;
                read += n;
            }
            return buffer;
        }
    }
}
