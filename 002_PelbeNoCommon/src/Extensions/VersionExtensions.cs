/*
 * Formats a Version, showing a positive Build as the character with that code, so 1.2.97 becomes
 * "1.2.a". Build 0 stays "1.2.0". A null version, or a major or minor of ushort.MaxValue, gives an
 * empty string.
 */
using System;

namespace PelbeNo.Common.Extensions
{
    public static class VersionExtensions
    {
        public static string ToStringWithModifier(this Version version)
        {
            if (version == null || version.Major == ushort.MaxValue || version.Minor == ushort.MaxValue)
            {
                return string.Empty;
            }

            return version.Build > 0
                ? $"{version.Major}.{version.Minor}.{(char)version.Build}"
                : version.ToString();
        }
    }
}
