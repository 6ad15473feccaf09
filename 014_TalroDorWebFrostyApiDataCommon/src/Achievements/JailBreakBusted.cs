/*
 * Awards a JailBreak achievement to a warden who kills at least 15 prisoners, the fifteenth of
 * them within 60 seconds of the match start. Kills are gathered through OtherTeamCollection and
 * MatchEventHitKillsForPlayer for the player's id against the prisoner role.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Linq;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakBusted : MatchPlayerAchievementBase
    {
        public const int MinimalNumberOfKills = 15;

        public const int SecondsBeforeRiotStarts = 60;

        public JailBreakBusted(SessionMode sessionMode)
            : base(AchievementType.JailBreakBusted, AchievementCategoryType.JailBreak, DisplayResources.JailBreakBustedDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            if (!GameModeType.JailBreak.Equals(gameModeType) || !RoleType.Warden.Equals(matchPlayer.RoleType) || matchPlayer.Kills < MinimalNumberOfKills)
            {
                return false;
            }

            var otherTeamCollection = new OtherTeamCollection(matchPlayer, RoleType.Prisoner);
            var killsForMatchPlayer = new MatchEventHitKillsForPlayer(otherTeamCollection, matchPlayer.PlayerId);

            // Guards ElementAt below, which throws when the index is past the end; passing the
            // Kills total does not guarantee 15 counted kills against prisoners.
            if (killsForMatchPlayer.Count() < MinimalNumberOfKills)
            {
                return false;
            }

            // Index 14 is the fifteenth kill in the order the collection yields them; a
            // SecondsFromStart of 60 passes and 61 fails.
            var matchEventHitTransportModel = killsForMatchPlayer.ElementAt(MinimalNumberOfKills - 1);
            return matchEventHitTransportModel.SecondsFromStart <= SecondsBeforeRiotStarts;
        }
    }
}
