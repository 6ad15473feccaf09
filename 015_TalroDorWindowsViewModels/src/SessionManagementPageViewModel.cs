/*
 * Shows facility sessions fetched from the web API and the reservations of the selected session.
 * The user can delete a reservation, refresh both lists, or open the management calendar URL.
 * Loading starts in PageLoaded, and only for an authenticated user. Assigning SelectedSession
 * reloads the reservation list, so both a session reload and a selection change end up refreshing
 * reservations.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Services;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class SessionManagementPageViewModel : AuthenticatedPageViewModel<SessionManagementPageViewModel>
    {
        private readonly IProcessService _processService;
        private const string ManagementCalendarUrl = "http://barracks.example/Management/Management/Calendar";

        public SessionManagementPageViewModel() : base(DisplayResources.SessionManagement, DisplayResources.RankedGames, "SessionManagementPageViewModel")
        {
            _processService = Container.GetObject<IProcessService>();
            // Stays true until LoadSessions sets it from the loaded list.
            HasSessions = true;

            Sessions = new ObservableCollection<FacilitySessionViewModel>();
            Reservations = new ObservableCollection<FacilitySessionReservationViewModel>();
            // The parameter is cast with as, so anything other than a reservation view model
            // becomes null and DeleteReservation returns early.
            DeleteReservationCommand = new RelayCommand(p => DeleteReservation(p as FacilitySessionReservationViewModel));
            RefreshCommand = new RelayCommand(p => Refresh());
            CreateSessionsInBarracksCommand = new RelayCommand(CreateSessionInBarracks);
        }

        /// <summary>
        /// Cannot be read-only source for DataGrid otherwise GridLines render incorrectly.
        /// ObservableCollection since new data can be added to it.
        /// </summary>
        public ObservableCollection<FacilitySessionViewModel> Sessions { get => GetValue(c => c.Sessions); set => SetValue(c => c.Sessions, value); }

        public ObservableCollection<FacilitySessionReservationViewModel> Reservations { get => GetValue(c => c.Reservations); set => SetValue(c => c.Reservations, value); }

        /// <summary>
        /// The setter reloads reservations on every assignment; assigning null clears the list.
        /// </summary>
        public FacilitySessionViewModel SelectedSession { get => GetValue(c => c.SelectedSession); set { SetValue(c => c.SelectedSession, value); LoadReservations(); } }

        public ICommand DeleteReservationCommand { get => GetValue(c => c.DeleteReservationCommand); set => SetValue(c => c.DeleteReservationCommand, value); }

        public ICommand RefreshCommand { get => GetValue(c => c.RefreshCommand); set => SetValue(c => c.RefreshCommand, value); }

        public bool HasSessions { get => GetValue(c => c.HasSessions); set => SetValue(c => c.HasSessions, value); }

        public ICommand CreateSessionsInBarracksCommand { get => GetValue(c => c.CreateSessionsInBarracksCommand); set => SetValue(c => c.CreateSessionsInBarracksCommand, value); }

        public override void PageLoaded()
        {
            base.PageLoaded();

            // Without authentication no data is requested and both collections stay empty.
            if (!IsAuthenticated)
                return;

            LoadSessions();
        }

        private async void DeleteReservation(FacilitySessionReservationViewModel reservation)
        {
            if (reservation == null)
                return;

            // Remove locally
            if (await WebApiService.DeleteReservation(reservation.Id))
            {
                // Local state changes only after the server confirms the delete. The reservation
                // is removed and the matching session's AssignedSlotCount drops by one, e.g. 5 to
                // 4. If no loaded session matches, no session is changed.
                Reservations.Remove(reservation);

                var session = Sessions.FirstOrDefault(x => x.FacilitySessionId == reservation.FacilitySessionId);
                if (session != null)
                    session.AssignedSlotCount--;
            }
        }

        /// <summary>
        /// Reservations for a given Session
        /// </summary>
        private async void LoadReservations()
        {
            if (SelectedSession == null)
            {
                Reservations.Clear();
                return;
            }

            // Rows are sorted by GroupName, then by UserName. Each row gets
            // DeleteReservationCommand so it can trigger its own deletion.
            var reservations = (await WebApiService.GetFacilitySessionReservations(SelectedSession.FacilitySessionId, SelectedSession.SessionDateTimeUtc, SelectedSession.SessionMode))
                .OrderBy(r => r.GroupName).ThenBy(r => r.UserName).Select(r => new FacilitySessionReservationViewModel(r, DeleteReservationCommand));
            Reservations.ClearAndAddRange(reservations);
        }

        /// <summary>
        /// Sessions for a given Day
        /// </summary>
        private async void LoadSessions()
        {
            // Sessions of every mode are fetched and ordered by SessionDateTime. The Select is
            // deferred, so view models are created only when the sequence is enumerated inside the
            // UI-thread call.
            var sessions = (await WebApiService.GetFacilitySessions(PelbeNo.Common.Enums.SessionMode.All)).OrderBy(s => s.SessionDateTime).Select(s => new FacilitySessionViewModel(s));
            
            UiThread.Invoke(() =>
            {
                // The old selection is captured before the list is replaced so it can be restored
                // by FacilitySessionId. With no old selection, the predicate is always true and
                // the first session is picked. If the old id is missing, SelectedSession becomes
                // null.
                var lastSession = SelectedSession;
                Sessions.ClearAndAddRange(sessions);
                SelectedSession = Sessions.FirstOrDefault(s => lastSession == null || s.FacilitySessionId == lastSession.FacilitySessionId);
                // Updated on each load, so an empty result sets it to false.
                HasSessions = Sessions.Any();
            });
        }

        private void Refresh()
        {
            // Neither load is awaited. LoadReservations runs against the current selection, and
            // LoadSessions reloads reservations again when it reassigns SelectedSession.
            LoadSessions();
            LoadReservations();
        }

        private void CreateSessionInBarracks(object obj)
        {
            // The URL is given as the ProcessStartInfo file name, and starting it is left to the
            // injected process service.
            var processStartInfo = new ProcessStartInfo(ManagementCalendarUrl);
            _processService.StartProcess(processStartInfo);
        }
    }
}
