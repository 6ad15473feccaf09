/*
 * Awards the achievement when a player records at least 20 kills in an UltimateBattleLaser match,
 * with no role or win test.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class UblSecretShooter : MatchPlayerAchievementBase
  {
    #region Constructors

    public UblSecretShooter(SessionMode sessionMode)
      : base(AchievementType.UblSecretShooter, AchievementCategoryType.Ubl, DisplayResources.UblSecretShooterDescription, 10, AchievementType.Ubl, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
    {
      // The bound is inclusive: 20 kills qualify, 19 do not.
      return gameMode == GameModeType.UltimateBattleLaser && matchPlayer.Kills >= 20;
    }

    #endregion
  }
}
