/*
 * Tracks Borg wins across a player's match history. ApplyProgress stores the running count in
 * CurrentValue, and CheckComplete passes once that count reaches 10, the same figure given to the
 * base constructor after 0. Tactical session mode picks the Tactical type and parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BorgVeteran : MatchPlayerCollectionProgressAchievement
    {
        public BorgVeteran(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.BorgVeteranTactical : AchievementType.BorgVeteran, AchievementCategoryType.Borg, DisplayResources.BorgVeteranDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.BorgTactical : AchievementType.Borg, 0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Borg)
                return false;

            // Each match is filtered by its own recorded mode, so a history of 12 matches with 10
            // Borg wins returns true, and one with 9 wins returns false.
            return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Borg && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // This method has no gameMode gate, so each call recounts the whole history.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Borg && p.Winner);
        }
    }
}
