/*
 * Runs a dialog that adds players to a parent battle-quest game. The names come either from
 * newline-separated clipboard text or from the marked players of an unranked session, fetched from
 * a web API for a chosen date. Opening the dialog reads the clipboard and queues a session load on
 * the thread pool, and changing SessionDate also reloads. Flags such as CanImport and
 * CanChangeSession are refreshed through the dependent-property selectors passed to SetValue. Each
 * imported name goes through AddPlayer, which filters blanks and, optionally, duplicates.
 */
using PelbeNo.Windows.Commands;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using PelbeNo.Common.Extensions;
using PelbeNo.Common;
using System.Threading;
using TalroDor.Web.Data.Client;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Extensions;
using System.Windows.Input;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestImportPlayersViewModel : BaseViewModel<BattleQuestImportPlayersViewModel>
    {
        private readonly BattleQuestGameViewModel _parent;
        private readonly IWebApiService _webApiService;

        public BattleQuestImportPlayersViewModel(BattleQuestGameViewModel parent)
        {
            _webApiService = Container.GetObject<IWebApiService>();
            _parent = parent;
            OpenImportCommand = new RelayCommand(_ => OpenImport());
            LoadImportSessionsCommand = new RelayCommand(_ => LoadImportSessions(), _ => !IsLoadingSessions);
            CloseImportCommand = new RelayCommand(_ => CloseImport(), _ => !IsImportRunning);
            ExecuteImportCommand = new RelayCommand(_ => ExecuteImport(), _ => CanImport);
            Sessions = new ObservableCollection<BattleQuestUnrankedSession>();
            SkipDuplicates = true;

            // This assignment runs the SessionDate setter, so construction already starts a fetch
            // for today's sessions.
            SessionDate = DateTime.Now;
        }

        public ICommand OpenImportCommand { get => GetValue<ICommand>(); set => SetValue(value); }

        public DateTime SessionDate
        {
            get => GetValue<DateTime>();
            set
            {
                SetValue(value);
                // Every date change triggers a reload, but if a load is already running the call
                // returns at once and the new date is not fetched.
                LoadImportSessions();
            }
        }

        public ICommand CloseImportCommand { get => GetValue<ICommand>(); set => SetValue(value); }
        public ICommand ExecuteImportCommand { get => GetValue<ICommand>(); set => SetValue(value); }
        /// <summary>
        /// Clipboard mode needs non-blank text, and session mode needs a selected session with at
        /// least one player marked IsSelected.
        /// </summary>
        public bool CanImport => !IsImportRunning && ((IsClipboardChecked && !string.IsNullOrWhiteSpace(ClipboardData)) || (IsSessionChecked && SessionDataSelected));
        public bool SessionDataSelected => SelectedSession != null && SelectedSession.Players.Any(x => x.IsSelected);
        public bool DialogIsOpen { get => GetValue<bool>(); set => SetValue(value); }
        public bool IsLoadingSessions  { get => GetValue<bool>(); set => SetValue(() => IsLoadingSessions, value, x => x.CanImport, x => x.CanChangeSession, x => x.CanChangeSessionDate); }
        public bool CanChangeSessionDate => !IsLoadingSessions && IsSessionChecked;
        public ICommand LoadImportSessionsCommand { get => GetValue<ICommand>(); set => SetValue(value); }
        public ObservableCollection<BattleQuestUnrankedSession> Sessions { get => GetValue<ObservableCollection<BattleQuestUnrankedSession>>(); set => SetValue(value, x => CanChangeSession); }
        public BattleQuestUnrankedSession SelectedSession { get => GetValue<BattleQuestUnrankedSession>(); set => SetValue(value); }
        public bool CanChangeSession => !IsLoadingSessions && Sessions.Any() && IsSessionChecked;
        public bool IsClipboardChecked { get => GetValue<bool>(); set => SetValue(value, x => CanImport); }
        public bool IsSessionChecked { get => GetValue<bool>(); set => SetValue(() => IsSessionChecked, value, x => x.CanChangeSession, x => x.CanChangeSessionDate); }
        public bool IsImportRunning { get => GetValue<bool>(); set => SetValue(value, x => CanImport); }
        public string ClipboardData { get => GetValue<string>(); set => SetValue(value, x => CanImport); }
        public bool SkipDuplicates { get => GetValue<bool>(); set => SetValue(value); }

        private void OpenImport()
        {
            // Returning early keeps a second open from resetting the mode or overwriting the
            // clipboard text already shown.
            if (DialogIsOpen)
                return;

            DialogIsOpen = true;
            // Clipboard mode is the default only when neither mode is chosen, so an earlier choice
            // survives reopening.
            if (!IsClipboardChecked && !IsSessionChecked)
                IsClipboardChecked = true;

            LoadClipboardData();
            ThreadPool.QueueUserWorkItem(_ => LoadImportSessions());
        }

        private void LoadClipboardData()
        {
            try
            {
                // Clipboard access errors are swallowed, and ClipboardData then keeps its previous
                // value.
                ClipboardData = Clipboard.GetText();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// IsLoadingSessions acts as the re-entry guard for the callers: constructor, date setter,
        /// command and OpenImport. Deleted sessions are dropped, and the rest are ordered by
        /// SessionOrder and then Name. They replace the collection on the UI thread, and the first
        /// one is selected.
        /// </summary>
        private async void LoadImportSessions()
        {
            if (IsLoadingSessions)
                return;

            IsLoadingSessions = true;
            // Date strips the time of day, so the query is by calendar day.
            var unrankedSessions = (await _webApiService.GetUnrankedSessions(SessionDate.Date))
                .Where(x => !x.IsDeleted)
                .OrderBy(s => s.SessionOrder)
                .ThenBy(x => x.Name)
                .Select(x => new BattleQuestUnrankedSession(x));

            await Sessions.ClearAndAddRangeOnUi(unrankedSessions);
            SelectedSession = Sessions.FirstOrDefault();
            IsLoadingSessions = false;
            // Commands are told to re-query CanExecute, since the load command's predicate depends
            // on IsLoadingSessions.
            RelayCommand.FireCanExecuteChanged();
        }

        private void CloseImport()
        {
            if (IsImportRunning)
                return;

            DialogIsOpen = false;
        }

        private void ExecuteImport()
        {
            // When both modes are checked, clipboard mode wins.
            if (IsClipboardChecked)
            {
                // Trim also removes the '\r' of Windows line endings, so "Ann\r\nBob" yields "Ann"
                // and "Bob". Blank lines are dropped later by AddPlayer.
                var playerNames = ClipboardData.Split('\n').Select(x => x.Trim());
                playerNames.ForEach(AddPlayer);
            }
            else if (IsSessionChecked && SelectedSession != null)
            {
                SelectedSession.Players.Select(x => x.Name).ForEach(AddPlayer);
            }

            DialogIsOpen = false;
        }

        private void AddPlayer(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return;

            // With SkipDuplicates on, "bob" is skipped if "Bob" is already among the parent's
            // players, because the comparison uses the current culture and ignores case.
            if (SkipDuplicates && _parent.Players.Any(x => string.Equals(x.Name, name, StringComparison.CurrentCultureIgnoreCase)))
                return;

            var player = new BattleQuestGamePlayerViewModel(_parent) { Name = name };
            _parent.AddPlayer(player);
        }
    }
}
