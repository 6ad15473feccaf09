/*
 * Scores a mode built around the team found by the Military role. The constructor subscribes to
 * every device of that team, so a change to IsPermanantlyDead raises a change notice for
 * RangersRemaining, which is counted afresh on each read instead of being stored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
	public class MatchScoreBlackHawkDownViewModel : MatchScoreViewModel
	{
		public MatchScoreBlackHawkDownViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup) : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
		{
			Rangers = GetMatchTeamViewModelByRoleType(RoleType.Military);
			foreach (MatchHostDeviceViewModel device in Rangers.MatchHostDevices)
				device.PropertyChanged += DeviceOnPropertyChanged;
		}
		public MatchTeamViewModel Rangers
		{
			get { return GetValue(() => Rangers); }
			set { SetValue(() => Rangers, value); }
		}

		public int RangersRemaining
		{
			// Counts devices not permanently dead; e.g. five devices with two permanently dead
			// gives 3.
			get { return Rangers.MatchHostDevices.Count(x => !x.IsPermanantlyDead); }
		}

		private void DeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(c => c.IsPermanantlyDead))
				OnPropertyChanged(() => RangersRemaining);
		}

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			yield return GetMatchTeamViewModelByRoleType(RoleType.Other1);
		}
		public override bool IsGameComplete()
		{
			// Only devices with no respawns are checked; if none exist, All on the empty set
			// returns true and the game counts as complete.
			return TeamHostDevices.Where(h => h.MaxRespawns == 0).All(h => h.IsDead);
		}
	}
}
