/*
 * Awards the achievement in a TerminatorOperation match when the player has at least 15 kills and
 * some 15 consecutive kill events span 60 seconds or less. Kill events come from
 * MatchEventHitKillsForPlayer over the whole other team, with no role filter, and a recursion
 * slides a 15-event window along the array. Each step writes the window bounds and the gap to
 * public properties on the instance, so a later call overwrites them.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class TerminatorJudgementDay : MatchPlayerAchievementBase
  {
    #region Public Constants

    public const int MinimumNumberOfKills = 15;
    public const int MinimumNumberOfSeconds = 60;

    #endregion

    #region Constructors

    public TerminatorJudgementDay(SessionMode sessionMode)
      : base(AchievementType.TerminatorJudgementDay, AchievementCategoryType.Terminator, DisplayResources.TerminatorJudgementDayDescription, 10, AchievementType.Terminator, sessionMode)
    {
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// After a successful check these hold the matching window. After a failed one they hold the
    /// first out-of-range window and the last gap compared, or values from an earlier call if no
    /// gap was reached.
    /// </summary>
    public int EndingIndex { get; private set; }
    public int StartingIndex { get; private set; }
    public int Time { get; private set; }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
    {
      return gameModeType == GameModeType.TerminatorOperation
             && MatchPlayerHasEnoughKills(matchPlayer)
             && AreKillsWithinTimeLimitStart(matchPlayer);
    }

    #endregion

    #region Private Methods

    private bool MatchPlayerHasEnoughKills(MatchPlayerTransportModel matchPlayer)
    {
      return matchPlayer.Kills >= MinimumNumberOfKills;
    }

    private bool AreKillsWithinTimeLimitStart(MatchPlayerTransportModel matchPlayer)
    {
      // search kills
      var otherTeam = new OtherTeamCollection(matchPlayer);
      var killsForPlayer = new MatchEventHitKillsForPlayer(otherTeam, matchPlayer.PlayerId);

      // we need indexing
      var matchEventHits = killsForPlayer.ToArray();

      return AreAnyKillsWithinTimeLimit_Recursive(matchEventHits, 0);
    }

    private bool AreAnyKillsWithinTimeLimit_Recursive(MatchEventHitTransportModel[] matchEventHits, int index)
    {
      StartingIndex = index;
      // The window is inclusive, so it holds exactly 15 events. For example, with 16 events the
      // windows (0,14) and (1,15) are tried, then index 2 gives an end of 16 and the search
      // returns false.
      EndingIndex = index + MinimumNumberOfKills - 1;

      // if we have reached the end kills let's return false
      if (EndingIndex >= matchEventHits.Length)
        return false;

      var matchEventHitOne = matchEventHits[index];
      var matchEventHitTwo = matchEventHits[EndingIndex];

      return AreTheseKillsWithinTimeLimit(matchEventHitOne, matchEventHitTwo) 
             || AreAnyKillsWithinTimeLimit_Recursive(matchEventHits, index + 1);
    }

    private bool AreTheseKillsWithinTimeLimit(MatchEventHitTransportModel matchEventHitOne, MatchEventHitTransportModel matchEventHitTwo)
    {
      // For example, a first kill at 30s and a fifteenth at 85s give a Time of 55, which is within
      // the limit.
      Time = matchEventHitTwo.SecondsFromStart - matchEventHitOne.SecondsFromStart;
      return Time <= MinimumNumberOfSeconds;
    }

    #endregion
  }
}
