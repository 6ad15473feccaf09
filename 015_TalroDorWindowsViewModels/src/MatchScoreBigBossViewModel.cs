namespace TalroDor.Windows.ViewModels
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

	using PelbeNo.Common.Enums;

	/// <summary>
	/// Boss hunt: the boss team wins while one of its bosses is not permanently dead; once all are,
	/// every other team wins and the game is over.
	/// </summary>
	public class MatchScoreBigBossViewModel : MatchScoreViewModel
	{
		public MatchScoreBigBossViewModel(MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
			: base(GameModeType.BigBoss, matchType, leftSideTeamGroup, rightSideTeamGroup)
		{
			Bosses = TeamHostDevices.Where(x => x.RoleType == RoleType.Boss1).ToList();
			foreach (var boss in Bosses)
				boss.PropertyChanged += BossOnPropertyChanged;
		}

		public IList<MatchHostDeviceViewModel> Bosses { get; }

		public int BossesRemaining => Bosses.Count(x => !x.IsPermanantlyDead);

		private void BossOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(MatchHostDeviceViewModel.IsPermanantlyDead))
				OnPropertyChanged(() => BossesRemaining);
		}

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			var bossTeams = Bosses.Select(x => x.Parent).Distinct().ToList();
			return BossesRemaining > 0 ? bossTeams : Teams.Except(bossTeams);
		}

		public override bool IsGameComplete() => BossesRemaining < 1;
	}
}
