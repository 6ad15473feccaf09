/*
 * Awards the achievement when the match was TerminatorOperation and the player's Winner flag is
 * set, whatever their role or kill count.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class TerminatorVictory : MatchPlayerAchievementBase
  {
    #region Constructors

    public TerminatorVictory(SessionMode sessionMode)
      : base(AchievementType.TerminatorVictory, AchievementCategoryType.Terminator, DisplayResources.TerminatorVictoryDescription, 10, AchievementType.Terminator, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
    {
      // The mode test comes first, so a Winner in any other mode earns nothing here.
      return GameModeType.TerminatorOperation.Equals(gameModeType) && matchPlayer.Winner;
    }

    #endregion
  }
}
