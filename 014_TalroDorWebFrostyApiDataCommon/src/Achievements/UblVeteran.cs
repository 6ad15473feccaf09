/*
 * Counts the player's UltimateBattleLaser matches that have the Winner flag set, reading each mode
 * through MatchTeam.Match, so every item needs those references loaded. CheckComplete needs at
 * least 10 and runs its count only in an UltimateBattleLaser match; ApplyProgress stores the same
 * count without capping it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class UblVeteran : MatchPlayerCollectionProgressAchievement
  {
    #region Constructors

    public UblVeteran(SessionMode sessionMode)
      : base(AchievementType.UblVeteran, AchievementCategoryType.Ubl, DisplayResources.UblVeteranDescription, 10, AchievementType.Ubl, 0, 10, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// The filter and the threshold are written inline here and in ApplyProgress, so a change to
    /// one must be copied to the other.
    /// </summary>
    public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
    {
      return gameMode == GameModeType.UltimateBattleLaser
              && playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.UltimateBattleLaser && p.Winner) >= 10;
    }

    public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
    {
      CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.UltimateBattleLaser && p.Winner);
    }

    #endregion
  }
}
