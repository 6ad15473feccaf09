/*
 * Wraps a host device as a view model that tracks its connection status, firmware version,
 * communication error and whether it is synced to a player, and it sends messages to that device's
 * Zigbee address. The constructor copies identity fields from the host device and starts the
 * status at Waiting. A caller sends a status request and later passes the reply to UpdateVersion.
 * StopGameIfNotSyncedToPlayer sends a stop-game message to a connected play device that has no
 * synced player, then marks it Unsupported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
	public class HighVolumeEquipmentViewModel : BaseViewModel<HighVolumeEquipmentViewModel>, IReservationDevice, IPingableDevice
	{
		public HighVolumeEquipmentViewModel(HostDeviceViewModel hostDevice, bool isNonPlayerEquipment)
		{
			DeviceConnectionStatus = DeviceConnectionStatus.Waiting;
			IsNonPlayEquipment = isNonPlayerEquipment;
			RfidAddress = hostDevice.RfidAddress;
			ZigbeeAddress = hostDevice.ZigbeeAddress;
			DeviceName = hostDevice.DeviceName;
			DeviceType = hostDevice.DeviceType;
			Color = hostDevice.TeamColor;
			GroupName = hostDevice.GroupName;
			HostDevice = hostDevice;
			// The command ignores its parameter and beeps the device at this view model's
			// ZigbeeAddress.
			PingCommand = new RelayCommand(p => Ping());
		}

		public string RfidAddress
		{
			get => GetValue<string>(c => c.RfidAddress);
			set => SetValue(c => c.RfidAddress, value);
		}

		public DeviceConnectionStatus DeviceConnectionStatus
		{
			get => GetValue<DeviceConnectionStatus>(c => c.DeviceConnectionStatus);
			set => SetValue(c => c.DeviceConnectionStatus, value);
		}
		
		public bool WaitingOnStatus
		{
			get => GetValue<bool>(c => c.WaitingOnStatus);
			set => SetValue(c => c.WaitingOnStatus, value);
		}
		
		public string ZigbeeAddress
		{
			get => GetValue<string>(c => c.ZigbeeAddress);
			set => SetValue(c => c.ZigbeeAddress, value);
		}

		public string DeviceName
		{
			get => GetValue<string>(c => c.DeviceName);
			set
			{
				// Never clear out name, so not overridden by remove
				if (string.IsNullOrEmpty(value?.Trim()))
					return;

				// A value such as "   " trims to empty and is ignored, but a non-blank value is
				// stored untrimmed, so " A " keeps its spaces.
				SetValue(c => c.DeviceName, value);
			}
		}

		/// <summary>
		/// Fixed at construction from the host device, unlike the other copied fields, which have
		/// setters.
		/// </summary>
		public string GroupName { get; }

		public DeviceType DeviceType
		{
			get => GetValue<DeviceType>(c => c.DeviceType);
			set => SetValue(c => c.DeviceType, value);
		}

		public HostDeviceViewModel HostDevice
		{
			get => GetValue<HostDeviceViewModel>(c => c.HostDevice);
			set => SetValue(c => c.HostDevice, value);
		}

		public bool SyncedToPlayer
		{
			get => GetValue<bool>(c => c.SyncedToPlayer);
			set => SetValue(c => c.SyncedToPlayer, value);
		}

		public bool IsNonPlayEquipment
		{
			get => GetValue<bool>(c => c.IsNonPlayEquipment);
			set => SetValue(c => c.IsNonPlayEquipment, value);
		}

		public string DeviceTypeName => DeviceType.ToName();

		public ICommand PingCommand
		{
			get => GetValue<ICommand>(c => c.PingCommand);
			set => SetValue(c => c.PingCommand, value);
		}

		public string Version
		{
			get => GetValue<string>(c => c.Version);
			set => SetValue(c => c.Version, value);
		}

		public bool HasCommunicationError
		{
			get => GetValue<bool>(c => c.HasCommunicationError);
			set => SetValue(c => c.HasCommunicationError, value);
		}

		public TeamColor Color
		{
			get => GetValue<TeamColor>(c => c.Color);
			set => SetValue(c => c.Color, value);
		}

		public bool IsSelected { get; set; }

		private void Ping()
		{
			new ServerBeep(ZigbeeAddress).Send();
		}
		
		public void SendStatusRequest()
		{
			// Asks for both fields in one request, and these are the two values UpdateVersion
			// reads from a reply.
			new ServerStatusRequest(ZigbeeAddress, StatusRequestFlags.IncludeApplicationVersion | StatusRequestFlags.IncludeCommunicationStatus).Send();
		}

		public void UpdateVersion(ClientHostSyncedStatusResponse message, List<IArmoryDevice> armoryDevice = null)
		{
			// OfType skips entries of other types and null entries. Only an entry flagged IsSender
			// updates this device. If several are flagged, the last one wins, and if none are,
			// Version and HasCommunicationError keep their old values.
			foreach (var client in message.DeviceStatuses.OfType<ClientHostSyncedStatusResponse.DeviceStatus>())
			{
				if (client.IsSender)
				{
					Version = client.VersionString;
					HasCommunicationError = client.HasCommunicationError;
				}
			}
		}

		public void SetDeviceConnectionStatus(DeviceConnectionStatus status)
		{
			DeviceConnectionStatus = status;
		}

		public string CurrentZigbeeAddress => ZigbeeAddress;

		public void StopGameIfNotSyncedToPlayer()
		{
			// Stops only a connected play device with no synced player. For example, Connected,
			// SyncedToPlayer false and IsNonPlayEquipment false sends stop-game, and any other mix
			// returns.
			if (SyncedToPlayer || DeviceConnectionStatus != DeviceConnectionStatus.Connected || IsNonPlayEquipment)
				return;
			
			new ServerStopGame(ZigbeeAddress).Send();

			// After this the status is no longer Connected, so a repeat call returns early until
			// the status is set back to Connected.
			DeviceConnectionStatus = DeviceConnectionStatus.Unsupported;
		}
	}
}
