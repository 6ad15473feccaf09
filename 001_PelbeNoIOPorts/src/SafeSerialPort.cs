using System;
using System.IO;
using System.IO.Ports;
using System.Threading.Tasks;

namespace PelbeNo.IO.Ports
{
    /// <summary>
    /// A serial port that is open from construction until Dispose. A read that times out returns
    /// zero bytes instead of throwing, and a port that was unplugged is closed without letting the
    /// framework's finalizer throw. A port name that is a device path the serial driver cannot
    /// open (such as a pseudo terminal) is opened as a plain file stream; line settings are then
    /// kept but not applied.
    /// </summary>
    public class SafeSerialPort : IDisposable
    {
        private readonly SerialPort _serialPort;
        private readonly Stream _stream;
        private Task<int> _pendingRead;
        private byte[] _pendingBuffer;
        private int _baudRate;

        public SafeSerialPort(string portName, int baudRate, int readTimeoutMilliseconds)
        {
            PortName = portName;
            ReadTimeout = readTimeoutMilliseconds;
            _baudRate = baudRate;
            var serialPort = new SerialPort(portName, baudRate) { ReadTimeout = readTimeoutMilliseconds };
            try
            {
                serialPort.Open();
                _serialPort = serialPort;
                _stream = serialPort.BaseStream;
                // The base stream is closed by Dispose; its finalizer would throw after an unplug.
                GC.SuppressFinalize(_stream);
            }
            catch (Exception ex) when (!(ex is UnauthorizedAccessException) && File.Exists(portName))
            {
                serialPort.Dispose();
                _stream = new FileStream(portName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1, true);
            }
        }

        public string PortName { get; }

        public int ReadTimeout { get; }

        public bool IsOpen => _serialPort?.IsOpen ?? _stream != null;

        public int BaudRate
        {
            get { return _serialPort?.BaudRate ?? _baudRate; }
            set
            {
                _baudRate = value;
                if (_serialPort != null) _serialPort.BaudRate = value;
            }
        }

        public bool BreakState
        {
            get { return _serialPort?.BreakState ?? false; }
            set { if (_serialPort != null) _serialPort.BreakState = value; }
        }

        public bool DtrEnable
        {
            get { return _serialPort?.DtrEnable ?? false; }
            set { if (_serialPort != null) _serialPort.DtrEnable = value; }
        }

        public bool RtsEnable
        {
            get { return _serialPort?.RtsEnable ?? false; }
            set { if (_serialPort != null) _serialPort.RtsEnable = value; }
        }

        /// <summary>
        /// Waits up to ReadTimeout for data and returns the number of bytes read, zero when none
        /// came. A closed peer or a removed port throws IOException.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            if (_serialPort != null)
            {
                try
                {
                    return _serialPort.Read(buffer, offset, count);
                }
                catch (TimeoutException)
                {
                    return 0;
                }
            }

            // A file stream has no read timeout: the read stays pending across calls, so no byte
            // is lost when one call gives up waiting.
            if (_pendingRead == null)
            {
                _pendingBuffer = new byte[count];
                _pendingRead = _stream.ReadAsync(_pendingBuffer, 0, count);
            }

            try
            {
                if (!_pendingRead.Wait(ReadTimeout)) return 0;
            }
            catch (AggregateException ex)
            {
                _pendingRead = null;
                throw new IOException(ex.InnerException?.Message, ex.InnerException);
            }

            var bytesRead = Math.Min(_pendingRead.Result, count);
            _pendingRead = null;
            if (bytesRead == 0) throw new IOException($"{PortName} was closed.");
            Array.Copy(_pendingBuffer, 0, buffer, offset, bytesRead);
            return bytesRead;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (_serialPort != null)
            {
                _serialPort.Write(buffer, offset, count);
                return;
            }

            _stream.Write(buffer, offset, count);
            _stream.Flush();
        }

        public void Dispose()
        {
            try
            {
                _stream?.Dispose();
            }
            catch (IOException)
            {
                // The port is already gone.
            }

            try
            {
                _serialPort?.Dispose();
            }
            catch (IOException)
            {
            }
        }
    }
}
