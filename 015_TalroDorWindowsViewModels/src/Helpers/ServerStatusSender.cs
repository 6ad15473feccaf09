/*
 * Sends a server status command over a serial port and waits for the matching client status
 * response delivered through the event hub. The handler keeps only responses whose COM port equals
 * this communicator's, stores the latest one, and signals the waiting Send. Send throws when no
 * response arrives within 3000 ms or when the stored response lacks valid identity addresses.
 * TrySend turns that exception into false and puts its text in Message.
 */
using System;
using System.Threading;
using TalroDor.Windows.ViewModels.EventArguments;
using PelbeNo.Common;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ServerStatusSender : IDisposable
    {
        private readonly ISerialPortCommunicator _serialPortCommunicator;
        private readonly ServerStatusCommand _serverStatusCommand;
        private bool _disposed;
        /// <summary>
        /// This is an auto-reset event, so each received response releases at most one wait.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);

        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();

        public ServerStatusSender(ISerialPortCommunicator serialPortCommunicator)
        {
            _serialPortCommunicator = serialPortCommunicator;
            _serverStatusCommand = new ServerStatusCommand(serialPortCommunicator);
            _eventHub.Subscribe<ClientStatusResponse>(OnClientStatusResponse);
        }

        public ClientStatusResponse ClientStatusResponse { get; private set; }


        public string Message { get; private set; }


        public bool TrySend()
        {
            try
            {
                Send();
                return true;
            }
            catch (Exception exception)
            {
                this.Message = exception.ToString();
                return false;
            }
        }

        private void OnClientStatusResponse(ClientStatusResponse obj)
        {
            // Responses for other ports on the shared hub are dropped, so this sender never takes
            // another port's response.
            if (!obj.ComPort.Equals(_serialPortCommunicator.ComPort))
            {
                return;
            }
            ClientStatusResponse = obj;
            _autoResetEvent.Set();
        }

        public void Send()
        {
            _serverStatusCommand.Send();
            // The condition short-circuits, so the identity check runs only after a response was
            // signalled; a response arriving after 3000 ms still lands in ClientStatusResponse,
            // but this call has already failed.
            bool result = _autoResetEvent.WaitOne(3000) && ArmoryDeviceIdentity.HasValidIdentityAddresses(ClientStatusResponse);
            if (!result)
            {
                throw new CombatWindowsViewModelsException("failed to request device status");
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
                if (_disposed)
                {
                    return;
                }
                if (disposing)
                {
                    _autoResetEvent.Dispose();
                    _eventHub.Unsubscribe<ClientStatusResponse>(OnClientStatusResponse);
                }
                _disposed = true;
            }
        }
    }
}
