/*
 * Scores last-man-standing matches by counting the players still alive. The constructor watches
 * every team host device and sets the count once, after which each IsDead change recounts it. The
 * game ends when at most one device is not dead, and this mode names no winning team.
 */
using TalroDor.Data;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Interactivity;
using TalroDor.Common;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Desktop.ViewModels.Shows;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreLastManStandingViewModel : MatchScoreViewModel
    {
        #region Construction

        public MatchScoreLastManStandingViewModel(GameModeType gameMode, MatchType matchType,
            MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            foreach (var hostDevice in TeamHostDevices)
            {
                hostDevice.PropertyChanged += HostDeviceOnPropertyChanged;
            }

            // Sets the count before any device changes, so the property holds a real value from
            // construction on.
            UpdateRemainingPlayers();
        }

        #endregion

        #region Properties

        public int RemainingPlayers
        {
            get { return GetValue(() => RemainingPlayers); }
            set { SetValue(() => RemainingPlayers, value); }
        }

        #endregion

        #region Methods

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // Always empty, so completion is reported without a winning team.
            return new List<MatchTeamViewModel>();
        }

        public override bool IsGameComplete()
        {
            // Uses IsDead, not IsPermanantlyDead, so a device that is dead for now counts as out;
            // four devices with three dead leaves one and ends the game.
            return TeamHostDevices.Count(x => !x.IsDead) <= 1;
        }

        private void HostDeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(c => c.IsDead))
            {
                UpdateRemainingPlayers();
            }
        }

        private void UpdateRemainingPlayers()
        {
            // Recounted over all devices rather than adjusted by one, so a device that stops being
            // dead raises the count again.
            RemainingPlayers = TeamHostDevices.Count(x => !x.IsDead);
        }

        #endregion
    }
}
