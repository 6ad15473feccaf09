/*
 * Tracks a cumulative Alamo goal across a player's match history: the number of won arcade
 * matches. CheckComplete counts wins over the whole collection and also requires the current match
 * to be arcade, while ApplyProgress stores the same count in CurrentValue. The base constructor
 * receives 0 and MinimumWinCount alongside the usual identity fields.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class AlamoVeteran : MatchPlayerCollectionProgressAchievement
    {
        private const int MinimumWinCount = 10;

        public AlamoVeteran(SessionMode sessionMode) : base(AchievementType.AlamoVeteran, AchievementCategoryType.SinglePlayer, DisplayResources.AlamoVeteranDescription, StandardScore, AchievementType.Alamo, 0, MinimumWinCount, sessionMode) { }
        /// <summary>
        /// Each player record is filtered by its own match's mode through MatchTeam.Match, so every
        /// record needs its team and match loaded; for example 9 arcade wins fails and 10 passes.
        /// </summary>
        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> value, GameModeType gameMode) => gameMode == GameModeType.FrostyArcade && !(value.Count(x => x.MatchTeam.Match.GameModeType == GameModeType.FrostyArcade && x.Winner) < MinimumWinCount);
        /// <summary>
        /// Uses the same filter as CheckComplete, so the progress value and the completion test
        /// always agree.
        /// </summary>
        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> currentValue) => CurrentValue = currentValue.Count(x => x.MatchTeam.Match.GameModeType == GameModeType.FrostyArcade && x.Winner);
    }
}
