/*
 * One progress bar: its side, maximum and current value, optional color, and optional display
 * settings such as percentage text.
 */
using TalroDor.Mobile.Common.Data.Enum;

namespace TalroDor.Mobile.Common.Data
{
    public class MatchProgress
    {
        public bool IsLeftTeam { get; set; }
        public int MaximumValue { get; set; }
        public double CurrentValue { get; set; }
        public PhoneTeamColor? TeamColor { get; set; }
        public double? ProgressCount { get; set; }
        public bool? ShowPercentage { get; set; }
        public bool? ShowTwoThirdsMarker { get; set; }
    }
}
