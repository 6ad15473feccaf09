/*
 * A prop's name, whether it is active, and which team and player captured it.
 */
using TalroDor.Mobile.Common.Data.Enum;

namespace TalroDor.Mobile.Common.Data
{
    public class MatchPropDisplay
    {
        public string Name { get; set; }
        public bool IsActivated { get; set; }
        public PhoneTeamColor? CapturedTeamColor { get; set; }
        public string CapturedPlayerName { get; set; }
    }
}
