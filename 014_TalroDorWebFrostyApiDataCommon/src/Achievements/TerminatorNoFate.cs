/*
 * Awards a TerminatorExecutioner with at least three kills in a TerminatorOperation match who
 * makes three kills with no death of their own between them. Kill events from
 * MatchEventHitKillsForPlayer over the HumanSurvivor other team are merged with the player's own
 * hits flagged WasKilled into one timeline of WeightedKillEvent, where weight 0 marks a kill and 1
 * a death. A streak counter then walks that timeline in order.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;


namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class TerminatorNoFate : MatchPlayerAchievementBase
  {
    #region Private Classes

    /// <summary>
    /// Carries only the second and the kill-or-death tag, which is all the streak walk needs.
    /// </summary>
    private class WeightedKillEvent
    {
      public int Seconds { get; private set; }
      public int Weight { get; private set; }

      public WeightedKillEvent(int weight, int seconds)
      {
        Weight = weight;
        Seconds = seconds;
      }
    }

    #endregion

    #region Public Constants

    public const int MinimumNumberOfKills = 3;
    #endregion

    #region Constructors

    public TerminatorNoFate(SessionMode sessionMode)
      : base(AchievementType.TerminatorNoFate, AchievementCategoryType.Terminator, DisplayResources.TerminatorNoFateDescription, 10, AchievementType.Terminator, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
    {
      return GameModeType.TerminatorOperation.Equals(gameModeType)
             && MatchPlayerIsGoodGuyAndHasEnoughKills(matchPlayer)
             && KilledEnoughTerminatorsBeforeDeath(matchPlayer); // look through list sequentially
    }
    #endregion

    #region Private Methods
    private IEnumerable<WeightedKillEvent> GetAllWeightedKillEvents(IEnumerable<MatchEventHitTransportModel> playerKills, IEnumerable<MatchEventHitTransportModel> playerDeaths )
    {
      // ThenBy(Weight) puts a kill before a death in the same second, so that kill still counts.
      // For example, kills at 10s, 20s and 30s with a death at 30s return true.
      return GetWeightedKillEvents(playerKills, 0)
              .Concat(GetWeightedKillEvents(playerDeaths, 1))
              .OrderBy(x => x.Seconds)
              .ThenBy(x => x.Weight);
    }

    private IEnumerable<WeightedKillEvent> GetWeightedKillEvents(IEnumerable<MatchEventHitTransportModel> matchEventHits, int weight)
    {
      return matchEventHits.Select(x => new WeightedKillEvent(weight, x.SecondsFromStart));
    }


    private bool KilledEnoughTerminatorsBeforeDeath(MatchPlayerTransportModel matchPlayer)
    {

      var otherTeam = new OtherTeamCollection(matchPlayer, RoleType.HumanSurvivor);
      var killsForPlayer = new MatchEventHitKillsForPlayer(otherTeam, matchPlayer.PlayerId);

      var playerDeaths = matchPlayer.MatchEventHits.Where(x => x.WasKilled);

      IEnumerable<WeightedKillEvent> weightedKillEvents = GetAllWeightedKillEvents(killsForPlayer, playerDeaths);


      int currentKillStreak = 0;

      foreach (var weightedKillEvent in weightedKillEvents)
      {
        if (weightedKillEvent.Weight.Equals(0))
        {
          // The prefix increment counts this kill before the comparison, so the third kill of a
          // run returns at once and the streak never goes above three.
          if (MinimumNumberOfKills.Equals(++currentKillStreak))
            return true;
        }
        else if(weightedKillEvent.Weight.Equals(1))
        {
          // A death restarts the run. For example, kills at 10s and 20s, a death at 25s and a kill
          // at 40s leave the streak at 1.
          currentKillStreak = 0;
        }
      }

      return false;
    }

    private bool MatchPlayerIsGoodGuyAndHasEnoughKills(MatchPlayerTransportModel matchPlayer)
    {
      return RoleType.TerminatorExecutioner.Equals(matchPlayer.RoleType)
              && matchPlayer.Kills >= MinimumNumberOfKills;
    }
    #endregion
  }
}
