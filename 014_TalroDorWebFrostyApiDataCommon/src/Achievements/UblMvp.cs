/*
 * Awards the achievement when the match ran in UltimateBattleLaser mode and the player's
 * TopPlayerFinish flag is set, with no role or kill test.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class UblMvp : MatchPlayerAchievementBase
  {
    #region Constructors

    public UblMvp(SessionMode sessionMode)
      : base(AchievementType.UblMvp, AchievementCategoryType.Ubl, DisplayResources.UblMvpDescription, 10, AchievementType.Ubl, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
    {
      // Any other mode returns false before the flag is read.
      return gameMode == GameModeType.UltimateBattleLaser && value.TopPlayerFinish;
    }

    #endregion
  }
}
