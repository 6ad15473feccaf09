/*
 * Requests printed reports for a finished match without sending anything to a printer itself.
 * AutoPrint reads the configured mission-summary and trad-tag printer names from system
 * information and matches them to queues on the local print server. It then builds a match summary
 * and a per-player leaderboard, and publishes one PrintEventArgs on the event hub for each printer
 * it found.
 */
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using System.Printing;
using PelbeNo.Common.Extensions;
using TalroDor.Desktop.ViewModels.EventArguments;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class AutoPrintService
    {
        /// <summary>
        /// These dependencies are resolved from the container when an instance is created, so the
        /// container must already be configured before this service is constructed.
        /// </summary>
        private readonly ILicenseProvider _licenseProvider = Container.GetObject<ILicenseProvider>();
        private readonly IMatchService _matchService = Container.GetObject<IMatchService>();
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        private readonly ISystemInformationService _systemInformationService = Container.GetObject<ISystemInformationService>();

        public async Task AutoPrint(Match match)
        {
            var systemInfo = _systemInformationService.GetSystemInformation();
            // Returns early only when both printer names are blank; if one is blank and the other
            // is set, the method continues.
            if(systemInfo.AutoMissionSummaryPrinterName.IsNullOrEmpty()
                && systemInfo.AutoTradTagPrinterName.IsNullOrEmpty())
            { return; }

            // The literal "-- None --" counts as an explicit choice of no printer; both settings
            // must hold it for the method to return here.
            if (systemInfo.AutoMissionSummaryPrinterName == "-- None --" 
                && systemInfo.AutoTradTagPrinterName == "-- None --")
            { return; }

            try
            {
                PrintQueue missionSummaryPrinter = null;
                PrintQueue tradTagPrinter = null;
                var printServer = new PrintServer();
                var printQueues = printServer.GetPrintQueues();
                // Queue names are compared exactly. A setting with no matching queue leaves its
                // variable null. If both settings name the same queue, both reports go to that
                // queue.
                foreach(var queue in printQueues)
                {
                    if (queue.Name == systemInfo.AutoMissionSummaryPrinterName) missionSummaryPrinter = queue;
                    if (queue.Name == systemInfo.AutoTradTagPrinterName) tradTagPrinter = queue;
                }

                if(missionSummaryPrinter != null || tradTagPrinter != null)
                {
                    // A null match is caught only after the printer lookup, and then nothing is
                    // published.
                    if (match != null)
                    {
                        var latestMatchSummary = new MatchEventSummary(match, _licenseProvider.GetCustomer().Name);

                        var playerSummaries = latestMatchSummary.TeamSummaries.SelectMany(x => x.PlayerSummaries);
                        var leaderboardPlayerSummaries = new List<LeaderboardPlayerSummary>();
                        // Player summaries from all teams are grouped by EqualityIdentity and
                        // ordered by that key. Each group becomes one leaderboard row.
                        foreach (var playerSummaryGroup in playerSummaries.GroupBy(x => x.EqualityIdentity).OrderBy(x => x.Key))
                        {
                            leaderboardPlayerSummaries.Add(new LeaderboardPlayerSummary(playerSummaryGroup.ToArray()));
                        }

                        if (missionSummaryPrinter != null)
                        {
                            // The mission summary uses the configured paper size in portrait. Each
                            // published event gets its own copy of the leaderboard array.
                            _eventHub.Publish(new PrintEventArgs(latestMatchSummary, leaderboardPlayerSummaries.ToArray(), PrintReportType.MatchSummary, systemInfo.AutoMissionSummaryPaperSize, PaperOrientation.Portrait, missionSummaryPrinter));
                        }

                        if(tradTagPrinter != null)
                        {
                            // Trad tags always print on PaperSize.Custom2 in landscape, whatever
                            // the settings say.
                            _eventHub.Publish(new PrintEventArgs(latestMatchSummary, leaderboardPlayerSummaries.ToArray(), PrintReportType.TradTag, PaperSize.Custom2, PaperOrientation.Landscape, tradTagPrinter));
                        }
                    }
                }
            }
            catch { }
        }
    }
}
