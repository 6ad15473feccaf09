/*
 * Tracks how many team devices are not dead in a free-for-all match. The constructor subscribes to
 * each device's property changes and sets the initial count, and every change to a device's IsDead
 * recounts. The game is complete when at most one device is left, and no winning team is ever
 * reported.
 */
namespace TalroDor.Windows.ViewModels
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

    using PelbeNo.Common.Enums;

	public class MatchScoreLastManStandingViewModel : MatchScoreViewModel
	{
		public MatchScoreLastManStandingViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
			: base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
		{
			foreach (var hostDevice in TeamHostDevices)
				hostDevice.PropertyChanged += HostDeviceOnPropertyChanged;

			// Sets the count once up front, since the handler runs only on later changes.
			UpdateRemainingPlayers();
		}

		public int RemainingPlayers
		{
			get { return GetValue(() => RemainingPlayers); }
			set { SetValue(() => RemainingPlayers, value); }
		}

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
		    // Always empty, whatever the state of the devices.
		    return new List<MatchTeamViewModel>();
		}

		public override bool IsGameComplete()
		{
			// Counts directly rather than reading RemainingPlayers, so the result does not rely on
			// the handler having run.
			return TeamHostDevices.Count(x => !x.IsDead) <= 1;
		}

		private void HostDeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(c => c.IsDead))
				UpdateRemainingPlayers();
		}

		private void UpdateRemainingPlayers()
		{
			RemainingPlayers = TeamHostDevices.Count(x => !x.IsDead);
		}
	}
}
