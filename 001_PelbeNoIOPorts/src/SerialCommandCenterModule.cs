/*
 * Wraps one communicator so that each outgoing command becomes a blocking request that waits
 * briefly for its matching reply. Send records the request's frame id, sends the command and
 * blocks on an auto-reset event. The receive handler stores the status and signals that event when
 * a TX status or AT command response with the same frame id arrives. Every other incoming frame is
 * counted and raised again through MessageRecieved. Timeouts are counted across sends, and after
 * seven in a row a TCP-backed communicator is closed.
 */
using System;
using System.Threading;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.Zigbee.DeviceSettings;

namespace PelbeNo.IO.Ports
{
    public class SerialCommandCenterModule
    {
        /// <summary>
        /// Milliseconds that Send waits for a matching reply before it treats the request as not
        /// sent.
        /// </summary>
        public const int TimeoutDuration = 200;
        private const int MaxTimeoutsBeforeAutoDisconnect = 7;
        private readonly IFentetroCommunicator _serialPort;
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        private int _lastFrameId;
        private int _concurrentTimeouts;
        /// <summary>
        /// Status byte of the latest matching reply. It holds 0xFF while no reply has come in, and
        /// because Response counts only 0 as success, that value reads as failure.
        /// </summary>
        private byte _currentStatus = 0xFF;

        public SerialCommandCenterModule(IFentetroCommunicator fentetroCommunicator, string name = "")
        {
            _serialPort = fentetroCommunicator;
            Name = name;
            fentetroCommunicator.XbeeMessageReceived += _serialPort_MessageReceived;
            LostConnection += _serialPort_LostConnection;
        }

        public string Name { get; }
        public string PortName => _serialPort.ComPort;
        public string DisplayName => string.IsNullOrEmpty(Name) ? _serialPort.ComPort : $"{Name} ({_serialPort.ComPort})";

        public event EventHandler<XbeeEventArgs> MessageRecieved;
        public event EventHandler<XbeeEventArgs> LostConnection;

        public Response Send(ISerialCommand serialCommand)
        {
            if (serialCommand == null) throw new ArgumentNullException("serialCommand");
            return Send(new Request(serialCommand));
        }

        public Response Send(Request request)
        {
            if (request == null) throw new ArgumentNullException("request");

            Response response = new Response(request);

            // Stored before sending so that a reply arriving quickly can already be matched by the
            // receive handler.
            _lastFrameId = request.FrameId;
            _currentStatus = 0xFF;

            // Clears any signal left by a late reply to an earlier request, so WaitOne below waits
            // for this request's reply instead of returning at once.
            _autoResetEvent.Reset();
            _serialPort.SendCommand(request.SerialCommand);

            //When asking about broadcast address, just set as true. There is no confirmation broadcast to CCM
            if (request.SerialCommand.DestinationAddress == "000000000000FFFF")
                response.Complete(true, 0);
            else
            {
                bool receivedValueBeforeTimeout = _autoResetEvent.WaitOne(TimeoutDuration);
                response.Complete(receivedValueBeforeTimeout, _currentStatus);
            }

            // WasSent means a reply came in time, whatever its status. For example, a reply with
            // status 2 within 200 ms still resets the timeout count but gives Success false.
            if (response.WasSent)
            {
                _concurrentTimeouts = 0;
                Diagnostics.AddDuration(PortName, response.Duration);
            }
            else
            {
                Diagnostics.IncrementTimeout(PortName);
                _concurrentTimeouts++;

                // Determine if we are currently over the timeout limit, if so then close the connection.
                if (_concurrentTimeouts >= MaxTimeoutsBeforeAutoDisconnect)
                {
                    // Only a TCP communicator is closed here. With any other communicator the
                    // count keeps rising and nothing is closed. Any reply received in time resets
                    // the count to 0.
                    ITcpCommunicator communicator = _serialPort as ITcpCommunicator;

                    communicator?.Close();
                }
            }

            _currentStatus = 0xFF;

            return response;
        }

        public bool HasMatchingPortName(string portName)
        {
            return portName == _serialPort.ComPort;
        }

        public void UpdateMyAddress(short myAddress)
        {
            // A new service is built on the same communicator for each call.
            ZigbeeBridgeModeService zigbeeBridgeModeService = new ZigbeeBridgeModeService(_serialPort);

            zigbeeBridgeModeService.AssignZigbeeMyAddress(myAddress);
        }

        private void _serialPort_LostConnection(object sender, XbeeEventArgs e)
        {
            LostConnection?.Invoke(this, new XbeeEventArgs());
        }

        private void _serialPort_MessageReceived(object sender, XbeeEventArgs e)
        {
            RxXBeeFrameTxStatus txStatus = e.BaseRxXBeeFrame as RxXBeeFrameTxStatus;

            // Only a reply that carries the current request's frame id releases Send. Statuses
            // with other frame ids fall through to the last branch and are raised as ordinary
            // messages.
            if (txStatus != null && _lastFrameId == txStatus.FrameId)
            {
                Diagnostics.IncrementTxRecieved(PortName, txStatus.Status);

                // Written before Set so that the waiting Send sees this status as soon as it
                // wakes.
                _currentStatus = txStatus.Status;
                _autoResetEvent.Set();
            }
            else if (e.BaseRxXBeeFrame is RxXBeeFrameAtCommandResponse atCommandResponse && _lastFrameId == atCommandResponse.FrameId)
            {
                // This is an AT Command Response, and we need it as this is how we prevent certain race conditions.
                atCommandResponse.ComPort = PortName;
                // The AT response is published with this module's port name before Send is
                // released.
                ZigbeeAtCommandMessageFactory.PublishMessage(atCommandResponse);

                _currentStatus = atCommandResponse.Status;
                _autoResetEvent.Set();
            }
            else
            {
                Diagnostics.IncrementRxRecieved(PortName, e.BaseRxXBeeFrame.ApiId);

                MessageRecieved?.Invoke(this, new XbeeEventArgs
                {
                    BaseRxXBeeFrame = e.BaseRxXBeeFrame
                });
            }
        }

        public class Request
        {
            public ISerialCommand SerialCommand { get; }

            public int FrameId => SerialCommand.FrameId;
            public DateTime Sent { get; set; }

            public Request(ISerialCommand serialCommand)
            {
                SerialCommand = serialCommand;
                Sent = DateTime.Now;
            }
        }

        /// <summary>
        /// Outcome of one Send: whether a reply came in time, and whether its status was 0.
        /// </summary>
        public class Response
        {
            private readonly Request _request;

            public TimeSpan Duration { get; private set; }
            public bool Success { get; private set; }
            public bool WasSent { get; private set; }
            public bool IsBroadcast => _request.SerialCommand.DestinationAddress == "000000000000FFFF";

            public Response(Request request)
            {
                _request = request;
            }

            public void Complete(bool completedBeforeTimeout, byte status)
            {
                Duration = DateTime.Now - _request.Sent;
                WasSent = completedBeforeTimeout;
                // Success needs both a timely reply and status 0. Broadcasts are completed with
                // (true, 0), so they always succeed.
                Success = completedBeforeTimeout && status == 0;
            }
        }
    }
}
