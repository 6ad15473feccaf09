/*
 * Awards the achievement in a WhackAMole match to a winning player whose team's ShotsHitWhackAMole
 * beats the other team's by 10 or more; a match with no second team returns false.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class WhackAMoleHolyGuacaMoley : MatchPlayerAchievementBase
  {
    #region Constructors

    public WhackAMoleHolyGuacaMoley(SessionMode sessionMode)
      : base(AchievementType.WhackAMoleHolyGuacaMoley, AchievementCategoryType.WhackAMole, DisplayResources.WhackAMoleHolyGuacaMoleyDescription, 20, AchievementType.WhackAMole, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
    {
      if (gameMode != GameModeType.WhackAMole)
      {
        return false;
      }

      // Takes the first team with a different Id, so with more than two teams only that one is
      // compared.
      var otherTeam = matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(t => t.Id != matchPlayer.MatchTeamId);

      if (otherTeam == null)
      {
        return false;
      }

      // For example, 35 against 25 gives 10 and passes if the player is the Winner; 34 against 25
      // gives 9 and fails.
      var shotsHitWhackAMoleDifference = matchPlayer.MatchTeam.ShotsHitWhackAMole - otherTeam.ShotsHitWhackAMole;
      return shotsHitWhackAMoleDifference >= 10 && matchPlayer.Winner;
    }

    #endregion
  }
}
