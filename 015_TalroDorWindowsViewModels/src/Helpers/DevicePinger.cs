using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// Pings a list of pingable devivces to get their connection status.
    /// </summary>
    public class DevicePinger
    {
        #region Constants

        private const int MaximumPingAttempts = 5;

        #endregion

        #region Fields

        private readonly Func<IEnumerable<IPingableDevice>> _getDevices;
        private readonly ManualResetEvent _stoppedResetEvent = new ManualResetEvent(false);
        private readonly IEventHub _eventHub;

        /// <summary>
        /// Static, so one controller status is shared by every pinger instance.
        /// </summary>
        private static bool _ccmConnected;
        private static string _ccmAddress;

        private bool _stopRequested;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new device pinger.
        /// </summary>
        /// <param name="getDevices">Function to get devices.</param>
        /// <param name="pauseBetweenUpdatesMilliseconds">Time to wait between pinging devices.</param>
        public DevicePinger(Func<IEnumerable<IPingableDevice>> getDevices, int pauseBetweenUpdatesMilliseconds)
        {
            _eventHub = Container.GetObject<IEventHub>();
            _getDevices = getDevices;
            PauseBetweenUpdatesMilliseconds = pauseBetweenUpdatesMilliseconds;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the time in millseconds between pings.
        /// </summary>
        public int PauseBetweenUpdatesMilliseconds { get; private set; }

        /// <summary>
        /// Gets whether the pinger is currently running.
        /// </summary>
        public bool IsRunning { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the pinger.
        /// </summary>
        public void Start()
        {
            if (IsRunning)
            {
                return;
            }

            _stopRequested = false;
            IsRunning = true;
            _stoppedResetEvent.Reset();
            // Subscribing before the thread starts means replies to the first round of requests
            // are not missed.
            _eventHub.ChangeSubscription<ClientStatusResponse>(OnClientStatusResponse, true);

            ThreadPool.QueueUserWorkItem((state) => RunningThread());
        }

        /// <summary>
        /// Stops the pinger.
        /// </summary>
        public void Stop()
        {
            if (!IsRunning)
            {
                return;
            }

            _eventHub.ChangeSubscription<ClientStatusResponse>(OnClientStatusResponse, false);
            _stopRequested = true;
            // Waits at most half a second for the loop to finish; IsRunning is cleared even if the
            // thread is still sleeping.
            _stoppedResetEvent.WaitOne(500);
            IsRunning = false;
        }

        /// <summary>
        /// Updates the CCM's status.
        /// </summary>
        /// <param name="isConnected">Whether the CCM is connected or not.</param>
        /// <param name="ccmAddress">The CCM's zigbee address.</param>
        public static void UpdateCcmStatus(bool isConnected, string ccmAddress)
        {
            _ccmConnected = isConnected;
            _ccmAddress = ccmAddress;
        }

        /// <summary>
        /// Executes the main thread loop.
        /// </summary>
        private void RunningThread()
        {
            while (!_stopRequested)
            {
                GetDeviceStatuses();

                if (!_stopRequested)
                {
                    Thread.Sleep(PauseBetweenUpdatesMilliseconds);
                }
            }

            // Set the connection status for any device that still has the WaitingOnStatus status
            var devices = _getDevices().ToList();
            // After the loop ends, any device left waiting by an interrupted round gets back its
            // last public ConnectionStatus.
            foreach (IPingableDevice device in devices.Where(device => device.InternalConnectionStatus == DeviceConnectionStatus.WaitingOnStatus))
            {
                device.InternalConnectionStatus = device.ConnectionStatus;
            }

            // Signals Stop that the final status cleanup has run.
            _stoppedResetEvent.Set();
        }

        /// <summary>
        /// attempt to ping the devices. Only pings each device once before returning.
        /// </summary>
        private void GetDeviceStatuses()
        {
            var devices = _getDevices().ToList();
            // Every device is reset to waiting at the start of a round, so a status set in an
            // earlier round never survives without a fresh reply.
            devices.ForEach(x => { x.InternalConnectionStatus = DeviceConnectionStatus.WaitingOnStatus; });

            var cycle = 0;

            // Try a few more times but to increase the chance the devices will get reply
            while (cycle++ < MaximumPingAttempts)
            {
                // Only devices that have not answered are re-pinged, so the list shrinks as
                // replies arrive on the event hub thread.
                var devicesToPing = devices.Where(x => x.InternalConnectionStatus == DeviceConnectionStatus.WaitingOnStatus).ToList();

                // If no devices need to be pinged, exit the loop
                if (!devicesToPing.Any())
                {
                    break;
                }

                foreach (var device in devicesToPing)
                {
                    // Checked before every send so a stop request or a disconnected radio
                    // controller ends the round mid-list; the remaining devices are left waiting
                    // until the next round resets them.
                    if(_stopRequested || !_ccmConnected)
                    {
                        return;
                    }

                    GetDeviceStatus(device);
                    Thread.Sleep(25);
                }

                // Sleep a little longer if fewer devices were pinged
                Thread.Sleep(Math.Max(50, 200 / devicesToPing.Count));
            }

            // Devices still waiting after the last attempt, or after a stop or lost radio
            // controller, are marked offline; a device that never replied in any of the five
            // attempts ends the round as Offline.
            devices.Where(x => x.InternalConnectionStatus == DeviceConnectionStatus.WaitingOnStatus)
                   .ForEach(x => { x.InternalConnectionStatus = DeviceConnectionStatus.Offline; });
        }

        /// <summary>
        /// Sends a status request to the given device.
        /// </summary>
        /// <param name="device">The device to ping.</param>
        private static void GetDeviceStatus(IPingableDevice device)
        {
            if (device == null)
            {
                return;
            }

            // Set again here so a reply can be accepted even if the status changed since the round
            // began.
            device.InternalConnectionStatus = DeviceConnectionStatus.WaitingOnStatus;
            device.SendStatusRequest();
        }

        /// <summary>
        /// Attempts to find the device for a client status response message.
        /// </summary>
        /// <param name="message">The message to search for the matching device.</param>
        /// <returns>Device control for the message.</returns>
        private IPingableDevice FindDevice(ClientStatusResponse message)
        {
            return _getDevices().FirstOrDefault(x => x.ZigbeeAddress == message.SourceAddress);
        }

        /// <summary>
        /// Executed when a client status response is received.
        /// </summary>
        /// <param name="message">The message received.</param>
        private void OnClientStatusResponse(ClientStatusResponse message)
        {
            var device = FindDevice(message);

            // Replies are only applied while the device is waiting on status, so a late reply from
            // a previous round or one arriving after the device was marked Offline is ignored.
            if (device == null || device.InternalConnectionStatus != DeviceConnectionStatus.WaitingOnStatus)
            {
                return;
            }

            device.UpdateVersion(message);
            // A device whose reported host matches the radio controller address is attached to
            // this controller; any other host makes it an external client.
            if (message.HostAddress == _ccmAddress)
            {
                device.InternalConnectionStatus = message.InGame ? DeviceConnectionStatus.OnlineClientInGame : DeviceConnectionStatus.OnlineClientOutOfGame;
            }
            else
            {
                device.InternalConnectionStatus = message.InGame ? DeviceConnectionStatus.OnlineExternalClientInGame : DeviceConnectionStatus.OnlineExternalClientOutOfGame;
            }
        }

        #endregion
    }
}
