/*
 * Records one device's identity and connection status at construction, plus send and receive
 * counts kept per step name. StartStep must be called for a name before counts for that name are
 * kept; CountSend and CountReceive silently drop counts for names never started.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.Helpers {
    public class BenchmarkDeviceInfo {
        public uint DeviceId { get; private set; }
        public string DeviceName { get; }
        public DeviceType DeviceType { get; }
        public string ZigbeeAddress { get; }
        public DeviceConnectionStatus DeviceConnectionStatus { get; }
        public Dictionary<string, int> StepSendCounts = new Dictionary<string, int>();
        public Dictionary<string, int> StepReceiveCounts = new Dictionary<string, int>();

        public BenchmarkDeviceInfo(uint deviceId, string deviceName, DeviceType deviceType, string zigbeeAddress, DeviceConnectionStatus deviceConnectionStatus) {
            DeviceId = deviceId;
            DeviceName = deviceName;
            DeviceType = deviceType;
            ZigbeeAddress = zigbeeAddress;
            DeviceConnectionStatus = deviceConnectionStatus;
        }

        /// <summary>
        /// Assigns zero-filled values to a name so CountSend and CountReceive never throw null exceptions.
        /// New step names can be added at any time.
        /// </summary>
        /// <param name="stepName"></param>
        public void StartStep(string stepName) {
            // Each dictionary is checked on its own, so calling StartStep twice for one name keeps
            // the counts already gathered instead of resetting them or throwing on a duplicate
            // key.
            if (!StepSendCounts.ContainsKey(stepName))
                StepSendCounts.Add(stepName, 0);
            if (!StepReceiveCounts.ContainsKey(stepName))
                StepReceiveCounts.Add(stepName, 0);
        }

        public void CountSend(string stepName) {
            try {
                // For a name never passed to StartStep the indexer throws KeyNotFoundException,
                // which the empty catch swallows, so that count is lost.
                StepSendCounts[stepName] += 1;
            } catch {
            }
        }

        public void CountReceive(string stepName) {
            try {
                StepReceiveCounts[stepName] += 1;
            } catch {
            }
        }
    }
}
