/*
 * Backs a session management page: it loads facility sessions for a 27-hour window from local
 * midnight of SessionDate, selects one, and then loads that session's reservations. Reservations
 * that belong to a reservation code are grouped under that code. Loads run on thread-pool threads
 * and fill the collections through the on-UI helpers. The LoadingSessions and LoadingReservations
 * flags make each load return early while another is running, and they disable the refresh
 * commands. Changing SessionDate reloads sessions, and every SelectedSession assignment reloads
 * reservations.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Mobile.Common;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Services;
using PelbeNo.Windows.Collections;

namespace TalroDor.Desktop.ViewModels
{
	#region ViewModel
	public class SessionManagementPageViewModel : IcePageViewModel<SessionManagementPageViewModel>
	{
		private readonly IProcessService _processService;

		public SessionManagementPageViewModel() : base(DisplayResources.SessionManagement, IcePageType.SubPage)
		{
			_processService = Container.GetObject<IProcessService>();

			Sessions = new ConcurrentObservableCollection<FacilitySessionViewModel>();

			Reservations = new ConcurrentObservableCollection<SessionManagementReservationViewModel>();
			// Both collections raise a change for the combined count, so bindings to it update
			// when either list is reset or edited.
			Reservations.CollectionChanged += (sender, args) => OnPropertyChanged(c => c.ReservationsAndCodesCount);

			ReservationCodes = new ConcurrentObservableCollection<SessionManagementReservationCodeViewModel>();
			ReservationCodes.CollectionChanged += (sender, args) => OnPropertyChanged(c => c.ReservationsAndCodesCount);

			// Deletion is enabled only for reservations that have not been paid; this one command
			// instance is handed to every reservation row.
			DeleteReservationCommand = new RelayCommand<SessionManagementReservationViewModel>(DeleteReservation, p => p != null && !p.HasPaid);
			RefreshSessionsCommand = new RelayCommand(p => RefreshSessions(), p => !Loading);
			RefreshReservationsCommand = new RelayCommand(p => RefreshReservations(), p => !Loading);
			SelectSessionCommand = new RelayCommand<FacilitySessionViewModel>(SelectSession);
			CreateSessionsInBarracksCommand = new RelayCommand(CreateSessionInBarracks);

			// Sets the backing value without going through the property setter, so construction
			// does not trigger RefreshSessions; the first load comes from PageLoaded.
			SetValue(c => c.SessionDate, DateTime.Now);
		}

		#region Properties

		public ConcurrentObservableCollection<FacilitySessionViewModel> Sessions
		{
			get => GetValue(c => c.Sessions);
			set => SetValue(c => c.Sessions, value);
		}

		public ConcurrentObservableCollection<SessionManagementReservationViewModel> Reservations
		{
			get => GetValue(c => c.Reservations);
			set => SetValue(c => c.Reservations, value);
		}

		public ConcurrentObservableCollection<SessionManagementReservationCodeViewModel> ReservationCodes
		{
			get => GetValue(c => c.ReservationCodes);
			set => SetValue(c => c.ReservationCodes, value);
		}

		public int ReservationsAndCodesCount => Reservations.Count + ReservationCodes.Count;

		public FacilitySessionViewModel SelectedSession
		{
			get => GetValue(c => c.SelectedSession);
			set
			{
				// Moves the IsSelected flag from the old session to the new one, then reloads
				// reservations on every assignment; assigning null clears both reservation lists.
				if (SelectedSession != null) SelectedSession.IsSelected = false;
				SetValue(c => c.SelectedSession, value);
				if (value != null) value.IsSelected = true;
				LoadReservations();
			}
		}
		public ICommand DeleteReservationCommand
		{
			get => GetValue(c => c.DeleteReservationCommand);
			set => SetValue(c => c.DeleteReservationCommand, value);
		}
		public ICommand RefreshSessionsCommand
		{
			get => GetValue(c => c.RefreshSessionsCommand);
			set => SetValue(c => c.RefreshSessionsCommand, value);
		}
		public ICommand RefreshReservationsCommand
		{
			get => GetValue(c => c.RefreshReservationsCommand);
			set => SetValue(c => c.RefreshReservationsCommand, value);
		}

		public bool LoadingSessions
		{
			get => GetValue(c => c.LoadingSessions);
			set
			{
				SetValue(c => c.LoadingSessions, value, c => c.Loading);
				// Re-queries CanExecute so the refresh commands, which test Loading, enable or
				// disable as this flag changes.
				RelayCommand.FireCanExecuteChanged();
			}
		}

		public bool LoadingReservations
		{
			get => GetValue(c => c.LoadingReservations);
			set
			{
				SetValue(c => c.LoadingReservations, value, c => c.Loading);
				RelayCommand.FireCanExecuteChanged();
			}
		}

		public bool Loading => LoadingSessions || LoadingReservations;

		public ICommand CreateSessionsInBarracksCommand
		{
			get => GetValue(c => c.CreateSessionsInBarracksCommand);
			set => SetValue(c => c.CreateSessionsInBarracksCommand, value);
		}

		public ICommand SelectSessionCommand
		{
			get => GetValue(c => c.SelectSessionCommand);
			set => SetValue(c => c.SelectSessionCommand, value);
		}

		public DateTime SessionDate
		{
			get => GetValue(c => c.SessionDate);
			set
			{
				SetValue(c => c.SessionDate, value);
				RefreshSessions();
			}
		}

		public bool IsPopupMode
		{
			get => GetValue(c => c.IsPopupMode);
			set => SetValue(c => c.IsPopupMode, value);
		}

		#endregion

		public override void PageLoaded()
		{
			base.PageLoaded();
			ThreadPool.QueueUserWorkItem(x => LoadSessions());
		}

		private async void DeleteReservation(SessionManagementReservationViewModel reservation)
		{
			if (reservation == null) return;

			// The server delete runs first, and local state changes only on success. The row is
			// removed from its code's nested list if it has a code, otherwise from the top-level
			// list. The matching session's assigned slot count then drops by one.
			bool success = await WebApiService.DeleteReservation(reservation.Id);
			if (success)
			{
				if (reservation.ReservationCodeId != null)
				{
					SessionManagementReservationCodeViewModel foundCode = ReservationCodes.FirstOrDefault(r => r.Id == reservation.ReservationCodeId.Value);
					foundCode?.Reservations.Remove(reservation);
				}
				else
				{
					Reservations.Remove(reservation);
				}

				FacilitySessionViewModel facilitySession = Sessions.FirstOrDefault(x => x.FacilitySessionId == reservation.FacilitySessionId);
				if (facilitySession != null) facilitySession.AssignedSlotCount--;
			}
		}

		private async void LoadReservations()
		{
			// Returns without loading while either flag is set. LoadSessions clears its own flag
			// before selecting a session so that the selection's reload is not dropped.
			if (Loading) return;

			LoadingReservations = true;

			if (SelectedSession == null)
			{
				await Reservations.ClearOnUi();
				await ReservationCodes.ClearOnUi();
			}
			else
			{
				var reservations = await WebApiService.GetFacilitySessionReservations(SelectedSession.FacilitySessionId, SelectedSession.DateTimeUtc, SelectedSession.SessionMode);
				// Rows are sorted by group name, then user name; IsPopupMode is passed as each
				// row's point-of-sales flag.
				var reservationViewModels = reservations.OrderBy(r => r.GroupName).ThenBy(r => r.UserName).Select(r => new SessionManagementReservationViewModel(r, DeleteReservationCommand, IsPopupMode)).ToList();
				var reservationCodes = (await WebApiService.GetFacilitySessionReservationCodes(SelectedSession.FacilitySessionId, SelectedSession.DateTimeUtc)).ToList();
				var reservationCodeViewModels = new List<SessionManagementReservationCodeViewModel>();

				// Each code takes the reservations carrying its id, and those are then removed
				// from the top-level list, so each reservation appears once. For example, five
				// reservations with two on code A leave code A with two rows and three top-level
				// rows, for a combined count of four.
				foreach (var reservationCode in reservationCodes)
				{
					var matchingReservations = reservationViewModels.Where(x => x.ReservationCodeId == reservationCode.Id).ToList();
					reservationCodeViewModels.Add(new SessionManagementReservationCodeViewModel(reservationCode, matchingReservations));

					reservationViewModels.RemoveRange(matchingReservations);
				}

				await Reservations.ClearAndAddRangeOnUi(reservationViewModels);
				await ReservationCodes.ClearAndAddRangeOnUi(reservationCodeViewModels);
			}

			LoadingReservations = false;
		}

		private async void LoadSessions()
		{
			if (Loading) return;

			LoadingSessions = true;

			var startDateTime = SessionDate.Date.ConvertTimeToUtcIgnoreDst(TimeZoneInfo.Local);
			// Starts at local midnight converted to UTC and spans 24 + 3 hours, so sessions up to
			// 03:00 local on the following day are included.
			var endDateTime = startDateTime.AddHours(24 + 3);
			var sessions = (await WebApiService.GetFacilitySessions(SessionMode.All, startDateTime, endDateTime)).OrderBy(s => s.SessionDateTime).Select(s => new FacilitySessionViewModel(s));

			var lastSession = SelectedSession;
			await Sessions.ClearAndAddRangeOnUi(sessions);

			// Cleared before selecting, because the SelectedSession setter's reservation load
			// returns early while Loading is true.
			LoadingSessions = false;

			FacilitySessionViewModel session = null;
			if (lastSession != null) session = Sessions.FirstOrDefault(s => s.FacilitySessionId == lastSession.FacilitySessionId);
			// Keeps the previous session if its id is still listed. Otherwise it picks the session
			// closest to now: with sessions at 09:00 and 14:00 and the time 12:00, 14:00 wins (two
			// hours against three). An empty list selects null.
			SelectSession(session ?? Sessions.OrderBy(x => Math.Abs((DateTime.Now - x.DateTime).TotalSeconds)).FirstOrDefault());
		}

		private void RefreshSessions()
		{
			ThreadPool.QueueUserWorkItem(x =>
			{
				// If LoadSessions is still awaiting the server, it has returned with
				// LoadingSessions set, so the next call returns at once. Reservations then load
				// through the selection at the end of LoadSessions.
				LoadSessions();
				LoadReservations();
			});
		}

		private void RefreshReservations() => ThreadPool.QueueUserWorkItem(x => LoadReservations());

		/// <summary>
		/// Builds a ProcessStartInfo from a fixed URL and passes it to the process service to open
		/// the calendar page.
		/// </summary>
		private void CreateSessionInBarracks(object obj)
		{
			var url = "http://barracks.example/Management/Management/Calendar";

			var processStartInfo = new System.Diagnostics.ProcessStartInfo(url);
			_processService.StartProcess(processStartInfo);
		}

		private void SelectSession(FacilitySessionViewModel session) => SelectedSession = session;
	}
	#endregion
}
