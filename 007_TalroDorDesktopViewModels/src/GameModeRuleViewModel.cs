/*
 * Builds a tree of localized game mode rules. Each node looks up the rule's resource text and
 * falls back to the raw rule string when the lookup gives null or empty. It then recursively
 * creates its children from the group whose key matches its Id.
 */
using TalroDor.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class GameModeRuleViewModel : BaseViewModel<GameModeRuleViewModel>
    {
        public GameModeRuleViewModel(GameModeRule model, int level, IEnumerable<IGrouping<Guid?, GameModeRule>> childRules)
        {
            var rule = DynamicResourceManager.GetString(model.Rule);
            Rule = !string.IsNullOrEmpty(rule) ? rule : model.Rule;
            Level = level;
            // The whole grouping is passed down at each level, so a root at level 0 gets children
            // at level 1, their children at level 2, and so on.
            var children = childRules.FirstOrDefault(x => x.Key == model.Id);
            if (children != null)
                ChildRules = children.Select(x => new GameModeRuleViewModel(x, Level + 1, childRules)).ToList();
        }


        public string Rule
        {
            get { return GetValue(c => c.Rule); }
            set { SetValue(c => c.Rule, value); }
        }

        public List<GameModeRuleViewModel> ChildRules
        {
            get { return GetValue(c => c.ChildRules); }
            set { SetValue(c => c.ChildRules, value); }
        }

        public int Level
        {
            get { return GetValue(c => c.Level); }
            set { SetValue(c => c.Level, value); }
        }
    }
}
