/*
 * Runs a ticket match in which every team starts with the same ticket count and loses one ticket
 * each time it is killed. The constructor wraps each team on both sides in a ScoreIntViewModel and
 * subscribes to that team's property changes. Each TeamTimesKilled change recomputes that team's
 * tickets, tells the optional show service, and refreshes the score details. Winners and
 * completion are read from the combined scores.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Data.Enum;
using TalroDor.Mobile.Common.Extensions;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels;

public class MatchScoreTicketsViewModel : MatchScoreViewModel
{
    private readonly IShowEventService? _showEventService = Container.GetObject<IShowEventService>();

    public MatchScoreTicketsViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup,
        MatchTeamGroupViewModel rightSideTeamGroup, int tickets) : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
    {
        StartingTickets = tickets;

        LeftScores =
            new ObservableCollection<ScoreIntViewModel>(LeftSideTeamGroup.Teams.Select(x =>
                new ScoreIntViewModel(x, StartingTickets)));

        RightScores =
            new ObservableCollection<ScoreIntViewModel>(RightSideTeamGroup.Teams.Select(x =>
                new ScoreIntViewModel(x, StartingTickets)));

        // The handler finds a score by matching the sender, so First throws for a team in Teams
        // that has no score entry.
        foreach (var team in Teams)
        {
            team.PropertyChanged += TeamOnPropertyChanged;
        }
    }

    public ObservableCollection<ScoreIntViewModel> LeftScores
    {
        get => GetValue<MatchScoreTicketsViewModel, ObservableCollection<ScoreIntViewModel>>(c => c.LeftScores);
        set => SetValue(() => LeftScores, value);
    }

    public ObservableCollection<ScoreIntViewModel> RightScores
    {
        get => GetValue<MatchScoreTicketsViewModel, ObservableCollection<ScoreIntViewModel>>(c => c.RightScores);
        set => SetValue(() => RightScores, value);
    }

    public IEnumerable<ScoreIntViewModel> Scores => LeftScores.Union(RightScores);

    public int StartingTickets
    {
        get => GetValue<MatchScoreTicketsViewModel, int>(c => c.StartingTickets);
        set => SetValue(() => StartingTickets, value);
    }

    public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
    {
        // Max throws when there are no scores at all; tied teams all win, so tickets 3, 3 and 1
        // give two winners.
        var maxTickets = Scores.Max(x => x.Score);
        return Scores.Where(x => x.Score == maxTickets).Select(x => x.Team);
    }

    public override bool IsGameComplete()
    {
        // The match ends once at most one team has tickets left: 5, 0, 0 is complete, but 5, 2, 0
        // is not.
        return Scores.Count(x => x.Score > 0) <= 1;
    }

    private void TeamOnPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == GetPropertyName<MatchTeamViewModel>(c => c.TeamTimesKilled))
        {
            var score = Scores.First(x => x.Team == sender);
            // Clamped at zero, so with 10 starting tickets and 12 deaths the score is 0 rather
            // than -2.
            score.Score = Math.Max(0, StartingTickets - score.Team.TeamTimesKilled);
            _showEventService?.OnTicketsRemaining(score);
            UpdateScoreDetails();
        }
    }

    public override void Reset()
    {
        base.Reset();
        foreach (var c in Scores)
        {
            c.Reset();
        }

        UpdateScoreDetails();
    }

    public override MatchScoreDetails? MatchScoreDetails()
    {
        // Only the left progress sets IsLeftTeam. Each side's color comes from its first score and
        // is null when that side has no scores.
        return new MatchScoreDetails
        {
            GameMode = GameMode,
            TicketsLeftTeamProgress = new MatchProgress
            {
                IsLeftTeam = true,
                CurrentValue = LeftScores.Sum(x => x.Score),
                MaximumValue = LeftScores.Sum(x => x.StartingScore),
                TeamColor = LeftScores.FirstOrDefault()?.Team.TeamColor.ToPhoneTeamColor()
            },
            TicketsRightTeamProgress = new MatchProgress
            {
                CurrentValue = RightScores.Sum(x => x.Score),
                MaximumValue = RightScores.Sum(x => x.StartingScore),
                TeamColor = RightScores.FirstOrDefault()?.Team.TeamColor.ToPhoneTeamColor()
            }
        };
    }
}
