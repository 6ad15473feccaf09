/*
 * Scores a match in which a device with the JudgeDredd role, taken from a separate hidden team
 * group, takes part but cannot win. The constructor finds that device, gives each left and right
 * team a score equal to its device count, and subscribes to property changes on the team devices.
 * When a device becomes permanently dead, its team's score drops to the number of its devices
 * still not permanently dead. The game ends when fewer than two teams, other than the judge's own,
 * still have such a device, and those teams are the winners.
 */
namespace TalroDor.Windows.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;

    using PelbeNo.Common.Enums;

	public class MatchScoreJudgeDreddViewModel : MatchScoreViewModel
	{
		public MatchScoreJudgeDreddViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup, MatchTeamGroupViewModel hiddenTeamGroup)
			: base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
		{
			// First throws if the hidden group has no JudgeDredd device, so a match of this type
			// cannot be built without one.
			JudgeDredd = hiddenTeamGroup.AllHostDevices.First(x => x.RoleType == RoleType.JudgeDredd);

			LeftScores = new ObservableCollection<ScoreIntViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x, x.MatchHostDevices.Count)));
			RightScores = new ObservableCollection<ScoreIntViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x, x.MatchHostDevices.Count)));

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
			// Union yields each score once, with the left scores first; the handler and Reset both
			// reach every team's score through this.
			get { return LeftScores.Union(RightScores); }
		}

		public MatchHostDeviceViewModel JudgeDredd
		{
			get { return GetValue(() => JudgeDredd); }
			set { SetValue(() => JudgeDredd, value); }
		}

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			// The judge's team is left out even if its devices are alive. For example, with teams
			// A, B and the judge's team, if only A has a device not permanently dead, A alone is
			// returned.
			return Teams.Where(x => x != JudgeDredd.Parent && x.MatchHostDevices.Any(hd => hd.IsPermanantlyDead == false));
		}

		public override bool IsGameComplete()
		{
			return Teams.Count(x => x != JudgeDredd.Parent && x.MatchHostDevices.Any(hd => hd.IsPermanantlyDead == false)) < 2;
		}

		private void HostDeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(c => c.IsPermanantlyDead))
			{
				var hostDevice = (MatchHostDeviceViewModel)sender;
				// Only the change to permanently dead is handled, so the score is recomputed from
				// the team's remaining devices rather than just decremented.
				if (hostDevice.IsPermanantlyDead)
					Scores.First(x => x.Team == hostDevice.Parent).Score = hostDevice.Parent.MatchHostDevices.Count(x => x.IsPermanantlyDead == false);
			}
		}

		public override void Reset()
		{
			base.Reset();

			// Scores are reset after the base reset.
			foreach (var score in Scores)
				score.Reset();
		}
	}
}
