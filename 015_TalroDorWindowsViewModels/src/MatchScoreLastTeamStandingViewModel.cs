/*
 * Scores a match that ends when fewer than two teams still have a device that is not permanently
 * dead. Each left and right team starts with a score equal to its device count, and the handler
 * lowers it to the team's remaining devices when one of them becomes permanently dead. Winners are
 * chosen by game mode: survivors in KamikazeClassic, the Thug team in ThugRunClassic, and
 * otherwise a team only when it is the sole one with a device not dead. Reset restores the base
 * state and then every score.
 */
namespace TalroDor.Windows.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;

    using PelbeNo.Common.Enums;

	public class MatchScoreLastTeamStandingViewModel : MatchScoreViewModel
	{
		public MatchScoreLastTeamStandingViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
			: base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
		{
			LeftScores = new ObservableCollection<ScoreIntViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x, x.MatchHostDevices.Count)));
			RightScores = new ObservableCollection<ScoreIntViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x, x.MatchHostDevices.Count)));

		    // Manual win selection is turned on only for the ThugRun mode.
		    AllowManualWinSelection = GameMode == GameModeType.ThugRun;

			foreach (var hostDevice in TeamHostDevices)
				hostDevice.PropertyChanged += HostDeviceOnPropertyChanged;
		}

		public ObservableCollection<ScoreIntViewModel> LeftScores
		{
			get { return GetValue(() => LeftScores); }
			set { SetValue(() => LeftScores, value); }
		}
		
		public ObservableCollection<ScoreIntViewModel> RightScores
		{
			get { return GetValue(() => RightScores); }
			set { SetValue(() => RightScores, value); }
		}

		public IEnumerable<ScoreIntViewModel> Scores
		{
			get { return LeftScores.Union(RightScores); }
		}

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			switch (GameMode)
			{
				case GameModeType.KamikazeClassic:
                    // Every team with a device not permanently dead wins, so more than one team
                    // may be returned.
                    return Teams.Where(x => x.MatchHostDevices.Any(hd => hd.IsPermanantlyDead == false)).ToList();

				case GameModeType.ThugRunClassic:
					// In this mode, the thugs (team with the "Thug" hostdevice), always win, unless they are dead
					var thugTeam = Teams.First(x => x.MatchHostDevices.Any(hd => hd.RoleType == RoleType.Thug));

					if (thugTeam.MatchHostDevices.Any(x => x.IsPermanantlyDead == false))
					{
						return new[] {thugTeam};
					}
					
                    return Teams.Where(x => x != thugTeam);

				default:
					// This branch checks IsDead rather than IsPermanantlyDead, unlike the other
					// branches and IsGameComplete.
					var survivedTeams = Teams.Where(x => x.MatchHostDevices.Any(hd => hd.IsDead == false)).ToList();

					// Zero or several surviving teams give no winner. For example, two teams each
					// with one device not dead return an empty list, and one such team returns
					// just that team.
					if (survivedTeams.Count != 1)
					{
					    return new List<MatchTeamViewModel>();
					}
					
                    return survivedTeams;
			}
		}

		public override bool IsGameComplete()
		{
			// Counts teams with at least one device not permanently dead; for example, with three
			// teams of which two are wiped out, the count is 1 and the game is complete.
			return Teams.Count(x => x.MatchHostDevices.Any(hd => hd.IsPermanantlyDead == false)) < 2;
		}

		private void HostDeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(c => c.IsPermanantlyDead))
			{
				var hostDevice = (MatchHostDeviceViewModel)sender;
				// Only the change to permanently dead is handled, and the score is recomputed from
				// all of the team's devices, so it falls by one for each device lost.
				if (hostDevice.IsPermanantlyDead)
					Scores.First(x => x.Team == hostDevice.Parent).Score = hostDevice.Parent.MatchHostDevices.Count(x => x.IsPermanantlyDead == false);
			}
		}

		public override void Reset()
		{
			base.Reset();

			foreach (var score in Scores)
				score.Reset();
		}
	}
}
