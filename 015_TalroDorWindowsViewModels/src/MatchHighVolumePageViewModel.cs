using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The high-volume match the high-volume setup page opens; written only as far as the shell
    /// and MatchHighVolumeVirtualViewModel read it: navigation stays hidden until IsComplete, and
    /// each virtual match takes its sync and delete commands and the arena's equipment from here.
    /// </summary>
    public class MatchHighVolumePageViewModel : CombatPageViewModel<MatchHighVolumePageViewModel>
    {
        public MatchHighVolumePageViewModel(MatchSetupPageViewModel setupPage)
            : base(DisplayResources.Apocalypse, DisplayResources.Matches, setupPage.FeatureComponentId)
        {
            // Every device of the game mode's teams; spectator teams' devices are non-play equipment.
            Equipment = new ObservableCollection<HighVolumeEquipmentViewModel>(setupPage.SelectedGameMode.Teams.SelectMany(t =>
                t.TeamHostDevices.Select(h => new HighVolumeEquipmentViewModel(h, h, t.DisplayType == GameModeTeamDisplayType.Spectator, t.Color))));
            Matches = new ObservableCollection<MatchHighVolumeVirtualViewModel>();

            StartPlayersSyncCommand = new RelayCommand(p => StartPlayersSync((MatchHighVolumeVirtualViewModel)p),
                p => p is MatchHighVolumeVirtualViewModel m && !m.IsSyncingPlayers && !m.IsLiveMatch);
            StopPlayersSyncCommand = new RelayCommand(p => ((MatchHighVolumeVirtualViewModel)p).IsSyncingPlayers = false,
                p => p is MatchHighVolumeVirtualViewModel m && m.IsSyncingPlayers);
            DeleteMatchCommand = new RelayCommand(p => DeleteMatch((MatchHighVolumeVirtualViewModel)p), p => p is MatchHighVolumeVirtualViewModel m && !m.IsLiveMatch);
            ClearReservationSyncCommand = new RelayCommand(p => ClearReservationSync((MatchHostDeviceViewModel)p));

            Matches.Add(new MatchHighVolumeVirtualViewModel(setupPage, this));
        }

        public bool IsComplete
        {
            get { return GetValue(c => c.IsComplete); }
            set { SetValue(c => c.IsComplete, value); }
        }

        public ObservableCollection<HighVolumeEquipmentViewModel> Equipment { get; }

        public ObservableCollection<MatchHighVolumeVirtualViewModel> Matches { get; }

        public ICommand StartPlayersSyncCommand { get; }

        public ICommand StopPlayersSyncCommand { get; }

        public ICommand DeleteMatchCommand { get; }

        public ICommand ClearReservationSyncCommand { get; }

        private void StartPlayersSync(MatchHighVolumeVirtualViewModel match)
        {
            // Only one match syncs players at a time.
            foreach (var other in Matches.Where(m => m.IsSyncingPlayers))
            {
                other.IsSyncingPlayers = false;
            }

            match.IsSyncingPlayers = true;
        }

        /// <summary>
        /// Frees each player device of the match for reuse, then drops the match from the page
        /// (a delete also comes from the match's save timer thread).
        /// </summary>
        private void DeleteMatch(MatchHighVolumeVirtualViewModel match)
        {
            foreach (var device in match.PlayersTeam.MatchHostDevices)
            {
                ClearReservationSync(device);
            }

            Matches.RemoveOnUi(match);
        }

        private void ClearReservationSync(MatchHostDeviceViewModel hostDevice)
        {
            var equipment = Equipment.FirstOrDefault(x => x.ZigbeeAddress == hostDevice?.ZigbeeAddress);
            if (equipment == null)
                return;

            equipment.SyncedToPlayer = false;
            equipment.ForceConnectionStatus(DeviceConnectionStatus.NotInGame);
        }
    }
}
