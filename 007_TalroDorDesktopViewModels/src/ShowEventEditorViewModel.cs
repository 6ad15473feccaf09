using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using TalroDor.Common.Enums;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Shows;
using NAudio.Wave;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ShowEventEditorViewModel : BaseViewModel<ShowEventEditorViewModel>
    {
        #region PRIVATE VARIABLES

        private readonly IShowService _showService;
        private readonly ILightingService _lightingService;
        private readonly IAudioService _audioService;
        private readonly ISystemInformationService _systemInformationService;
        private readonly string _soundOutputDeviceId;

        #region SOUND

        private IWavePlayer _waveOutput;

        #endregion

        #endregion

        #region ctor

        public ShowEventEditorViewModel(ShowEventViewModel showEvent, ShowEventEditorType editorType)
        {
            {
                this._showService = Container.GetObject<IShowService>();
                this._lightingService = Container.GetObject<ILightingService>();
                this._audioService = Container.GetObject<IAudioService>();
                this._systemInformationService = Container.GetObject<ISystemInformationService>();

                // The output device is read once here, so a device change after the editor opens
                // is not picked up.
                _soundOutputDeviceId = _systemInformationService.GetSystemInformation().SoundOutputDeviceId;

                // We want to present show preview defaults sorted by name for easy reference in the UI.
                var showPreviewDefaults = _showService.GetShowPreviewDefaults().ToList();

                // We do, however, want to add new ones that are not initialized to the database yet. Best way to find them is by adding the existing defaults from repository to a 
                // new IEnumerable, and then diffing them with defaults declared in code.
                showPreviewDefaults.AddRange(LightingService.ShowPreviewDefaults
                    .Where(x => showPreviewDefaults.All(y => y.Name != x.Name)));

                // And if they are added, we resort them.
                showPreviewDefaults = showPreviewDefaults.OrderBy(x => x.Name).ToList();

                ShowPreviewDefaults = new ObservableCollection<ShowPreviewDefault>(showPreviewDefaults);
            }
                
            EditorType = editorType;

            // The editor type decides which field of the event is edited. Any other value throws.
            switch (editorType)
            {
                // what kind of values you'll have to manage.
                case ShowEventEditorType.LightingCommandEditor:
                    ValueDisplay = showEvent.LightingCommand;
                    break;
                case ShowEventEditorType.SoundFilePathEditor:
                    // If the path equals the custom sound file, the previous path is shown
                    // instead.
                    ValueDisplay = showEvent.SoundFilePath != showEvent.CustomSoundFile
                        ? showEvent.SoundFilePath
                        : showEvent.PreviousSoundFilePath;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(editorType));
            }

            CreateCommands();
        }

        #endregion
        
        #region METHODS

        public void CreateCommands()
        {
            SelectShowPreviewDefaultCommand = new RelayCommand<ShowPreviewDefault>(SelectShowPreviewDefault);
            AppendShowPreviewDefaultToValueCommand = new RelayCommand<ShowPreviewDefault>(AppendShowPreviewDefaultToValue);
            PreviewCommand = new RelayCommand(x => Preview());
        }
        #endregion

        #region VALUES

        /// <summary>
        /// Sets the header block display.
        /// </summary>
        public string HeaderBlockDisplay => this.EditorType == ShowEventEditorType.LightingCommandEditor ? "Command String" : "Sound File";

        /// <summary>
        /// Sets the preview buttons visibility.
        /// </summary>
        public bool ShowTriggerInput => this.EditorType == ShowEventEditorType.LightingCommandEditor; // No SoundFilePath for mosaic yet

        #endregion

        #region DISPLAY FIELDS
        /// <summary>
        /// Show path (file path or lighting cue, depends by action type).
        /// </summary>
        public string ValueDisplay
        {
            get => this.GetValue(c => c.ValueDisplay);

            // Changing the value also raises change notifications for PreviewDisplay and
            // LightingCommandTriggerInput, since both are computed from it.
            set => this.SetValue(c => c.ValueDisplay, value, c => c.PreviewDisplay, c => c.LightingCommandTriggerInput);
        }
            
        /// <summary>
        /// Preview, showing the complete path.
        /// </summary>
        public string PreviewDisplay {
            get
            { // Check if the value or preview has a shortcode. If so, append the shortcode value to the ValueDisplay. Note, this is only for preview and does
              // not write this value to command. No iteration over other show preview defaults should happen because they are not defined in this database
              // (it should, however, happen on lighting service when the command is actually sent.

                var displayValue = ValueDisplay?.ToLower();


                foreach (var showPreviewDefault in this.ShowPreviewDefaults)
                {
                    // Shortcodes are replaced in list order, so a value that contains another
                    // shortcode's name can be replaced again by a later default.
                    displayValue = displayValue?.Replace(showPreviewDefault.Name, showPreviewDefault.Value);
                }

                // Random parts are resolved on every read, so two reads can give different text.
                displayValue = MatchShowEvent.ReplaceRandom(displayValue);
                return displayValue;
            }
            // The setter does nothing. It exists only so bindings can target this property.
            set { }
        }
        /// <summary>
        /// Gets the mosaic variable type for the lighting command trigger control. Uses a local copy of show preview defaults to transform a value into one readable by the lighting control UI for 
        /// testing purposes. When a trigger is saved to database, it uses the default value without the preview.
        /// </summary>
        public string LightingCommandTriggerInput 
        { get {
                var currentValue = ValueDisplay;
                foreach (var showPreviewDefault in this.ShowPreviewDefaults)
                {
                    // This uses each default's MosaicVariableType in place of its Value, and it
                    // works on the original case of the text.
                    currentValue = currentValue?.Replace(showPreviewDefault.Name, showPreviewDefault.MosaicVariableType);
                }

                return currentValue;
            } 
            set{}
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Lists available show preview defaults, so we can preview the editor as shows are run.
        /// </summary>
        public ObservableCollection<ShowPreviewDefault> ShowPreviewDefaults
        {
            get => GetValue(c => c.ShowPreviewDefaults);
            set => SetValue(c => c.ShowPreviewDefaults, value);
        }

        /// <summary>
        /// The type of editor window being shown (used to hide and rename fields accordingly).
        /// </summary>
        public ShowEventEditorType EditorType
        {
            get => GetValue(c => c.EditorType);
            set => SetValue(c => c.EditorType, value);
        }

        /// <summary>
        /// Can be used to view file paths and build them on the editor.
        /// </summary>
        public ShowPreviewDefault SelectedShowPreviewDefault
        {
            get => GetValue(c => c.SelectedShowPreviewDefault);
            set => SetValue(c => c.SelectedShowPreviewDefault, value);
        }

        /// <summary>
        /// Command to select a show preview default (when you hit the button).
        /// </summary>
        public ICommand SelectShowPreviewDefaultCommand
        {
            get => GetValue(c => c.SelectShowPreviewDefaultCommand);
            set => SetValue(c => c.SelectShowPreviewDefaultCommand, value);
        }

        /// <summary>
        /// Command to append the preview default into the value of the event.
        /// </summary>
        public ICommand AppendShowPreviewDefaultToValueCommand
        {
            get => GetValue(c => c.AppendShowPreviewDefaultToValueCommand);
            set => SetValue(c => c.AppendShowPreviewDefaultToValueCommand, value);
        }

        /// <summary>
        /// Command to preview triggers and sounds.
        /// </summary>
        public ICommand PreviewCommand
        {
            get => GetValue(c => c.PreviewCommand);
            set => SetValue(c => c.PreviewCommand, value);
        }

        /// <summary>
        /// Preview button caption.
        /// </summary>
        public string PreviewButtonDisplay =>
            this.IsSoundPlaying
                ? DisplayResources.Stop
                : DisplayResources.Preview;


        #region INPUT CONTROLS

        #endregion
        #endregion

        #region METHODS
        private void AppendShowPreviewDefaultToValue(ShowPreviewDefault showPreviewDefault)
        {
            // Appending a null default adds nothing, because concatenating null gives the same
            // string.
            ValueDisplay =  ValueDisplay + showPreviewDefault?.Name;
        }
        public void SelectShowPreviewDefault(ShowPreviewDefault showPreviewDefault)
        {
            // Selecting the same default a second time appends its name. The first selection only
            // selects it.
            if (showPreviewDefault != null && showPreviewDefault.Id == this.SelectedShowPreviewDefault?.Id)
            {
                // Append the selected value to the command
                ValueDisplay += showPreviewDefault.Name;
            }
            this.SelectedShowPreviewDefault = showPreviewDefault;
        }

        /// <summary>
        /// Previews the command/sound.
        /// </summary>
        public void Preview(EventHandler<StoppedEventArgs> soundStopped = null)
        {
            switch (EditorType)
            {
                case ShowEventEditorType.LightingCommandEditor:
                    // The preview text, with shortcodes and random parts resolved, is sent. The
                    // raw stored value is not sent.
                    _lightingService.SendCommand(PreviewDisplay);
                    break;
                case ShowEventEditorType.SoundFilePathEditor:
                    if (!IsSoundPlaying)
                    {
                        // If the caller gives no callback, SoundStopped is used. A caller's own
                        // callback must reset IsSoundPlaying itself.
                        _waveOutput = _audioService.PlaySound(_waveOutput, this.PreviewDisplay, _soundOutputDeviceId, true, soundStopped ?? SoundStopped);
                        // If PlaySound returns null, the flag stays false and the button keeps its
                        // Preview caption.
                        IsSoundPlaying = _waveOutput != null;
                    }else
                    {
                        // After a stop, the same player is passed to the next PlaySound call.
                        _audioService.StopSound(_waveOutput, false);
                        IsSoundPlaying = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Event handler for when the editor preview sound ends.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SoundStopped(object sender, StoppedEventArgs e)
        {
            IsSoundPlaying = false;
        }

        /// <summary>
        /// Stops the sound.
        /// </summary>
        public void StopSound()
        {
            // This stops playback without clearing IsSoundPlaying, so the caption changes only if
            // the stopped handler runs.
            _audioService.StopSound(_waveOutput, false);
        }
        #endregion

        public bool IsSoundPlaying
        {
            get => GetValue(x => x.IsSoundPlaying);
            // Changing this also updates PreviewButtonDisplay, which switches the button between
            // Stop and Preview.
            set => SetValue(x => x.IsSoundPlaying, value, x => x.PreviewButtonDisplay);
        }
    }
}
