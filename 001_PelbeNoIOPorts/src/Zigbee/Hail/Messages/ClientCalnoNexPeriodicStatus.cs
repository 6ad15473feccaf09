/*
 * Decodes a periodic status payload into three 16-bit values (health, ammo and total shot count)
 * read back to back at offsets 5, 7 and 9, so the payload must reach byte 10; PublishMessage hands
 * the object to EventHub.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
	public class ClientCalnoNexPeriodicStatus : ZigbeeHailMessage
	{
		public ClientCalnoNexPeriodicStatus(string sourceAddress, List<byte> data) : base(HailMessageType.ClientCalnoNexPeriodicStatus, sourceAddress, data)
		{
			CurrentHealth = data.ToInt16(CurrentHealthDataPosition);
			CurrentAmmo = data.ToInt16(CurrentAmmoDataPosition);
			TotalShotCount = data.ToInt16(TotalShotCountDataPosition);
		}

		public short CurrentHealth { get; set; }
		public short CurrentAmmo { get; set; }
		public short TotalShotCount { get; set; }

		public override string ToString()
		{
			return $"{GetType().Name} (Id={Id}, CurrentHealth={CurrentHealth}, CurrentAmmo={CurrentAmmo}, TotalShotCount={TotalShotCount})";
		}

		public override void PublishMessage()
		{
			EventHub.Publish(this);
		}

		/// <summary>
		/// Each field is two bytes wide, which is why the offsets step by 2.
		/// </summary>
		private const int CurrentHealthDataPosition = 5;
		private const int CurrentAmmoDataPosition = 7;
		private const int TotalShotCountDataPosition = 9;
	}
}
