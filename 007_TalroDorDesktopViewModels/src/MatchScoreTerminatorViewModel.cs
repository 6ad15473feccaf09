using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Common.Interfaces;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels;

public class MatchScoreTerminatorViewModel : MatchScoreViewModel
{
    private const int ResistancePointsMultiplier = 2;
    private readonly ServerFlashAndAcknowledgementSenderCollection _serverFlashAndAcknowledgementSenderCollection = new();

    public MatchScoreTerminatorViewModel(MatchType matchType, MatchStandardPageViewModel matchStandardPageViewModel) : base(GameModeType.Terminator, matchType, new MatchTeamGroupViewModel(),
        new MatchTeamGroupViewModel())
    {
        // I was seeing a weird bug where if Terminators are the right teams (TeamId == 2)
        // and Resistance are the left teams (TeamId == 1)
        // if you create a new MatchScoreTerminatorViewModel on the second game, Resistance would show as the right
        // team and when I passed LeftSideTeamGroup to matchStandardPageViewModel, it would still report Resistance
        // as the left teams, but matchStandardPageViewModel would report Terminators (?!)
        // to fix this, we must create a new LeftSideTeamGroup and RightSideTeamGroup and assign it to matchStandardPageViewModel

        // Otherwise, when you refresh the teams, it's possible the left team might become the right team.

        // We cannot copy the matchStandardPageViewModel.LeftSideTeamGroup, because that is actually a shallow copy so those
        // MatchTeamViewModels still get mutated
        foreach (var team in matchStandardPageViewModel.Teams)
        {
            // A team holding any Server-role host device goes to the left group as the
            // Terminators, and every other team goes right; Terminators and Resistance depend on
            // this split.
            if (team.GetMatchHostDevices().Any(x => x.RoleType.Equals(RoleType.Server)))
            {
                LeftSideTeamGroup.Add(team);
            }
            else
            {
                RightSideTeamGroup.Add(team);
            }
        }

        // The page is handed these freshly built groups so that it and this scorer show the same
        // sides.
        matchStandardPageViewModel.LeftSideTeamGroup = LeftSideTeamGroup;
        matchStandardPageViewModel.RightSideTeamGroup = RightSideTeamGroup;

        Terminators.TeamColor = TeamColor.Black;
        Resistance.TeamColor = TeamColor.White;

        Resistance.PropertyChanged += Resistance_PropertyChanged;
        Terminators.PropertyChanged += Terminators_PropertyChanged;
    }

    private void Terminators_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Points come from TeamKills, so only that property re-raises the points notification.
        if (e.PropertyName.Equals(GetPropertyName<MatchTeamViewModel>(x => x.TeamKills)))
        {
            OnPropertyChanged(x => TerminatorPoints);
        }
    }
    private void Resistance_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if(e.PropertyName.Equals(GetPropertyName<MatchTeamViewModel>(x => x.TeamKills)))
        {
            OnPropertyChanged(x => ResistancePoints);
        }
    }

    /// <summary>
    /// Terminators and Resistance take the first team of each side, so both groups must hold at
    /// least one team or First throws, even inside Dispose.
    /// </summary>
    public MatchTeamViewModel Terminators => LeftSideTeamGroup.Teams.First();

    public MatchTeamViewModel Resistance => RightSideTeamGroup.Teams.First();

    /// <summary>
    /// A Resistance kill counts double, e.g. 3 Resistance kills score 6 against 5 Terminator kills.
    /// </summary>
    public int ResistancePoints => Resistance.TeamKills * ResistancePointsMultiplier;
    public int TerminatorPoints => Terminators.TeamKills;

    public override void Init()
    {
        base.Init();

        StartLightupPlayers();
    }

    public override void Stop()
    {
        base.Stop();

        // The senders stop before the reset flash is queued, so the per-device host flash is not
        // sent again after Stop.
        _serverFlashAndAcknowledgementSenderCollection.Stop();
        TurnOffAllFlashing();
    }

    private void TurnOffAllFlashing()
    {
        // The default flash runs on the thread pool so Stop does not block while it repeats.
        ThreadPool.QueueUserWorkItem(_ => new ServerFlash(ServerFlashType.Default).SendRepeated(25, 5));
    }

    private void StartLightupPlayers()
    {
        // These should be the Terminator devices even if teams were swapped
        // Terminator must be on the left teams and Resistance must be on the right
        Terminators.TeamHostDevices.ForEach(x =>
            _serverFlashAndAcknowledgementSenderCollection.Add(x.ZigbeeAddress, ServerFlashType.HostDeviceConnected));
    }

    public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
    {
        // Terminators win only with strictly more points; a tie goes to the Resistance side.
        return TerminatorPoints > ResistancePoints ? LeftSideTeamGroup.Teams : RightSideTeamGroup.Teams;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        _serverFlashAndAcknowledgementSenderCollection.Dispose();

        // Handlers are detached so the teams, which can outlive this scorer, do not keep it alive.
        Resistance.PropertyChanged -= Resistance_PropertyChanged;
        Terminators.PropertyChanged -= Terminators_PropertyChanged;
    }
}
