/*
 * Scores a match built around one device with the Juggernaut role: the game ends only when that
 * device is permanently dead, and the winners depend on whether it is.
 */
namespace TalroDor.Windows.ViewModels
{
	using System.Collections.Generic;
	using System.Linq;

	using PelbeNo.Common.Enums;

	public class MatchScoreJuggernautViewModel : MatchScoreViewModel
	{
		public MatchScoreJuggernautViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
			: base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
		{
			// First throws if no team device has the Juggernaut role.
			Juggernaut = TeamHostDevices.First(x => x.RoleType == RoleType.Juggernaut);
		}

		public MatchHostDeviceViewModel Juggernaut
		{
			get { return GetValue(() => Juggernaut); }
			set { SetValue(() => Juggernaut, value); }
		}

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			// Once the Juggernaut is out, every other team wins; while it survives, only its own
			// team does.
			if (Juggernaut.IsPermanantlyDead)
                return Teams.Where(x => x != Juggernaut.Parent);
			
			return new[] {Juggernaut.Parent};
		}

		public override bool IsGameComplete()
		{
			return Juggernaut.IsPermanantlyDead;
		}
	}
}
