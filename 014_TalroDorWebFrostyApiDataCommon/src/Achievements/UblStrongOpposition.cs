/*
 * Awards the achievement to a HumanSurvivor whose Winner flag is set in an UltimateBattleLaser
 * match; every other role, a loss or another mode returns false.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class UblStrongOpposition : MatchPlayerAchievementBase
  {
    #region Constructors

    public UblStrongOpposition(SessionMode sessionMode)
      : base(AchievementType.UblStrongOpposition, AchievementCategoryType.Ubl, DisplayResources.UblStrongOppositionDescription, 10, AchievementType.Ubl, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
    {
      // All three tests must hold, and && stops at the first one that fails, starting with the
      // mode.
      return gameMode == GameModeType.UltimateBattleLaser
             // primary human player
             && matchPlayer.RoleType == RoleType.HumanSurvivor
             && matchPlayer.Winner;
    }

    #endregion
  }
}
