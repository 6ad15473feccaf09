/*
 * Polls the assigned devices for their connection status on one background thread. Each cycle
 * flags every device as waiting, sends status requests to those still waiting in up to seven
 * rounds, and marks any device that never answered as PoweredOff. Two event hub handlers clear the
 * flag and set the status when a reply arrives from a matching address. Start and Stop toggle
 * those subscriptions and a reset event that parks the thread. Cycles only run while a CCM is
 * connected, either through the static flag or through the serial manager.
 */
using TalroDor.Common.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.IO.Ports.RS485.Target.Messages;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.IO.Ports;
using ClientPing = PelbeNo.IO.Ports.Zigbee.Hail.Messages.ClientPing;

namespace TalroDor.Common.Helpers {
    /// <summary>
    /// Helper class that is used to retrieve the statuses of the battle lasertag devices. It
    /// requests the status from the device and waits for a timeout period to collect the
    /// status.
    /// </summary>
    public class DevicePinger {
        #region Private Members
        /// <summary>
        /// Milliseconds. These defaults seed the public sleep properties, which callers may change
        /// after construction.
        /// </summary>
        private const int DefaultBetweenDevicesSleep = 25;
        private const int DefaultBetweenPingCyclesSleep = 500;
        /// <summary>
        /// Upper bound on request rounds per cycle; the post-increment check allows exactly this
        /// many.
        /// </summary>
        private const int MaximumCycleAttempts = 7;
        /// <summary>
        /// Static, so Start and Stop calls on all instances serialize on the same lock.
        /// </summary>
        private static readonly object LockObject = new object();
        private readonly IEventHub _eventHub;
        private readonly Func<IEnumerable<IPingableDevice>> _getAssignedDevices;
        private readonly Func<IEnumerable<IArmoryDevice>> _getArmoryDevices;
        private readonly object _statusLock = new object();
        /// <summary>
        /// Starts unsignalled. The thread blocks on it while stopped, and StartRunningThread sets
        /// it to resume the loop.
        /// </summary>
        private readonly ManualResetEvent _resetEvent = new ManualResetEvent(false);
        private List<IArmoryDevice> _armoryDevices;
        private int _localThreadId;
        private bool _stopRequested;
        private readonly Thread _pingingThread;
        /// <summary>
        /// Static, so one call to UpdateCcmStatus enables pinging for every instance.
        /// </summary>
        private static bool _ccmConnected;
        #endregion Private Members

        #region Constructors
        public DevicePinger(Func<IEnumerable<IPingableDevice>> getAssignedDevices, Func<IEnumerable<IArmoryDevice>> getArmoryDevices) {
            _eventHub = Container.GetObject<IEventHub>();
            _getAssignedDevices = getAssignedDevices;
            _getArmoryDevices = getArmoryDevices;
            _armoryDevices = new List<IArmoryDevice>();
            // A background thread does not keep the process alive. It is started only once, on the
            // first Start.
            _pingingThread = new Thread(PingingThread) { IsBackground = true };
            BetweenDevicesSleep = DefaultBetweenDevicesSleep;
            BetweenPingCyclesSleep = DefaultBetweenPingCyclesSleep;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// For a program that drives its CCM itself rather than through SerialCommandCenterModuleManager:
        /// pinging runs while it reports one connected. The statuses set here do not tell this CCM's
        /// clients from another's, so its address is not kept.
        /// </summary>
        public static void UpdateCcmStatus(bool isConnected, string ccmAddress) {
            _ccmConnected = isConnected;
        }

        /// <summary>
        /// Either source is enough to allow a cycle. The property is rechecked before every single
        /// request, so a lost connection ends a cycle at once.
        /// </summary>
        private static bool HasConnectedCcm => _ccmConnected || SerialCommandCenterModuleManager.Instance.HasConnectedCcms;

        /// <summary>
        /// Starts retrieving data.
        /// </summary>
        public void Start() {
            // A second Start while running returns with no effect. The armory list is taken here
            // as a snapshot and passed to every UpdateVersion call until Stop clears it.
            lock (LockObject) {
                if (IsStarted) {
                    return;
                }
                IsStarted = true;
                _armoryDevices = _getArmoryDevices().ToList();
                StartRunningThread();
            }
        }

        /// <summary>
        /// Stops retrieving data.
        /// </summary>
        public void Stop() {
            // The thread is left alive and parks at its next WaitOne, so a later Start resumes it
            // instead of creating a new one.
            lock (LockObject) {
                StopRunningThread();
                _armoryDevices.Clear();
                IsStarted = false;
            }
        }
        /// <summary>
        /// Loops for the life of the thread. With no CCM it sleeps 2 seconds and tries again. When
        /// stopped it blocks on the reset event, which stays unsignalled until StartRunningThread
        /// sets it.
        /// </summary>
        private void PingingThread() {
            _localThreadId = Thread.CurrentThread.ManagedThreadId;
            while (true) {
                if (_stopRequested) {
                    _resetEvent.Reset();
                }
                if (HasConnectedCcm) {
                    GetDeviceStatuses();
                } else {
                    System.Threading.Thread.Sleep(2000);
                    _resetEvent.Reset();
                }
                if (_stopRequested || IsStarted == false) {
                    if (_resetEvent.WaitOne() == false) {
                        break;
                    }
                }
            } // End while
        }

        /// <summary>
        /// Returns the first device whose CurrentZigbeeAddress equals the reply's source address.
        /// An InvalidOperationException from enumerating the devices is treated as no match.
        /// </summary>
        private IPingableDevice FindDevice(ISerialMessage message) {
            try {
                return _getAssignedDevices().FirstOrDefault(x => x.CurrentZigbeeAddress == message.SourceAddress);
            } catch (InvalidOperationException) {
                return null;
            }
        }

        private void GetDeviceStatuses() {

            //This method needs to iterate through all the devices requesting the status of each one. Once
            //it has requested the status of all the devices, or cancels the 'ping' it should mark
            //any device that is still waiting on its status as powered off
            IEnumerable<IPingableDevice> devices;
            // The device list is taken once as a snapshot, so the rounds and the final PoweredOff
            // pass see the same set.
            lock (_statusLock)
            {
                devices = _getAssignedDevices().ToList();
            }

            int attempts = 0;
            // Setting the flag up front is what lets the reply handlers act. They ignore devices
            // that are not waiting, so replies that arrive outside a cycle change nothing.
            devices.ForEach(x => x.WaitingOnStatus = true);

            // Each round re-pings only the devices that have not answered. Example: 10 waiting
            // devices take about 10 × 25 ms per round, plus the queue wait and 200 ms.
            while (attempts ++ < MaximumCycleAttempts && !_stopRequested)
            {
                var pingDevices = devices.Where(x => x.WaitingOnStatus).ToList();
                if (!pingDevices.Any()) break;

                foreach (var pingableDevice in pingDevices)
                {
                    // Returning here skips the PoweredOff pass, so losing the CCM or stopping
                    // marks no device off, and their flags stay set.
                    if (!HasConnectedCcm || _stopRequested) return;
                    // A device with no address is never pinged but stays waiting, so it ends the
                    // cycle as PoweredOff.
                    if (string.IsNullOrEmpty(pingableDevice.ZigbeeAddress)) continue;
                    pingableDevice.SendStatusRequest();
                    System.Threading.Thread.Sleep(BetweenDevicesSleep);
                }
                // Lets the queued requests go out before the next round re-checks which devices
                // are still waiting.
                SerialCommandCenterModuleManager.Instance.WaitForQueueToEmpty(null, false);
                Thread.Sleep(200);
            }

                if (!_stopRequested)
                {
                    // The extra wait gives late replies a chance to clear their flags before the
                    // remaining devices are marked PoweredOff.
                    Thread.Sleep(BetweenPingCyclesSleep);
                    devices.Where(x => x.WaitingOnStatus).ForEach(x => x.SetDeviceConnectionStatus(DeviceConnectionStatus.PoweredOff));
                }
            
        }

        /// <summary>
        /// Updates the version from the reply and the armory snapshot, then defaults to
        /// ConnectedAsOffline. For the six listed device types, Synced_To_ICE being false gives
        /// RunningNetworkedOffline, which takes precedence over InGame. Any other reply with InGame
        /// set gives InGame.
        /// </summary>
        private void OnClientHostSyncedStatusResponse(ClientHostSyncedStatusResponse message) {

            var device = FindDevice(message);
            if (device == null || device.WaitingOnStatus == false) {
                return;
            }
            device.WaitingOnStatus = false;
            device.UpdateVersion(message, _armoryDevices);
            var newStatus = DeviceConnectionStatus.ConnectedAsOffline;

            if (message.Synced_To_ICE == false
                && (message.SenderDeviceType == DeviceType.RangeSmg ||
                    message.SenderDeviceType == DeviceType.RangeInvictusTagger ||
                    message.SenderDeviceType == DeviceType.RangeIgniteShotgun ||
                    message.SenderDeviceType == DeviceType.RangeDomination ||
                    message.SenderDeviceType == DeviceType.RangeIgniteSaw ||
                    message.SenderDeviceType == DeviceType.SonawayMagazine )) {
                newStatus = DeviceConnectionStatus.RunningNetworkedOffline;
            } else {
                if (message.InGame) {
                    newStatus = DeviceConnectionStatus.InGame;
                }
            }
            device.SetDeviceConnectionStatus(newStatus);
        }

        /// <summary>
        /// A plain ping reply carries no game state, so it is always recorded as
        /// ConnectedAsOffline.
        /// </summary>
        private void OnClientPing(ClientPing obj) {
            var device = FindDevice(obj);
            if (device == null || device.WaitingOnStatus == false) {
                return;
            }
            device.WaitingOnStatus = false;
            device.SetDeviceConnectionStatus(DeviceConnectionStatus.ConnectedAsOffline);
        }

        /// <summary>
        /// Clears the stop flag before setting the event, so the woken thread does not park again.
        /// A thread can only be started once, which is why later starts signal the event instead.
        /// </summary>
        private void StartRunningThread() {
            _stopRequested = false;
            if (_pingingThread.IsAlive == false) {
                _pingingThread.Start();
            } else {
                _resetEvent.Set();
            }
            _eventHub.ChangeSubscription<ClientHostSyncedStatusResponse>(OnClientHostSyncedStatusResponse, true);
            _eventHub.ChangeSubscription<ClientPing>(OnClientPing, true);
        }

        /// <summary>
        /// Resets the event before unsubscribing, so the thread parks after its current step and no
        /// further replies reach the handlers.
        /// </summary>
        private void StopRunningThread() {
            _stopRequested = true;
            _resetEvent.Reset();
            _eventHub.ChangeSubscription<ClientHostSyncedStatusResponse>(OnClientHostSyncedStatusResponse, false);
            _eventHub.ChangeSubscription<ClientPing>(OnClientPing, false);
        }
        #endregion Methods

        #region Properties
        public bool IsStarted { get; private set; }
        /// <summary>
        /// Read before every sleep, so a change applies to the next request.
        /// </summary>
        public int BetweenDevicesSleep { get; set; }
        public int BetweenPingCyclesSleep { get; set; }
        #endregion Properties
    }
}
