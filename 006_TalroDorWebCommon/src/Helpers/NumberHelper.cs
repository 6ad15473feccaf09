/*
 * Turns a positive integer into its English ordinal, such as 1st or 22nd. Zero and negative
 * numbers come back as plain digits.
 */
using System.Globalization;

namespace TalroDor.Web.Common.Helpers
{
	public class NumberHelper
	{
		public static string GetOrdinal(int number)
		{
			if (number <= 0)
			{
				return number.ToString(CultureInfo.InvariantCulture);
			}

			// Numbers ending in 11, 12 or 13 (for example 112) take "th", so they are handled
			// before the last-digit switch.
			switch ((number % 100))
			{
				case 11:
				case 12:
				case 13:
					return number + "th";
			}

			switch (number % 10)
			{
				case 1:
					return number + "st";
				case 2:
					return number + "nd";
				case 3:
					return number + "rd";
				default:
					return number + "th";
			}
		}
	}
}
