/*
 * Runs the host side of the shooting gallery through three paths. A UDP loop on port 5000 records
 * client machines by MAC address and publishes events on the UI dispatcher. A TCP server on port
 * 5001 sends the Client.zip package, length-prefixed, to a client that writes "readytoupdate".
 * Outgoing commands go through the request sender, either broadcast by UDP or sent by TCP to one
 * IP. Enable starts both loops once; the parameterless constructor calls it, while the event-hub
 * constructor leaves it to Enable or StartTcpServices. Dispose clears the shared _isAlive flag,
 * stops the listener and disposes the sender.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using PelbeNo.Common;

namespace PelbeNo.IO.Ports.IP
{
    public class ShootingGalleryService : IShootingGalleryService, IDisposable
    {
        public const string ClientFilePath = @"Client.zip";
        /// <summary>
        /// Holds known clients keyed by MAC address; it is written only from the UDP receive loop,
        /// and an entry is not replaced once added.
        /// </summary>
        private readonly IDictionary<string, ClientMachine> _clientMachines = new Dictionary<string,
            ClientMachine>();
        private readonly IEventHub _eventHub;
        private readonly TcpListener _tcpListener = new TcpListener(IPAddress.Any, 5001);
        private readonly ShootingGalleryClientRequestSender _requestSender = new ShootingGalleryClientRequestSender();
        private bool _disposed;
        private bool _enabled;
        /// <summary>
        /// Both listener loops read this flag at the top of each iteration, so a loop waiting on a
        /// receive or accept sees it only after that call returns or faults.
        /// </summary>
        private bool _isAlive = true;

        /// <summary>
        /// Resolves the event hub from the container and starts listening at once; the other
        /// constructor does not start listening.
        /// </summary>
        public ShootingGalleryService() : this(Container.GetObject<IEventHub>())
        {
            Enable();
        }

        public ShootingGalleryService(IEventHub eventHub)
        {
            _eventHub = eventHub;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Enable()
        {
            // This guard makes repeated Enable calls harmless, so ports 5000 and 5001 are bound
            // only once.
            if (_enabled) return;
            _enabled = true;
            ThreadPool.QueueUserWorkItem(ListenForClients);
            Task.Run(async () =>
            {
                _tcpListener.Start();
                while (_isAlive)
                {
                    var tcpClient = await _tcpListener.AcceptTcpClientAsync();
                    if(!File.Exists(ClientFilePath))
                    {
                        // The exception is thrown inside the Task.Run lambda, so it faults that
                        // task and ends the accept loop rather than reaching Enable's caller.
                        throw new ArgumentException($"hey, where is the client file?");
                    }
                    var networkStream = tcpClient.GetStream();
                    if (networkStream.CanRead)
                    {
                        byte[] buffer = new byte[1024];
                        var stringBuilder = new StringBuilder();
                        // Collects only the bytes already buffered, in reads of up to 1024 bytes
                        // decoded as ASCII, then compares the whole text exactly with
                        // "readytoupdate".
                        do
                        {
                            var numberOfBytesRead = await networkStream.ReadAsync(buffer, 0, buffer.Length); 
                            var dataReceived = Encoding.ASCII.GetString(buffer, 0, numberOfBytesRead);
                            stringBuilder.Append(dataReceived);
                        }
                        while (networkStream.DataAvailable);
                        if (stringBuilder.ToString().Equals("readytoupdate"))
                        {
                            var bytesToSend = File.ReadAllBytes(ClientFilePath);
                            // Uses the same framing as the TCP commands: a four-byte length in
                            // machine byte order, then the zip's bytes.
                            var messageLength = BitConverter.GetBytes(bytesToSend.Length);
                            networkStream.Write(messageLength, 0, 4);
                            networkStream.Write(bytesToSend, 0, bytesToSend.Length);
                            networkStream.Close();
                        }
                    }
                }
                _tcpListener.Stop();
            });
        }

        public void Send(UdpPayload udpPayload)
        {
            using (var udpClient = new UdpClient())
            {
                udpClient.Client.SetSocketOption(SocketOptionLevel.Socket,
                    SocketOptionName.ReuseAddress, true);
                udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, 0));
                var message = Encoding.UTF8.GetBytes(udpPayload.Payload);
                // Sends the raw payload text as a broadcast to port 5011 from an ephemeral local
                // port, since binding to port 0 picks any free one, with no name|arguments framing
                // added.
                udpClient.Send(message, message.Length, new IPEndPoint(IPAddress.Broadcast, 5011));
            }
        }

        public void StartTcpServices() => Enable();

        public void Find() => _requestSender.TrySendUdp(ShootingGalleryClientRequestSender.FindMessage, null);

        public void Ping(string ipAddress) => _requestSender.TrySendTcp(ShootingGalleryClientRequestSender.PingMessage, null, ipAddress);

        public void Flicker(string ipAddress, string color) => _requestSender.TrySendTcp(ShootingGalleryClientRequestSender.FlickerMessage, color, ipAddress);

        public void Show(ShootingGalleryClientGameMessage showPictureData) =>
            _requestSender.TrySendTcp(ShootingGalleryClientRequestSender.ShowMessage, showPictureData.PictureName, showPictureData.IpAddress);

        public void StartGame() => _requestSender.TrySendUdp(ShootingGalleryClientRequestSender.StartGameMessage, null);

        public void CountDown(int seconds) => _requestSender.TrySendUdp(ShootingGalleryClientRequestSender.CountDownMessage, seconds.ToString());

        public void RunGame() => _requestSender.TrySendUdp(ShootingGalleryClientRequestSender.RunGameMessage, null);

        public void Stop() => _requestSender.TrySendUdp(ShootingGalleryClientRequestSender.StopGameMessage, null);

        private static void InvokeOnCurrentDispatcher(Action action)
        {
            // Invoke blocks the calling network thread until the UI thread runs the action, so a
            // busy UI thread delays the next UDP receive; Application.Current must be non-null
            // here.
            Application.Current.Dispatcher.Invoke(action);
        }

        private void CheckHasClientMachine(UdpMessage udpMessage)
        {
            // The first message from a MAC creates the ClientMachine from that message and
            // publishes the added event; later messages from the same MAC leave the entry
            // unchanged.
            var hasClientMachine = _clientMachines.ContainsKey(udpMessage.MacAddress);
            if (hasClientMachine)
            {
                return;
            }
            _clientMachines[udpMessage.MacAddress] = new ClientMachine(udpMessage);
            FireAddedClientMachineEvent(_clientMachines[udpMessage.MacAddress]);
        }

        private void Dispose(bool disposing)
        {
            lock (this)
            {
                if (_disposed)
                {
                    return;
                }
                if (disposing)
                {
                    // Stopping the listener faults a pending accept, which clearing _isAlive alone
                    // would not interrupt, so the two steps together end the accept loop.
                    _isAlive = false;
                    _tcpListener?.Stop();
                    _requestSender.Dispose();
                }
                _disposed = true;
            }
        }

        private void FireAddedClientMachineEvent(ClientMachine clientMachine)
        {
            var addedClientMachineEventArgs = new AddedClientMachineEventArgs(this, clientMachine);
            InvokeOnCurrentDispatcher(() => _eventHub.Publish(addedClientMachineEventArgs));
        }

        private void FireUdpMessageFromClientMachineEvent(UdpMessage udpMessage)
        {
            var udpMessageFromClientMachineEventArgs = new UdpMessageFromClientMachineEventArgs(this,
                udpMessage);
            InvokeOnCurrentDispatcher(() => _eventHub.Publish(udpMessageFromClientMachineEventArgs));
        }

        private async void ListenForClients(object state)
        {
            using (var udpClient = new UdpClient())
            {
                // ReuseAddress is set before Bind so this socket can share port 5000 with other
                // sockets bound to it.
                udpClient.Client.SetSocketOption(SocketOptionLevel.Socket,
                    SocketOptionName.ReuseAddress, true);
                var ipEndPoint = new IPEndPoint(IPAddress.Any, 5000);
                udpClient.Client.Bind(ipEndPoint);
                while (_isAlive)
                {
                    var udpReceieveResult = await udpClient.ReceiveAsync();
                    var udpMessage = new UdpMessage(udpReceieveResult);
                    // The added-client event is published before the message event, so subscribers
                    // see a machine before its first message.
                    CheckHasClientMachine(udpMessage);
                    FireUdpMessageFromClientMachineEvent(udpMessage);
                }
            }
        }
    }
}
