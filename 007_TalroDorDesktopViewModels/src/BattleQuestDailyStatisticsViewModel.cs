/*
 * Holds a reference to the parent play page and five daily battle statistics, each read and
 * written through the base class's expression-keyed GetValue and SetValue.
 */
namespace TalroDor.Desktop.ViewModels
{
	public class BattleQuestDailyStatisticsViewModel : BattleQuestBaseSubPageViewModel<BattleQuestDailyStatisticsViewModel>
	{
		/// <summary>
		/// Set once in the constructor to the play page that owns this sub-page.
		/// </summary>
		public readonly BattleQuestPlayPageViewModel Parent;

		public BattleQuestDailyStatisticsViewModel(BattleQuestPlayPageViewModel parent)
		{
			Parent = parent;
		}

		public int MatchesPlayed
		{
			get => GetValue(c => c.MatchesPlayed);
			set => SetValue(c => c.MatchesPlayed, value);
		}

		public double MinutesPlayed
		{
			get => GetValue(c => c.MinutesPlayed);
			set => SetValue(c => c.MinutesPlayed, value);
		}

		public int PlayersPlayed
		{
			get => GetValue(c => c.PlayersPlayed);
			set => SetValue(c => c.PlayersPlayed, value);
		}

		/// <summary>
		/// Stored as given; nothing here derives it from PlayersPlayed or MatchesPlayed.
		/// </summary>
		public double AveragePlayersPerGame
		{
			get => GetValue(c => c.AveragePlayersPerGame);
			set => SetValue(c => c.AveragePlayersPerGame, value);
		}

		public int TotalPlayersLastGame
		{
			get => GetValue(c => c.TotalPlayersLastGame);
			set => SetValue(c => c.TotalPlayersLastGame, value);
		}
	}
}
