/*
 * Holds one Zigbee hail command per loadable device for a single phase, keyed by device in a
 * dictionary and also kept in a concurrent bag for lookups by packet number. Callers fill it
 * through Add, then send commands to devices filtered by loading status and read or reset those
 * statuses through the same device set.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class ZigbeeCommandQue
    {
        private readonly Dictionary<ILoadableDevice, ZigbeeHailCommand> _zigbeeHailCommandMap;
        private readonly ConcurrentBag<ZigbeeHailCommand> _zigbeeHailCommands;

        public ZigbeeCommandQue()
        {
            _zigbeeHailCommandMap = new Dictionary<ILoadableDevice, ZigbeeHailCommand>();
            _zigbeeHailCommands = new ConcurrentBag<ZigbeeHailCommand>();
        }

        public bool IsEmpty { get { return _zigbeeHailCommands.IsEmpty; } }

        private IEnumerable<ILoadableDevice> LoadableDevices
        {
            get { return _zigbeeHailCommandMap.Keys; }
        }

        public void Add(ILoadableDevice loadableDevice, ZigbeeHailCommand zigbeeHailCommand)
        {
            _zigbeeHailCommands.Add(zigbeeHailCommand);
            // Dictionary.Add throws ArgumentException when the device is already a key, so each
            // device can be added once.
            _zigbeeHailCommandMap.Add(loadableDevice, zigbeeHailCommand);
        }

        public bool AllCommandsHaveStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            // True for an empty queue, since All over no devices returns true.
            return LoadableDevices.All(x => x.Status == hostDeviceLoadingStatus);
        }

        public IZigbeeHail FindCommandByPacketNumber(byte packetNumber)
        {
            // Returns null when no queued command carries that packet number.
            return _zigbeeHailCommands.FirstOrDefault(x => x.PacketNumber == packetNumber);
        }

        public ILoadableDevice FindLoadableDevice(string zigbeeAddress)
        {
            return LoadableDevices.FirstOrDefault(x => x.ZigbeeAddress == zigbeeAddress);
        }

        public void SendCommandFor(ILoadableDevice loadableDevice)
        {
            // Throws KeyNotFoundException for a device that was never added.
            _zigbeeHailCommandMap[loadableDevice].Send();
        }

        public void SendCommandsForDevicesWithLoadingStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus, int sleepBetween = 0)
        {
            LoadableDevices.Where(x => x.Status == hostDeviceLoadingStatus).ForEach(device =>
            {
                // The attempt counter rises on each send here and is cleared only by
                // UpdateLoadableDeviceStatus.
                device.DeviceRequestAttempts++;
                SendCommandFor(device);
                // The default of 0 still calls Thread.Sleep(0), which only yields the thread.
                Thread.Sleep(sleepBetween);
            });
        }

        public IList<ILoadableDevice> GetDevicesWithLoadingStatus(HostDeviceLoadingStatus status)
        {
            return LoadableDevices.Where(x => x.Status == status).ToList();
        }

        public void UpdateLoadableDeviceStatus(HostDeviceLoadingStatus hostDeviceLoadingStatus)
        {
            foreach (ILoadableDevice loadableDevice in LoadableDevices)
            {
                loadableDevice.DeviceRequestAttempts = 0;
                loadableDevice.Status = hostDeviceLoadingStatus;
            }
        }
    }
}
