/*
 * Tracks a count across a player's matches: the inherited CountWinnerOfGameModeType, called with
 * TerminatorOperation, feeds both the completion test and the progress value. Completion is
 * checked only when the current match is TerminatorOperation, and it needs the count to reach
 * MinimunNumberGames.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class TerminatorVeteran : MatchPlayerCollectionProgressAchievement
  {
    #region Private Constants

    private const int MinimunNumberGames = 10;

    #endregion

    #region Constructors

    public TerminatorVeteran(SessionMode sessionMode)
      : base(AchievementType.TerminatorVeteran, AchievementCategoryType.Terminator, DisplayResources.TerminatorVeteranDescription, 10, AchievementType.Terminator, 0, 10, sessionMode)
    {
    }

    #endregion
    
    #region Public Methods

    /// <summary>
    /// !(count &lt; 10) is the same as count &gt;= 10: a count of 10 completes, 9 does not.
    /// </summary>
    public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> matchPlayers, GameModeType gameModeType)
    {
      // does this match count?
      return GameModeType.TerminatorOperation.Equals(gameModeType)
        // has played and won enough games
            && !(CountWinnerOfGameModeType(matchPlayers, GameModeType.TerminatorOperation) < MinimunNumberGames);
    }

    public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> matchPlayers)
    {
      // Stores the raw count; nothing here caps it at 10.
      CurrentValue = CountWinnerOfGameModeType(matchPlayers, GameModeType.TerminatorOperation);
    }

    #endregion
  }
}
