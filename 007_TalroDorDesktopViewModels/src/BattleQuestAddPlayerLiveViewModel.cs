/*
 * Backs a dialog that adds one player to a match already in progress. OpenDialogCommand is enabled
 * only while the dialog is closed, the parent is not loading and more than the minimum time
 * remains; opening it picks a random name. ExecuteCommand adds the player to the parent's game,
 * wraps it in a match player on the selected team, may load it at once, and then closes the
 * dialog. The team and role choices come from the parent's match and game.
 */
namespace TalroDor.Desktop.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    using PelbeNo.Common.Enums;
    using PelbeNo.Windows.Commands;
    using PelbeNo.Windows.ViewModels;

    using TalroDor.Desktop.ViewModels.Helpers;

    public class BattleQuestAddPlayerLiveViewModel : BaseViewModel<BattleQuestAddPlayerLiveViewModel>
    {
        /// <summary>
        /// Players should not be added to a Live game with less than this amount of time remaining.
        /// </summary>
        private const int MinimumSecondsToAddPlayers = 5;

        public BattleQuestAddPlayerLiveViewModel(BattleQuestGameLoaderViewModel parent)
        {
            Parent = parent;

            // Enabled only while more than five seconds remain, so at exactly 5.0 seconds the
            // dialog can no longer be opened.
            OpenDialogCommand = 
                new RelayCommand(
                    x => OpenDialog(), p => (!IsOpen) && (!Parent.IsLoading) && (Parent.Match.MatchTimer.RemainingTimeSpan.TotalSeconds > MinimumSecondsToAddPlayers));
            CloseCommand = new RelayCommand(x => Cancel(), p => IsOpen);
            ExecuteCommand = new RelayCommand(x => Execute(), p => IsOpen);
            RandomizeNameCommand = new RelayCommand(x => RandomizeName());
            IncrementRoleCommand = new RelayCommand(x => IncrementRole());

            AvailableRoles = Parent.Game.AvailableRoles;
            AvailableTeams = Parent.Match.Teams;
            // The constructor needs at least one team, because First throws on an empty
            // collection; the first team starts selected.
            SelectedTeam = AvailableTeams.First();
            AutoAssignAndLoad = true;
        }

        public BattleQuestGameLoaderViewModel Parent { get; private set; }

        public ICommand OpenDialogCommand
        {
            get { return GetValue<ICommand>(c => OpenDialogCommand); }
            set { SetValue(c => OpenDialogCommand, value); }
        }

        public ICommand CloseCommand
        {
            get { return GetValue<ICommand>(c => CloseCommand); }
            set { SetValue(c => CloseCommand, value); }
        }

        public ICommand ExecuteCommand
        {
            get { return GetValue<ICommand>(c => ExecuteCommand); }
            set { SetValue(c => ExecuteCommand, value); }
        }

        public ICommand RandomizeNameCommand
        {
            get { return GetValue<ICommand>(c => RandomizeNameCommand); }
            set { SetValue(c => RandomizeNameCommand, value); }
        }

        public ICommand IncrementRoleCommand
        {
            get { return GetValue<ICommand>(c => IncrementRoleCommand); }
            set { SetValue(c => IncrementRoleCommand, value); }
        }

        public bool IsOpen
        {
            get { return GetValue<bool>(c => IsOpen); }
            set { SetValue(c => IsOpen, value); }
        }

        public BattleQuestMatchTeamViewModel SelectedTeam
        {
            get { return GetValue<BattleQuestMatchTeamViewModel>(c => SelectedTeam); }
            set { SetValue(c => SelectedTeam, value); }
        }

        public int RoleId
        {
            get { return GetValue<int>(c => RoleId); }
            // Setting RoleId also raises a change for RoleIdDisplay, which is computed from it.
            set { SetValue(c => RoleId, value, c => RoleIdDisplay); }
        }

        public string RoleIdDisplay
        {
            // Shows the zero-based id as one-based: RoleId 0 displays "1".
            get { return (RoleId + 1).ToString(); }
        }

        public string PlayerName
        {
            get { return GetValue<string>(c => PlayerName); }
            set { SetValue(c => PlayerName, value); }
        }

        public ObservableCollection<BattleQuestMatchTeamViewModel> AvailableTeams
        {
            get { return GetValue<ObservableCollection<BattleQuestMatchTeamViewModel>>(c => AvailableTeams); }
            set { SetValue(c => AvailableTeams, value); }
        }

        public ObservableCollection<BattleQuestRoleViewModel> AvailableRoles
        {
            get { return GetValue<ObservableCollection<BattleQuestRoleViewModel>>(c => AvailableRoles); }
            set { SetValue(c => AvailableRoles, value); }
        }

        public bool AutoAssignAndLoad
        {
            get { return GetValue<bool>(c => AutoAssignAndLoad); }
            set { SetValue(c => AutoAssignAndLoad, value); }
        }

        private void OpenDialog()
        {
            // A fresh name is generated each time the dialog opens, so a name from a cancelled
            // attempt is not kept.
            RandomizeName();
            IsOpen = true;
        }

        private void Cancel()
        {
            IsOpen = false;
        }

        private void Execute()
        {
            // Loading and remaining time are checked again here because they may have changed
            // while the dialog was open; if the check fails, nothing is added and the dialog stays
            // open.
            if (Parent.IsLoading || Parent.Match.MatchTimer.RemainingTimeSpan < System.TimeSpan.FromSeconds(MinimumSecondsToAddPlayers))
            {
                return;
            }

            // Creates the player in the game first, then copies the dialog's name, role and team
            // onto it.
            var newGamePlayer = Parent.Game.AddPlayer(1).First();
            newGamePlayer.Name = PlayerName;
            newGamePlayer.RoleId = RoleId;
            newGamePlayer.TeamId = SelectedTeam.GameTeam.Id;
            // Gives the new player the next gun id after the highest one on the team, so guns 1, 2
            // and 4 give 5. This runs before the player joins the team, so its own id is not
            // counted.
            var gunId = (byte)(SelectedTeam.Players.Max(x => x.GunId) + 1);
            var matchPlayer = new BattleQuestMatchPlayerViewModel(newGamePlayer) { GunId = gunId };
            SelectedTeam.AddPlayer(matchPlayer);
            // A match in the NeedsLoad state has not been loaded yet, so the player is loaded only
            // into a match already past that state.
            if (AutoAssignAndLoad && Parent.Match.State != MatchStateV3.NeedsLoad)
            {
                Parent.LoadSinglePlayer(matchPlayer);
            }

            IsOpen = false;
        }

        private void RandomizeName()
        {
            // Passes the names already in the game to the generator.
            PlayerName = PlayerNameGenerator.GetName(Parent.Game.Players.Select(x => x.Name).ToList());
        }

        private void IncrementRole()
        {
            // Steps to the next role id and wraps to the first listed role's id when no role has
            // it. With roles 0, 1 and 2, RoleId 2 goes back to 0.
            var newRoleId = RoleId + 1;
            RoleId = AvailableRoles.Any(x => x.Id == newRoleId) ? newRoleId : AvailableRoles.First().Id;
        }
    }
}
