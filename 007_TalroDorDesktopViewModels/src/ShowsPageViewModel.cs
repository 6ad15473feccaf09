/*
 * Backs a show-editing page: show view models are loaded from the show service into a collection,
 * then exposed through a CollectionViewSource that is filtered by facility and deletion flag and
 * sorted by name. Loading, synchronizing, saving and deleting run as thread-pool work items, and
 * changes to the bound collection are sent to the UI thread through AddOnUi, ClearOnUi and
 * UiThread.Invoke. Changing SelectedShowPage saves the outgoing show before the new one is stored.
 * PageLoaded synchronizes and then reloads the shows, and PageUnloaded saves and uploads every
 * show. Show event editing attaches an editor to an event and holds that event in ActiveShowEvent
 * until UpdateActiveShowEvent commits and saves it or the editor is closed with a null event.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Data;
using System.Windows.Input;
using TalroDor.Common.Enums;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Shows;
using PelbeNo.Common;
using Container = PelbeNo.Common.Container;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;

namespace TalroDor.Desktop.ViewModels
{
    public class ShowsPageViewModel : IcePageViewModel<ShowsPageViewModel>
    {
        private bool _isLoadingDefaults;
        /// <summary>
        /// Resolved during field initialization, before the constructor body runs. Selection
        /// saving, Synchronize, DeleteShow and PageUnloaded use this field, and other methods use
        /// the ShowService property.
        /// </summary>
        private readonly IShowService _showService = Container.GetObject<IShowService>();
        protected ISystemInformationService SystemInformationService { get; }
        protected ILightingService LightingService { get; }
        private IShowService ShowService { get; set; }
        private IAutomationService AutomationService { get; set; }
        /// <summary>
        /// The order of steps matters: services and commands must be assigned before
        /// InitializeCollections, because the queued LoadShows call reads AutomationService,
        /// ShowService and ShowSelectionCommand.
        /// </summary>
        public ShowsPageViewModel()
            : base(DisplayResources.Options, IcePageType.ShowEditor)
        {

            LoadingMessage = DisplayResources.Loading;
            SystemInformationService = Container.GetObject<ISystemInformationService>();
            LightingService = Container.GetObject<ILightingService>();
            ShowService = Container.GetObject<IShowService>();
            AutomationService = Container.GetObject<IAutomationService>();
            CreateCommands();
            InitializeCollections();


        }

        private static int _order = 0;

        private void CreateCommands()
        {
            AddShowCommand = new RelayCommand(x => AddShow(), y => CanAddShow);
            DeleteShowCommand = new RelayCommand<ShowViewModel>(DeleteShow, CanDeleteShow);
            ShowSelectionCommand = new RelayCommand<ShowViewModel>(ShowSelected);
            EditShowEventLightingCommandCommand = new RelayCommand<ShowEventViewModel>(EditShowEventLightingCommand);
            EditShowEventSoundFilePathCommand = new RelayCommand<ShowEventViewModel>(EditShowEventSoundFilePath);
            UpdateActiveShowEventCommand = new RelayCommand<ShowEventViewModel>(UpdateActiveShowEvent);
            SetShowPreviewDefaultsCommand = new RelayCommand(x => SetShowPreviewDefaults());
            SaveShowPreviewDefaultsCommand = new RelayCommand(x => SaveShowPreviewDefaults());
            ShowManualShowEventsPageCommand = new RelayCommand(x => this.ShowManualShowEventsPage());
            CloseManualShowEventsPageCommand = new RelayCommand(x => this.CloseManualShowEventsPage());
            SynchronizeCommand = new RelayCommand(x => this.Synchronize());
        }

        public ShowPreviewDefaultsEditorViewModel ShowPreviewDefaultsEditor
        {
            get => GetValue(c => ShowPreviewDefaultsEditor);
            set => SetValue(c => ShowPreviewDefaultsEditor, value);
        }

        public ConcurrentObservableCollection<ShowViewModel> Shows
        {
            get => GetValue(c => Shows);
            set => SetValue(c => Shows, value);
        }

        public ConcurrentObservableCollection<FacilityField> AvailableFacilityFields
        {
            get => GetValue(c => AvailableFacilityFields);
            set => SetValue(c => AvailableFacilityFields, value);
        }

        public CollectionViewSource ShowsCollectionView
        {
            get => GetValue(c => ShowsCollectionView);
            set => SetValue(c => ShowsCollectionView, value);
        }

        public ShowViewModel SelectedShowPage
        {
            get => GetValue(c => SelectedShowPage);
            set
            {
                // The outgoing show is saved even when the new value is null, so clearing the
                // selection in DeleteShow or PageUnloaded also persists the current show. The save
                // is skipped if the service could not be resolved.
                if (SelectedShowPage != null)
                    _showService?.SaveShow(SelectedShowPage.ToShow());
                SetValue(c => SelectedShowPage, value);
            }
        }

        public bool CanAddShow => true;

        /// <summary>
        /// Counts only shows whose facility matches exactly. ShowsFilter also shows items with
        /// Guid.Empty, so a list holding only such shows is displayed while this returns false.
        /// </summary>
        public bool HasVisibleShows => this.Shows.Any(x => !x.IsDeleted && x.FacilityId == GetFacilityId());

        public ICommand AddShowCommand { get => GetValue(c => AddShowCommand); set => SetValue(c => AddShowCommand, value); }
        public ICommand DeleteShowCommand { get => GetValue(c => DeleteShowCommand); set => SetValue(c => DeleteShowCommand, value); }
        public ICommand ShowSelectionCommand { get => GetValue(c => ShowSelectionCommand); set => SetValue(c => ShowSelectionCommand, value); }

        public ICommand SetShowPreviewDefaultsCommand { get => GetValue(c => SetShowPreviewDefaultsCommand); set => SetValue(c => SetShowPreviewDefaultsCommand, value); }
        public ICommand SaveShowPreviewDefaultsCommand { get => GetValue(c => SaveShowPreviewDefaultsCommand); set => SetValue(c => SaveShowPreviewDefaultsCommand, value); }

        public ICommand EditShowEventLightingCommandCommand { get => GetValue(c => EditShowEventLightingCommandCommand); set => SetValue(c => EditShowEventLightingCommandCommand, value); }
        public ICommand EditShowEventSoundFilePathCommand { get => GetValue(c => EditShowEventSoundFilePathCommand); set => SetValue(c => EditShowEventSoundFilePathCommand, value); }
        public ICommand UpdateActiveShowEventCommand { get => GetValue(c => UpdateActiveShowEventCommand); set => SetValue(c => UpdateActiveShowEventCommand, value); }
        public ICommand ShowManualShowEventsPageCommand { get => GetValue(c => ShowManualShowEventsPageCommand); set => SetValue(c => ShowManualShowEventsPageCommand, value); }
        public ICommand CloseManualShowEventsPageCommand { get => GetValue(c => CloseManualShowEventsPageCommand); set => SetValue(c => CloseManualShowEventsPageCommand, value); }
        public ICommand SynchronizeCommand { get => GetValue(c => SynchronizeCommand); set => SetValue(c => SynchronizeCommand, value); }
        private void ShowManualShowEventsPage()
        {
            // Raises a change on Shows before the manual events page becomes visible, so its
            // bindings re-read the collection.
            OnPropertyChanged(x => x.Shows);

            this.IsManualShowEventsPageVisible = true;
        }
        private void CloseManualShowEventsPage()
        {
            this.IsManualShowEventsPageVisible = false;
        }
        public bool IsManualShowEventsPageVisible
        {
            get => GetValue(c => IsManualShowEventsPageVisible);
            set => SetValue(c => IsManualShowEventsPageVisible, value);
        }
        public ShowEventViewModel ActiveShowEvent
        {
            get => GetValue(c => ActiveShowEvent);
            set => SetValue(c => ActiveShowEvent, value);
        }

        public String LoadingMessage { get => GetValue(c => LoadingMessage); set => SetValue(c => LoadingMessage, value); }

        public Boolean IsLoading { get => GetValue(c => IsLoading); set => SetValue(c => IsLoading, value); }

        private Boolean ShowsFilter(Object x)
        {
            // Items that are not ShowViewModel instances are hidden.
            if (!(x is ShowViewModel model)) return false;

            // A show with an empty FacilityId is shown for every facility. Deleted shows stay in
            // the collection until removed, and they are hidden here.
            return !model.IsDeleted && (model.FacilityId == Guid.Empty || model.FacilityId == GetFacilityId());
        }
        /// <summary>
        /// Resolves to a Data\Sound folder next to the parent of the base directory; for example,
        /// C:\App\bin\ becomes C:\App\Data\Sound after GetFullPath collapses "..".
        /// </summary>
        private static string SoundDirectory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Data", "Sound"));
        public void Synchronize()
        {
            // The lambda is async, so the thread-pool thread returns at the first await. IsLoading
            // is cleared only inside the LoadShows callback, after the reload has finished.
            ThreadPool.QueueUserWorkItem(async t =>
            {
                this.LoadingMessage = DisplayResources.Loading;
                this.IsLoading = true;
                await _showService.SynchronizeLocalDatabase();
                _showService.UploadShows();
                LoadShows(() =>
                {
                    // Shows has been rebuilt with new instances, so the previous selection is
                    // found again by Id. If it is gone, the first visible show of this facility is
                    // taken, and if there is none, null is selected.
                    var show = this.Shows.FirstOrDefault(x => x.Id == this.SelectedShowPage?.Id) ?? this.Shows.FirstOrDefault(x => !x.IsDeleted && x.FacilityId == GetFacilityId());
                    ShowSelected(show);
                    this.IsLoading = false;
                });
            });
        }

        public void EditShowEventLightingCommand(ShowEventViewModel showEvent)
        {
            // Passing a null event cancels the edit: CancelFromEditor runs on the current
            // ActiveShowEvent, which must then be non-null. Assigning null afterwards closes the
            // editor.
            if (showEvent != null)
            {
                showEvent.Editor = new ShowEventEditorViewModel(showEvent, ShowEventEditorType.Lighting);
            }
            else
            {
                ActiveShowEvent.CancelFromEditor();
            }
            ActiveShowEvent = showEvent;
        }

        public void EditShowEventSoundFilePath(ShowEventViewModel showEvent)
        {
            // Unlike the lighting editor, a null event here only clears ActiveShowEvent and does
            // not call CancelFromEditor.
            if (showEvent != null)
            {
                showEvent.Editor = new ShowEventEditorViewModel(showEvent, ShowEventEditorType.SoundFilePath);
            }

            ActiveShowEvent = showEvent;
        }

        public void UpdateActiveShowEvent(ShowEventViewModel showEvent)
        {
            // Editor values are copied into the event first, so the later ToShow call on the
            // selected show includes them. The event must not be null.
            showEvent.UpdateFromEditor();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                // SelectedShowPage is read when the work item runs, not when the command runs, so
                // the show saved is the one selected at that moment.
                var show = this.SelectedShowPage.ToShow();
                if (show == null) return;
                this.ShowService?.SaveShow(show);
            });
            ActiveShowEvent = null;
        }

        private Boolean CanDeleteShow(ShowViewModel show)
        {
            return true;
        }

        private void DeleteShow(ShowViewModel show)
        {
            if (!CanDeleteShow(show)) return;
            // The deletion flag is saved synchronously before the service delete is queued, so the
            // show stays stored as deleted even if that delete has not run yet.
            show.IsDeleted = true;
            _showService.SaveShow(show.ToShow());
            // Clearing the selection saves whichever show was selected, which may not be the one
            // being deleted.
            SelectedShowPage = null;
            OnPropertyChanged(x => x.HasVisibleShows);
            ThreadPool.QueueUserWorkItem(t =>
            {
                this.ShowService.DeleteShow(show.ToShow());
            });
            this.Shows.RemoveOnUi(show);
        }

        private void AddShow()
        {
            // Locking the collection keeps the count and the add together against other callers
            // that also lock on Shows.
            lock (this.Shows)
            {
                // The number is the count of visible shows plus one, padded to two digits: three
                // visible shows give "Show 04", and 99 give "Show 100" because PadLeft does not
                // truncate. Names are not checked for uniqueness; with "Show 01" and "Show 02" and
                // the first one deleted, the count is 1 and the new name is "Show 02" again.
                var num = this.Shows.Count(x => !x.IsDeleted && (x.FacilityId == GetFacilityId() || x.FacilityId == Guid.Empty)) + 1;
                var showName = "Show " + num.ToString().PadLeft(2, '0');

                var show = new Show()
                {
                    Name = showName,
                    FacilityId = GetFacilityId(),
                };
                var showVm = new ShowViewModel(show, this.AvailableFacilityFields, ShowSelectionCommand);
                this.Shows.AddOnUi(showVm);
                this.OnPropertyChanged(x => x.HasVisibleShows);
                // The new show is saved off the UI thread before it is selected. The setter then
                // saves the previously selected show.
                ThreadPool.QueueUserWorkItem(x =>
                {
                    this.ShowService.SaveShow(show);
                    SelectedShowPage = showVm;
                });
            }
        }

        private void SetShowPreviewDefaults()
        {
            ShowPreviewDefaultsEditor = new ShowPreviewDefaultsEditorViewModel();
        }

        private void SaveShowPreviewDefaults()
        {
            // Save is skipped when no editor is open, and the editor is always closed afterwards.
            if (ShowPreviewDefaultsEditor != null)
                ShowPreviewDefaultsEditor.Save();
            ShowPreviewDefaultsEditor = null;
        }

        private void ShowSelected(ShowViewModel show)
        {
            // The outgoing show is saved here under a Saving message, and the SelectedShowPage
            // setter then saves it a second time.
            if (SelectedShowPage != null)
            {
                LoadingMessage = DisplayResources.Saving;
                IsLoading = true;
                ShowService.SaveShow(SelectedShowPage.ToShow());
                IsLoading = false;
            }
            SelectedShowPage = show;
        }
        public override void PageUnloaded()
        {
            base.PageUnloaded();
            // The queued save loop iterates Shows while LoadShows may be rebuilding it.
            // UploadShows runs only after every show has been saved.
            ThreadPool.QueueUserWorkItem(t =>
            {
                this.LoadingMessage = DisplayResources.Saving;
                this.IsLoading = true;
                foreach (var showVm in this.Shows)
                {
                    ShowService.SaveShow(showVm.ToShow());
                }
                _showService.UploadShows();
                this.IsLoading = false;
            });
            // This runs on the calling thread, usually before the queued work, and the setter
            // saves the selected show immediately.
            SelectedShowPage = null;
        }
        public override void PageLoaded()
        {
            base.PageLoaded();
            // Makes sure the sound folder exists before synchronizing. CreateDirectory also
            // returns without error when the folder is already there.
            if (!Directory.Exists(SoundDirectory))
            {
                Directory.CreateDirectory(SoundDirectory);
            }

            this.Synchronize();
            // Raised right away, so it reflects the shows from before the reload; the queued
            // synchronize finishes later.
            OnPropertyChanged(x => x.HasVisibleShows);
        }

        private void InitializeCollections()
        {
            // The collection and CollectionViewSource are created on the UI thread because the
            // view binds to them.
            UiThread.Invoke(() =>
            {
                this.Shows = new ConcurrentObservableCollection<ShowViewModel>();
                this.AvailableFacilityFields = new ConcurrentObservableCollection<FacilityField>();
                this.ShowsCollectionView = new CollectionViewSource()
                {
                    Source = Shows,
                    LiveFilteringProperties =
                    {
                        nameof(ShowViewModel.IsDeleted)
                    },
                    IsLiveFilteringRequested = true,
                    SortDescriptions = { new SortDescription($"ShowName", ListSortDirection.Ascending) },
                    IsLiveSortingRequested = true
                };
                // The filter is set on the View after the source has been assigned, because the
                // View exists only from that point.
                ShowsCollectionView.View.Filter = ShowsFilter;
                ShowsCollectionView.View.SortDescriptions.Add(new SortDescription("ShowName", ListSortDirection.Ascending));
                // First load, queued during construction. PageLoaded later synchronizes and loads
                // the shows again.
                LoadShows();
            });
        }

        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
            // Only the show view models in the collection at disposal time are disposed.
            foreach (var show in Shows)
            {
                show.Dispose();
            }
        }
        private void LoadShows(Action completedCallback = null)
        {
            ThreadPool.QueueUserWorkItem(async t =>
            {
                // Only the message is updated here. IsLoading is left to the callers, as
                // Synchronize does.
                LoadingMessage  = DisplayResources.Loading;

                var facilityFields = AutomationService.GetFacilityFields(LicenseProvider.GetComputerSettings().FacilityId);
                // The same AvailableFacilityFields instance is refilled in place and passed to
                // every ShowViewModel, so existing and new view models share the updated list.
                this.AvailableFacilityFields.ClearAndAddRange(facilityFields);

                var shows = ShowService.GetShows();
                // The clear is awaited, and then each add is awaited in turn, so the callback sees
                // the fully rebuilt collection.
                await Shows.ClearOnUi();

                foreach (var show in shows.ToList())
                {
                   await Shows.AddOnUi(new ShowViewModel(show, this.AvailableFacilityFields, this.ShowSelectionCommand));
                }

                // The callback always runs on the UI thread, after every show has been added.
                await UiThread.Invoke(() => { completedCallback?.Invoke(); });
            });
        }
    }
}
