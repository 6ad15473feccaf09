/*
 * Builds local ArmoryDevice records by copying fields, either from a SerializableEquipment
 * returned by the web API or from an existing ArmoryDevice moved to a different facility.
 * ArmoryDeviceLocationAddTask uses the first overload to turn the server's answer into the record
 * it saves locally.
 */
namespace TalroDor.Data.SQL.Helpers
{
	using TalroDor.Web.Data.Models;

	using System;

	public class ArmoryDeviceFactory
	{
		/// <summary>
		/// The caller supplies the local id, so Id keeps the local identity while BarracksId takes
		/// the server's Id. The response's LocalId is written to both SetLocalId and
		/// BarracksLocalId. A null RfidAntennaPower becomes the default value of its underlying
		/// type.
		/// </summary>
		public static ArmoryDevice From(SerializableEquipment findDeviceResponse, Guid armoryDeviceId)
		{
			return new ArmoryDevice
			{
				Id = armoryDeviceId,
				BarracksId = findDeviceResponse.Id,
				FacilityId = findDeviceResponse.FacilityId,
				DeviceName = findDeviceResponse.Name,
				DeviceType = findDeviceResponse.DeviceType,
				LastUpdated = findDeviceResponse.LastUpdated,
				ZigbeeAddress = findDeviceResponse.ZigbeeAddress,
				ZigbeeChannel = findDeviceResponse.ZigbeeChannel,
				InfraredAddress = findDeviceResponse.InfraredAddress,
				MacAddress = findDeviceResponse.MacAddress,
				Rs485Address = findDeviceResponse.Rs485Address,
				RfidAddress = findDeviceResponse.RfidAddress,
				ArmoryDeviceGroupId = findDeviceResponse.EquipmentGroupId,
				ApplicationVersion = findDeviceResponse.ApplicationVersion,
				BootloaderVersion = findDeviceResponse.BootloaderVersion,
				CommunicationProcessorVersion = findDeviceResponse.CommunicationProcessorVersion,
				GraphicsVersion = findDeviceResponse.GraphicsVersion,
				AudioVersion = findDeviceResponse.AudioVersion,
				Mileage = findDeviceResponse.Mileage,
				RfidMode = findDeviceResponse.RfidMode,
				AntennaPower = findDeviceResponse.RfidAntennaPower.GetValueOrDefault(),
				SetLocalId = findDeviceResponse.LocalId,
				BarracksLocalId = findDeviceResponse.LocalId
			};
		}

		/// <summary>
		/// Copies every listed field except FacilityId, which comes from the argument. SetLocalId
		/// and BarracksLocalId are not copied, so the new object leaves them at their defaults.
		/// </summary>
		public static ArmoryDevice From(ArmoryDevice armoryDevice, Guid facilityId)
		{
			return new ArmoryDevice
			{
				Id = armoryDevice.Id,
				BarracksId = armoryDevice.BarracksId,
				FacilityId = facilityId,
				DeviceName = armoryDevice.DeviceName,
				DeviceType = armoryDevice.DeviceType,
				LastUpdated = armoryDevice.LastUpdated,
				ZigbeeAddress = armoryDevice.ZigbeeAddress,
				ZigbeeChannel = armoryDevice.ZigbeeChannel,
				InfraredAddress = armoryDevice.InfraredAddress,
				MacAddress = armoryDevice.MacAddress,
				Rs485Address = armoryDevice.Rs485Address,
				RfidAddress = armoryDevice.RfidAddress,
				ArmoryDeviceGroupId = armoryDevice.ArmoryDeviceGroupId,
				ApplicationVersion = armoryDevice.ApplicationVersion,
				BootloaderVersion = armoryDevice.BootloaderVersion,
				CommunicationProcessorVersion = armoryDevice.CommunicationProcessorVersion,
				GraphicsVersion = armoryDevice.GraphicsVersion,
				AudioVersion = armoryDevice.AudioVersion,
				Mileage = armoryDevice.Mileage,
				RfidMode = armoryDevice.RfidMode,
				AntennaPower = armoryDevice.AntennaPower
			};
		}
	}
}
