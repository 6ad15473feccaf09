/*
 * Holds one rule line of a game mode, with an optional parent rule and an OrderIndex. Child rules
 * gathered through Add live in a private list and are read back through Rules, sorted by
 * OrderIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using TalroDor.Web.Common.Attributes;

namespace TalroDor.Data
{
	public class GameModeRule
	{
		private readonly List<GameModeRule> _rules;

		public GameModeRule()
		{
			_rules = new List<GameModeRule>();
		}

		#region Public Properties 
		[Key]
		public Guid Id { get; set; }

		[ForeignKey(nameof(GameMode))]
		public Guid GameModeId { get; set; }

		public virtual GameMode GameMode { get; set; }

		[ForeignKey(nameof(ParentGameModeRule))]
		public Guid? ParentGameModeRuleId { get; set; }

		public virtual GameModeRule ParentGameModeRule { get; set; }

		[RequiredLocalized]
		public string Rule { get; set; }
		public int OrderIndex { get; set; }
		public IEnumerable<GameModeRule> Rules => _rules.OrderBy(x => x.OrderIndex);
		#endregion

		/// <summary>
		/// Duplicates are found by default equality, which is reference equality here because
		/// Equals isn't overridden, so a second object with the same Id is still added.
		/// </summary>
		public void Add(GameModeRule gameModeRule)
		{
			if (_rules.Contains(gameModeRule))
				return;
			_rules.Add(gameModeRule);
		}
	}
}
