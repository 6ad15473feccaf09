/*
 * Runs one background thread per module that drains the passed-in transmitter queue through that
 * module. The thread sleeps on the passed-in manual-reset event. When woken, it repeatedly takes
 * the oldest message this module may send, sends it synchronously and reports the response back to
 * the message, removing the message once it is finished. When nothing is left for this module, it
 * resets the event and waits again. Dispose stops the loop and aborts the thread.
 */
using System;
using System.Threading;

namespace PelbeNo.IO.Ports
{
    public class SerialCommandCenterModuleEngine : IDisposable
    {
        private readonly SerialCommandCenterModule _serialCommandCenterModule;
        private readonly ManualResetEvent _sendMessageManualResetEvent;
        private readonly SerialMessageTransmitterQueue _serialMessageTransmitterQueue;
        private Thread _runningThread;
        private bool _isDisposing;
        private bool _disposed;

        public SerialCommandCenterModuleEngine(
            SerialCommandCenterModule serialCommandCenterModule,
            ManualResetEvent sendMessageManualResetEvent,
            SerialMessageTransmitterQueue serialMessageTransmitterQueue)
        {
            _serialCommandCenterModule = serialCommandCenterModule;
            _sendMessageManualResetEvent = sendMessageManualResetEvent;
            _serialMessageTransmitterQueue = serialMessageTransmitterQueue;
            // A background thread, so it does not keep the process alive; it starts as soon as the
            // engine is constructed.
            _runningThread = new Thread(PumpThread) { IsBackground = true };
            _runningThread.Start();
        }

        public void UpdateMyAddress(short myAddress)
        {
            _serialCommandCenterModule.UpdateMyAddress(myAddress);
        }
        
        private void PumpThread()
        {
            while (_sendMessageManualResetEvent.WaitOne() && !_isDisposing)
            {
                // GetSerialCommand also marks the message Pending for this module, so each
                // successful fetch is followed by the Update call below.
                while (_serialMessageTransmitterQueue.GetSerialCommand(_serialCommandCenterModule, out var serialMessageTransmitter) && !_isDisposing)
                {
                    SerialCommandCenterModule.Response response = _serialCommandCenterModule.Send(serialMessageTransmitter.SerialCommand);
                    serialMessageTransmitter.Update(_serialCommandCenterModule, response);

                    if (serialMessageTransmitter.IsFinished)
                        _serialMessageTransmitterQueue.Remove(serialMessageTransmitter);
                    else if (!response.Success)
                        _sendMessageManualResetEvent.Set(); // Do not delay for the next message.
                }

                // Reached when this module has nothing left to send, or when disposal has started;
                // the loop then blocks until the event is set again.
                _sendMessageManualResetEvent.Reset();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            lock (this)
            {
                // Once this flag is set, further Dispose calls do nothing.
                if (_disposed) return;

                if (disposing)
                {
                    _isDisposing = true;
                    _runningThread.Abort();

                    _runningThread = null;
                }

                _disposed = true;
            }
        }
    }
}
