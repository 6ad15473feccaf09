/*
 * Awards the achievement when a TerminatorExecutioner or HumanExecuted player in a
 * TerminatorOperation match has at least two kills and two neighbouring kill events lie 60 seconds
 * or less apart. The kills come from MatchEventHitKillsForPlayer over the HumanSurvivor other
 * team. They are copied to an array for indexing and checked pair by pair by a recursion that
 * stops at the first match.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class TerminatorIllBeBack : MatchPlayerAchievementBase
  {
    #region Public Constants

    public const int MinimumAmountOfSecondsBetweenKills = 60;
    public const int MinimumNumberOfKills = 2;

    #endregion

    #region Constructors

    public TerminatorIllBeBack(SessionMode sessionMode)
      : base(AchievementType.TerminatorIllBeBack, AchievementCategoryType.Terminator, DisplayResources.TerminatorIllBeBackDescription, 10, AchievementType.Terminator, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
    {
      return gameMode == GameModeType.TerminatorOperation
             && MatchPlayerIsGoodGuyAndHasEnoughKills(matchPlayer)
             && AreAnyKillsWithinLimitStart(matchPlayer);
    }

    #endregion

    #region Private Methods

    private static bool MatchPlayerIsGoodGuyAndHasEnoughKills(MatchPlayerTransportModel matchPlayer)
    {
      return (matchPlayer.RoleType == RoleType.TerminatorExecutioner
              || matchPlayer.RoleType == RoleType.HumanExecuted)
              && matchPlayer.Kills >= MinimumNumberOfKills;
    }

    private static bool AreAnyKillsWithinLimitStart(MatchPlayerTransportModel matchPlayer)
    {
      var otherTeam = new OtherTeamCollection(matchPlayer, RoleType.HumanSurvivor);
      var killsForPlayer = new MatchEventHitKillsForPlayer(otherTeam, matchPlayer.PlayerId);

      var matchEventHits = killsForPlayer.ToArray();
      return AreAnyKillsWithinLimit_Recursive(matchEventHits, 0);
    }

    /// <summary>
    /// Returns false when fewer than two events remain, so zero or one kill never qualifies. Events
    /// are paired in the order the helper yields them; nothing here sorts them.
    /// </summary>
    private static bool AreAnyKillsWithinLimit_Recursive(MatchEventHitTransportModel[] matchEventHits, int index)
    {
      // if only one kill or we have reached the end kills let's return false
      if (index >= matchEventHits.Length - 1)
        return false;

      var matchEventHitOne = matchEventHits[index];
      // The pre-increment moves index to the second event, so the next call pairs (1,2) after
      // (0,1) and every neighbouring pair is tried once.
      var matchEventHitTwo = matchEventHits[++index];

      // if we meet the limit with these kills
      // or try next kills
      return AreTheseKillsWithinTimeLimit(matchEventHitOne, matchEventHitTwo)
             || AreAnyKillsWithinLimit_Recursive(matchEventHits, index);
    }

    private static bool AreTheseKillsWithinTimeLimit(MatchEventTransportModel matchEventOne, MatchEventTransportModel matchEventTwo)
    {
      // A gap equal to the limit passes: kills at 100s and 160s give 60 and succeed, while 100s
      // and 161s give 61 and the next pair is tried.
      return matchEventTwo.SecondsFromStart - matchEventOne.SecondsFromStart <= MinimumAmountOfSecondsBetweenKills;
    }

    #endregion
  }
}
