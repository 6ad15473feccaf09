/*
 * Tracks a Rush win count across a player's records: ApplyProgress stores the count in
 * CurrentValue, and CheckComplete reports whether it reaches ten.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class RushVeteran : MatchPlayerCollectionProgressAchievement
        {
        #region Constructors ...

        public RushVeteran(SessionMode sessionMode) : base(AchievementType.RushVeteran, AchievementCategoryType.Rush, DisplayResources.RushVeteranDescription, 10, AchievementType.RushActivated, 0, 10, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
            {
            if (gameMode == GameModeType.Rush)
                {
                // Only records whose own match mode is Rush and that are wins are counted, so
                // passing Rush as gameMode does not count other modes' records.
                return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Rush && p.Winner) >= 10;
                }
            return false;
            }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
            {
            // Runs without a mode check; example: 12 records holding 9 Rush wins set CurrentValue
            // to 9.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Rush && p.Winner);
            }
        }
    }
