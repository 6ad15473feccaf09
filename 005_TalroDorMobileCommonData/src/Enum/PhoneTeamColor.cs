using System;

namespace TalroDor.Mobile.Common.Data.Enum
{
    /// <summary>
    /// All phone team colors (Auto will choose strict colors)
    /// </summary>
    public enum PhoneTeamColor : short
    {
        Auto = 0,
        Blue = 1,
        Green = 2,
        Red = 3,
        Yellow = 4,
        Purple = 5,
        Orange = 6,
        Gray = 7,
        White = 8
    }
}
