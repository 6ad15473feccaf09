/*
 * Pairs a device type with an amount. The display name comes from the type's ToName extension.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.TransferModels
{
	public class DeviceTypeModel
	{
		public DeviceTypeModel(DeviceType deviceType, int amount)
		{
			DeviceType = deviceType;
			Amount = amount;
		}

		public int Amount { get; private set; }

		public DeviceType DeviceType { get; private set; }

		public string DeviceTypeName => DeviceType.ToName();
	}
}
