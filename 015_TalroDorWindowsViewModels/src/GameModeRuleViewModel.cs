/*
 * Builds a read-only tree of game mode rules in one of two ways: by recursively copying an
 * existing IGameModeRule tree, or by assembling flat stored GameModeRule records into a tree
 * through their parent ids. Children are always returned sorted by OrderIndex.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Windows.ViewModels;
using TalroDor.Data;

namespace TalroDor.Windows.ViewModels
{
    public class GameModeRuleViewModel : BaseViewModel<GameModeRuleViewModel>, IGameModeRule
    {
        private readonly List<GameModeRuleViewModel> _gameModeRuleViewModels;

        public GameModeRuleViewModel(IGameModeRule gameModeRule)
        {
            Rule = gameModeRule.Rule;
            OrderIndex = gameModeRule.OrderIndex;
            _gameModeRuleViewModels = new List<GameModeRuleViewModel>();
            // Each child is wrapped recursively, so the whole subtree is copied here and later
            // changes to the source's Rules are not reflected.
            foreach (var modeRule in gameModeRule.Rules.Select(modeRule => new GameModeRuleViewModel(modeRule)))
            {
                _gameModeRuleViewModels.Add(modeRule);
            }
        }

        /// <summary>
        /// Builds a stored rule with the rules of <paramref name="allRules"/> nested under it.
        /// </summary>
        public GameModeRuleViewModel(GameModeRule gameModeRule, IEnumerable<GameModeRule> allRules)
        {
            Rule = gameModeRule.Rule;
            OrderIndex = gameModeRule.OrderIndex;
            // Children are the records whose ParentGameModeRuleId equals this rule's Id, and
            // allRules is enumerated again for every node built.
            _gameModeRuleViewModels = allRules.Where(x => x.ParentGameModeRuleId == gameModeRule.Id).Select(x => new GameModeRuleViewModel(x, allRules)).ToList();
        }

        public string Rule { get; private set; }
        
        public int OrderIndex { get; private set; }

        public IEnumerable<IGameModeRule> Rules
        {
            // The sort runs on every read, and OrderBy is stable, so children with equal
            // OrderIndex keep their construction order.
            get { return _gameModeRuleViewModels.OrderBy(x => x.OrderIndex); }
        }
    }
}
