/*
 * Scales a double by Multiplier when converting and divides by it when converting back.
 */
using System;

namespace PelbeNo.Windows.Converters
{
	public class DoubleMultipler : AbstractConverter<double, double>
	{
		public double Multiplier { get; set; }

		protected override double Convert(double value)
		{
			return value * this.Multiplier;
		}

		protected override double ConvertBack(double value)
		{
			// A zero Multiplier yields infinity or NaN here, not an exception.
			return value / this.Multiplier;
		}
	}
}
