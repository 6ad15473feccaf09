/*
 * Keeps a process-wide registry of mobile devices, found by connection ID and matched on reconnect
 * by IP address, together with each device's PhoneState. AddDevice reuses the entry for a known IP
 * and swaps its connection ID inside the device states, while DisconnectDevice only marks entries
 * disconnected and never removes them. Global updates run on every device that has a state and
 * remember the last state touched, which SetStateFromLastGlobalState later puts on a device.
 * Updates passed with a MobileDeviceAction are also stored by that action, replacing earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TalroDor.Common.Helpers;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Data.Enum;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels.Mobile.Data {
    public class MobileDeviceManager {
        /// <summary>
        /// New entries are added through AddOnUi, and entries are never removed, so reconnecting
        /// devices reuse their old entry.
        /// </summary>
        public static ObservableCollection<ConnectedMobileDevice> ConnectedDevices { get; } = new ObservableCollection<ConnectedMobileDevice>();
        private static PhoneState _lastGlobalState = new PhoneState();
        private static Dictionary<MobileDeviceAction, Action<PhoneState>> _stateActions = new Dictionary<MobileDeviceAction, Action<PhoneState>>();
        private static readonly List<MobileDeviceReconnection> _reconnections = new List<MobileDeviceReconnection>();
        public static MobileDevicePage CurrentMobileDevicePage = MobileDevicePage.None;


        public static async Task<string> AddDevice(ConnectedMobileDevice newDevice) {
            // The flag is set on the incoming object before lookup; when an entry with that IP
            // exists, this object is discarded and the existing one updated.
            newDevice.IsConnected = true;

            ConnectedMobileDevice device = ConnectedDevices.FirstOrDefault(x => x.IpAddress == newDevice.IpAddress);
            string oldConnectionId = null;

			if (device != null) {
				oldConnectionId = device.ConnectionId;
				
				// The swap must run before the entry's ConnectionId changes, because the lambda
				// reads device.ConnectionId when it runs; afterwards old and new IDs would be
				// equal.
				UpdateGlobalState(x => x.ReplaceConnectionId(device.ConnectionId, newDevice.ConnectionId));

				device.ConnectionId = newDevice.ConnectionId;
				device.IsConnected = true;
				device.ConnectionEndDate = null;
            } else {
                await ConnectedDevices.AddOnUi(newDevice);
			}

            // Returns the previous connection ID on a reconnect and null for a device seen for the
            // first time.
            return oldConnectionId;
        }

        public static async Task DisconnectDevice(string connectionId) {
            ConnectedMobileDevice device = ConnectedDevices.FirstOrDefault(x => x.ConnectionId == connectionId);

            // Unknown IDs are ignored; a known entry stays in the collection with an end date.
            if (device != null) {
                device.IsConnected = false;
                device.ConnectionEndDate = DateTime.Now;
            }
        }

        public static ConnectedMobileDevice GetDevice(string connectionId) {
            return ConnectedDevices.FirstOrDefault(x => x.ConnectionId == connectionId);
        }

        public static bool UpdateDevice(string connectionId, Action<ConnectedMobileDevice> action) {
            ConnectedMobileDevice device = ConnectedDevices.FirstOrDefault(x => x.ConnectionId == connectionId);
            if (device != null) {
                // Returns true whenever the device is found, even if the action is null.
                action?.Invoke(device);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the state for a mobile device.
        /// </summary>
        /// <param name="connectionid"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool SetState(string connectionid, PhoneState state) {
            ConnectedMobileDevice device = ConnectedDevices.FirstOrDefault(x => x.ConnectionId == connectionid);
            if (device != null) {
                // Replaces the whole state object rather than editing the current one.
                device.State = state;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates the state of a mobile device (e.g. not game)
        /// </summary>
        /// <param name="connectionId"></param>
        /// <param name="update"></param>
        /// <returns></returns>
        public static bool UpdateState(string connectionId, Action<PhoneState> update) {
            ConnectedMobileDevice device;
            try {
                device = ConnectedDevices.FirstOrDefault(x => x.ConnectionId == connectionId);
                // Returns false when no device matches, it has no state or the update is null; any
                // exception thrown by the update is swallowed with the same result.
                if (device?.State != null && update != null) {
                    update(device.State);
                    return true;
                }
            } catch (Exception ex) {

            }

            return false;
        }

        /// <summary>
        /// Sets the state for a mobile device and sets a callback for the global state.
        /// </summary>
        /// <param name="connectionId"></param>
        /// <param name="update"></param>
        /// <param name="mobileDeviceAction"></param>
        /// <returns></returns>
        public static bool UpdateState(string connectionId, Action<PhoneState> update, MobileDeviceAction mobileDeviceAction) {
            // The action is stored even when no device matches the connection ID.
            _stateActions[mobileDeviceAction] = update;
            return UpdateState(connectionId, update);
        }

        public static bool SetStateFromLastGlobalState(string connectionId) {
            ConnectedMobileDevice device = ConnectedDevices.FirstOrDefault(x => x.ConnectionId == connectionId);
            // Returns true whether or not a device was found.
            if (device != null)
                device.State = _lastGlobalState;

            return true;
        }

        public static bool UpdateGlobalState(Action<PhoneState> update) {
            try {
                // Devices without a state are skipped; _lastGlobalState ends as the last updated
                // device's state in collection order and is left unchanged when none has one. An
                // exception midway leaves earlier devices updated and returns false.
                foreach (ConnectedMobileDevice connectedMobileDevice in ConnectedDevices) {
                    if (connectedMobileDevice.State != null) {
                        update(connectedMobileDevice.State);
                        _lastGlobalState = connectedMobileDevice.State;
                    }
                }

                return true;
			} catch (Exception ex) {
                
            }

            return false;
        }

        public static bool UpdateGlobalState(Action<PhoneState> update, MobileDeviceAction action) {
            // Stored before running, so the action is kept even if applying it fails.
            _stateActions[action] = update;
            return UpdateGlobalState(update);
        }

        public static PhoneState GetState(string connectionId) {
            ConnectedMobileDevice device = ConnectedDevices.FirstOrDefault(x => x.ConnectionId == connectionId);
            return device?.State;
        }

        public static List<PhoneInfo> ToPhoneInfos() {
            // Devices with no user or display name are listed as "Unknown".
            return ConnectedDevices.Select(x => new PhoneInfo {
                ConnectionId = x.ConnectionId,
                Name = x.User?.DisplayName ?? "Unknown"
            }).ToList();
        }

        public static bool Login(string connectionId, string username, string pin) {
            return true;
        }
    }

    public class MobileDeviceReconnection {
        public string OldConnectionId { get; set; }

        public string NewConnectionId { get; set; }

        public DateTime Date { get; set; }
    }
}
