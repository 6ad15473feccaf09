/*
 * Awards the achievement when the match ran in UltimateBattleLaser mode and the player's Winner
 * flag is set; role and kills play no part.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class UblVictory : MatchPlayerAchievementBase
  {
    #region Constructors

    public UblVictory(SessionMode sessionMode)
      : base(AchievementType.UblVictory, AchievementCategoryType.Ubl, DisplayResources.UblVictoryDescription, 10, AchievementType.Ubl, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
    {
      // Any other mode returns false before Winner is read.
      return gameMode == GameModeType.UltimateBattleLaser && matchPlayer.Winner;
    }

    #endregion
  }
}
