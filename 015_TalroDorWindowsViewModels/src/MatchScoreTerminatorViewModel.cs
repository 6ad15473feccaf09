/*
 * Runs the Terminator game mode: the constructor takes the TeamA team as Terminators coloured Blue
 * and the TeamB team as Resistance coloured Red. In a live match, Init registers a Present flash
 * for each Terminator device. Stop ends those flashes and sends a repeated Location flash from a
 * pool thread. The teams with the most kills win, and this mode never reports completion by
 * itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Windows.ViewModels.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Windows.ViewModels
{
    public class MatchScoreTerminatorViewModel : MatchScoreViewModel
    {
        /// <summary>
        /// Holds the Present flashes sent to Terminator devices; it is stopped in Stop and disposed
        /// in Dispose.
        /// </summary>
        private readonly ServerFlashAndAcknowledgementSenderCollection _serverFlashAndAcknowledgementSenderCollection =
            new ServerFlashAndAcknowledgementSenderCollection();
         
        public MatchScoreTerminatorViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup,
            MatchTeamGroupViewModel rightSideTeamGroup)
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            Terminators = GetMatchTeamViewModelByRoleType(RoleType.TeamA);
            Terminators.Color = TeamColor.Blue;

            Resistance = GetMatchTeamViewModelByRoleType(RoleType.TeamB);
            Resistance.Color = TeamColor.Red;
        }

        private MatchTeamViewModel Terminators { get; set; }

        private MatchTeamViewModel Resistance { get; set; }

        public override void Init(bool isLive)
        {
            base.Init(isLive);

            // Flashes are only sent in a live match, after base.Init has set IsLiveMatch.
            if (IsLiveMatch)
            { 
                StartLightupPlayers();
            }
        }

        public override void Stop()
        {
            base.Stop();
            _serverFlashAndAcknowledgementSenderCollection.Stop();

            TurnOffAllFlashing();
        }

        private void TurnOffAllFlashing()
        {
            // Runs on the thread pool so the repeated flash does not block Stop.
            ThreadPool.QueueUserWorkItem(
                delegate { new ServerFlash(ServerFlashType.Location).SendRepeated(25, 5); });
        }

        private void StartLightupPlayers()
        {
            Terminators.MatchHostDevices.ForEach(
                x =>
                    _serverFlashAndAcknowledgementSenderCollection.Add(x.ZigbeeAddress,
                        ServerFlashType.Present));
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // Ties give several winners, e.g. kills of 5, 5 and 3 return the two teams with 5; Max
            // throws if there are no teams.
            var maxKills = Teams.Max(x => x.TeamKills);
            return Teams.Where(x => x.TeamKills == maxKills);
        }

        public override bool IsGameComplete()
        {
            // Always false, so the match is never ended by this check.
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _serverFlashAndAcknowledgementSenderCollection.Dispose();
        }
    }
}
