/*
 * The same colour helper as LedColor, but with ushort components: scaling by a double, dimming to
 * a stealth level and byte serialization through the GetBytes extension.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Common.Utility
{
	public struct LedColorShort
	{
        public static LedColorShort Black = new LedColorShort(0, 0, 0);
        public static LedColorShort White = new LedColorShort(64250, 64250, 64250);

		public LedColorShort(ushort r, ushort g, ushort b)
		{
			R = r;
			G = g;
			B = b;
		}

        public ushort R { get; }

		public ushort G { get; }

		public ushort B { get; }

		public static LedColorShort operator *(LedColorShort color, double multiplier)
		{
			// Each result is truncated toward zero by the ushort cast. Example: 64250 * 0.5 gives
			// 32125.
			return new LedColorShort((ushort)(color.R * multiplier), (ushort)(color.G * multiplier), (ushort)(color.B * multiplier));
		}

        /// <summary>
        /// Takes a short-based LedColor and returns the same 1%-plus-0.5 rounded values as
        /// LedColor.GetStealthMode, stored as ushort.
        /// </summary>
        public static LedColorShort GetStealthMode(LedColor color)
        {
            return new LedColorShort((ushort)Math.Round(color.R * 0.01 + 0.5), (ushort)Math.Round(color.G * 0.01 + 0.5), (ushort)Math.Round(color.B * 0.01 + 0.5));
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
