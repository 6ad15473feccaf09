/*
 * Stores one armory device: its radio, infrared, RFID and serial addresses, firmware versions,
 * group, facility and barracks links, and setup-screen values such as TargetType, TargetOrder and
 * PlayerName. CopyForArmory merges another device's state into this one. It copies optional fields
 * only when the source has a value, and copies some fields unconditionally. CopyForSetupScreen
 * copies just the target fields and passes the player name through UpdatePlayerName, which stores
 * null when the name equals DeviceName. The constructor gives each new object its own Guid.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Web.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
	public class ArmoryDevice : IArmoryDevice
	{
		public ArmoryDevice()
		{
			Id = Guid.NewGuid();
		}
		public double AntennaPower { get; set; }
		public string ApplicationVersion { get; set; }
		public virtual ArmoryDeviceGroup ArmoryDeviceGroup { get; set; }

		[ForeignKey(nameof(ArmoryDeviceGroup))]
		public Guid ArmoryDeviceGroupId { get; set; }
		public string AudioVersion { get; set; }
		public Guid? BarracksId { get; set; }
		public string BootloaderVersion { get; set; }
		public string CommunicationProcessorVersion { get; set; }
		[RequiredLocalized]
		public string DeviceName { get; set; }
		public DeviceType DeviceType { get; set; }
		public Guid FacilityId { get; set; }
		public string GraphicsVersion { get; set; }
		[Key]
		public Guid Id { get; set; }
		public string InfraredAddress { get; set; }
		public bool IsEnabled { get; set; }
		public DateTime? LastUpdated { get; set; }
		public string MacAddress { get; set; }
		public long? Mileage { get; set; }
		public string PlayerName { get; set; }
		public string RfidAddress { get; set; }
		public PelbeNo.Common.Interfaces.RfidMode RfidMode { get; set; }
		public string Rs485Address { get; set; }
		public int? TargetOrder { get; set; }
		public TargetType? TargetType { get; set; }
		public string ZigbeeAddress { get; set; }
		public string ZigbeeChannel { get; set; }
		public short SetLocalId {get; set;}
		public short BarracksLocalId {get; set;}

		// The role and shooting gallery columns were dropped from ArmoryDevices (Migration3, Migration79):
		// the older program's devices carry them in memory only.
		[NotMapped]
		public Guid? GameModeTeamRoleId { get; set; }
		[NotMapped]
		public Guid? CustomGameModeTeamRoleId { get; set; }
		[NotMapped]
		public Guid? HighVolumeGameModeTeamRoleId { get; set; }
		[NotMapped]
		public bool IsShootingGalleryEquipment { get; set; }
		[NotMapped]
		public short ShootingGalleryTeamColorId { get; set; }
		// Its column went in Migration79 as well, so a client's pairing with its host lives only as long as this object.
		[NotMapped]
		public Guid? PairedArmoryDeviceId { get; set; }

		/// <summary>
		/// Strings are copied only when non-null and non-empty, nullable values only when they have
		/// a value, DeviceType only when it is not None, and FacilityId only when it is not
		/// Guid.Empty. A sparse source therefore never blanks out known data, and a BarracksId that
		/// is already set is kept when the source has none.
		/// </summary>
		public void CopyForArmory(ArmoryDevice device)
		{
			if (Id == Guid.Empty)
				Id = device.Id;
			if (device.DeviceType != DeviceType.None)
			{
				DeviceType = device.DeviceType;
			}
			if (!string.IsNullOrEmpty(device.ZigbeeAddress))
			{
				ZigbeeAddress = device.ZigbeeAddress;
			}
			if (!string.IsNullOrEmpty(device.ZigbeeChannel))
			{
				ZigbeeChannel = device.ZigbeeChannel;
			}
			if (!string.IsNullOrEmpty(device.Rs485Address))
			{
				Rs485Address = device.Rs485Address;
			}
			if (!string.IsNullOrEmpty(device.InfraredAddress))
			{
				InfraredAddress = device.InfraredAddress;
			}
			if (!string.IsNullOrEmpty(device.RfidAddress))
			{
				RfidAddress = device.RfidAddress;
			}
			if (!string.IsNullOrEmpty(device.MacAddress))
			{
				MacAddress = device.MacAddress;
			}
			if (!string.IsNullOrEmpty(device.ApplicationVersion))
			{
				ApplicationVersion = device.ApplicationVersion;
			}
			if (!string.IsNullOrEmpty(device.BootloaderVersion))
			{
				BootloaderVersion = device.BootloaderVersion;
			}
			if (!string.IsNullOrEmpty(device.CommunicationProcessorVersion))
			{
				CommunicationProcessorVersion = device.CommunicationProcessorVersion;
			}
			if (!string.IsNullOrEmpty(device.AudioVersion))
			{
				AudioVersion = device.AudioVersion;
			}
			if (!string.IsNullOrEmpty(device.GraphicsVersion))
			{
				GraphicsVersion = device.GraphicsVersion;
			}
			if (device.FacilityId != Guid.Empty)
			{
				FacilityId = device.FacilityId;
			}
			if (device.BarracksId.HasValue)
			{
				BarracksId = device.BarracksId;
			}
			// These fields have no "unset" marker, so the source always wins: a source with
			// IsEnabled false or AntennaPower 0 overwrites true or 12.5 here.
			ArmoryDeviceGroupId = device.ArmoryDeviceGroupId;
			IsEnabled = device.IsEnabled;
			RfidMode = device.RfidMode;
			AntennaPower = device.AntennaPower;
			BarracksLocalId = device.BarracksLocalId;
			// A zero or negative source keeps the current value: current 5 with source 0 stays 5,
			// and with source 3 it becomes 3.
			if (device.SetLocalId > 0)
				SetLocalId = device.SetLocalId;
			if (device.LastUpdated.HasValue)
			{
				LastUpdated = device.LastUpdated;
			}
			if (device.Mileage.HasValue)
			{
				Mileage = device.Mileage;
			}
			// A blank or whitespace-only name is skipped, but a name that passes is stored
			// untrimmed, so " Vest 4 " keeps its spaces.
			if (!string.IsNullOrEmpty(device?.DeviceName?.Trim()))
			{
				DeviceName = device.DeviceName;
			}
			if (!string.IsNullOrEmpty(device.PlayerName))
			{
				PlayerName = device.PlayerName;
			}			
			// TargetType is always copied, even when null, while TargetOrder is left untouched
			// here.
			TargetType = device.TargetType;
		}

		/// <summary>
		/// Addresses and versions are left alone. The player name check compares against this
		/// object's current DeviceName, so the result depends on the name already set here.
		/// </summary>
		public void CopyForSetupScreen(ArmoryDevice armoryDevice)
		{
			TargetType = armoryDevice.TargetType;
			TargetOrder = armoryDevice.TargetOrder;
			UpdatePlayerName(armoryDevice.PlayerName);
		}

		public void UpdatePlayerName(string playerName)
		{
			// The comparison is ordinal and case-sensitive. With DeviceName "Vest 7", passing
			// "Vest 7" stores null, while passing "vest 7" or "Red One" stores that string.
			PlayerName = DeviceName == playerName ? null : playerName;
		}
	}
}
