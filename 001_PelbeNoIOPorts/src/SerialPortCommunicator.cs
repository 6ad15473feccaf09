/*
 * Runs a serial port through two background threads that start in the constructor. The reader
 * waits until Open succeeds, then reads chunks of bytes. It passes them either to the frame parser
 * or to the message factory, collects the parsed messages and raises MessageReceived. The writer
 * takes queued commands one at a time, opens the port on demand, writes each command, optionally
 * waits for a matching response and then calls the command's callback. SendCommand turns this into
 * a blocking call through a shared callback and event. Dispose sets Disposed, wakes both threads,
 * waits briefly for them to exit and then releases the port under the port lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports
{
    public class SerialPortCommunicator : ISerialPortCommunicator, IFentetroCommunicator, IDisposable
    {
        /// <summary>
        /// Null until Open; it is only replaced or disposed under _serialPortLock, but the reader
        /// thread uses it without that lock.
        /// </summary>
        private SafeSerialPort _safeSerialPort;
        #region Fields

        /// <summary>
        /// Kept separately so that Open uses the latest rate set by ChangeBaudRate, even if that
        /// call came before any port existed.
        /// </summary>
        private int _serialPortBaudRate;

        /// <summary>
        /// One slot shared by all concurrent SendCommand callers, which is why SendCommand checks
        /// CommandSent before taking it.
        /// </summary>
        private SendCommandCompletedArgs _synchronousCommandCompletedArgs;

        private ISerialMessageFactory _messageFactory;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// The port is not opened here. The reader stays parked on the closed receive gate, and the
        /// writer opens the port when the first command is queued.
        /// </summary>
        public SerialPortCommunicator(string comPort, int serialPortBaudRate, ISerialMessageFactory messageFactory)
        {
            ComPort                 = comPort;
            _serialPortBaudRate     = serialPortBaudRate;
            _messageFactory         = messageFactory;
            _readThread             = new Thread(SerialPortDataReceived) { IsBackground = true };
            _readThread.Start();
            _writeThread            = new Thread(SendCommandQueue) { IsBackground = true };
            _writeThread.Start();
        }
        #endregion Constructors

        #region Public Methods

        public bool IsPortOpen => !Disposed && _safeSerialPort != null && _safeSerialPort.IsOpen;

        public string ComPort { get; private set; }
        public string HostAddress { get; set; }

        public event Action<ISerialMessage> MessageReceived;
        public event EventHandler<XbeeEventArgs> XbeeMessageReceived;

        public ISerialCommand LastSerialCommand { get; private set; }

        /// <summary>
        /// While a frame parser is installed, the reader sends every byte to it and skips both
        /// RawDataReceived and the message factory.
        /// </summary>
        public void EnableCcmParsing(bool enable)
        {
            if (enable)
            {
                ChangeBaudRate(38400);
                _xBeeFrameParser = new XBeeFrameParser();
                _xBeeFrameParser.XBeeFrameReceived += _xBeeFrameParser_XBeeFrameRecieved;
            }
            else
            {
                ChangeBaudRate(115200);
                _xBeeFrameParser.XBeeFrameReceived -= _xBeeFrameParser_XBeeFrameRecieved;
                _xBeeFrameParser = null;
            }
        }

        /// <summary>
        /// Each UnauthorizedAccessException adds one to the counter, sleeps 500 ms and retries by
        /// recursion. After 11 failures the count is 11 &gt; 10, so the next call disposes the
        /// instance and returns false. Because Dispose leaves Disposed set, later calls to Open
        /// also return false.
        /// </summary>
        public bool Open()
        {
            if (_openPortAttemptCount > MaxOpenPortAttempt)
            {
                Dispose();
                _openPortAttemptCount = 0;

                return false;
            }

            if (IsPortOpen) return true;

            try
            {
                lock (_serialPortLock)
                {
                    // Checked again under the lock because Dispose may have run since the
                    // IsPortOpen check.
                    if (Disposed) return false;

                    _safeSerialPort = new SafeSerialPort(ComPort, _serialPortBaudRate, 500);
                    // The gate is a manual-reset event, so once set it lets the reader loop run on
                    // every pass, not just once.
                    _serialPortReceiveGateManualReset.Set();
                    _openPortAttemptCount = 0;

                    return _safeSerialPort.IsOpen;
                }
            }
            catch (UnauthorizedAccessException)
            {
                _openPortAttemptCount++;
                Thread.Sleep(500);
                return Open();
            }
            catch (Exception)
            {
                // Other failures return false without adding to the retry count.
                return false;
            }
        }

        public bool Close()
        {
            return false;
        }

        public void SendCommandAsync(ISerialCommand command)
        {
            SendCommandAsync(command, null);
        }

        public void SendCommandAsync(ISerialCommand command, Action<SendCommandCompletedArgs> callback)
        {
            AddCommandToQueue(command, callback);
        }

        public ISerialMessageFactory GetMessageFactory()
        {
            return _messageFactory;
        }

        public SendCommandCompletedArgs SendCommand(ISerialCommand command)
        {
            // The default timeout is twice the command's own response wait, for example 500 → 1000
            // ms. A command reporting 0, as ZigbeeCommand does, gives 0 and takes the
            // fire-and-forget path.
            return SendCommand(command, 2 * command.MaximumWaitForResponseMessageMilliseconds);
        }

        public SendCommandCompletedArgs SendCommand(ISerialCommand command, int millisecondsWaitForResponse)
        {
            // With zero the call does not wait and reports success with no response message.
            if (millisecondsWaitForResponse == 0)
            {
                SendCommandAsync(command);
                return new SendCommandCompletedArgs(true, null, command);
            }

            SendCommandAsync(command, SynchronousCommandCallback);
            SendCommandCompletedArgs sendCommandCompletedArgs = null;

            // Each WaitOne gets the full timeout again. A signal carrying another command's result
            // is skipped and the loop waits once more, so the total wait can exceed
            // millisecondsWaitForResponse. The loop ends on a timeout or when this command's own
            // result arrives.
            while (sendCommandCompletedArgs == null && _synchronousCommandAutoReset.WaitOne(millisecondsWaitForResponse))    //keep waiting because this waitone might be for a different command than what we used.
            {
                if (_synchronousCommandCompletedArgs.CommandSent == command)
                {
                    sendCommandCompletedArgs = _synchronousCommandCompletedArgs;
                }
            }

            // A timeout gives a failed result with no message.
            return sendCommandCompletedArgs ?? new SendCommandCompletedArgs(false, null, command);
        }

        /// <summary>
        /// The field is updated first so a port opened later gets the new rate. An existing port is
        /// changed immediately under the lock.
        /// </summary>
        public void ChangeBaudRate(int baudRate)
        {
            _serialPortBaudRate = baudRate;
            lock (_serialPortLock)
            {
                if (_safeSerialPort == null) return;

                _safeSerialPort.BaudRate = baudRate;
            }
        }

        public int GetBaudRate()
        {
            // Reports the live port's rate, or 0 before any port exists, even when a rate has been
            // stored.
            return _safeSerialPort != null ? _safeSerialPort.BaudRate : 0;
        }

        public void ChangeMessageFactory(ISerialMessageFactory messageFactory)
        {
            // A null factory or the same instance is ignored, so the current factory and its
            // buffered bytes stay in place.
            if (messageFactory == null || _messageFactory == messageFactory) return;

            _messageFactory = messageFactory;
        }

        public void SetBreak(bool breakState)
        {
            // SetBreak, SetDTR and SetRTS do nothing until a port exists.
            if (_safeSerialPort == null) return;

            _safeSerialPort.BreakState = breakState;
        }

        public void SetDTR(bool dtrEnable)
        {
            if (_safeSerialPort == null) return;
            _safeSerialPort.DtrEnable = dtrEnable;
        }

        public void SetRTS(bool rtsEnable)
        {
            if (_safeSerialPort == null) return;

            _safeSerialPort.RtsEnable = rtsEnable;
        }

        public ISerialMessageFactory GetCurrentMessageFactory()
        {
            return _messageFactory;
        }

        public bool RTS => _safeSerialPort?.RtsEnable ?? false;
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The reader loop. Dispose also sets the gate, so a parked reader wakes, sees Disposed and
        /// leaves.
        /// </summary>
        private void SerialPortDataReceived()
        {
            try
            {
                while (_serialPortReceiveGateManualReset.WaitOne() && !Disposed)
                {
                    try
                    {
                        var data = new byte[512];
                        // Blocks until bytes arrive or the port's read timeout passes.
                        var bytesRead = _safeSerialPort.Read(data, 0, data.Length);

                        // Trims the buffer so that parsers only see bytes actually received.
                        Array.Resize(ref data, bytesRead);

                        if (_xBeeFrameParser != null)
                        {
                            _xBeeFrameParser.Read(data);
                            continue;
                        }

                        OnRawDataReceived(data);

                        var messages = _messageFactory.ProcessData(data).ToList();
                        if (messages.Count > 0)
                        {
                            // Messages are added before the event is set, so the writer thread
                            // finds them when it wakes.
                            _receivedMessages.AddRange(messages);
                            _receivedMessagesAutoReset.Set();
                            FireMessagesReceived(messages);
                        }
                    }
                    catch (System.IO.IOException)
                    {
                        //the port has been removed
                        ThreadPool.QueueUserWorkItem(s => Dispose());
                        return;
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(100);
                        //ignored, this will happen if we are trying to flush the buffer
                    }
                }
            }
            finally
            {
                // Polled by Dispose to learn that this thread has ended.
                _readThreadClosed = true;
            }
        }

        /// <summary>
        /// The writer loop. If the port cannot be opened, nothing is dequeued and the command stays
        /// queued until the event is set again.
        /// </summary>
        private void SendCommandQueue()
        {
            try {

                while (_commandQueueAutoReset.WaitOne() && !Disposed) {

                    if (IsPortOpen || Open()) {

                        // Clearing the received bag and resetting its event before writing means
                        // only messages that arrive after this write can count as the response.
                        _receivedMessages.Clear();
                        _receivedMessagesAutoReset.Reset();
                        CommandItem commandItem = null;
                        // Spins until the queue returns an item.
                        while (commandItem == null) {
                            _commandQueue.TryDequeue(out commandItem);
                        }

                        var command = commandItem.Command;
                        var isResponseRequired = command.IsResponseRequired;
                        ISerialMessage message = null;

                        LastSerialCommand = command;

                        if (WriteCommandToSerial(command.ToByteArray())) {
                            // Waits for only the first batch of received messages. If that batch
                            // has no match, the command ends without a response.
                            if (isResponseRequired && _receivedMessagesAutoReset.WaitOne(command.MaximumWaitForResponseMessageMilliseconds))
                                message = _receivedMessages.FirstOrDefault(rm => rm != null && rm.SourceAddress == command.DestinationAddress && command.IsValidResponse(rm));
                        }

                        if (commandItem.Callback != null) {
                            // Success means either no response was needed or a matching one was
                            // found.
                            var sendCommandCompletedArgs = new SendCommandCompletedArgs(!isResponseRequired || message != null, message, command);
                            commandItem.Callback(sendCommandCompletedArgs);
                        }
                        
                        // Several Enqueue calls may have set the auto-reset event only once, so it
                        // is set again while items remain.
                        if (_commandQueue.Count > 0) 
                            _commandQueueAutoReset.Set();
                        else 
                            _commandQueueAutoReset.Reset();
                    }
                }
            } 
            catch(System.IO.IOException) {
                // As in the reader, Dispose runs on the thread pool because it waits for this
                // thread's finally block.
                ThreadPool.QueueUserWorkItem(s => Dispose());
                return;
            }
            finally {
                _writeThreadClosed = true;
            }
        }

        private bool WriteCommandToSerial(byte[] messageArray)
        {
            try
            {
                // The write holds the port lock so that Open or Dispose cannot swap or release the
                // port halfway through.
                lock (_serialPortLock)
                {
                    if (Disposed) return false;

                    _safeSerialPort.Write(messageArray, 0, messageArray.Length);
                }

                return true;
            }
            catch (System.IO.IOException)
            {
                //cable/adapter has been unplugged let the calling thread know
                throw;
            }
            catch (Exception)
            {
                //ignored
            }

            return false;
        }

        /// <summary>
        /// The result is stored before the event is set, so a waiting SendCommand reads this result
        /// and not an older one.
        /// </summary>
        private void SynchronousCommandCallback(SendCommandCompletedArgs sendCommandCompletedArgs)
        {
            _synchronousCommandCompletedArgs = sendCommandCompletedArgs;
            _synchronousCommandAutoReset.Set();
        }

        /// <summary>
        /// The item is queued before the event is set, so the writer finds it when it wakes.
        /// </summary>
        private void AddCommandToQueue(ISerialCommand command, Action<SendCommandCompletedArgs> callback)
        {
            var commandItem = new CommandItem(command, callback);
            _commandQueue.Enqueue(commandItem);
            _commandQueueAutoReset.Set();
        }

        private void FireMessagesReceived(IEnumerable<ISerialMessage> messages)
        {
            if (messages == null) return;

            foreach (var message in messages)
                FireMessagesReceived(message);
        }

        private void FireMessagesReceived(ISerialMessage message)
        {
            if (message == null) return;

            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave a null handler.
            var handler = MessageReceived;

            if (handler != null)
                handler(message);
        }

        private void FireLostPortConnection()
        {
            var handler = LostPortConnection;

            handler?.Invoke(this, new PortConnectionEventArgs(ComPort));
        }

        #endregion Private Methods
        /// <summary>
        /// Raised only when no frame parser is installed, with the trimmed bytes of one read.
        /// </summary>
        protected virtual void OnRawDataReceived(IEnumerable<byte> data)
        {
            var args = new RawDataReceivedEventArgs(this, data);

            RawDataReceived?.Invoke(this, args);
        }

        #region IFentetroCommunicator
        public event EventHandler<PortConnectionEventArgs> LostPortConnection;
        public event EventHandler<RawDataReceivedEventArgs> RawDataReceived;

        /// <summary>
        /// A suffix match: ComPort "COM12" matches both "12" and "2".
        /// </summary>
        public bool IsPortMatch(string comPort)
        {
            return ComPort.EndsWith(comPort);
        }
        #endregion IFentetroCommunicator

        #region IDisposable

        /// <summary>
        /// LostPortConnection is raised before the disposed check, so every call raises it,
        /// including repeat calls.
        /// </summary>
        public void Dispose()
        {
            FireLostPortConnection();
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Serializes Dispose calls that can come at once from both threads' thread-pool items
            // and from Open.
            lock (this)
            {
                if (Disposed) return;

                if (disposing)
                {
                    try
                    {
                        // Set before waking the threads so that each one exits as soon as it
                        // checks Disposed.
                        Disposed = true;
                        _serialPortReceiveGateManualReset.Set();
                        _commandQueueAutoReset.Set();

                        // Waits at most about 50 × 10 ms = 500 ms for both threads to finish, then
                        // releases the port anyway.
                        int attempts = 0;
                        while ((!_writeThreadClosed || !_readThreadClosed) && attempts++ < 50)
                            Thread.Sleep(10);

                        lock (_serialPortLock)
                        {
                            _safeSerialPort?.Dispose();
                            _safeSerialPort = null;
                        }
                    }
                    catch (Exception) { }
                }

                Disposed = true;
            }
        }
        /// <summary>
        /// Passes frames from the parser on as XbeeMessageReceived with the same frame object.
        /// </summary>
        private void _xBeeFrameParser_XBeeFrameRecieved(object sender, RxXBeeFrameEventArgs e)
        {
            XbeeMessageReceived?.Invoke(this, new XbeeEventArgs
            {
                BaseRxXBeeFrame = e.BaseRxXBeeFrame,
            });
        }

        private readonly object _serialPortLock = new object();
        private readonly ConcurrentQueue<CommandItem> _commandQueue = new ConcurrentQueue<CommandItem>();
        /// <summary>
        /// Auto-reset: each Set releases one wait of the writer thread.
        /// </summary>
        private readonly AutoResetEvent _commandQueueAutoReset = new AutoResetEvent(false);
        /// <summary>
        /// Filled by the reader and searched by the writer. It is cleared before every command
        /// write.
        /// </summary>
        private readonly ConcurrentBag<ISerialMessage> _receivedMessages = new ConcurrentBag<ISerialMessage>();
        private readonly AutoResetEvent _receivedMessagesAutoReset = new AutoResetEvent(false);
        /// <summary>
        /// Signalled by SynchronousCommandCallback, which wakes one waiting SendCommand.
        /// </summary>
        private readonly AutoResetEvent _synchronousCommandAutoReset = new AutoResetEvent(false);
        private const int MaxOpenPortAttempt = 10;
        private int _openPortAttemptCount;
        private readonly Thread _readThread;
        private readonly Thread _writeThread;
        /// <summary>
        /// Set in the finally blocks of the writer and reader threads, and polled by Dispose.
        /// </summary>
        private bool _writeThreadClosed;
        private bool _readThreadClosed;
        /// <summary>
        /// Starts closed, so the reader does nothing until Open or Dispose sets it. It is never
        /// reset afterward.
        /// </summary>
        private readonly ManualResetEvent _serialPortReceiveGateManualReset = new ManualResetEvent(false);
        private IXBeeFrameParser _xBeeFrameParser;
        /// <summary>
        /// Read without a lock by both threads and by the public members.
        /// </summary>
        protected bool Disposed;
        #endregion
    }
}
