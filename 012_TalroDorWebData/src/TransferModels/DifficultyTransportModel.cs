/*
 * Describes a gameplay difficulty tier for display, including its lock state, unlock-rank text,
 * reward text and rule changes. GetDefaults builds the four standard tiers for a player's rank.
 * Recruit is always enabled, and the others unlock at ranks 5, 10 and 20. For example, rank 7
 * enables Recruit and Veteran, while Elite and Legendary stay locked and show their unlock text.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
	public class DifficultyTransportModel
	{
		public DifficultyTransportModel(string id, string name, string description, bool isEnabled, string displayMinimalRank, string displayReward, IEnumerable<string> difficulties)
		{
			Difficulties = difficulties;
			DisplayReward = displayReward;
			Id = id;
			Name = name;
			Description = description;
			IsEnabled = isEnabled;
			DisplayMinimalRank = displayMinimalRank;
		}

		public string Description { get; private set; }

		public IEnumerable<string> Difficulties { get; private set; }

		public string DisplayMinimalRank { get; private set; }

		public string DisplayReward { get; private set; }

		public string Id { get; private set; }

		public bool IsEnabled { get; private set; }

		/// <summary>
		/// The minimal-rank text is shown only while the tier is locked.
		/// </summary>
		public bool IsMinimalRankVisible => IsEnabled == false;

		public string Name { get; private set; }

		/// <summary>
		/// A new array is built on each call. Ids are the enum member names. Recruit takes its name
		/// from DisplayResources, while the other tiers use the enum's display name.
		/// </summary>
		public static IEnumerable<DifficultyTransportModel> GetDefaults(int rank)
		{
			return new[]
			{
				new DifficultyTransportModel(DifficultyFlag.Recruit.ToString(), DisplayResources.Recruit, DisplayResources.RecruitDescription, true, string.Empty, "100% XP", new[] {"Normal Gameplay"}),
				new DifficultyTransportModel(DifficultyFlag.Veteran.ToString(), DifficultyFlag.Veteran.ToDisplayName(), DisplayResources.VeteranDescription, rank >= 5, string.Format(DisplayResources.UnlockRankDisplay, 5), "150% XP", new[] {"No Group"}),
				new DifficultyTransportModel(DifficultyFlag.Elite.ToString(), DifficultyFlag.Elite.ToDisplayName(), DisplayResources.EliteDescription, rank >= 10, string.Format(DisplayResources.UnlockRankDisplay, 10), "200% XP", new[] {"No Group", "1/2 Damage"}),
				new DifficultyTransportModel(DifficultyFlag.Legendary.ToString(), DifficultyFlag.Legendary.ToDisplayName(), DisplayResources.LegendaryDescription, rank >= 20, string.Format(DisplayResources.UnlockRankDisplay, 20), "250% XP", new[] {"No Group", "1/2 Damage", "1/2 Health"}),
			};
		}
	}
}
