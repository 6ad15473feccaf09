/*
 * Creates ArmoryDeviceGroup objects in four ways: a new named group, the default group for a
 * facility, a copy of a server SerializableEquipmentGroup, and a copy of a local group that can be
 * given another facility. Groups built from scratch always get the Armory type and an Unassigned
 * team color.
 */
namespace TalroDor.Data.SQL.Helpers
{
	using TalroDor.Web.Data.Enums;
	using TalroDor.Web.Data.Models;

	using System;

	using PelbeNo.Common.Enums;
	using PelbeNo.Common.Languages;

	public class ArmoryDeviceGroupFactory
	{
		/// <summary>
		/// No Id is assigned here.
		/// </summary>
		public static ArmoryDeviceGroup CreateArmoryDeviceGroup(string name, Guid facilityId)
		{
			return new ArmoryDeviceGroup
			{
				FacilityId = facilityId,
				Name = name,
				Type = ArmoryGroupType.Armory,
				TeamColor = TeamColor.Unassigned
			};
		}

		public static ArmoryDeviceGroup DefaultArmoryDeviceGroup(Guid facilityId)
		{
			// The default group reuses the facility id as its own Id. Calling this twice for the
			// same facility therefore yields the same group Id.
			Guid groupId = facilityId;
			return new ArmoryDeviceGroup
			{
				Id = groupId,
				FacilityId = facilityId,
				Name = DisplayResources.NoGrouping,
				Type = ArmoryGroupType.Armory,
				TeamColor = TeamColor.Unassigned
			};
		}

		public static ArmoryDeviceGroup From(SerializableEquipmentGroup group)
		{
			return new ArmoryDeviceGroup
			{
				Id = group.Id,
				FacilityId = group.FacilityId,
				Name = group.Name,
				Type = group.Type,
				TeamColor = group.TeamColor,
				LastUpdated = group.LastUpdated
			};
		}

		/// <summary>
		/// Keeps the group's own FacilityId, so the result is a plain field-by-field copy.
		/// </summary>
		public static ArmoryDeviceGroup From(ArmoryDeviceGroup armoryDeviceGroup)
		{
			return From(armoryDeviceGroup, armoryDeviceGroup.FacilityId);
		}

		public static ArmoryDeviceGroup From(ArmoryDeviceGroup armoryDeviceGroup, Guid facilityId)
		{
			return new ArmoryDeviceGroup
			{
				Id = armoryDeviceGroup.Id,
				FacilityId = facilityId,
				Name = armoryDeviceGroup.Name,
				Type = armoryDeviceGroup.Type,
				TeamColor = armoryDeviceGroup.TeamColor,
				LastUpdated = armoryDeviceGroup.LastUpdated
			};
		}
	}
}
