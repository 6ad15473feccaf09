/*
 * Keeps one TCP connection to a lighting controller at a given IP address on port 40000 and writes
 * raw command bytes to it. Connect opens the socket; SendCommand writes to it. If a write fails
 * with a socket error, no connect is running and ten seconds have passed since the last attempt,
 * the failed command is stored. Connect then opens a new connection and replays that stored
 * command.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace TalroDor.Desktop.ViewModels.Shows
{
    internal class LightingControllerClient
    {
        public const int Port = 40000;
        private byte[] _commandToSendAfterReconnect;
        private readonly static TimeSpan ReconnectDelay = TimeSpan.FromSeconds(10);

        public LightingControllerClient(string macAddress, string ipAddress)
        {
            MacAddress = macAddress;
            IpAddress = ipAddress;
        }
        public string MacAddress { get; }
        public string IpAddress { get; }
        public bool IsConnected => _client?.Connected ?? false;

        private TcpClient _client;
        private bool _isConnecting;
        private DateTime _lastConnectAttempt;

        public void SendCommand(string command)
        {
            if (string.IsNullOrEmpty(command)) return;
            SendCommand(Encoding.UTF8.GetBytes(command));
        }

        public void SendCommand(byte[] command)
        {
            if (command is null) return;
            try
            {
                _client.Client.Send(command);
            }
            catch (SocketException)
            {
                if (ShouldAttemptReconnect())
                {
                    // Stored so that Connect can replay it after the new socket opens.
                    _commandToSendAfterReconnect = command;
                    Connect();
                }
            }
        }

        public bool Connect()
        {
            try
            {
                if (IsConnected) return true;
                // Set before the replayed send, so a socket error during that send cannot start a
                // nested Connect.
                _isConnecting = true;
                _lastConnectAttempt = DateTime.Now;
                // This constructor connects synchronously. If it throws, the catch returns false
                // and the previous client field is left unchanged.
                _client = new TcpClient(IpAddress, Port)
                {
                    SendTimeout = 100,
                    ReceiveTimeout = 100
                };
                // On a first connect nothing has been stored yet, so this call returns at the null
                // check.
                SendCommand(_commandToSendAfterReconnect);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                _isConnecting = false;
            }
        }

        public void Disconnect()
        {
            if (IsConnected) _client.Close();
            _client?.Dispose();
            _client = null;
        }

        private bool ShouldAttemptReconnect()
        {
            // _lastConnectAttempt starts at DateTime.MinValue, so the first failure may reconnect
            // at once. After an attempt at time t, any failed command before t+10s is dropped
            // without a retry.
            return !_isConnecting && _lastConnectAttempt + ReconnectDelay <= DateTime.Now;
        }
    }
}
