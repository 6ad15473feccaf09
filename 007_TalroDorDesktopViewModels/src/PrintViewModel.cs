using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Printing from the play page: the report type to print and the matches and players it covers.
    /// Print takes the stored matches of the page's mission history, builds their summaries and
    /// leaderboard rows the way the automatic print does, and publishes the print request.
    /// </summary>
    public class PrintViewModel : BaseViewModel<PrintViewModel>
    {
        private readonly PlayPageViewModel _playPage;
        private readonly IMatchService _matchService = Container.GetObject<IMatchService>();
        private readonly ILicenseProvider _licenseProvider = Container.GetObject<ILicenseProvider>();
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();

        public PrintViewModel(PlayPageViewModel playPage)
        {
            _playPage = playPage;
            PrintReportType = PrintReportType.MissionSummary;
            PrintCommand = new RelayCommand(async p => await Print(), p => _playPage.MissionHistory?.Any() == true);
        }

        public PrintReportType PrintReportType { get => GetValue(c => c.PrintReportType); set => SetValue(c => c.PrintReportType, value); }

        public MatchEventSummary[] SelectedMatches { get => GetValue(c => c.SelectedMatches); set => SetValue(c => c.SelectedMatches, value); }

        public LeaderboardPlayerSummary[] SelectedPlayers { get => GetValue(c => c.SelectedPlayers); set => SetValue(c => c.SelectedPlayers, value); }

        public ICommand PrintCommand { get; }

        private async Task Print()
        {
            var history = _playPage.MissionHistory.ToList();
            var matchIds = history.Select(x => x.MatchId).ToList();
            var matches = new List<Match>();
            foreach (var date in history.Select(x => x.CreatedDateTime.Date).Distinct())
            {
                matches.AddRange((await _matchService.GetMatches(date)).Where(x => matchIds.Contains(x.Id)));
            }

            if (!matches.Any()) return;

            var location = _licenseProvider.GetCustomer().Name;
            SelectedMatches = matches.OrderBy(x => x.Created).Select(x => new MatchEventSummary(x, location)).ToArray();
            // Summaries of one player across the matches become one leaderboard row.
            SelectedPlayers = SelectedMatches.SelectMany(x => x.TeamSummaries).SelectMany(x => x.PlayerSummaries)
                .GroupBy(x => x.EqualityIdentity).OrderBy(x => x.Key)
                .Select(x => new LeaderboardPlayerSummary(x.ToArray())).ToArray();

            _eventHub.Publish(new PrintEventArgs(this));
        }
    }
}
