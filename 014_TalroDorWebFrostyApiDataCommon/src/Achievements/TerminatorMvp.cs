/*
 * Awards the achievement when the match ran in TerminatorOperation mode and the player's
 * TopPlayerFinish flag is set; role and kills are not looked at.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class TerminatorMvp : MatchPlayerAchievementBase
  {
    #region Constructors

    public TerminatorMvp(SessionMode sessionMode)
      : base(AchievementType.TerminatorMvp, AchievementCategoryType.Terminator, DisplayResources.TerminatorMvpDescription, 10, AchievementType.Terminator, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
    {
      // Equals on the enum compares values, so any other mode returns false before TopPlayerFinish
      // is read.
      return GameModeType.TerminatorOperation.Equals(gameModeType) && matchPlayer.TopPlayerFinish;
    }

    #endregion
  }
}
