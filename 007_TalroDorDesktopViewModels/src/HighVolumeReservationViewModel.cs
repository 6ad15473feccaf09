/*
 * Holds one session reservation, meaning a card, a user and the host device synced to it, built
 * from a transfer model. Sync state lives in HostDeviceAddress: a non-empty address means synced.
 * MarkSynced and CopyDeviceSync set the address with the device name, type and brush, and
 * ClearSync resets them. StartSyncing only reports whether a sync may begin. Once synced,
 * SendActivePreloadInformation pushes the user name and team color to the device. AddToTeam turns
 * the reservation into a ready match device in the team's first role.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Windows.ViewModels;
using PelbeNo.IO.Ports;

namespace TalroDor.Desktop.ViewModels
{
	public class HighVolumeReservationViewModel : BaseViewModel<HighVolumeReservationViewModel>, IReservation
	{
		public HighVolumeReservationViewModel(FacilitySessionReservationTransportModel model, ICommand startManualSyncCommand)
		{
			// Resolved once here. Only SendActivePreloadInformation uses it, to skip sending when
			// no devices are connected.
			_fentetroCommunicatorCollectionService = Container.GetObject<IFentetroCommunicatorCollectionService>();
			FacilitySessionReservationId = model.FacilitySessionReservationId;
			CardId = model.CardId;
			HostDeviceAddress = model.HostAddress;
			HostDeviceName = model.HostDeviceName;
			// The numeric id is cast straight to the enum, so an id with no matching member still
			// yields a DeviceType value.
			DeviceType = (DeviceType) model.HostDeviceTypeId;
			UserId = model.UserId;
			UserName = model.UserName;
			UserLevel = model.UserLevel;
			FirstName = model.UserFirstName;
			StartManualSyncCommand = startManualSyncCommand;
		}

		private readonly IFentetroCommunicatorCollectionService _fentetroCommunicatorCollectionService;
		public Guid FacilitySessionReservationId
		{
			get => GetValue<Guid>(c => c.FacilitySessionReservationId);
			set => SetValue(c => c.FacilitySessionReservationId, value);
		}

		public string CardId
		{
			get => GetValue<string>(c => c.CardId);
			set => SetValue(c => c.CardId, value);
		}

		public string HostDeviceAddress
		{
			get => GetValue<string>(c => c.HostDeviceAddress);
			// IsSynced is computed from this address, so it is named as a dependent property of
			// this setter.
			set => SetValue(c => c.HostDeviceAddress, value, c => c.IsSynced);
		}

		public string HostDeviceName
		{
			get => GetValue<string>(c => c.HostDeviceName);
			set => SetValue(c => c.HostDeviceName, value);
		}

		public DeviceType DeviceType
		{
			get => GetValue<DeviceType>(c => c.DeviceType);
			set => SetValue(c => c.DeviceType, value);
		}

		public Brush HostDeviceBrush
		{
			get => GetValue<Brush>(c => c.HostDeviceBrush);
			set => SetValue(c => c.HostDeviceBrush, value);
		}

		public string UserName
		{
			get => GetValue<string>(c => c.UserName);
			set => SetValue(c => c.UserName, value);
		}

		public int UserId
		{
			get => GetValue<int>(c => c.UserId);
			set => SetValue(c => c.UserId, value);
		}

		public int UserLevel
		{
			get => GetValue<int>(c => c.UserLevel);
			set => SetValue(c => c.UserLevel, value);
		}

		public string FirstName
		{
			get => GetValue<string>(c => c.FirstName);
			set => SetValue(c => c.FirstName, value);
		}

		/// <summary>
		/// An empty string counts as unsynced, the same as null.
		/// </summary>
		public bool IsSynced => !string.IsNullOrEmpty(HostDeviceAddress);

		public bool IsSyncing
		{
			get => GetValue<bool>(c => c.IsSyncing);
			set => SetValue(c => c.IsSyncing, value);
		}

		public ICommand StartManualSyncCommand
		{
			get => GetValue<ICommand>(c => c.StartManualSyncCommand);
			set => SetValue(c => c.StartManualSyncCommand, value);
		}

		/// <summary>
		/// Exact, case-sensitive string comparison, so two null card ids also match.
		/// </summary>
		public bool IsCardMatch(string cardId) => cardId == CardId;

		public void ClearSync()
		{
			// Nulling the address makes IsSynced false. The brush is left as it was.
			HostDeviceAddress = null;
			HostDeviceName = null;
			DeviceType = DeviceType.Unsupported;
		}

		public void MarkSynced(string zigbeeAddress, Brush deviceBrush, DeviceType deviceType, string deviceName) => MarkSynced(zigbeeAddress, deviceBrush, deviceType, deviceName, true);

		/// <summary>
		/// IsSyncing is cleared even when zigbeeAddress is null or empty, in which case IsSynced
		/// stays false.
		/// </summary>
		public void MarkSynced(string zigbeeAddress, Brush deviceBrush, DeviceType deviceType, string deviceName, bool beepDevice)
		{
			HostDeviceAddress = zigbeeAddress;
			DeviceType = deviceType;
			HostDeviceBrush = deviceBrush;
			HostDeviceName = deviceName;
			IsSyncing = false;
			if (beepDevice)
				new ServerBeep(zigbeeAddress).Send();
		}

		public void CopyDeviceSync(HighVolumeReservationViewModel toCopy)
		{
			if (toCopy == null)
				return;

			// No beep is sent when copying. Copying from an unsynced reservation writes a null
			// address, which leaves this one unsynced too.
			MarkSynced(toCopy.HostDeviceAddress, toCopy.HostDeviceBrush, toCopy.DeviceType, toCopy.HostDeviceName, false);
		}
		
		/// <summary>
		/// True only when neither synced nor syncing. It does not set IsSyncing itself.
		/// </summary>
		public bool StartSyncing() => !IsSynced && !IsSyncing;

		/// <summary>
		/// Always Blue, and this is the color sent in the preload info.
		/// </summary>
		public TeamColor TeamColor => TeamColor.Blue;

		public void StopSyncing()
		{
			IsSyncing = false;
		}
		
		public void SendActivePreloadInformation(bool sendBeep)
		{
			if (!_fentetroCommunicatorCollectionService.AnyConnectedDevices)
				return;

			if (HostDeviceAddress == null)
				return;

			// Preload info goes only to device types marked with PreloadInfoSupportAttribute and
			// is sent repeatedly. The beep below is sent whether or not preload info is.
			if (DeviceType.HasAttribute(typeof(PreloadInfoSupportAttribute)))
				new ServerPreloadInfo(HostDeviceAddress, UserName, TeamColor).SendRepeated();

			if (sendBeep)
				new ServerBeep(HostDeviceAddress).Send();
		}

		private MatchHostDeviceViewModel ToMatchHostDevice(MatchTeamViewModel team, HostDeviceViewModel hostDevice)
		{
			// Writes the player fields onto the host device object that was passed in, so the
			// change is seen by anyone else holding that same object.
			hostDevice.RankedPlayerId = UserId;
			hostDevice.PlayerName = UserName;
			hostDevice.Level = UserLevel;
			
			// The device enters the match already Ready, using Manual winning mode and the team's
			// game mode.
			var deviceViewModel = new MatchHostDeviceViewModel(hostDevice, team, team.GameModeType, WinningMode.Manual)
			{
				MatchDeviceStatus = MatchDeviceStatus.Ready
			};

			return deviceViewModel;
		}

		public MatchHostDeviceViewModel AddToTeam(MatchTeamViewModel team, HighVolumeEquipmentViewModel equipment)
		{
			var deviceViewModel = ToMatchHostDevice(team, equipment.HostDevice);

			// Add to only role
			var firstRole = team.Roles.First(); 
			// First throws if the team has no roles.
			firstRole.AddMatchHostDevice(deviceViewModel);

			return deviceViewModel;
		}
	}
}
