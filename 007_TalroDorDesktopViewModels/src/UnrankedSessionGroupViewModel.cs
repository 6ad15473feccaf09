/*
 * Holds one group of an unranked session for editing: its fields, a collection of player slot view
 * models, and the commands the view binds to. SlotCount drives the slots: setting it calls
 * AdjustOpenSlots, which adds or removes empty slots until the collection size matches, then
 * renumbers so named players come first. GetUnrankedSessionGroup turns the state back into the
 * data model, and StopEdit, Upload and MarkForDelete each post that model through the web API
 * service. Pasted multi-line text fills empty slots with usernames and raises SlotCount when they
 * overflow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class UnrankedSessionGroupViewModel : BaseViewModel<UnrankedSessionGroupViewModel>
    {
        #region Fields

        /// <summary>
        /// Resolved from the container once per instance and used for every post of this group.
        /// </summary>
        private readonly IWebApiService _webApiService;

        #endregion

        #region Constructor

        /// <summary>
        /// Every other constructor chains here, so the player collection exists before SlotCount is
        /// set. The SlotCount setter counts the collection's named players, so it needs that
        /// collection in place. Notes starts empty rather than null, which keeps ShowNoteTooltip
        /// false until a note is typed.
        /// </summary>
        public UnrankedSessionGroupViewModel(ICommand editModeGroupCommand)
        {
            _webApiService = Container.GetObject<IWebApiService>();
            UnrankedSessionGroupPlayers = new ObservableCollection<UnrankedSessionGroupPlayerViewModel>();
            AddGroupPlayerCommand = new RelayCommand((x) => AddGroupPlayer());
            // The parameter must be a string. Only "True" opens the note editor, and any other
            // string closes it.
            EditGroupNoteCommand = new RelayCommand((x) => ShowGroupEditNote = (string)x == "True");
            ClearPlayerCommand = new RelayCommand((x) => ClearPlayer((UnrankedSessionGroupPlayerViewModel)x));
            GroupPasteCommand = new RelayCommand<DataObjectPastingEventArgs>(OnGroupPaste);
            EditModeGroupCommand = editModeGroupCommand;

            Notes = string.Empty;
        }

        /// <summary>
        /// SlotCount is set after Id, and its setter runs AdjustOpenSlots, so a new group starts
        /// with exactly one empty slot.
        /// </summary>
        public UnrankedSessionGroupViewModel(Guid unrankedSessionId, bool isSinglePlayer, ICommand editModeGroupCommand) : this(editModeGroupCommand)
        {
            Id = Guid.NewGuid();
            UnrankedSessionId = unrankedSessionId;
            IsSinglePlayer = isSinglePlayer;
            Name = isSinglePlayer ? "New User" : "New Group";
            SlotCount = 1;
        }

        /// <summary>
        /// SlotCount is set while the collection is still empty, so the setter's AdjustOpenSlots
        /// adds placeholder slots. ClearAndAddRange then discards them. A stored SlotCount of 0 is
        /// rejected by the setter and stays at its default of 0.
        /// </summary>
        public UnrankedSessionGroupViewModel(UnrankedSessionGroup group, ICommand editModeGroupCommand) : this(editModeGroupCommand)
        {
            Id = group.Id;
            UnrankedSessionId = group.UnrankedSessionId;
            Name = group.Name;
            TeamColor = group.TeamColor;
            SlotCount = group.SlotCount;
            IsDeleted = group.IsDeleted;
            Notes = group.Notes;
            UpdatedDateTime = group.UpdatedDateTime;
            CreatedDateTime = group.CreatedDateTime;
            IsSinglePlayer = group.IsSinglePlayer;
            UnrankedSessionGroupPlayers.ClearAndAddRange(group.UnrankedSessionGroupPlayers.Select(x => new UnrankedSessionGroupPlayerViewModel(x)));

            // Pads the loaded players with empty slots up to SlotCount. For example, 2 stored
            // players with SlotCount 4 get empty slots with indices 2 and 3.
            for (var idx = UnrankedSessionGroupPlayers.Count; idx < SlotCount; idx++)
                UnrankedSessionGroupPlayers.Add(new UnrankedSessionGroupPlayerViewModel(Guid.NewGuid(), idx));

            // A single-player group shows its player's name, falling back to the stored group name
            // and then "New User".
            if (IsSinglePlayer)
                Name = group.UnrankedSessionGroupPlayers.FirstOrDefault()?.Name ?? group.Name ?? "New User";
        }

        #endregion

        #region Properties

        public Guid Id { get; set; }

        public Guid UnrankedSessionId { get; set; }

        public ObservableCollection<UnrankedSessionGroupPlayerViewModel> UnrankedSessionGroupPlayers
        {
            get => GetValue<ObservableCollection<UnrankedSessionGroupPlayerViewModel>>(c => c.UnrankedSessionGroupPlayers);
            set => SetValue(c => c.UnrankedSessionGroupPlayers, value, c => c.MaximumSlotCountDisplay);
        }

        /// <summary>
        /// Named slots come first because false sorts before true, then slots are ordered by
        /// OrderNumber.
        /// </summary>
        public IOrderedEnumerable<UnrankedSessionGroupPlayerViewModel> SortedUnrankedSessionGroupPlayers => UnrankedSessionGroupPlayers.OrderBy(x => x.IsEmptySlot).ThenBy(x => x.OrderNumber);

        public string Name
        {
            get => GetValue<string>(c => c.Name);
            set => SetValue(c => c.Name, value);
        }

        public bool EditModeEnabled
        {
            get => GetValue<bool>(c => c.EditModeEnabled);
            set => SetValue(c => c.EditModeEnabled, value, c => c.ShowNoteTooltip);
        }

        public TeamColor TeamColor
        {
            get => GetValue<TeamColor>(c => c.TeamColor);
            set => SetValue(c => c.TeamColor, value);
        }

        public int SlotCount
        {
            get => GetValue<int>(c => c.SlotCount);
            set
            {
                // Rejects zero, and any count below the number of named players. For example, with
                // 3 named players, setting 2 is ignored. Because that count is never negative,
                // every negative value is rejected too.
                if (value == 0 || value < UnrankedSessionGroupPlayers.Count(x => !string.IsNullOrEmpty(x.Name))) return;
                SetValue(c => c.SlotCount, value, c => c.MaximumSlotCountDisplay);
                AdjustOpenSlots();
            }
        }

        public bool IsSinglePlayer
        {
            get => GetValue<bool>(c => c.IsSinglePlayer);
            set => SetValue(c => c.IsSinglePlayer, value);
        }

        /// <summary>
        /// Shows named players over slots, for example "[2/4]".
        /// </summary>
        public string MaximumSlotCountDisplay => $"[{UnrankedSessionGroupPlayers.Count(x => !string.IsNullOrEmpty(x.Name))}/{SlotCount}]";

        public string MaximumSlotCountEditDisplay => $"[{UnrankedSessionGroupPlayers.Count(x => !string.IsNullOrEmpty(x.Name))}|";

        public bool IsDeleted
        {
            get => GetValue<bool>(c => c.IsDeleted);
            set => SetValue(c => c.IsDeleted, value);
        }

        public string Notes
        {
            get => GetValue<string>(c => c.Notes);
            set => SetValue(c => c.Notes, value, c => c.ShowNoteTooltip);
        }

        public bool ShowNoteTooltip => !string.IsNullOrEmpty(Notes) && !EditModeEnabled;
        public DateTime CreatedDateTime
        {
            get => GetValue<DateTime>(c => c.CreatedDateTime);
            set => SetValue(c => c.CreatedDateTime, value);
        }

        public DateTime UpdatedDateTime
        {
            get => GetValue<DateTime>(c => c.UpdatedDateTime);
            set => SetValue(c => c.UpdatedDateTime, value);
        }

        public bool ShowGroupEditNote
        {
            get => GetValue<bool>(c => c.ShowGroupEditNote);
            set => SetValue(c => c.ShowGroupEditNote, value);
        }

        public ICommand AddGroupPlayerCommand
        {
            get => GetValue<ICommand>(c => c.AddGroupPlayerCommand);
            set => SetValue(c => c.AddGroupPlayerCommand, value);
        }

        public ICommand EditModeGroupCommand
        {
            get => GetValue<ICommand>(c => c.EditModeGroupCommand);
            set => SetValue(c => c.EditModeGroupCommand, value);
        }

        public ICommand EditGroupNoteCommand
        {
            get => GetValue<ICommand>(c => c.EditGroupNoteCommand);
            set => SetValue(c => c.EditGroupNoteCommand, value);
        }

        public ICommand ClearPlayerCommand
        {
            get => GetValue<ICommand>(c => c.ClearPlayerCommand);
            set => SetValue(c => c.ClearPlayerCommand, value);
        }

        public ICommand GroupPasteCommand
        {
            get => GetValue<ICommand>(c => c.GroupPasteCommand);
            set => SetValue(c => c.GroupPasteCommand, value);
        }

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Does nothing unless editing. Slots are reconciled before posting, so the posted
        /// SlotCount and players agree. The raised notifications refresh the counters and the
        /// sorted list after the child slots leave edit mode.
        /// </summary>
        public void StopEdit()
        {
            if (!EditModeEnabled) return;
            AdjustOpenSlots();
            _webApiService.PostUnrankedSessionGroup(GetUnrankedSessionGroup());
            EditModeEnabled = false;
            ShowGroupEditNote = false;
            UnrankedSessionGroupPlayers.ForEach(x => x.EditModeEnabled = false);
            OnPropertyChanged(x => x.MaximumSlotCountDisplay);
            OnPropertyChanged(x => x.MaximumSlotCountEditDisplay);
            OnPropertyChanged(x => x.SortedUnrankedSessionGroupPlayers);
        }

        /// <summary>
        /// Reconciles slots and returns the post's task so the caller can await the result.
        /// </summary>
        public Task<bool> Upload()
        {
            AdjustOpenSlots();
            return _webApiService.PostUnrankedSessionGroup(GetUnrankedSessionGroup());
        }

        /// <summary>
        /// Empty slots are left out, so only named players are sent. In a single-player group, each
        /// sent player takes the group's Name instead of its own.
        /// </summary>
        public UnrankedSessionGroup GetUnrankedSessionGroup()
        {
            var unrankedSessionGroup = new UnrankedSessionGroup
            {
                Id = Id,
                IsDeleted = IsDeleted,
                Name = Name,
                Notes = Notes,
                SlotCount = SlotCount,
                TeamColor = TeamColor,
                UnrankedSessionId = UnrankedSessionId,
                UnrankedSessionGroupPlayers = UnrankedSessionGroupPlayers.Where(x => !string.IsNullOrEmpty(x.Name)).Select(x => x.GetUnrankedSessionGroupPlayer(IsSinglePlayer ? Name : x.Name)).ToList(),
                UpdatedDateTime = UpdatedDateTime, IsSinglePlayer = IsSinglePlayer, CreatedDateTime = CreatedDateTime

            };

            return unrankedSessionGroup;
        }

        /// <summary>
        /// Builds a copy under a new group id for another session, with UTC timestamps. A
        /// single-player group keeps all its slots, empty ones too, and is named "Solo". Each
        /// player copy is tied to the new group id.
        /// </summary>
        public UnrankedSessionGroup Duplicate(Guid sessionId)
        {
            var groupId = Guid.NewGuid();
            var unrankedSessionGroup = new UnrankedSessionGroup
            {
                Id = groupId,
                IsDeleted = IsDeleted,
                Name = IsSinglePlayer ? "Solo" : Name,
                Notes = Notes,
                SlotCount = SlotCount,
                TeamColor = TeamColor,
                UnrankedSessionId = sessionId,
                UnrankedSessionGroupPlayers = UnrankedSessionGroupPlayers.Where(x => !string.IsNullOrEmpty(x.Name) || IsSinglePlayer).Select(x => x.Duplicate(groupId, IsSinglePlayer ? Name : x.Name)).ToList(),
                UpdatedDateTime = DateTime.UtcNow,
                IsSinglePlayer = IsSinglePlayer,
                CreatedDateTime = DateTime.UtcNow
            };

            return unrankedSessionGroup;
        }

        /// <summary>
        /// Unlike the Guid overload, this copy keeps every slot, clears IsDeleted, and uses local
        /// time. The group model is built first so each player copy can reference it. The result is
        /// wrapped in a view model and added to the session before it is returned.
        /// </summary>
        public UnrankedSessionGroupViewModel Duplicate(UnrankedSessionViewModel session)
        {
            var unrankedSessionGroup = new UnrankedSessionGroup
            {
                Id = Guid.NewGuid(),
                IsDeleted = false,
                Name = Name,
                Notes = Notes,
                SlotCount = SlotCount,
                TeamColor = TeamColor,
                UnrankedSessionId = session.Id,
                UpdatedDateTime = DateTime.Now,
                CreatedDateTime = DateTime.Now,
                IsSinglePlayer = IsSinglePlayer
            };

            unrankedSessionGroup.UnrankedSessionGroupPlayers = UnrankedSessionGroupPlayers.Select(x => x.Duplicate(unrankedSessionGroup)).ToList();

            var group = new UnrankedSessionGroupViewModel(unrankedSessionGroup, EditModeGroupCommand);
            session.AddGroup(group, false);
            return group;
        }

        /// <summary>
        /// Posts the deletion flag without reconciling slots first.
        /// </summary>
        public void MarkForDelete()
        {
            IsDeleted = true;
            EditModeEnabled = false;
            _webApiService.PostUnrankedSessionGroup(GetUnrankedSessionGroup());
        }

        #endregion

        #region Private Methods

        private void AddGroupPlayer()
        {
            SlotCount++;
        }

        /// <summary>
        /// Clearing works in two steps. A named slot is first blanked. Clearing an already-empty
        /// slot removes it and lowers SlotCount. The removal happens first, so the setter's
        /// AdjustOpenSlots finds no difference. When SlotCount is 1, the decrement to 0 is
        /// rejected, so the slot is removed but the count stays at 1.
        /// </summary>
        private void ClearPlayer(UnrankedSessionGroupPlayerViewModel player)
        {
            if (string.IsNullOrEmpty(player.Name))
            {
                UnrankedSessionGroupPlayers.Remove(player);
                SlotCount--;
            }
            else
            {
                player.Name = string.Empty;
                OnPropertyChanged(new[] { nameof(MaximumSlotCountEditDisplay), nameof(MaximumSlotCountDisplay) });
            }
        }

        private void AdjustOpenSlots()
        {
            // A positive difference appends empty slots, each numbered by the current collection
            // size. A negative one removes the first empty slots. For example, SlotCount 5 with 3
            // slots appends slots numbered 3 and 4.
            var openSlots = SlotCount - UnrankedSessionGroupPlayers.Count();

            if (openSlots > 0)
            {
                for (var idx = 0; idx < openSlots; idx++)
                    UnrankedSessionGroupPlayers.Add(new UnrankedSessionGroupPlayerViewModel(Id, UnrankedSessionGroupPlayers.Count));
            }
            else if (openSlots < 0)
            {
                for (var idx = 0; idx < Math.Abs(openSlots); idx++)
                    UnrankedSessionGroupPlayers.Remove(UnrankedSessionGroupPlayers.First(x => string.IsNullOrEmpty(x.Name)));
            }
            var idx2 = 0;

            // Numbers slots in sorted order, so named players get 0, 1, and so on, ahead of empty
            // slots.
            SortedUnrankedSessionGroupPlayers.ForEach(x => x.OrderNumber = idx2++);

            // Numbers the empty slots again in collection order, starting after the named count.
            // With 2 named and 2 empty slots, the empty ones get 2 and 3.
            var idx3 = UnrankedSessionGroupPlayers.Count(x => !x.IsEmptySlot);
            foreach (var p in UnrankedSessionGroupPlayers.Where(x => x.IsEmptySlot))
                p.OrderNumber = idx3++;

            OnPropertyChanged(x => x.MaximumSlotCountDisplay);
            OnPropertyChanged(x => x.MaximumSlotCountEditDisplay);
            OnPropertyChanged(x => x.SortedUnrankedSessionGroupPlayers);
        }

        private void OnGroupPaste(DataObjectPastingEventArgs e)
        {
            // Only text containing a line break is handled. Single-line text returns early and
            // leaves the event untouched.
            var clipboardText = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;

            if (string.IsNullOrEmpty(clipboardText) || !clipboardText.Contains("\r\n")) return;
            //If this is a single player group, we don't want to do the paste
            if (IsSinglePlayer) return;
            // Splits on CRLF and drops blank lines, so trailing newlines add no names.
            var validUsernames = clipboardText.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            for (var i = 0; i < validUsernames.Length; i++)
            {
                var username = validUsernames[i];
                // Skips names already in the group, including ones added earlier in this same
                // paste, so repeated lines add one player.
                if (UnrankedSessionGroupPlayers.Any(x => x.Name == username))
                    continue;
                // Fills the first empty slot if there is one. Otherwise it appends a player whose
                // OrderNumber equals the current maximum, or 0 when the group is empty.
                var player = UnrankedSessionGroupPlayers.FirstOrDefault(x => string.IsNullOrEmpty(x.Name));

                if (player != null)
                    player.Name = username;
                else
                    UnrankedSessionGroupPlayers.Add(new UnrankedSessionGroupPlayerViewModel(new UnrankedSessionGroupPlayer { Id = Guid.NewGuid(), Name = username, OrderNumber = UnrankedSessionGroupPlayers.Any() ? UnrankedSessionGroupPlayers.Max(x => x.OrderNumber) : 0 }));
            }

            // Raises SlotCount to cover any appended players. The setter then reconciles and
            // renumbers the slots.
            if (UnrankedSessionGroupPlayers.Count > SlotCount)
                SlotCount = UnrankedSessionGroupPlayers.Count;
        }
        #endregion

        #endregion
    }
}
