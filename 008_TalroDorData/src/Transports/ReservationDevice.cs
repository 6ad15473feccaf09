/*
 * Copies a device's addresses, name and type, and takes the color and group name from its group;
 * with no group the color is Turquoise and GroupName stays null.
 */
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Data.Transports
{
	public class ReservationDevice : IReservationDevice
	{
		public ReservationDevice(ArmoryDevice armoryDevice, ArmoryDeviceGroup group)
		{
			RfidAddress = armoryDevice.RfidAddress;
			ZigbeeAddress = armoryDevice.ZigbeeAddress;
			DeviceName = armoryDevice.DeviceName;
			DeviceType = armoryDevice.DeviceType;

			if (group == null) {
				Color = TeamColor.Turquoise;
				return;
			}

			Color = group.TeamColor;
			GroupName = group.Name;
		}

		public string RfidAddress { get; set; }
		public string ZigbeeAddress { get; set; }
		public string DeviceName { get; set; }
		public string GroupName { get; set; }
		public DeviceType DeviceType { get; set; }
		public TeamColor Color { get; set; }
		/// <summary>
		/// IsSelected and IsDisabled start false; the constructor leaves them for the caller to
		/// set.
		/// </summary>
		public bool IsSelected { get; set; }
		public bool IsDisabled { get; set; }
	}
}
