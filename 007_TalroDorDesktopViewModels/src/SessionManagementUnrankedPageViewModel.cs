/*
 * Page view model that manages one day's unranked sessions and saved session templates, loading
 * both from the web API for SessionDate into observable collections. Setting SessionDate,
 * refreshing, or loading the page runs LoadAll, which fetches sessions and then templates while
 * Loading is true. Most edits, such as adding, ranging, duplicating, deleting or applying a
 * template, change Sessions and send a matching post or delete to the web API. A page-level edit
 * mode, held in EditModeEnabled, EditingGroup and each session's own edit flags, switches off most
 * commands through their can-execute predicates until StopEdit clears it. SessionOrder values give
 * the display order, and deletes and moves renumber them.
 */
using TalroDor.Data.Services;
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Web.Common.Extensions;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class SessionManagementUnrankedPageViewModel
        : IcePageViewModel<SessionManagementUnrankedPageViewModel>
    {
        /// <summary>
        /// Lowest gap, in minutes, that SaveSessionRange accepts between generated sessions;
        /// smaller values are raised to this before anything is created.
        /// </summary>
        private const int MinimumIntervalMinutes = 5;
        /// <summary>
        /// Slot count used for new sessions when Sessions is empty, so there is no most-common
        /// value to copy.
        /// </summary>
        private const int DefaultMaximumSlotSize = 20;
        /// <summary>
        /// Resolved from the container when the view model is built; PageLoaded reads the 24-hour
        /// time setting through it.
        /// </summary>
        private readonly ISystemInformationService systemInformationService = Container.GetObject<ISystemInformationService>();

        public SessionManagementUnrankedPageViewModel()
            : base(DisplayResources.SessionsUnranked, IcePageType.Page)
        {
            // The date is taken three hours back before truncating, so the session day rolls over
            // at 03:00 local time; at 02:30 the page still shows the previous day.
            var now = DateTime.Now;
            now = now.AddHours(-3);
            // Only the kind is changed to Utc; the local calendar date is kept as-is. Assigning
            // through the property also starts LoadAll during construction.
            this.SessionDate = DateTime.SpecifyKind(now.Date, DateTimeKind.Utc);
            // Most commands share the predicate "not loading and not editing", so they grey out
            // during a load or while any edit mode is active.
            this.RefreshCommand = new RelayCommand(x => this.LoadAll(), x => !this.Loading && !this.EditModeEnabled);
            this.SaveAsTemplateCommand = new RelayCommand(x => this.SaveAsTemplate(), x => !this.Loading && !this.EditModeEnabled);
            // Adding a range or saving a template also needs DateHasSessions, so an empty date
            // must first get sessions from AddSession or a template.
            this.AddSessionRangeCommand = new RelayCommand(x => this.AddRangeAdornerVisible = true, x => !this.Loading && this.DateHasSessions && !this.EditModeEnabled);
            this.SaveAddRangeCommand = new RelayCommand(x => this.SaveSessionRange(), x => this.CanSaveSessionRange);
            this.ApplyTemplateCommand = new RelayCommand(template => this.ApplyTemplate((UnrankedTemplateViewModel) template));
            this.ShowSaveTemplateAdornerCommand = new RelayCommand(x => this.SaveTemplateAdornerVisible = true, x => !this.Loading && this.DateHasSessions && !this.EditModeEnabled);
            this.CloseAdornerCommand = new RelayCommand(x => this.CloseAdorners());

            this.AddSessionCommand = new RelayCommand(x => this.AddSession(), x => !this.Loading && !this.EditModeEnabled);
            this.StopEditCommand = new RelayCommand(x => this.StopEdit());
            this.EditModeSessionCommand = new RelayCommand(session => this.EditSession((UnrankedSessionViewModel)session));
            this.EditModeGroupCommand = new RelayCommand(group => this.EditGroup((UnrankedSessionGroupViewModel) group));
            this.DuplicateGroupModeCommand = new RelayCommand(x => this.DuplicateGroupMode());
            this.MoveGroupCommand = new RelayCommand(toSession => this.MoveGroup((UnrankedSessionViewModel)toSession));
            this.DeleteGroupCommand = new RelayCommand(session => this.DeleteGroup((UnrankedSessionViewModel)session));
            this.ToggleTemplateDeleteCommand = new RelayCommand(x => this.AllowTemplateDelete = !this.AllowTemplateDelete);
            this.DeleteTemplateCommand = new RelayCommand(template => this.DeleteTemplate((UnrankedTemplateViewModel) template));
            this.DeleteSessionCommand = new RelayCommand(session => this.DeleteSession((UnrankedSessionViewModel)session));
            this.MoveLeftSessionCommand = new RelayCommand(session => this.MoveSession((UnrankedSessionViewModel)session, true));
            this.MoveRightSessionCommand = new RelayCommand(session => this.MoveSession((UnrankedSessionViewModel)session, false));
            this.DuplicateSessionCommand = new RelayCommand(session => this.DuplicateSession((UnrankedSessionViewModel)session));

            this.Sessions = new ConcurrentObservableCollection<UnrankedSessionViewModel>();
            this.Templates = new ConcurrentObservableCollection<UnrankedTemplateViewModel>();
        }
        public bool EnableTwentyFourHourTimeMode
        {
            get => this.GetValue(c => c.EnableTwentyFourHourTimeMode);
            set => this.SetValue(c => c.EnableTwentyFourHourTimeMode, value);
        }
        /// <summary>
        /// Format used to name new sessions from a time of day, for example 14:05 in 24-hour mode
        /// or 2:05PM otherwise.
        /// </summary>
        private string SessionNameTimeFormat => this.EnableTwentyFourHourTimeMode ? "HH:mm" : "h:mmtt";
        public DateTime SessionDate
        {
            get => this.GetValue(c => c.SessionDate);
            set
            {
                this.SetValue(c => c.SessionDate, value);
                // Every date change reloads sessions and templates; LoadAll returns at once if a
                // load is already running.
                this.LoadAll();
            }
        }
        public bool Loading
        {
            get => this.GetValue(c => c.Loading);
            // The third argument names NotLoadingNotEditing, which is derived from this value.
            set => this.SetValue(c => c.Loading, value, c => c.NotLoadingNotEditing);
        }
        /// <summary>
        /// Combined flag for bindings that must be active only when no load and no edit is in
        /// progress.
        /// </summary>
        public bool NotLoadingNotEditing => !this.Loading && !this.EditModeEnabled;
        public bool SaveTemplateAdornerVisible
        {
            get => this.GetValue(c => c.SaveTemplateAdornerVisible);
            set => this.SetValue(c => c.SaveTemplateAdornerVisible, value);
        }
        public bool AddRangeAdornerVisible
        {
            get => this.GetValue(c => c.AddRangeAdornerVisible);
            set => this.SetValue(c => c.AddRangeAdornerVisible, value);
        }
        public bool DateHasSessions
        {
            get => this.GetValue(c => c.DateHasSessions);
            // ShowSaveTemplate depends on this value, so it is named alongside it.
            set => this.SetValue(c => c.DateHasSessions, value, c => c.ShowSaveTemplate);
        }
        public bool ShowSaved
        {
            get => this.GetValue(c => c.ShowSaved);
            set => this.SetValue(c => c.ShowSaved, value, c => c.ShowSaveTemplate);
        }
        /// <summary>
        /// The save-template option shows only when the date has sessions and the five-second
        /// "saved" notice is not showing.
        /// </summary>
        public bool ShowSaveTemplate => this.DateHasSessions && !this.ShowSaved;
        public ConcurrentObservableCollection<UnrankedSessionViewModel> Sessions
        {
            get => this.GetValue(c => c.Sessions);
            set => this.SetValue(c => c.Sessions, value);
        }
        public ConcurrentObservableCollection<UnrankedTemplateViewModel> Templates
        {
            get => this.GetValue(c => c.Templates);
            set => this.SetValue(c => c.Templates, value);
        }
        public ICommand RefreshCommand
        {
            get => this.GetValue(c => c.RefreshCommand);
            set => this.SetValue(c => c.RefreshCommand, value);
        }
        public ICommand ShowSaveTemplateAdornerCommand
        {
            get => this.GetValue(c => c.ShowSaveTemplateAdornerCommand);
            set => this.SetValue(c => c.ShowSaveTemplateAdornerCommand, value);
        }
        public ICommand CloseAdornerCommand
        {
            get => this.GetValue(c => c.CloseAdornerCommand);
            set => this.SetValue(c => c.CloseAdornerCommand, value);
        }
        public ICommand SaveAsTemplateCommand
        {
            get => this.GetValue(c => c.SaveAsTemplateCommand);
            set => this.SetValue(c => c.SaveAsTemplateCommand, value);
        }
        public ICommand AddSessionRangeCommand
        {
            get => this.GetValue(c => c.AddSessionRangeCommand);
            set => this.SetValue(c => c.AddSessionRangeCommand, value);
        }
        public ICommand SaveAddRangeCommand
        {
            get => this.GetValue(c => c.SaveAddRangeCommand);
            set => this.SetValue(c => c.SaveAddRangeCommand, value);
        }
        public ICommand AddSessionCommand
        {
            get => this.GetValue(c => c.AddSessionCommand);
            set => this.SetValue(c => c.AddSessionCommand, value);
        }
        public ICommand ApplyTemplateCommand
        {
            get => this.GetValue(c => c.ApplyTemplateCommand);
            set => this.SetValue(c => c.ApplyTemplateCommand, value);
        }
        public ICommand ToggleTemplateDeleteCommand
        {
            get => this.GetValue(c => c.ToggleTemplateDeleteCommand);
            set => this.SetValue(c => c.ToggleTemplateDeleteCommand, value);
        }
        public ICommand StopEditCommand
        {
            get => this.GetValue(c => c.StopEditCommand);
            set => this.SetValue(c => c.StopEditCommand, value);
        }
        public ICommand EditModeSessionCommand
        {
            get => this.GetValue(c => c.EditModeSessionCommand);
            set => this.SetValue(c => c.EditModeSessionCommand, value);
        }
        public ICommand EditModeGroupCommand
        {
            get => this.GetValue(c => c.EditModeGroupCommand);
            set => this.SetValue(c => c.EditModeGroupCommand, value);
        }
        public ICommand DuplicateGroupModeCommand
        {
            get => this.GetValue(c => c.DuplicateGroupModeCommand);
            set => this.SetValue(c => c.DuplicateGroupModeCommand, value);
        }
        public ICommand MoveGroupCommand
        {
            get => this.GetValue(c => c.MoveGroupCommand);
            set => this.SetValue(c => c.MoveGroupCommand, value);
        }
        public ICommand DeleteGroupCommand
        {
            get => this.GetValue(c => c.DeleteGroupCommand);
            set => this.SetValue(c => c.DeleteGroupCommand, value);
        }
        public ICommand DeleteTemplateCommand
        {
            get => this.GetValue(c => c.DeleteTemplateCommand);
            set => this.SetValue(c => c.DeleteTemplateCommand, value);
        }
        public ICommand DeleteSessionCommand
        {
            get => this.GetValue(c => c.DeleteSessionCommand);
            set => this.SetValue(c => c.DeleteSessionCommand, value);
        }
        public ICommand MoveLeftSessionCommand
        {
            get => this.GetValue(c => c.MoveLeftSessionCommand);
            set => this.SetValue(c => c.MoveLeftSessionCommand, value);
        }
        public ICommand DuplicateSessionCommand
        {
            get => this.GetValue(c => c.DuplicateSessionCommand);
            set => this.SetValue(c => c.DuplicateSessionCommand, value);
        }
        public ICommand MoveRightSessionCommand
        {
            get => this.GetValue(c => c.MoveRightSessionCommand);
            set => this.SetValue(c => c.MoveRightSessionCommand, value);
        }


        public string NewTemplateName
        {
            get => this.GetValue(c => c.NewTemplateName);
            set => this.SetValue(c => c.NewTemplateName, value);
        }
        /// <summary>
        /// True only for a positive interval and a start strictly before the end; for example 18:00
        /// to 19:00 at 15 minutes passes, 19:00 to 18:00 does not.
        /// </summary>
        public bool CanSaveSessionRange => this.AddRangeMinuteInterval > 0 && this.AddRangeStartTime < this.AddRangeEndTime;
        public TimeSpan AddRangeStartTime
        {
            get => this.GetValue(c => c.AddRangeStartTime);
            set => this.SetValue(c => c.AddRangeStartTime, value, c => this.CanSaveSessionRange);
        }

        public TimeSpan AddRangeEndTime
        {
            get => this.GetValue(c => c.AddRangeEndTime);
            set => this.SetValue(c => c.AddRangeEndTime, value, c => this.CanSaveSessionRange);
        }

        public int AddRangeMinuteInterval
        {
            get => this.GetValue(c => c.AddRangeMinuteInterval);
            set => this.SetValue(c => c.AddRangeMinuteInterval, value, c => this.CanSaveSessionRange);
        }

        public bool EditModeEnabled
        {
            get => this.GetValue(c => c.EditModeEnabled);
            set
            {
                this.SetValue(c => c.EditModeEnabled, value, c => this.NotLoadingNotEditing);
                // Command predicates read EditModeEnabled, so every command's can-execute state is
                // re-queried after it changes.
                RelayCommand.FireCanExecuteChanged();
            }
        }
        /// <summary>
        /// True while a group is selected for editing; EditingGroup's setter names it so bindings
        /// update.
        /// </summary>
        public bool EditModeGroupEnabled => this.EditingGroup != null;
        public UnrankedSessionGroupViewModel EditingGroup
        {
            get => this.GetValue(c => c.EditingGroup);
            set => this.SetValue(c => c.EditingGroup, value, c => this.EditModeGroupEnabled);
        }

        public bool DuplicateGroupModeEnabled
        {
            get => this.GetValue(c => c.DuplicateGroupModeEnabled);
            set => this.SetValue(c => c.DuplicateGroupModeEnabled, value);
        }

        public bool AllowTemplateDelete
        {
            get => this.GetValue(c => c.AllowTemplateDelete);
            set => this.SetValue(c => c.AllowTemplateDelete, value);
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            // The load is queued on a thread pool thread; LoadSessions and LoadTemplates fill
            // their collections through the OnUi methods.
            ThreadPool.QueueUserWorkItem(x => this.LoadAll());
            // Clears any edit state left from a previous visit before the user interacts.
            this.StopEdit();
            // Falls back to 12-hour names when no system information is returned.
            EnableTwentyFourHourTimeMode = systemInformationService.GetSystemInformation()?.EnableTwentyFourHours ?? false;
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            this.StopEdit();
        }

        private async void LoadAll()
        {
            // Guard against overlapping loads from the date setter, the refresh command and
            // PageLoaded.
            if (this.Loading)
            {
                return;
            }

            this.Loading = true;
            // Sessions load before templates, and both finish before commands are re-queried and
            // Loading is cleared.
            await this.LoadSessions();
            await this.LoadTemplates();
            RelayCommand.FireCanExecuteChanged();
            this.Loading = false;
        }

        private async Task LoadSessions()
        {
            // Ordering by SessionOrder and then Name, followed by the stable OrderBy below, keeps
            // the Name order for sessions that share a SessionOrder.
            var sessions = (await this.WebApiService.GetUnrankedSessions(this.SessionDate))
                            .OrderBy(s => s.SessionOrder)
                            .ThenBy(x => x.Name)
                            .Select(s => new UnrankedSessionViewModel(this.EditModeSessionCommand, this.EditModeGroupCommand, s));
            await this.Sessions.ClearAndAddRangeOnUi(sessions.OrderBy(x => x.SessionOrder));
            // The query is deferred, so Any runs it again over the fetched list; an empty day
            // disables the range and save-template commands.
            this.DateHasSessions = sessions.Any();
        }

        private async Task LoadTemplates()
        {
            var templates = (await this.WebApiService.GetUnrankedTemplates())
                            .OrderBy(x => x.Name)
                            .Select(x => new UnrankedTemplateViewModel(x, this.ApplyTemplateCommand));
            // The final order is by creation time; OrderBy is stable, so templates created at the
            // same instant stay in Name order.
            await this.Templates.ClearAndAddRangeOnUi(templates.OrderBy(x => x.CreatedDateTime));
        }

        private void AddSession()
        {
            // A manual session is named after the current clock time and placed after the highest
            // existing order, or at 0 when the list is empty.
            var session = new UnrankedSessionViewModel(this.EditModeSessionCommand, this.EditModeGroupCommand, DateTime.Now.ToString(this.SessionNameTimeFormat))
            {
                SessionOrder = this.Sessions.Any() ? this.Sessions.Max(x => x.SessionOrder) + 1 : 0
            };

            // Picks the most common slot count among existing sessions, for example 20, 20, 16
            // gives 20. On a tie, the value met first in Sessions wins, because GroupBy keeps
            // first-seen order and OrderByDescending is stable.
            var maxSlotCountRoration = this.Sessions
                        .GroupBy(x => x.MaximumSlotCount)
                        .OrderByDescending(x => x.Count())
                        .FirstOrDefault()?
                        .Key;

            var maxSlotCount = maxSlotCountRoration ?? SessionManagementUnrankedPageViewModel.DefaultMaximumSlotSize;

            session.MaximumSlotCount = maxSlotCount;
            // The session is shown locally first and then converted and posted to the web API with
            // the same Id.
            this.Sessions.Add(session);

            var newSession = this.CreateUnrankedSession(session);
            this.WebApiService.PostUnrankedSession(newSession);
        }

        private void CloseAdorners()
        {
            this.SaveTemplateAdornerVisible = false;
            this.AddRangeAdornerVisible = false;
        }

        private async void SaveAsTemplate()
        {
            this.Loading = true;
            // With no name entered, the template is numbered after the current count, so three
            // existing templates give "Template 4".
            var template = new UnrankedTemplate
            {
                FacilityId = LicenseProvider.GetComputerSettings().FacilityId,
                Name = string.IsNullOrEmpty(this.NewTemplateName) ? $"Template {this.Templates.Count + 1}" : this.NewTemplateName,
                CreatedDateTime = DateTime.UtcNow,
                UnrankedTemplateSessions = new List<UnrankedTemplateSession>()
            };

            // Each current session is copied with its name, slot count and order;
            // UnrankedTemplateId takes template.Id as it stands before posting.
            this.Sessions.ForEach(x =>
            template.UnrankedTemplateSessions.Add(new UnrankedTemplateSession
            {
                CreatedDateTime = DateTime.UtcNow,
                Name = x.Name,
                MaximumSlotCount = x.MaximumSlotCount,
                SessionOrder = x.SessionOrder,
                UnrankedTemplateId = template.Id
            }));

            // Closing the adorners and starting the notice wait for the post to finish, while
            // Loading stays true.
            await this.WebApiService.PostUnrankedTemplate(template);

            this.CloseAdorners();
            RelayCommand.FireCanExecuteChanged();
            this.ExecuteSavedTimer();
            this.Loading = false;
        }

        private void ExecuteSavedTimer()
        {
            // Setting ShowSaved hides the save-template option through ShowSaveTemplate until the
            // timer handler clears it.
            this.ShowSaved = true;

            var timer = new System.Timers.Timer();
            timer.Elapsed += this.TimerOnElapsed;
            // The handler runs after 5000 ms on a timer thread and sets ShowSaved back to false.
            timer.Interval = 5000;
            timer.Enabled = true;
        }

        private void TimerOnElapsed(object sender, System.Timers.ElapsedEventArgs elapsedEventArgs)
            => this.ShowSaved = false;

        private void SaveSessionRange()
        {
            // An interval under the minimum is raised to it and nothing is created; the user has
            // to save again with the corrected value.
            if (this.AddRangeMinuteInterval < MinimumIntervalMinutes)
            {
                this.AddRangeMinuteInterval = MinimumIntervalMinutes;
                return;
            }

            var totalMinutes = this.AddRangeEndTime - this.AddRangeStartTime;
            // Number of whole intervals that fit in the range, for example 60 minutes at 15 gives
            // 4.
            var intervals = Math.Floor(totalMinutes.TotalMinutes / (this.AddRangeMinuteInterval != 0 ? this.AddRangeMinuteInterval : 1));
            var intervalStart = this.AddRangeStartTime;

            var maxSlotCountRoration = this.Sessions
                                        .GroupBy(x => x.MaximumSlotCount)
                                        .OrderByDescending(x => x.Count())
                                        .FirstOrDefault()?
                                        .Key;

            var maxSlotCount = maxSlotCountRoration ?? SessionManagementUnrankedPageViewModel.DefaultMaximumSlotSize;

            // The loop is inclusive, so 4 intervals create 5 sessions: 18:00, 18:15, 18:30, 18:45
            // and 19:00. The end time is included when the span divides evenly.
            for (var i = 0; i <= intervals; i++)
            {
                // The name comes from the session date plus the offset, formatted with the current
                // time format; SessionOrder uses Count + 1, read again after each Add, so each new
                // session gets the next value.
                var session = new UnrankedSessionViewModel(this.EditModeSessionCommand, this.EditModeGroupCommand, this.SessionDate.Add(intervalStart).ToString(this.SessionNameTimeFormat))
                {
                    SessionOrder = this.Sessions.Count + 1,
                    MaximumSlotCount = maxSlotCount
                };
                this.Sessions.Add(session);
                var newSession = this.CreateUnrankedSession(session);
                this.WebApiService.PostUnrankedSession(newSession);

                // Advances the start by one interval for the next generated session.
                intervalStart = intervalStart.Add(new TimeSpan(0, this.AddRangeMinuteInterval, 0));
            }

            this.CloseAdorners();
            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Maps a session view model to the web model, keeping its Id, name, slot count and order,
        /// and stamping the page's SessionDate and current UTC times.
        /// </summary>
        private UnrankedSession CreateUnrankedSession(UnrankedSessionViewModel newSession)
            => new UnrankedSession
            {
                Id = newSession.Id,
                CreatedDateTime = DateTime.UtcNow,
                FacilityId = LicenseProvider.GetCustomer().FacilityId,
                Name = newSession.Name,
                MaximumSlotCount = newSession.MaximumSlotCount,
                SessionDate = this.SessionDate,
                SessionOrder = newSession.SessionOrder,
                Notes = string.Empty,
                UpdatedDateTime = DateTime.UtcNow
            };

        private void ApplyTemplate(UnrankedTemplateViewModel template)
        {
            // Set before the null check so that both paths enable the commands that need sessions.
            this.DateHasSessions = true;

            if (template == null)
            {
                // A null template means "start blank": one default session is created through
                // AddSession.
                this.AddSession();
                return;
            }

            // Replaces the current list with the template's sessions in their saved order, then
            // posts each one for the current date.
            this.Sessions.ClearAndAddRange(template.UnrankedTemplateSessions
                                                   .OrderBy(x => x.SessionOrder)
                                                   .Select(x => new UnrankedSessionViewModel(this.EditModeSessionCommand, this.EditModeGroupCommand, x)));
            foreach (var session in this.Sessions)
            {
                var unrankedSession = this.CreateUnrankedSession(session);
                this.WebApiService.PostUnrankedSession(unrankedSession);
            }
        }

        #region Unranked Session Edit Mode

        /// <summary>
        /// Leaves every edit mode: clears each session's edit state, then the page flags, the
        /// selected group and duplicate mode.
        /// </summary>
        private void StopEdit()
        {
            foreach (var session in this.Sessions)
            {
                session.StopEdit();
            }

            this.EditModeEnabled = false;
            this.EditingGroup = null;
            this.DuplicateGroupModeEnabled = false;
        }

        private void EditSession(UnrankedSessionViewModel session)
        {
            // EditGroup(null) clears every session's edit state and enters page edit mode with no
            // group selected, so only the chosen session is then flagged.
            this.EditGroup(null);
            this.EditModeEnabled = true;

            if (session != null)
            {
                session.EditModeEnabled = true;
            }
        }

        private void EditGroup(UnrankedSessionGroupViewModel group)
        {
            //Turn off session and group edit modes
            foreach (var session in this.Sessions)
            {
                session.StopEdit();
            }

            // Page edit mode is entered even when group is null; EditSession and DeleteGroup rely
            // on this to clear group selection.
            this.EditModeEnabled = true;
            this.EditingGroup = group;

            if (group != null)
            {
                // First throws InvalidOperationException if no loaded session has the group's
                // UnrankedSessionId.
                var session = this.Sessions.First(x => x.Id == group.UnrankedSessionId);
                session.EditModeEnabled = true;
                session.IsEditingGroup = true;
                session.EditingGroup = group;
                group.EditModeEnabled = true;
                // The owning session, the group and each of its players are all put into edit mode
                // so the whole group can be changed.
                group.UnrankedSessionGroupPlayers.ForEach(x => x.EditModeEnabled = true);
            }
        }

        /// <summary>
        /// Toggles whether MoveGroup copies the selected group into the target session instead of
        /// moving it.
        /// </summary>
        private void DuplicateGroupMode()
            => this.DuplicateGroupModeEnabled = !this.DuplicateGroupModeEnabled;

        private void MoveGroup(UnrankedSessionViewModel toSession)
        {
            if (toSession != null)
            {
                // The source is the session currently editing a group; without one, or without its
                // group, nothing happens.
                var editSession = this.Sessions.FirstOrDefault(x => x.IsEditingGroup);
                var originalGroup = editSession?.EditingGroup;
                if (editSession != null && originalGroup != null)
                {
                    if (this.DuplicateGroupModeEnabled)
                    {
                        // In duplicate mode the original stays where it is; the copy is uploaded
                        // and becomes the group being edited.
                        var duplicate = originalGroup.Duplicate(toSession);
                        duplicate.Upload();

                        this.StopEdit();
                        this.EditGroup(duplicate);
                    }
                    else
                    {
                        editSession.RemoveGroup(originalGroup);
                        toSession.AddGroup(originalGroup, false);

                        // The id must be updated before EditGroup, which finds the owning session
                        // by UnrankedSessionId; otherwise it would mark the old session.
                        originalGroup.UnrankedSessionId = toSession.Id;

                        this.StopEdit();
                        this.EditGroup(originalGroup);
                    }
                }
            }
        }

        private void DeleteGroup(UnrankedSessionViewModel session)
        {
            // Don't delete if not editing
            var group = session.UnrankedSessionGroups.FirstOrDefault(x => x.EditModeEnabled);
            // Only the group currently in edit mode can be deleted; without one the call does
            // nothing.
            if (group == null) return;

            // The group is marked for delete before it is removed from the session's collection.
            group.MarkForDelete();
            session.IsEditingGroup = false;
            session.UnrankedSessionGroups.Remove(group);
            this.EditModeEnabled = false;
            // EditGroup(null) stops every session's edit and leaves EditModeEnabled true with no
            // group selected.
            this.EditGroup(null);
            RelayCommand.FireCanExecuteChanged();
        }

        private void DeleteTemplate(UnrankedTemplateViewModel template)
        {
            // The server delete is requested before the template is removed from the list.
            this.WebApiService.DeleteUnrankedTemplate(template.TemplateId);
            this.Templates.Remove(template);
        }

        private void DeleteSession(UnrankedSessionViewModel session)
        {
            session.EditModeEnabled = false;
            this.EditModeEnabled = false;
            this.WebApiService.DeleteUnrankedSession(session.Id);
            this.Sessions.Remove(session);
            // Later sessions shift down to close the gap: orders 0, 1, 2, 3 with 1 deleted become
            // 0, 1, 2.
            foreach (var positionSession in this.Sessions.Where(x => x.SessionOrder > session.SessionOrder))
            {
                positionSession.SessionOrder--;
            }

            // Deleting the last session disables the range and save-template commands.
            this.DateHasSessions = this.Sessions.Any();
        }

        private void MoveSession(UnrankedSessionViewModel session, bool moveLeft)
        {
            //Move Left
            if (moveLeft && session.SessionOrder > 0)
            {
                //Find session that's at the left
                var leftSession = this.Sessions.FirstOrDefault(x => x.SessionOrder == session.SessionOrder - 1);
                // Swaps order values with the left neighbour: a session at 2 moves to 1 and the
                // one at 1 moves to 2. If no neighbour has that order, only this session shifts.
                if (leftSession != null)
                    leftSession.SessionOrder++;
                session.SessionOrder--;
            }

            // Moving right increments this session and decrements the neighbour at the next order.
            // Only the SessionOrder values change here; nothing is sent to the web API.
            if (!moveLeft && session.SessionOrder < (this.Sessions.Count))
            {
                var rightSession = this.Sessions.FirstOrDefault(x => x.SessionOrder == session.SessionOrder + 1);
                if (rightSession != null)
                    rightSession.SessionOrder--;

                session.SessionOrder++;
            }
        }

        private void DuplicateSession(UnrankedSessionViewModel session)
        {
            var newSession = new UnrankedSessionViewModel(this.EditModeSessionCommand, this.EditModeGroupCommand, session.Duplicate(this.SessionDate));
            // With orders running 0 to Count-1, Count places the copy after the last session.
            newSession.SessionOrder = this.Sessions.Count;
            var unrankedNewSession = newSession.GetUnrankedSession(this.SessionDate);
            // The copy is posted for the current date before it is added to the local list.
            this.WebApiService.PostUnrankedSession(unrankedNewSession);
            this.Sessions.Add(newSession);
        }

        #endregion Unranked Session Edit Mode
    }
}
