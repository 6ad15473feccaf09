/*
 * Converts a shared TeamColor into the phone-side PhoneTeamColor by matching member names one for
 * one. Auto, Blue, Gray, Green, Orange, Purple, Red, White and Yellow each map to the same-named
 * phone color. Any other value, including a TeamColor member not listed here or an undefined
 * number cast to the enum, falls to the default branch and becomes Auto, so it shows as Auto
 * instead of throwing.
 */
namespace TalroDor.Mobile.Common.Extensions
{
    public static class PhoneTeamColorExtensions
    {
        public static Common.Data.Enum.PhoneTeamColor ToPhoneTeamColor(this PelbeNo.Common.Enums.TeamColor teamColor)
        {
            switch (teamColor)
            {
                case PelbeNo.Common.Enums.TeamColor.Auto:
                    return Common.Data.Enum.PhoneTeamColor.Auto;
                case PelbeNo.Common.Enums.TeamColor.Blue:
                    return Common.Data.Enum.PhoneTeamColor.Blue;
                case PelbeNo.Common.Enums.TeamColor.Gray:
                    return Common.Data.Enum.PhoneTeamColor.Gray;
                case PelbeNo.Common.Enums.TeamColor.Green:
                    return Common.Data.Enum.PhoneTeamColor.Green;
                case PelbeNo.Common.Enums.TeamColor.Orange:
                    return Common.Data.Enum.PhoneTeamColor.Orange;
                case PelbeNo.Common.Enums.TeamColor.Purple:
                    return Common.Data.Enum.PhoneTeamColor.Purple;
                case PelbeNo.Common.Enums.TeamColor.Red:
                    return Common.Data.Enum.PhoneTeamColor.Red;
                case PelbeNo.Common.Enums.TeamColor.White:
                    return Common.Data.Enum.PhoneTeamColor.White;
                case PelbeNo.Common.Enums.TeamColor.Yellow:
                    return Common.Data.Enum.PhoneTeamColor.Yellow;
                default:
                    return Common.Data.Enum.PhoneTeamColor.Auto;
            }
        }
    }
}
