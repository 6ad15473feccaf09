/*
 * Runs a mode where the team found by the Other role shares one pooled health score, held in
 * Borgs. Hits and revives on that team replace the pool with the lowest player health. Heals call
 * IncrementScore while the pool is below its start. After each team change, every alive player's
 * health is set to the pool. Once the pool reaches zero, IsGameComplete has the page view model
 * record kills before it reports the end.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Windows.ViewModels.MatchEvents;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels
{
	public class MatchScoreBorgViewModel : MatchScoreViewModel
	{
		private readonly MatchStandardPageViewModel _standardPageViewModel;
		private readonly MatchTeamPlayers _matchTeamPlayers;
		private readonly MatchTeamViewModel _borgMatchTeamViewModel;

		public MatchScoreBorgViewModel(MatchStandardPageViewModel standardPageViewModel) : base(standardPageViewModel.GameModeType, standardPageViewModel.MatchType, standardPageViewModel.LeftSideTeamGroup, standardPageViewModel.RightSideTeamGroup)
		{
			_standardPageViewModel = standardPageViewModel;
			_borgMatchTeamViewModel = GetMatchTeamViewModelByRoleType(RoleType.Other);
			_borgMatchTeamViewModel.PropertyChanged += BorgTeamOnPropertyChanged;

			_matchTeamPlayers = new MatchTeamPlayers(_borgMatchTeamViewModel);

			// The pool is BorgHealthPerPlayer times the team's device count, so three devices give
			// three times the per-player value.
			Borgs = new ScoreIntViewModel(_borgMatchTeamViewModel, DamageUtility.BorgHealthPerPlayer*_borgMatchTeamViewModel.MatchHostDevices.Count);
		}

		public ScoreIntViewModel Borgs
		{
			get { return GetValue(() => Borgs); }
			set { SetValue(() => Borgs, value); }
		}

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			if (Borgs.Score <= 0)
				return new[] { GetMatchTeamViewModelByRoleType(RoleType.Military) };
			return new[] { _borgMatchTeamViewModel };
		}
		public override bool IsGameComplete()
		{
			// While any pool is left the match goes on; the steps below run only at zero or less,
			// so a true result also fires kill events on the page.
			if(Borgs.Score > 0)
				return false;

			ExecuteKilledIfNoKilledBorg();
			ForceKillDeadNotKilledBorg();
			return true;
		}
		private void ExecuteKilledIfNoKilledBorg()
		{
			if (!_matchTeamPlayers.HaveAnyKilledPlayers())
				_standardPageViewModel.ExecuteKilledWithLastShot();
		}
		private void ForceKillDeadNotKilledBorg()
		{
			_matchTeamPlayers.GetDeadNotKilledPlayers().ForEach(ExecuteForceKilled);
		}
		private void ExecuteForceKilled(MatchHostDeviceViewModel matchHostDeviceViewModel)
		{
			_standardPageViewModel.ExecuteMatchEvent(new MatchEventForcedKilled(_standardPageViewModel, matchHostDeviceViewModel), true);
		}
		private void BorgTeamOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var teamPropertyChanged = new MatchTeamViewModelPropertyChanged(e.PropertyName);
			// Hit and revive both set the pool to the weakest player's health, so the pool always
			// matches that player after either event.
			if (teamPropertyChanged.IsHit || teamPropertyChanged.IsRevived)
				Borgs.Score = _matchTeamPlayers.GetLowestPlayerHealth();

			if (teamPropertyChanged.IsHealed && Borgs.IsScoreLessThanStartingScore())
				Borgs.IncrementScore();

			// set the health of each alive borg player to the borg score
			_matchTeamPlayers.GetAlivePlayers().ForEach(x =>
			{
				// CurrentHealth is a short, so the int score is narrowed here.
				x.CurrentHealth = (short)Borgs.Score;
			});
		}
		public override void Reset()
		{
			base.Reset();
			Borgs.Reset();
		}


		private class MatchTeamViewModelPropertyChanged
		{
			public MatchTeamViewModelPropertyChanged(string propertyName)
			{
				IsHealed = propertyName == GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesHealed);
				IsHit = propertyName == GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesHit);
				IsRevived = propertyName == GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesRevived);
			}
			public bool IsHealed{ get; private set; }
			public bool IsHit { get; private set; }
			public bool IsRevived { get; private set; }
		}
	}
}
