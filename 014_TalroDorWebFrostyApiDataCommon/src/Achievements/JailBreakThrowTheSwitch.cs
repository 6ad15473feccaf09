/*
 * Awards a JailBreak achievement to a warden who kills at least 30 prisoners in one match. The
 * cheap checks on mode, role and the Kills total run first. Only then are the kills against the
 * prisoner team counted through OtherTeamCollection and MatchEventHitKillsForPlayer.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Linq;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakThrowTheSwitch : MatchPlayerAchievementBase
    {
        public const int MinimalNumberOfKills = 30;

        public JailBreakThrowTheSwitch(SessionMode sessionMode)
            : base(AchievementType.JailBreakThrowTheSwitch, AchievementCategoryType.JailBreak, DisplayResources.JailBreakThrowTheSwitchDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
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

            // Unlike JailBreakBusted there is no time limit: any 30 counted kills pass, and 29
            // fail even if Kills reads 30.
            return killsForMatchPlayer.Count() >= MinimalNumberOfKills;
        }
    }
}
