/*
 * Awards a TerminatorExecutioner with at least one kill in a TerminatorOperation match when any of
 * their kill events has HitLocation Headband. Those events are taken from
 * MatchEventHitKillsForPlayer over the HumanSurvivor other team. The role and kill-count test runs
 * first, so a player with no kills never builds the helper collections.
 */
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
  public class TerminatorYoureTerminated : MatchPlayerAchievementBase
  {
    #region Private Constants

    private const int MinimalNumberOfKills = 1;

    #endregion

    #region Constructors

    public TerminatorYoureTerminated(SessionMode sessionMode)
      : base(AchievementType.TerminatorYoureTerminated, AchievementCategoryType.Terminator, DisplayResources.TerminatorYoureTerminatedDescription, 10, AchievementType.Terminator, sessionMode)
    {
    }

    #endregion

    #region Public Methods

    public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
    {
      return GameModeType.TerminatorOperation.Equals(gameModeType)
             && MatchPlayerIsGoodGuyAndHasAnyKills(matchPlayer)
             && AreAnyKillsToHeadband(matchPlayer);
    }

    #endregion

    #region Private Methods

    private static bool AreAnyKillsToHeadband(MatchPlayerTransportModel matchPlayer)
    {
      var otherTeam = new OtherTeamCollection(matchPlayer, RoleType.HumanSurvivor);
      var killsForPlayer = new MatchEventHitKillsForPlayer(otherTeam, matchPlayer.PlayerId);

      // Any stops at the first Headband hit; an empty kill list returns false.
      return killsForPlayer.Any(x => DeviceHitLocation.Headband.Equals(x.HitLocation));
    }

    private static bool MatchPlayerIsGoodGuyAndHasAnyKills(MatchPlayerTransportModel matchPlayer)
    {
      // Kills >= 1 only gates the scan; the Headband test reads the helper's events, not this
      // count.
      return RoleType.TerminatorExecutioner.Equals(matchPlayer.RoleType)
              && matchPlayer.Kills >= MinimalNumberOfKills;
    }

    #endregion
  }
}
