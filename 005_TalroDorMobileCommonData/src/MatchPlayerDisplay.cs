/*
 * A player's name, health and optional team color, as shown on a phone.
 */
using TalroDor.Mobile.Common.Data.Enum;

namespace TalroDor.Mobile.Common.Data
{
    public class MatchPlayerDisplay
    {
        public string Name { get; set; }
        public int MaxHealth { get; set; }
        public int CurrentHealth { get; set; }
        public PhoneTeamColor? TeamColor { get; set; }
    }
}
