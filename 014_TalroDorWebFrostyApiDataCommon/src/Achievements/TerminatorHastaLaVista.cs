/*
 * Decides whether a TerminatorExecutioner with at least one kill in a TerminatorOperation match
 * killed a player whom someone else had hit first. CheckComplete joins the mode test, the role and
 * kill test and the event scan with &&, so the scan runs only after the cheap checks pass. The
 * scan takes the HumanSurvivor other team, passes it with the player's id to
 * MatchPlayersKilledByPlayer, and asks DidPlayerGetAssist about each player that yields.
 */
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class TerminatorHastaLaVista : MatchPlayerAchievementBase
  {
    #region Private Constants

    private const int MinimumNumberOfKills = 1;

    #endregion

    #region Constructors

    public TerminatorHastaLaVista(SessionMode sessionMode)
      : base(AchievementType.TerminatorHastaLaVista, AchievementCategoryType.Terminator, DisplayResources.TerminatorHastaLaVistaDescription, 10, AchievementType.Terminator, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
    {
      return GameModeType.TerminatorOperation.Equals(gameMode)
             && MatchPlayerIsGoodGuyAndHasEnoughKills(matchPlayer)
             && MatchPlayerKillWasAssisted(matchPlayer);
    }

    #endregion

    #region Private Methods

    private static bool MatchPlayerIsGoodGuyAndHasEnoughKills(MatchPlayerTransportModel matchPlayer)
    {
      return RoleType.TerminatorExecutioner.Equals(matchPlayer.RoleType)
              && matchPlayer.Kills >= MinimumNumberOfKills;
    }

    private bool DidPlayerGetAssist(MatchPlayerTransportModel matchPlayer, int playerId)
    {
      var foundPlayer = false;

      // Hits are read in SecondsFromStart order. For example, shooter 7 hits at 5s, which sets the
      // flag, and this player's kill at 12s then returns true; a kill at 3s followed only by
      // another shooter's hit returns false.
      foreach (var matchEventHit in matchPlayer.MatchEventHits.OrderBy(x => x.SecondsFromStart))
      {
        if (MatchPlayersKilledByPlayer.MatchEventHitIsKillAndShooterIsPlayer(matchEventHit, playerId))
        {
          if (foundPlayer)
            return true;

          continue;
        }

        if (!foundPlayer)
        {
          // Once true, the flag is never reset; a non-kill hit by playerId leaves it false.
          foundPlayer = !matchEventHit.ShooterMatchPlayerId.Equals(playerId);
        }
      }

      // tried looking through all events and this player was not found
      return false;
    }

    private bool MatchPlayerKillWasAssisted(MatchPlayerTransportModel matchPlayer)
    {
      var otherTeam = new OtherTeamCollection(matchPlayer, RoleType.HumanSurvivor);
      var killsForPlayer = new MatchPlayersKilledByPlayer(otherTeam, matchPlayer.PlayerId);

      return killsForPlayer.Any(x => DidPlayerGetAssist(x, matchPlayer.PlayerId));
    }

    #endregion
  }
}
