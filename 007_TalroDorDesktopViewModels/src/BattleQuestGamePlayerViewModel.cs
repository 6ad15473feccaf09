/*
 * Holds one player inside a game: a name, a checkbox, and a team and role chosen from the options
 * reached through Parent.Parent.Parent. At construction the team and role lists are filled on the
 * UI thread, and the current id is moved to the first option when it matches none. The role
 * command steps forward through role ids and copies the result to the other checked players in the
 * same game. The name command asks a generator for a name, given the names already used in the
 * game.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestGamePlayerViewModel : BaseViewModel<BattleQuestGamePlayerViewModel>
    {
        public BattleQuestGamePlayerViewModel(BattleQuestGameViewModel parent)
        {
            AvailableTeams = new ObservableCollection<BattleQuestGameTeamViewModel>();
            AvailableRoles = new ObservableCollection<BattleQuestRoleViewModel>();

            IncrementRoleCommand = new RelayCommand(p => IncrementRole());
            RandomizeNameCommand = new RelayCommand(p => RandomizeName());

            // Parent must be set before the loaders run, because both read
            // Parent.Parent.Parent.Options.
            Parent = parent;
            LoadAvailableTeams();
            LoadAvailableRoles();
        }

        public BattleQuestGameViewModel Parent { get; set; }

        public string Name
        {
            get { return GetValue<string>(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public bool IsSelected
        {
            get { return GetValue<bool>(c => c.IsSelected); }
            set { SetValue(c => c.IsSelected, value); }
        }

        public int TeamId
        {
            get { return GetValue<int>(c => c.TeamId); }
            // Changing TeamId also raises a change for Color, which is derived from it.
            set { SetValue(c => c.TeamId, value, c => c.Color); }
        }

        /// <summary>
        /// Throws if no team has the current TeamId.
        /// </summary>
        public TeamColor Color => AvailableTeams.First(x => x.Id == TeamId).Color;

        public ObservableCollection<BattleQuestGameTeamViewModel> AvailableTeams
        {
            get { return GetValue<ObservableCollection<BattleQuestGameTeamViewModel>>(c => c.AvailableTeams); }
            set { SetValue(c => c.AvailableTeams, value); }
        }

        public ObservableCollection<BattleQuestRoleViewModel> AvailableRoles
        {
            get { return GetValue<ObservableCollection<BattleQuestRoleViewModel>>(c => c.AvailableRoles); }
            set { SetValue(c => c.AvailableRoles, value); }
        }

        public int RoleId
        {
            get { return GetValue<int>(c => c.RoleId); }
            set { SetValue(c => c.RoleId, value, c => c.RoleIdDisplay); }
        }

        /// <summary>
        /// Null when no role has the current RoleId.
        /// </summary>
        public BattleQuestRoleViewModel Role => AvailableRoles.FirstOrDefault(x => x.Id == RoleId);

        /// <summary>
        /// One-based for display, so RoleId 0 shows as 1.
        /// </summary>
        public int RoleIdDisplay => RoleId + 1;

        public ICommand IncrementRoleCommand
        {
            get { return GetValue<ICommand>(c => c.IncrementRoleCommand); }
            set { SetValue(c => c.IncrementRoleCommand, value); }
        }

        public ICommand RandomizeNameCommand
        {
            get { return GetValue<ICommand>(c => c.RandomizeNameCommand); }
            set { SetValue(c => c.RandomizeNameCommand, value); }
        }

        private void LoadAvailableTeams()
        {
            UiThread.Invoke(() =>
            {
                var options = Parent.Parent.Parent.Options;
                AvailableTeams.ClearAndAddRangeOnUi(options.Teams);
                // A TeamId that matches no team (0 on a new player, unless a team uses 0) falls
                // back to the first team, and First throws if there are no teams. Otherwise a
                // change is raised so bindings refresh against the new list.
                if (AvailableTeams.All(x => x.Id != TeamId))
                    TeamId = AvailableTeams.First().Id;
                else
                    OnPropertyChanged(c => c.TeamId);
            });
        }

        private void LoadAvailableRoles()
        {
            UiThread.Invoke(() =>
            {
                var options = Parent.Parent.Parent.Options;
                AvailableRoles.ClearAndAddRangeOnUi(options.Roles);
                // Same fallback and refresh as for teams, applied to roles.
                if (AvailableRoles.All(x => x.Id != RoleId))
                    RoleId = AvailableRoles.First().Id;
                else
                    OnPropertyChanged(c => c.RoleId);
            });
        }

        private void IncrementRole()
        {
            // Wraps around: with role ids 0, 1 and 2 and RoleId 2, id 3 is absent, so the id of
            // the first role in the list is used.
            var newRoleId = RoleId + 1;
            RoleId = AvailableRoles.Any(x => x.Id == newRoleId)
                ? newRoleId
                : AvailableRoles.First().Id;

            // When this player is checked, every other checked player gets the same role. Their
            // RoleId is set directly and their IncrementRole is not run, so the copy does not
            // repeat.
            if (IsSelected)
                Parent.Players
                    .Where(x => x.IsSelected && x != this)
                    .ForEach(x => x.RoleId = RoleId);
        }

        private void RandomizeName()
        {
            // The list passed in holds the names of every player in the game, this one included.
            Name = PlayerNameGenerator.GetName(Parent.Players
                    .Select(x => x.Name)
                    .ToList())
;
        }
    }
}
