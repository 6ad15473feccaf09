/*
 * Keeps the session list, the teams and the unassigned reservations in step for one chosen
 * session, with _details holding the server copy that each save rewrites. PageLoaded starts device
 * syncing and reloads sessions. SelectSession fills _details, Teams and UnassignedReservations.
 * After that, team moves and sync changes call SaveSessionDetails, which does nothing until a
 * session has loaded. AllReservations is both what EquipmentSync pairs with devices and what gets
 * posted, so each move takes a reservation out of one place before adding it to the other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Services;
using TalroDor.Data.Transports;
using TalroDor.Desktop.ViewModels.Extensions;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Puts a session's players into teams and pairs each reservation with a device before play.
    /// The day's sessions come from the venue web API; a chosen session's teams and unassigned
    /// reservations are shown, selected reservations move into a team, a removed team gives its
    /// players back, and every change is posted back with the session details. Pairing runs
    /// through EquipmentSyncViewModel over the facility's armory devices.
    /// </summary>
    public class EquipmentAssignmentPageViewModel : IcePageViewModel<EquipmentAssignmentPageViewModel>
    {
        /// <summary>
        /// Resolved from the container when the view model is built; it supplies the facility's
        /// armory devices for pairing.
        /// </summary>
        private readonly IArmoryService _armoryService = Container.GetObject<IArmoryService>();
        /// <summary>
        /// Server copy of the selected session. It is null until a session loads. Its team list is
        /// trimmed on team delete and its reservation list is rebuilt on every save.
        /// </summary>
        private FacilitySessionDetailTransportModel _details;

        public EquipmentAssignmentPageViewModel(ICommand changePageByTypeCommand) : base(DisplayResources.EquipmentAssignment, IcePageType.EquipmentAssignmentPage)
        {
            ChangePageByTypeCommand = changePageByTypeCommand;
            Sessions = new ConcurrentObservableCollection<FacilitySessionViewModel>();
            Teams = new ObservableCollection<EquipmentAssignmentTeamViewModel>();
            UnassignedReservations = new ObservableCollection<EquipmentAssignmentReservationViewModel>();
            // Local midnight today; LoadSessions builds its query window from this date.
            SessionDate = DateTime.Now.Date;

            // The reservations are passed as a delegate, so the sync view model always reads the
            // current teams and unassigned list rather than a snapshot taken here.
            EquipmentSync = new EquipmentSyncViewModel(() => AllReservations, GetReservationDevices);
            // Any device change the sync makes to a reservation is posted at once.
            EquipmentSync.SyncDataModified += (sender, args) => SaveSessionDetails();

            RefreshCommand = new RelayCommand(async p => await LoadSessions());
            SelectSessionCommand = new RelayCommand(async p => await SelectSession((FacilitySessionViewModel)p), p => p is FacilitySessionViewModel);
            DeleteTeamCommand = new RelayCommand(p => DeleteTeam((EquipmentAssignmentTeamViewModel)p), p => p is EquipmentAssignmentTeamViewModel);
            // Enabled only for a team argument while at least one unassigned reservation is
            // ticked.
            AddSelectedReservationsToTeamCommand = new RelayCommand(p => AddSelectedReservationsToTeam((EquipmentAssignmentTeamViewModel)p),
                p => p is EquipmentAssignmentTeamViewModel && UnassignedReservations.Any(x => x.IsSelected));
        }

        #region Properties

        public ConcurrentObservableCollection<FacilitySessionViewModel> Sessions { get => GetValue(c => c.Sessions); set => SetValue(c => c.Sessions, value); }

        public FacilitySessionViewModel SelectedSession { get => GetValue(c => c.SelectedSession); set => SetValue(c => c.SelectedSession, value); }

        public DateTime SessionDate { get => GetValue(c => c.SessionDate); set => SetValue(c => c.SessionDate, value); }

        public ObservableCollection<EquipmentAssignmentTeamViewModel> Teams { get => GetValue(c => c.Teams); set => SetValue(c => c.Teams, value); }

        public ObservableCollection<EquipmentAssignmentReservationViewModel> UnassignedReservations { get => GetValue(c => c.UnassignedReservations); set => SetValue(c => c.UnassignedReservations, value); }

        public EquipmentSyncViewModel EquipmentSync { get; }

        public ICommand ChangePageByTypeCommand { get => GetValue(c => c.ChangePageByTypeCommand); set => SetValue(c => c.ChangePageByTypeCommand, value); }

        public bool IsLoading { get => GetValue(c => c.IsLoading); set => SetValue(c => c.IsLoading, value); }

        public ICommand RefreshCommand { get; }

        public ICommand SelectSessionCommand { get; }

        public ICommand DeleteTeamCommand { get; }

        public ICommand AddSelectedReservationsToTeamCommand { get; }

        /// <summary>
        /// Team reservations first, then unassigned ones, evaluated afresh on each enumeration.
        /// </summary>
        private IEnumerable<EquipmentAssignmentReservationViewModel> AllReservations => Teams.SelectMany(x => x.Reservations).Concat(UnassignedReservations);

        #endregion

        public override void PageLoaded()
        {
            base.PageLoaded();
            // Host devices are loaded before syncing starts, and sessions are fetched last; the
            // refresh is async, so Execute returns before the list arrives.
            EquipmentSync.LoadHostDevices();
            EquipmentSync.StartSyncing();
            RefreshCommand.Execute(null);
        }

        public override void PageUnloaded()
        {
            // Syncing stops before the base unload runs.
            EquipmentSync.StopSyncing();
            base.PageUnloaded();
        }

        /// <summary>
        /// The ranked sessions of the chosen day, up to 3 a.m. the next morning, as the play page
        /// lists them.
        /// </summary>
        private async Task LoadSessions()
        {
            // The query window is in UTC: SessionDate's local midnight is converted by the
            // extension, and the end lies 27 hours after that start.
            var startDateTime = SessionDate.Date.ConvertTimeToUtcIgnoreDst(TimeZoneInfo.Local);
            var sessions = await WebApiService.GetFacilitySessions(SessionMode.Unknown, startDateTime, startDateTime.AddHours(27));
            // Sorted by start time, then swapped into the list on the UI thread.
            await Sessions.ClearAndAddRangeOnUi(sessions.OrderBy(s => s.SessionDateTime).Select(s => new FacilitySessionViewModel(s)));
        }

        private async Task SelectSession(FacilitySessionViewModel session)
        {
            // Only the clicked session stays marked as selected.
            Sessions.ForEach(x => x.IsSelected = x == session);
            SelectedSession = session;
            IsLoading = true;
            try
            {
                _details = await WebApiService.GetFacilitySessionDetails(session.FacilitySessionId, session.DateTimeUtc, session.SessionMode);
                // Each team is handed the sync commands and this page's delete and add commands,
                // so the buttons shown on a team act on that team.
                var teams = _details.GetTeams(false, EquipmentSync.ClearDeviceSyncCommand, DeleteTeamCommand, AddSelectedReservationsToTeamCommand,
                    EquipmentSync.StartManualSyncForDeviceCommand, EquipmentSync.StartAssignTeamDevicesCommand, null);
                await Teams.ClearAndAddRangeOnUi(teams);
                await UnassignedReservations.ClearAndAddRangeOnUi(_details.GetUnassignedReservations(false));
            }
            finally
            {
                // Cleared in finally so a failed fetch does not leave the page showing as busy;
                // the exception still reaches the command.
                IsLoading = false;
            }
        }

        private void AddSelectedReservationsToTeam(EquipmentAssignmentTeamViewModel team)
        {
            // ToList takes a snapshot, because removing items from UnassignedReservations while
            // enumerating the live query would throw.
            foreach (var reservation in UnassignedReservations.Where(x => x.IsSelected).ToList())
            {
                UnassignedReservations.Remove(reservation);
                // Unticked so the reservation is not picked up by a later move.
                reservation.IsSelected = false;
                reservation.FacilitySessionTeamId = team.FacilitySessionTeamId;
                reservation.Team = team;
                team.Reservations.Add(reservation);
            }

            // A single post covers every reservation moved in this call.
            SaveSessionDetails();
        }

        /// <summary>
        /// The team's players go back to the unassigned list, without their devices.
        /// </summary>
        private void DeleteTeam(EquipmentAssignmentTeamViewModel team)
        {
            // Devices are released while the team still lists its reservations.
            team.ClearAssignedDevices(EquipmentSync.AllHostDevices);
            // Snapshot for the same reason as in AddSelectedReservationsToTeam: the loop removes
            // from the collection it walks.
            foreach (var reservation in team.Reservations.ToList())
            {
                team.Reservations.Remove(reservation);
                reservation.ClearSync();
                UnassignedReservations.Add(reservation);
            }

            Teams.Remove(team);
            // Also removed from the server copy; otherwise the next save would post the team
            // again. _details can still be null here if no session has loaded.
            _details?.Teams.RemoveAll(x => x.FacilitySessionTeamId == team.FacilitySessionTeamId);
            SaveSessionDetails();
        }

        /// <summary>
        /// async void: callers, including the sync event handler, do not wait for the post, and no
        /// exception from it is caught here.
        /// </summary>
        private async void SaveSessionDetails()
        {
            if (_details == null) return;

            _details.Reservations.Clear();
            // The reservation list is rebuilt in full from every reservation on the page, so team
            // moves and device pairings go out together; the teams themselves are not rebuilt
            // here.
            _details.Reservations.AddRange(AllReservations.Select(x => x.ToFacilitySessionReservationTransportModel()));
            await WebApiService.PostFacilitySessionDetails(_details);
        }

        private Task<IEnumerable<ReservationDeviceViewModel>> GetReservationDevices()
        {
            // Only devices that belong to a group are offered. The list is built synchronously and
            // wrapped in a completed task to fit the delegate EquipmentSync takes.
            return Task.FromResult(_armoryService.GetArmoryDevices(GetFacilityId())
                .Where(x => x.ArmoryDeviceGroup != null)
                .Select(x => new ReservationDeviceViewModel(new ReservationDevice(x, x.ArmoryDeviceGroup), false))
                .ToList()
                .AsEnumerable());
        }
    }
}
