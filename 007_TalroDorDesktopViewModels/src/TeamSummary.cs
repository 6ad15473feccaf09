/*
 * Aggregates per-player match results into team-level figures. The constructor makes one
 * PlayerSummary for each host device across all of the team's roles. UpdatePostMatchData then
 * filters and ranks those summaries and fills the team's kill, death, shot and hit totals from
 * them.
 */
using TalroDor.Data;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Helpers;
using System.Linq;

namespace TalroDor.Desktop.ViewModels
{
  public class TeamSummary
  {
    private readonly MatchTeam _matchTeam;
    /// <summary>
    /// These counters start at zero and are filled only by UpdatePostMatchData, so Fired, Hit,
    /// Kills and Deaths read zero until it runs.
    /// </summary>
    private readonly TalroDor.Web.Data.Helpers.AccuracyHelper _accuracyHelper = new TalroDor.Web.Data.Helpers.AccuracyHelper(0, 0);
    private readonly KillDeathRatio _killDeathRatio = new KillDeathRatio(0, 0);

    public TeamSummary(MatchEventSummary matchEventSummary, MatchTeam matchTeam)
    {
      _matchTeam = matchTeam;
      PlayerSummaries = _matchTeam.MatchTeamRoles.SelectMany(x => x.MatchHostDevices).Select(x => new PlayerSummary(matchEventSummary, matchTeam, x)).ToArray();
    }

    /// <summary>
    /// Averages the players' own accuracies rather than dividing team Hit by Fired, so each player
    /// weighs the same however many shots they took.
    /// </summary>
    public double Accuracy => PlayerSummaries.Average(x => x.Accuracy);

    public int Deaths => _killDeathRatio.Deaths;

    public int Fired => _accuracyHelper.Fired;

    public int Hit => _accuracyHelper.Hit;

    public bool IsWinner => _matchTeam.Winner;

    public double KillDeathRatio
    {
      get
      {
        return PlayerSummaries.Average(x => x.KillDeathRatio);
      }
    }

    public int Kills => _killDeathRatio.Kills;

    public int KillStreak
    {
      get
      {
        // Returns 0 when there are no summaries, since Max needs at least one element.
        if (PlayerSummaries == null)
          return 0;

        if (!PlayerSummaries.Any())
          return 0;

        return PlayerSummaries.Max(x => x.LargestKillStreak);
      }
    }

    public string Name => _matchTeam.Name;

    public PlayerSummary[] PlayerSummaries { get; private set; }

    public int Score => PlayerSummaries.Sum(x => x.Score);

    public PelbeNo.Common.Enums.TeamColor TeamColor => _matchTeam.Color;

    /// <summary>
    /// This is the top scorer only after UpdatePostMatchData has sorted the array; before that it
    /// follows the constructor's device order.
    /// </summary>
    public PlayerSummary TopPlayerSummary => PlayerSummaries.FirstOrDefault();

    public bool HasPlayers => PlayerSummaries.Any();

    public void UpdatePostMatchData()
    {
      // Drops accessory devices, then ranks by score descending, breaking ties by fewer kills
      // first and then by name. For example, two players on 10 points with 3 and 5 kills come out
      // in that order.
      PlayerSummaries = PlayerSummaries.Where(x => !x.IsAccessory).OrderByDescending(x => x.Score).ThenBy(x => x.Kills).ThenBy(x => x.Name).ToArray();
      _accuracyHelper.IncrementFired(PlayerSummaries.Sum(x => x.Fired));
      _accuracyHelper.IncrementHits(PlayerSummaries.Sum(x => x.Hit));
      _killDeathRatio.IncrementKills(PlayerSummaries.Sum(x => x.Kills));
      _killDeathRatio.IncrementDeaths(PlayerSummaries.Sum(x => x.Deaths));
    }
  }
}
