/*
 * Counts a player's wins in Infected matches: ApplyProgress writes the count to CurrentValue, and
 * CheckComplete returns true at ten or more.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SafeCrackerVeteran : MatchPlayerCollectionProgressAchievement
        {
        #region Constructors ...

        public SafeCrackerVeteran(SessionMode sessionMode) : base(AchievementType.SafeCrackerVeteran, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerVeteranDescription, 10, AchievementType.SafeCrackerActivated, 0, 10, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
            {
            if (gameMode == GameModeType.Infected)
                {
                // Each record's own match mode is tested as well as the gameMode argument, so wins
                // from other modes never count toward the ten.
                return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Infected && p.Winner) >= 10;
                }
            return false;
            }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
            {
            // No mode guard here; example: 10 Infected wins among 14 records set CurrentValue to
            // 10, the same count that makes CheckComplete true.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Infected && p.Winner);
            }
        }
    }
