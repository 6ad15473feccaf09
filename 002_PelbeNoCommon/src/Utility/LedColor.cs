/*
 * An RGB colour with short components, plus helpers to scale it, dim it to a low "stealth" level,
 * convert it from HSL, and serialize it to bytes. GetBytes appends each component's bytes from the
 * GetBytes extension in R, G, B order.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Common.Utility
{
	public struct LedColor
	{
        public static LedColor Black = new LedColor(0, 0, 0);
        public static LedColor White = new LedColor(250, 250, 250);

		public LedColor(short r, short g, short b)
		{
			R = r;
			G = g;
			B = b;
		}

		public short R { get; }

		public short G { get; }

		public short B { get; }

		public static LedColor operator *(LedColor color, short multiplier)
		{
			// Each product is cast back to short, so results outside the short range wrap in an
			// unchecked context. Example: 250 * 200 = 50000 becomes -15536.
			return new LedColor((short)(color.R * multiplier), (short)(color.G * multiplier), (short)(color.B * multiplier));
		}

        /// <summary>
        /// Scales each channel to 1% plus 0.5 and rounds with Math.Round's default to-even rule.
        /// Example: 250 gives 3.0, so 3; 100 gives 1.5, so 2; 0 gives 0.5, so 0.
        /// </summary>
        public static LedColor GetStealthMode(LedColor color)
        {
            return new LedColor((short)Math.Round(color.R * 0.01 + 0.5), (short)Math.Round(color.G * 0.01 + 0.5), (short)Math.Round(color.B * 0.01 + 0.5));
        }

		/// <summary>
		/// h, sl and l are fractions from 0 to 1. h times 6 picks one of six hue sextants. An h of
		/// exactly 1.0 gives sextant 6, which matches no case and leaves a grey of l. Example: h=0,
		/// sl=1, l=0.5 gives v=1, m=0, sextant 0, and so (255, 0, 0).
		/// </summary>
		public static LedColor HSL2RGB(double h, double sl, double l)
		{
			double v;
			var r = l;
			var g = l;
			var b = l;
			// v is the largest channel value and m is the smallest. For l of 0.5 or less, v is l
			// times (1 + sl).
			v = l <= 0.5 ? (l*(1.0 + sl)) : (l + sl - l*sl);
			// v is 0 only when l is 0, and then every channel stays 0, giving black.
			if (v > 0)
			{
				var m = l + l - v;
				var sv = (v - m) / v;
				h *= 6.0;
				var sextant = (int)h;
				var fract = h - sextant;
				var vsf = v * sv * fract;
				var mid1 = m + vsf;
				var mid2 = v - vsf;

				switch (sextant)
				{
					case 0:
						r = v;
						g = mid1;
						b = m;
						break;

					case 1:
						r = mid2;
						g = v;
						b = m;
						break;

					case 2:
						r = m;
						g = v;
						b = mid1;
						break;

					case 3:
						r = m;
						g = mid2;
						b = v;
						break;

					case 4:
						r = mid1;
						g = m;
						b = v;
						break;

					case 5:
						r = v;
						g = m;
						b = mid2;
						break;
				}
			}
			// Convert.ToByte rounds the double and throws OverflowException for values outside 0
			// to 255, so inputs beyond the 0 to 1 ranges can fail here.
			return new LedColor(Convert.ToByte(r * 255.0f), Convert.ToByte(g * 255.0f), Convert.ToByte(b * 255.0f));
		}

		public byte[] GetBytes()
		{
			var list = new List<byte>(6);
			list.AddRange(R.GetBytes());
			list.AddRange(G.GetBytes());
			list.AddRange(B.GetBytes());
			return list.ToArray();
		}
        
	}
}
