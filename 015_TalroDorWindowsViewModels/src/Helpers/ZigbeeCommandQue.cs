/*
 * Holds one Zigbee hail command per loadable device so a loading step can send commands in bulk,
 * match replies back by packet number or Zigbee address, and track each device's
 * HostDeviceLoadingStatus. Commands sit in two stores: a device-keyed map used for sending and
 * status, and a bag used for packet lookup and the empty check.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers {
    public class ZigbeeCommandQue {
        #region Fields

        /// <summary>
        /// Device-keyed map; its keys are the device set every status and send method iterates.
        /// </summary>
        private readonly Dictionary<ILoadableDevice, ZigbeeHailCommand> _zigbeeHailCommandMap;

        /// <summary>
        /// Same commands as the map, searched by packet number.
        /// </summary>
        private readonly ConcurrentBag<ZigbeeHailCommand> _zigbeeHailCommands;

        #endregion

        #region Constructors

        public ZigbeeCommandQue() {
            _zigbeeHailCommandMap = new Dictionary<ILoadableDevice, ZigbeeHailCommand>();
            _zigbeeHailCommands = new ConcurrentBag<ZigbeeHailCommand>();
        }

        #endregion

        public bool IsEmpty => _zigbeeHailCommands.IsEmpty;

        private IEnumerable<ILoadableDevice> LoadableDevices {
            get { return _zigbeeHailCommandMap.Keys; }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the device is already present.
        /// </summary>
        public void Add(ILoadableDevice loadableDevice, ZigbeeHailCommand zigbeeHailCommand) {
            _zigbeeHailCommands.Add(zigbeeHailCommand);
            _zigbeeHailCommandMap.Add(loadableDevice, zigbeeHailCommand);
        }

        /// <summary>
        /// True on a queue with no devices, since All over an empty sequence returns true.
        /// </summary>
        public bool AllCommandsHaveStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus) {
            return LoadableDevices.All(x => x.Status == hostDeviceLoadingStatus);
        }

        /// <summary>
        /// Returns null when no command has that packet number; the bag has no defined order, so
        /// with duplicates any match may be returned.
        /// </summary>
        public IZigbeeHail FindCommandByPacketNumber(byte packetNumber) {
            return _zigbeeHailCommands.FirstOrDefault(x => x.PacketNumber == packetNumber);
        }

        public ILoadableDevice FindLoadableDevice(string zigbeeAddress) {
            return LoadableDevices.FirstOrDefault(x => x.ZigbeeAddress == zigbeeAddress);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a device that was never added.
        /// </summary>
        public void SendCommandFor(ILoadableDevice loadableDevice) {
            _zigbeeHailCommandMap[loadableDevice].Send();
        }

        public void SendCommandsForDevicesWithLoadingStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus,
                                                            int sleepBetween = 0) {
            LoadableDevices.Where(x => x.Status == hostDeviceLoadingStatus).ForEach(device => {
                SendCommandFor(device);

                // Sleeps after every send, the last one included; with the default 0, Thread.Sleep
                // only gives up the rest of the time slice.
                Thread.Sleep(sleepBetween);
            });
        }

        public void UpdateLoadableDeviceStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus) {
            LoadableDevices.ForEach(x => x.Status = hostDeviceLoadingStatus);
        }
    }
}
