/*
 * Holds one unranked session for the desktop UI: its name, slot limit, order, notes and a list of
 * group view models, built fresh, from a stored session, or from a template session. Commands
 * created in the constructor route UI actions into AddGroup, the note toggle and OnPlayerPaste,
 * while the two edit commands are handed in by the owner. StopEdit ends editing and posts the
 * session through the web API service when session edit mode was on. GetUnrankedSession and
 * Duplicate turn the view model back into an UnrankedSession model, with each group converting
 * itself. Because adding to or removing from the collection does not run its setter, group changes
 * raise SlotCountDisplay by hand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalroDor.Common.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using PelbeNo.Common;
using PelbeNo.Common.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class UnrankedSessionViewModel : BaseViewModel<UnrankedSessionViewModel>
    {
        private readonly IWebApiService _webApiService;
        private readonly ILicenseProvider _licenseProvider;

        /// <summary>
        /// Every other constructor chains here first, so the services, FacilityId from the licensed
        /// customer, the empty group collection and the commands exist before the specific fields
        /// are set.
        /// </summary>
        public UnrankedSessionViewModel(ICommand editModeSessionCommand, ICommand editModeGroupCommand)
        {
            _webApiService = Container.GetObject<IWebApiService>();
            _licenseProvider = Container.GetObject<ILicenseProvider>();
            FacilityId = _licenseProvider.GetCustomer().FacilityId;
            UnrankedSessionGroups = new ItemObservableCollection<UnrankedSessionGroupViewModel>();
            EditModeSessionCommand = editModeSessionCommand;
            EditModeGroupCommand = editModeGroupCommand;
            AddGroupCommand = new RelayCommand(x => AddGroup(false));
            AddPlayerCommand = new RelayCommand(x => AddGroup(true));
            // The command parameter is compared as a string, so only "True" shows the note editor;
            // any other value, null included, hides it.
            EditSessionNoteCommand = new RelayCommand(x => ShowSessionEditNote = (string)x == "True");
            PlayerPasteCommand = new RelayCommand<DataObjectPastingEventArgs>(OnPlayerPaste);
            Notes = string.Empty;
        }

        /// <summary>
        /// Starts a brand-new session with a fresh Id and no groups.
        /// </summary>
        public UnrankedSessionViewModel(ICommand editModeEnabledCommand, ICommand editModeGroupCommand, string name) : this(editModeEnabledCommand, editModeGroupCommand)
        {
            Id = Guid.NewGuid();
            Name = name;
        }

        public UnrankedSessionViewModel(ICommand editModeEnabledCommand, ICommand editModeGroupCommand, UnrankedSession unrankedSession) : this(editModeEnabledCommand, editModeGroupCommand)
        {
            Id = unrankedSession.Id;
            Name = unrankedSession.Name;
            MaximumSlotCount = unrankedSession.MaximumSlotCount;
            SessionOrder = unrankedSession.SessionOrder;
            Notes = unrankedSession.Notes;
            SessionDate = unrankedSession.SessionDate;
            // Groups flagged as deleted are left out and the rest keep creation order; each is
            // given the shared group edit command.
            UnrankedSessionGroups.ClearAndAddRange(unrankedSession.UnrankedSessionGroups.Where(x => !x.IsDeleted).OrderBy(x => x.CreatedDateTime).Select(x => new UnrankedSessionGroupViewModel(x, EditModeGroupCommand)));
        }

        /// <summary>
        /// A template session supplies only name, slot limit and order; the session gets a new Id
        /// and no groups, and keeps the empty Notes and default SessionDate.
        /// </summary>
        public UnrankedSessionViewModel(ICommand editModeEnabledCommand, ICommand editModeGroupCommand, UnrankedTemplateSession unrankedTemplateSession) : this(editModeEnabledCommand, editModeGroupCommand)
        {
            Id = Guid.NewGuid();
            Name = unrankedTemplateSession.Name;
            MaximumSlotCount = unrankedTemplateSession.MaximumSlotCount;
            SessionOrder = unrankedTemplateSession.SessionOrder;
        }

        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public DateTime SessionDate { get; set; }
        public string Name { get => GetValue(c => Name); set => SetValue(c => Name, value); }
        public int MaximumSlotCount { get => GetValue(c => MaximumSlotCount); set => SetValue(c => MaximumSlotCount, value, c => SlotCountDisplay); }
        public string Notes { get => GetValue(c => Notes); set => SetValue(c => Notes, value); }
        public ObservableCollection<UnrankedSessionGroupViewModel> UnrankedSessionGroups { get => GetValue(c => UnrankedSessionGroups); set => SetValue(c => UnrankedSessionGroups, value, c => SlotCountDisplay); }
        /// <summary>
        /// Sums slot counts across groups against the limit, e.g. groups of 2 and 1 with
        /// MaximumSlotCount 8 give "[3/8]".
        /// </summary>
        public string SlotCountDisplay => $"[{UnrankedSessionGroups.Sum(x => x.SlotCount)}/{MaximumSlotCount}]";
        /// <summary>
        /// Shows only the used count, e.g. "[3|" for the same groups.
        /// </summary>
        public string SlotCountEditDisplay => $"[{UnrankedSessionGroups.Sum(x => x.SlotCount)}|";
        public int SessionOrder { get => GetValue(c => SessionOrder); set => SetValue(c => SessionOrder, value); }
        /// <summary>
        /// The extra selectors name the slot displays and both editing flags as properties that
        /// depend on this one.
        /// </summary>
        public bool EditModeEnabled { get => GetValue(c => EditModeEnabled); set => SetValue(c => EditModeEnabled, value, c => SlotCountDisplay, c => SlotCountEditDisplay, c => IsEditingGroup, c => IsEditingAnything); }
        public bool IsEditingGroup { get => GetValue(c => IsEditingGroup); set => SetValue(c => IsEditingGroup, value, c => IsEditingAnything); }
        public bool IsEditingAnything => EditModeEnabled || IsEditingGroup;
        public bool IsDeleted { get => GetValue(c => IsDeleted); set => SetValue(c => IsDeleted, value); }
        public bool ShowSessionEditNote { get => GetValue(c => ShowSessionEditNote); set => SetValue(c => ShowSessionEditNote, value); }
        public UnrankedSessionGroupViewModel EditingGroup { get => GetValue(c => EditingGroup); set => SetValue(c => EditingGroup, value); }
        public ICommand EditModeSessionCommand { get => GetValue(c => EditModeSessionCommand); set => SetValue(c => EditModeSessionCommand, value); }
        public ICommand EditModeGroupCommand { get => GetValue(c => EditModeGroupCommand); set => SetValue(c => EditModeGroupCommand, value); }
        public ICommand MoveGroupCommand { get => GetValue(c => MoveGroupCommand); set => SetValue(c => MoveGroupCommand, value); }
        public ICommand EditModeDisabledCommand { get => GetValue(c => EditModeDisabledCommand); set => SetValue(c => EditModeDisabledCommand, value); }
        public ICommand AddGroupCommand { get => GetValue(c => AddGroupCommand); set => SetValue(c => AddGroupCommand, value); }
        public ICommand AddPlayerCommand { get => GetValue(c => AddPlayerCommand); set => SetValue(c => AddPlayerCommand, value); }
        public ICommand EditSessionNoteCommand { get => GetValue(c => EditSessionNoteCommand); set => SetValue(c => EditSessionNoteCommand, value); }
        public ICommand PlayerPasteCommand { get => GetValue(c => PlayerPasteCommand); set => SetValue(c => PlayerPasteCommand, value); }

        /// <summary>
        /// Saves only when session edit mode was on, posting with the current SessionDate before
        /// the flag is cleared; group editing, the note editor and every group's own edit state are
        /// reset either way, and the slot display is refreshed.
        /// </summary>
        public void StopEdit()
        {
            if (EditModeEnabled)
            {
                _webApiService.PostUnrankedSession(GetUnrankedSession(SessionDate));
                EditModeEnabled = false;
            }
            IsEditingGroup = false;
            ShowSessionEditNote = false;
            foreach (var group in UnrankedSessionGroups)
                group.StopEdit();
            EditingGroup = null;
            OnPropertyChanged(c => SlotCountDisplay);
        }

        /// <summary>
        /// Backs the two add commands: true makes a single-player entry, false a regular group,
        /// both tied to this session's Id.
        /// </summary>
        private void AddGroup(bool isSinglePlayer)
        {
            UnrankedSessionGroups.Add(new UnrankedSessionGroupViewModel(Id, isSinglePlayer, EditModeGroupCommand));
            OnPropertyChanged(x => x.SlotCountDisplay);
        }
        /// <summary>
        /// Adds a prepared group; with upload set, the group uploads itself only after it is in the
        /// list and the displays have been raised.
        /// </summary>
        public void AddGroup(UnrankedSessionGroupViewModel group, bool upload = false)
        {
            UnrankedSessionGroups.Add(group);
            OnPropertyChanged(x => x.MaximumSlotCount);
            OnPropertyChanged(x => x.SlotCountDisplay);
            if (upload)
                group.Upload();
        }

        /// <summary>
        /// Removing changes the summed slot count, so the displays are raised by hand.
        /// </summary>
        public void RemoveGroup(UnrankedSessionGroupViewModel group)
        {
            UnrankedSessionGroups.Remove(group);
            OnPropertyChanged(x => x.MaximumSlotCount);
            OnPropertyChanged(x => x.SlotCountDisplay);
        }

        /// <summary>
        /// The date comes from the caller rather than SessionDate, and UpdatedDateTime is stamped
        /// with the current UTC time on every call.
        /// </summary>
        public UnrankedSession GetUnrankedSession(DateTime sessionDate)
        {
            return new UnrankedSession
            {
                Id = Id,
                Name = Name,
                IsDeleted = IsDeleted,
                MaximumSlotCount = MaximumSlotCount,
                Notes = Notes,
                SessionOrder = SessionOrder,
                FacilityId = FacilityId,
                SessionDate = sessionDate,
                UpdatedDateTime = DateTime.UtcNow,
                UnrankedSessionGroups = UnrankedSessionGroups.Select(x => x.GetUnrankedSessionGroup()).ToList()
            };
        }

        /// <summary>
        /// Builds a copy under a new Id; each group is duplicated against that Id so the copies
        /// belong to the new session, not this one.
        /// </summary>
        public UnrankedSession Duplicate(DateTime sessionDate)
        {
            var sessionId = Guid.NewGuid();
            return new UnrankedSession
            {
                Id = sessionId,
                Name = Name,
                IsDeleted = IsDeleted,
                MaximumSlotCount = MaximumSlotCount,
                Notes = Notes,
                FacilityId = FacilityId,
                UpdatedDateTime = DateTime.UtcNow,
                SessionDate = sessionDate,
                UnrankedSessionGroups = UnrankedSessionGroups.Select(x => x.Duplicate(sessionId)).ToList()
            };
        }

        /// <summary>
        /// Turns a multi-line paste into a single-player entry into one player per line; pastes
        /// that are not text or hold no line break return at once without touching the event.
        /// </summary>
        public void OnPlayerPaste(DataObjectPastingEventArgs e)
        {
            var copiedText = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;
            if (string.IsNullOrEmpty(copiedText) || !copiedText.Contains("\r\n"))
                return;
            var sourceTextBox = (TextBox)e.OriginalSource;
            var unrankedSessionGroupViewModel = sourceTextBox.DataContext as UnrankedSessionGroupViewModel;
            // Pastes into a regular group's box are left alone; the source must be a TextBox whose
            // DataContext is a group view model.
            if (!unrankedSessionGroupViewModel.IsSinglePlayer)
                return;
            // For example, "alice\r\nbob\r\n" yields two names; the trailing empty entry is
            // dropped.
            var usernames = copiedText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var username in usernames)
            {
                // Names already held by a single-player group are skipped, compared exactly and
                // case-sensitively.
                if (UnrankedSessionGroups.Where(x => x.IsSinglePlayer).Any(x => x.Name == username))
                    continue;
                // Placeholder entries, empty or "New User", are reused first; with one
                // placeholder, alice fills it and bob gets a new group.
                var emptySinglePlayerGroup = UnrankedSessionGroups.FirstOrDefault(x => x.IsSinglePlayer && (string.IsNullOrEmpty(x.Name) || x.Name == "New User"));
                if (emptySinglePlayerGroup != null)
                {
                    emptySinglePlayerGroup.Name = username;
                    emptySinglePlayerGroup.Upload();
                }
                else
                {
                    // A new entry takes one slot and is uploaded as soon as AddGroup has listed
                    // it.
                    var group = new UnrankedSessionGroupViewModel(new UnrankedSessionGroup
                    {
                        Id = Guid.NewGuid(),
                        UnrankedSessionId = Id,
                        CreatedDateTime = DateTime.UtcNow,
                        IsSinglePlayer = true,
                        SlotCount = 1,
                        Name = username
                    }, EditModeGroupCommand);
                    AddGroup(group, true);
                }
            }
            // The source box's group name is cleared after all names are placed.
            unrankedSessionGroupViewModel.Name = "";
        }
    }
}
