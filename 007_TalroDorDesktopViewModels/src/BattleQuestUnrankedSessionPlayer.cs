/*
 * Holds one player's name, optional group name and a selection flag, with changes raised through
 * the base view model's property notifications.
 */
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestUnrankedSessionPlayer : BaseViewModel<BattleQuestUnrankedSessionPlayer>
    {
        public BattleQuestUnrankedSessionPlayer()
        {
            // New players start selected, which matches the session's initial all-selected state.
            IsSelected = true;
        }

        public bool IsSelected { get => GetValue<bool>(c => c.IsSelected); set => SetValue(c => c.IsSelected, value); }

        public string Name { get => GetValue<string>(c => c.Name); set => SetValue(c => c.Name, value); }

        public string Group { get => GetValue<string>(c => c.Group); set => SetValue(c => c.Group, value); }
    }
}
