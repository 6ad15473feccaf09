/*
 * Counts a player's wins in Sniper matches: ApplyProgress stores the count in CurrentValue, and
 * CheckComplete returns true once it reaches ten.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SniperVeteran : MatchPlayerCollectionProgressAchievement
        {
        #region Constructors ...

        public SniperVeteran(SessionMode sessionMode) : base(AchievementType.SniperVeteran, AchievementCategoryType.Sniper, DisplayResources.SniperVeteranDescription, 10, AchievementType.SniperActivated, 0, 10, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
            {
            // Any mode other than Sniper returns false before the records are enumerated.
            if (gameMode != GameModeType.Sniper)
                return false;

            // Each record is also tested on its own match mode, so wins from other modes are never
            // counted.
            return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Sniper && p.Winner) >= 10;
            }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
            {
            // Runs for any mode; example: 7 Sniper wins among 20 records set CurrentValue to 7.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Sniper && p.Winner);
            }
        }
    }
