/*
 * Platoon progress achievement that sums ShotsHitPlatoonCaptures across a player's Platoon match
 * records. It completes at 20 and reports the running total as progress.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonYouVolunteeredForThis
        : MatchPlayerCollectionProgressAchievement
    {
        public const int PlatoonCapturesForComplete = 20;

        public PlatoonYouVolunteeredForThis(SessionMode sessionMode)
            : base(AchievementType.YouVolunteeredForThis, AchievementCategoryType.Platoon, DisplayResources.PlatoonYouVolunteeredForThisDescription, 10, AchievementType.FrostyApi, 0, PlatoonCapturesForComplete, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> matchPlayers, GameModeType gameModeType)
        {
            // The first test has already fixed the mode to Platoon, so the filter keeps only
            // records from Platoon matches before summing.
            return gameModeType == GameModeType.Platoon && matchPlayers.Where(x => gameModeType == x.MatchTeam.Match.GameModeType).Sum(x => x.ShotsHitPlatoonCaptures) >= PlatoonCapturesForComplete;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> matchPlayers)
        {
            // The base setter clamps the sum to 0..20, so totals of 7, 20 and 35 show as 7, 20 and
            // 20.
            CurrentValue = matchPlayers.Where(x => GameModeType.Platoon == x.MatchTeam.Match.GameModeType).Sum(x => x.ShotsHitPlatoonCaptures);
        }
    }
}
