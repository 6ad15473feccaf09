/*
 * View model for one event in a show. A static constructor builds a shared catalogue of event
 * configurations and the list of event types offered for selection. Each instance copies a
 * ShowEvent's fields into observable properties. Setting EventType looks up that catalogue to
 * decide whether the parameter is empty, numeric or a dropdown. A sound file list is shared by
 * every instance and built from a sound folder plus any custom paths seen so far. Preview and edit
 * actions go through ShowEventEditorViewModel, and ToShowEvent turns the state back into a
 * ShowEvent.
 */
using TalroDor.Common.Enums;
using TalroDor.Data;
using PelbeNo.Common.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using PelbeNo.Common.Attributes;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Converters;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Extensions;
using NAudio.Wave;
using PelbeNo.Common.Languages;
using System.Collections.ObjectModel;

namespace TalroDor.Desktop.ViewModels {
    public class ShowEventViewModel : BaseViewModel<ShowEventViewModel> {
        /// <summary>
        /// Catalogue of every selectable event kind, one entry per ShowEventType, with its
        /// SortOrder, parameter shape and display prefix and suffix; it is shared by all instances
        /// and filled once in the static constructor.
        /// </summary>
        private static readonly List<ShowEvent> AvailableEventConfigurations;
        /// <summary>
        /// Event types for selection, built from the catalogue in SortOrder, so the order of the
        /// Add calls below does not decide the display order.
        /// </summary>
        public static List<EnumDisplay<ShowEventType>> AvailableEventTypes;

        /// <summary>
        /// Absolute folder scanned for sound files; RefreshExistingSoundFiles strips this prefix to
        /// get relative names.
        /// </summary>
        private static readonly string SoundFileDirectory;

        /// <summary>
        /// Extensions are stored without the dot and compared case-sensitively with List.Contains,
        /// so a file ending in ".MP3" is not listed.
        /// </summary>
        private static readonly List<string> AllowedSoundFileExtensions;
        /// <summary>
        /// Dictionary keys added to or removed from the team colour options below.
        /// </summary>
        private const string Tie = "Tie";
        private const string Any = "Any";
        private const string Auto = "Auto";

        /// <summary>
        /// Options shown for sound selection, shared by all instances; the shown code only adds to
        /// it, so a file deleted from disk stays listed until restart.
        /// </summary>
        public static ConcurrentObservableCollection<string> AvailableSoundFiles;

        /// <summary>
        /// Replaced as a whole on every refresh: the empty entry, the custom sentinel, then the
        /// files found on disk.
        /// </summary>
        public static IList<string> ExistingSoundFiles;

        /// <summary>
        /// Paths that came from loaded events or from the sound editor; entries are added here and
        /// never removed, and they are merged into AvailableSoundFiles even when absent from disk.
        /// </summary>
        public static IList<string> CustomSoundFiles;

        /// <summary>
        /// Sentinel entry in the sound list; choosing it makes SoundFileChanged ask the shows page
        /// to open the sound path editor.
        /// </summary>
        public string CustomSoundFile = "CUSTOM...";

        static ShowEventViewModel() {
            AvailableEventConfigurations = new List<ShowEvent>();

            // GetFullPath resolves the ".." so the string has the same form as the paths returned
            // by Directory.EnumerateFiles, which the prefix Replace in RefreshExistingSoundFiles
            // relies on.
            SoundFileDirectory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Data", "Sound"));

            AllowedSoundFileExtensions = new List<string> { "mp3", "wav" };

            AvailableSoundFiles = new ConcurrentObservableCollection<string>();

            ExistingSoundFiles = new List<string>();
            CustomSoundFiles = new List<string>();

            // Maps each colour's name to its integer value as text; ToDictionary throws if two
            // colours share a name.
            var allTeamColors = TeamColorUtility.AllColors.ToDictionary(x => x.ToString(), x => ((int)x).ToString());

            // Any maps to an empty value, so choosing it passes no specific colour.
            allTeamColors[Any] = "";

            // Drops Auto and puts Any ahead of the colours; OrderBy is stable, so the colours keep
            // their original relative order.
            allTeamColors = allTeamColors.Where(x => x.Key != Auto).OrderBy(x => x.Key == Any ? 1 : 2).ToDictionary(x => x.Key, x => x.Value);
            // Copied so that adding Tie below affects only the ChangeShow options and not the
            // other dropdowns.
            var allTeamColorsWithActions = allTeamColors.ToDictionary(x => x.Key, x => x.Value);
            allTeamColorsWithActions[Tie] = "TIE";

            // Main Controls
            AvailableEventConfigurations.Add(new ShowEventNullType(100, ShowEventType.TimerPause));
            AvailableEventConfigurations.Add(new ShowEventNullType(110, ShowEventType.TimerStop));
            AvailableEventConfigurations.Add(new ShowEventNullType(200, ShowEventType.TimerStart));
            AvailableEventConfigurations.Add(new ShowEventNullType(300, ShowEventType.MatchReset));
            AvailableEventConfigurations.Add(new ShowEventNullType(310, ShowEventType.MatchStart));
            AvailableEventConfigurations.Add(new ShowEventNullType(320, ShowEventType.MatchEnd));
            AvailableEventConfigurations.Add(new ShowEventNumericType(330, ShowEventType.MatchDuration, 0, null, null, "seconds"));
            AvailableEventConfigurations.Add(new ShowEventNumericType(335, ShowEventType.TieBreakerDuration, 0, null, null, "seconds"));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(340, ShowEventType.MatchWinner, allTeamColors));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(350, ShowEventType.MatchLoser, allTeamColors));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(360, ShowEventType.MatchTie, allTeamColors));
            AvailableEventConfigurations.Add(new ShowEventNumericType(370, ShowEventType.MatchPlayerKills, 1, null, null, "kills"));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(380, ShowEventType.DisableScoring, allTeamColors));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(390, ShowEventType.EnableScoring, allTeamColors));
            AvailableEventConfigurations.Add(new ShowEventNullType(500, ShowEventType.SwitchBrackets));
            AvailableEventConfigurations.Add(new ShowEventNullType(510, ShowEventType.TimeExpired));
            AvailableEventConfigurations.Add(new ShowEventNullType(600, ShowEventType.MonitorPlayerAFK));
            AvailableEventConfigurations.Add(new ShowEventNullType(610, ShowEventType.MonitorPlayerDisconnected));
            AvailableEventConfigurations.Add(new ShowEventNumericType(700, ShowEventType.HealthUpdated, 0, null, null, "health"));
            AvailableEventConfigurations.Add(new ShowEventNullType(800, ShowEventType.PlayerRespawn));
            AvailableEventConfigurations.Add(new ShowEventNullType(810, ShowEventType.PlayerKillDeath));
            AvailableEventConfigurations.Add(new ShowEventNullType(820, ShowEventType.PlayerDeath));
            AvailableEventConfigurations.Add(new ShowEventNullType(900, ShowEventType.PlayerKill));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(910, ShowEventType.PlayerChange, allTeamColors));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(920, ShowEventType.ChangePlayerName, allTeamColors));
            AvailableEventConfigurations.Add(new ShowEventNullType(930, ShowEventType.DisconnectAllPlayers));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(940, ShowEventType.DisconnectPlayer, allTeamColors));
            AvailableEventConfigurations.Add(new ShowEventNullType(1000, ShowEventType.RestartServer));
            AvailableEventConfigurations.Add(new ShowEventNullType(1010, ShowEventType.RestartRound));
            AvailableEventConfigurations.Add(new ShowEventNullType(1100, ShowEventType.PostMatchScore));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(1200, ShowEventType.EnableEquipment, allTeamColors));
            AvailableEventConfigurations.Add(new ShowEventDropdownType(1300, ShowEventType.DisableEquipment, allTeamColors));

            AvailableEventConfigurations.Add(new ShowEventDropdownType(1400, ShowEventType.ExecuteCommand, allTeamColors));

            // Configuration Actions
            AvailableEventConfigurations.Add(new ShowEventNumericType(2000, ShowEventType.Delay, null, 0, null, "seconds"));
            AvailableEventConfigurations.Add(new ShowEventNullType(2010, ShowEventType.ReloadPage));

            AvailableEventConfigurations.Add(new ShowEventDropdownType(2100, ShowEventType.ChangeShow, allTeamColorsWithActions));

            // Each configuration is wrapped in EnumDisplay for selection; duplicates would appear
            // twice, so each event type should be added only once.
            AvailableEventTypes = AvailableEventConfigurations.OrderBy(x => x.SortOrder).Select(x => new EnumDisplay<ShowEventType>(x.EventType)).ToList();
        }

        /// <summary>
        /// Returns the shared static list itself, so a change made through one instance is seen by
        /// all.
        /// </summary>
        public List<ShowEvent> EventConfigurations => AvailableEventConfigurations;

        public Guid Id { get; }

        public ShowEventType EventType {
            get {
                return GetValue<ShowEventType>(c => c.EventType);
            }
            // ChangeEventType runs before the value is stored, so ParameterType, limits, options
            // and prefix and suffix already match the new type when EventType changes.
            set {
                ChangeEventType(value);
                SetValue(c => c.EventType, value);
            }
        }

        public ShowViewModel Show {
            get => GetValue<ShowViewModel>(c => c.Show);
            set => SetValue(c => c.Show, value);
        }

        public string ParameterValue {
            get {
                return GetValue<string>(c => c.ParameterValue);
            }
            set {
                SetValue(c => c.ParameterValue, value);
            }
        }

        public string LightingCommand {
            get => GetValue<string>(c => c.LightingCommand);
            set => SetValue(c => c.LightingCommand, value);
        }

        public string SoundFilePath {
            get => GetValue<string>(c => c.SoundFilePath);
            set {
                // Captures the old path before the change so that CancelFromEditor can restore it;
                // this also runs in the constructor, where the old value is whatever the unset
                // property returns.
                PreviousSoundFilePath = SoundFilePath;
                SetValue(c => c.SoundFilePath, value);
            }
        }

        public string PreviousSoundFilePath {
            get => GetValue<string>(c => c.PreviousSoundFilePath);
            set => SetValue(c => c.PreviousSoundFilePath, value);
        }

        public bool ShouldSoundRepeat {
            get => GetValue<bool>(c => c.ShouldSoundRepeat);
            set => SetValue(c => c.ShouldSoundRepeat, value);
        }

        public int SortOrder {
            get => GetValue<int>(c => c.SortOrder);
            set => SetValue(c => c.SortOrder, value);
        }

        public string DisplayPrefix {
            get => GetValue<string>(c => c.DisplayPrefix);
            set => SetValue(c => c.DisplayPrefix, value);
        }
        public string DisplaySuffix {
            get => GetValue<string>(c => c.DisplaySuffix);
            set => SetValue(c => c.DisplaySuffix, value);
        }

        public int? MinimumValue {
            get => GetValue<int?>(c => c.MinimumValue);
            set => SetValue(c => c.MinimumValue, value);
        }

        public int? MaximumValue {
            get => GetValue<int?>(c => c.MaximumValue);
            set => SetValue(c => c.MaximumValue, value);
        }
        public IDictionary<string, string> ParameterDropdownOptions {
            get => GetValue<IDictionary<string, string>>(c => c.ParameterDropdownOptions);
            set => SetValue(c => c.ParameterDropdownOptions, value);
        }
        public ShowEventParameterType ParameterType {
            get {
                return GetValue<ShowEventParameterType>(c => c.ParameterType);
            }
            set {
                SetValue(c => c.ParameterType, value);
            }
        }

        /// <summary>
        /// An event type missing from the catalogue leaves all parameter metadata unchanged.
        /// Otherwise the switch picks the matching Configure overload by the configuration's
        /// runtime type.
        /// </summary>
        public void ChangeEventType(ShowEventType newType) {
            var eventConfig = AvailableEventConfigurations.FirstOrDefault(x => x.EventType == newType);
            if (eventConfig != null) {
                switch (eventConfig) {
                    case ShowEventNumericType eventType:
                        Configure(eventType);
                        break;
                    case ShowEventDropdownType eventType:
                        Configure(eventType);
                        break;
                    case ShowEventNullType eventType:
                        Configure(eventType);
                        break;
                }

                DisplayPrefix = eventConfig.DisplayPrefix;
                DisplaySuffix = eventConfig.DisplaySuffix;
            }
        }
        /// <summary>
        /// Only ParameterType is reset; MinimumValue, MaximumValue and ParameterDropdownOptions
        /// keep the values from the previous type.
        /// </summary>
        private void Configure(ShowEventNullType ev) {
            ParameterType = ShowEventParameterType.NotApplicable;
        }
        private void Configure(ShowEventNumericType ev) {
            ParameterType = ShowEventParameterType.Numeric;
            MinimumValue = ev.Min;
            MaximumValue = ev.Max;
        }
        private void Configure(ShowEventDropdownType ev) {
            ParameterType = ShowEventParameterType.Dropdown;
            ParameterDropdownOptions = ev.Options;
        }

        public ICommand DeleteCommand {
            get => GetValue<ICommand>(c => c.DeleteCommand);
            set => SetValue(c => c.DeleteCommand, value);
        }

        public ICommand SoundFileChangedCommand {
            get => GetValue<ICommand>(c => c.SoundFileChangedCommand);
            set => SetValue(c => c.SoundFileChangedCommand, value);
        }

        public ICommand PreviewLightsCommand {
            get => GetValue<ICommand>(c => c.PreviewLightsCommand);
            set => SetValue(c => c.PreviewLightsCommand, value);
        }
        public ICommand PreviewSoundCommand {
            get => GetValue<ICommand>(c => c.PreviewSoundCommand);
            set => SetValue(c => c.PreviewSoundCommand, value);
        }
        public ICommand RefreshSoundFilesCommand {
            get => GetValue<ICommand>(c => c.RefreshSoundFilesCommand);
            set => SetValue(c => c.RefreshSoundFilesCommand, value);
        }

        /// <summary>
        /// Show is assigned first and EventType before ParameterValue, so the parameter shape is
        /// configured by the time the stored value is copied in.
        /// </summary>
        public ShowEventViewModel(ShowEvent showEvent, ShowViewModel show, ICommand deleteEventCommand) {
            Show = show;

            Id = showEvent.Id;
            EventType = showEvent.EventType;
            ParameterValue = showEvent.ParameterValue;
            LightingCommand = showEvent.LightingCommand;
            SoundFilePath = showEvent.SoundFilePath;
            ShouldSoundRepeat = showEvent.ShouldSoundRepeat;
            SortOrder = showEvent.SortOrder;

            // The event's path is added to the shared custom list even if null or empty, so a path
            // no longer on disk still appears as an option.
            if (!CustomSoundFiles.Contains(SoundFilePath)) {
                CustomSoundFiles.Add(SoundFilePath);
            }

            // Blocks the constructor until the refresh task finishes, so AvailableSoundFiles holds
            // this event's path once construction returns.
            RefreshExistingSoundFiles().GetAwaiter().GetResult();

            DeleteCommand = deleteEventCommand;

            // The command's parameter is the shows page, which SoundFileChanged needs to open the
            // path editor.
            SoundFileChangedCommand = new RelayCommand<ShowsPageViewModel>(SoundFileChanged);

            PreviewLightsCommand = new RelayCommand(x => PreviewLights());
            PreviewSoundCommand = new RelayCommand(x => PreviewSound());
            RefreshSoundFilesCommand = new AsyncRelayCommand(async x => await RefreshExistingSoundFiles());
        }

        #region Preview

        public bool IsSoundPlaying {
            get {
                return GetValue<bool>(c => c.IsSoundPlaying);
            }
            set {
                // SoundPreviewDisplay is passed with the change because its text is derived from
                // this flag.
                SetValue(c => c.IsSoundPlaying, value, c => c.SoundPreviewDisplay);
            }
        }

        public string SoundPreviewDisplay => IsSoundPlaying ? DisplayResources.Stop : DisplayResources.PreviewSound;

        /// <summary>
        /// Holds the editor model for a running sound preview so that a second PreviewSound call
        /// can stop it.
        /// </summary>
        private ShowEventEditorViewModel _soundPreviewModel;
        /// <summary>
        /// Works as a toggle: if a preview is playing it is stopped and released. Otherwise a new
        /// Sound editor model starts playback with SoundStopped as the end callback, and this flag
        /// copies the model's state right after starting.
        /// </summary>
        public void PreviewSound() {
            if (_soundPreviewModel != null && _soundPreviewModel.IsSoundPlaying) {
                _soundPreviewModel.StopSound();
                _soundPreviewModel = null;
                IsSoundPlaying = false;
            } else {
                _soundPreviewModel = new ShowEventEditorViewModel(this, ShowEventEditorType.Sound);
                _soundPreviewModel.Preview(SoundStopped);
                IsSoundPlaying = _soundPreviewModel.IsSoundPlaying;
            }
        }

        /// <summary>
        /// Called when playback ends; clearing both flags makes the next PreviewSound start a new
        /// preview instead of trying to stop a finished one.
        /// </summary>
        private void SoundStopped(object sender, StoppedEventArgs e) {
            IsSoundPlaying = false;
            if (_soundPreviewModel != null) {
                _soundPreviewModel.IsSoundPlaying = false;
            }
        }

        /// <summary>
        /// A new Lights model is created on each call and not kept; it gets no stop callback
        /// because lights have nothing to stop.
        /// </summary>
        public void PreviewLights() {
            var model = new ShowEventEditorViewModel(this, ShowEventEditorType.Lights);
            model.Preview(null);
        }

        /// <summary>
        /// Acts only when the sentinel entry is chosen; a null page or command does nothing.
        /// </summary>
        public void SoundFileChanged(ShowsPageViewModel showsPage) {
            if (SoundFilePath == CustomSoundFile) {
                showsPage?.EditShowEventSoundFilePathCommand?.Execute(this);
            }
        }
        #endregion
        #region Editing

        public ShowEventEditorViewModel Editor {
            get => GetValue<ShowEventEditorViewModel>(c => c.Editor);
            set => SetValue(c => c.Editor, value);
        }

        /// <summary>
        /// Builds the list from an empty entry for "no sound", the sentinel, then matching files
        /// sorted by relative name. For example "&lt;SoundFileDirectory&gt;\intro\a.mp3" becomes
        /// "intro\a.mp3", and its text after the last '.' is "mp3", so it is kept. A name without a
        /// dot yields the whole name as its extension, so it is dropped. Union removes duplicates,
        /// and EnumerateFiles throws if the folder does not exist.
        /// </summary>
        public async Task RefreshExistingSoundFiles() {
            ExistingSoundFiles = new List<string> {
                string.Empty,
                CustomSoundFile
            }.Union(
                Directory.EnumerateFiles(SoundFileDirectory, "*.*", SearchOption.AllDirectories)
                    .Select(x => x.Replace($"{SoundFileDirectory}\\", ""))
                    .Where(x => AllowedSoundFileExtensions.Contains(x.Substring(x.LastIndexOf('.') + 1)))
                    .OrderBy(x => x)
                    .ToList()
            ).ToList();
            // Adds only entries not already present, built from disk files and custom paths, and
            // adds them through the UI dispatch helper because the collection is bound to the
            // view.
            await AvailableSoundFiles.AddRangeOnUi(ExistingSoundFiles.Union(CustomSoundFiles).Except(AvailableSoundFiles.ToList()));
        }

        /// <summary>
        /// Does nothing when no editor is open. The Lights editor's text becomes the lighting
        /// command. A sound path is first registered as custom and the refresh is started without
        /// waiting, so SoundFilePath is set before the new entry is in AvailableSoundFiles.
        /// </summary>
        public void UpdateFromEditor() {
            if (Editor == null) return;

            switch (Editor.EditorType) {
                case ShowEventEditorType.Lights:
                    LightingCommand = Editor.ValueDisplay;
                    break;
                case ShowEventEditorType.Sound:
                    if (!CustomSoundFiles.Contains(Editor.ValueDisplay)) CustomSoundFiles.Add(Editor.ValueDisplay);
                    RefreshExistingSoundFiles();
                    SoundFilePath = Editor.ValueDisplay;
                    break;
            }
        }

        /// <summary>
        /// Only sound edits are rolled back, using the path saved by the SoundFilePath setter.
        /// Lighting needs no undo because LightingCommand changes only in UpdateFromEditor.
        /// </summary>
        public void CancelFromEditor() {
            if (Editor.EditorType == ShowEventEditorType.Sound) {
                SoundFilePath = PreviousSoundFilePath;
            }
        }
        #endregion
        /// <summary>
        /// Show must be set, as its Id becomes the event's ShowId. Display prefix, suffix and
        /// parameter limits are not copied because they come from the catalogue.
        /// </summary>
        public ShowEvent ToShowEvent() {
            return new ShowEvent(EventType, LightingCommand, ParameterValue, SoundFilePath, ShouldSoundRepeat)
            {
                Id = Id,
                ShowId = Show.Id
            };
        }

        /// <summary>
        /// Reads the catalogue SortOrder for the current EventType; First throws if the type is not
        /// in the catalogue. When the order changes, the item is removed and added again, which
        /// puts it at the end of the collection and raises remove and add notifications. An
        /// unchanged order leaves the collection untouched.
        /// </summary>
        public void UpdateSortOrder(ObservableCollection<ShowEventViewModel> events) {
            var newSortOrder = AvailableEventConfigurations.First(x => x.EventType == EventType).SortOrder;
            if (SortOrder != newSortOrder) {
                events.Remove(this);
                SortOrder = newSortOrder;
                events.Add(this);
            }

        }
    }
}
