/*
 * Grants a Rush-mode achievement to a defending player when the attackers made fewer equipment
 * hits than the per-round capture count for their team.
 */
using System;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class RushBlockade : MatchPlayerAchievementBase
    {
        public RushBlockade(SessionMode sessionMode)
            : base(
                   AchievementType.RushBlockade,
                   AchievementCategoryType.MatchModeRush,
                   DisplayResources.RushBlockadeDescription,
                   10,
                   AchievementType.RushAssault,
                   sessionMode)
        {
        }
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Team names are compared after lower-casing and trimming, so " Attackers " counts as
            // the attacking side and its players are excluded.
            if (gameMode != GameModeType.Rush || value.MatchTeam.Name.ToLower().Trim() == "attackers")
                return false;

            MatchTeamTransportModel attacker = value.MatchTeam.Match.MatchTeams.FirstOrDefault(x => x.Name.ToLower().Trim() == "attackers");

            int caps = attacker.MatchPlayers.Sum(x => x.MatchEventHitEquipments.Count());

            // ActualDuration is read as ticks by the TimeSpan constructor, so the match must last
            // at least 100,000,000 ticks, which is ten seconds.
            return caps < PlatoonAchievementUtility.PlatoonCapturesNeededPerRound(attacker)
                && new TimeSpan(value.MatchTeam.Match.ActualDuration).TotalSeconds >= 10;
        }
    }
}
