using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class GameModeRuleViewModel : BaseViewModel<GameModeRuleViewModel>, IGameModeRule
    {
        private readonly List<GameModeRuleViewModel> _gameModeRuleViewModels;

        /// <summary>
        /// Copies the rule tree recursively, so a rule with N nested levels builds N levels of view
        /// models; a null Rules collection anywhere in the tree throws.
        /// </summary>
        public GameModeRuleViewModel(IGameModeRule gameModeRule)
        {
            Rule = gameModeRule.Rule;
            OrderIndex = gameModeRule.OrderIndex;
            _gameModeRuleViewModels = new List<GameModeRuleViewModel>();
            foreach (var modeRule in gameModeRule.Rules.Select(modeRule => new GameModeRuleViewModel(modeRule)))
            {
                _gameModeRuleViewModels.Add(modeRule);
            }
        }

        public string Rule { get; private set; }
        
        public int OrderIndex { get; private set; }

        public IEnumerable<IGameModeRule> Rules
        {
            // Sorted on every read rather than at construction; rules with equal OrderIndex keep
            // their insertion order because OrderBy is stable.
            get { return _gameModeRuleViewModels.OrderBy(x => x.OrderIndex); }
        }
    }
}
