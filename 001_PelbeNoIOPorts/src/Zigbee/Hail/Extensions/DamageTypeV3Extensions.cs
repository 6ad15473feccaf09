/*
 * Turns a received count and damage type into a final amount, and sorts types into damage and
 * non-damage. ToDamageValue scales by the multiplier in the member's suffix, so Damage25 with
 * value 3 gives 75. IsDamage is true only for the four Damage members and ReviveKill.
 */
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Extensions
{
	public static class DamageTypeV3Extensions
	{
		public static int ToDamageValue(this DamageTypeV3 type, int value)
		{
			switch (type)
			{
				case DamageTypeV3.Ammo:
					return value;
				case DamageTypeV3.Ammo5:
					return value * 5;

				case DamageTypeV3.Damage1:
					return value;
				case DamageTypeV3.Damage5:
					return value * 5;
				case DamageTypeV3.Damage10:
					return value * 10;
				case DamageTypeV3.Damage25:
					return value * 25;

				case DamageTypeV3.ReviveKill:
					return value;

				case DamageTypeV3.Stun:
					return value;
			}

			// Types not matched above, including undefined enum values, pass the value through
			// unscaled.
			return value;
		}

		public static bool IsDamage(this DamageTypeV3 type)
		{
			switch (type)
			{
				case DamageTypeV3.Damage1:
				case DamageTypeV3.Damage5:
				case DamageTypeV3.Damage10:
				case DamageTypeV3.Damage25:
				case DamageTypeV3.ReviveKill:
					return true;

				case DamageTypeV3.Ammo:
				case DamageTypeV3.Ammo5:
				case DamageTypeV3.Stun:
					return false;
			}

			return false;
		}
	}
}
