/*
 * Wraps a Show record for editing. The constructor copies its fields into observable properties
 * and builds a view model for each event and each available facility field. It then hooks change
 * handlers so that later edits stamp LastUpdated with the current time. Commands add, delete, sort
 * and preview events, and a deletion is also sent to the show service taken from Container. ToShow
 * turns the current state back into a Show and keeps only the enabled facility fields.
 */
using TalroDor.Data;
using TalroDor.Data.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using PelbeNo.Common;
using Container = PelbeNo.Common.Container;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ShowViewModel : BaseViewModel<ShowViewModel>
    {
        /// <summary>
        /// The collection and self handlers are attached only at the end, so setting the starting
        /// values, adding the first items and the first sort do not stamp LastUpdated. For that
        /// reason the starting items get their PropertyChanged handlers here directly.
        /// </summary>
        public ShowViewModel(Show show, ConcurrentObservableCollection<FacilityField> availableFacilityFields, ICommand selectShowCommand)
        {
            Id = show.Id;
            ShowName = show.Name;
            FacilityId = show.FacilityId;
            Events = new ObservableCollection<ShowEventViewModel>();
            FacilityFields = new ConcurrentObservableCollection<ShowFacilityFieldViewModel>();
            // Game mode choices are listed in order of their display text, not in enum order.
            AvailableGameModeTypes = EnumDisplay<GameModeType>.ToList().OrderBy(x => x.Display).ToList();
            SelectedGameModeType = show.GameModeType;
            EnableAllMissions = show.EnableAllGameModes;
            LastUpdated = show.LastUpdated;
            IsDeleted = show.IsDeleted;
            // The service comes from the shared Container rather than from a constructor argument,
            // and DeleteEvent relies on it.
            ShowService = Container.GetObject<IShowService>();

            SelectShowCommand = selectShowCommand;
            // Commands are created before the events are built because each ShowEventViewModel is
            // handed DeleteEventCommand, which would otherwise still be unset.
            CreateCommands();

            foreach (FacilityField field in availableFacilityFields)
            {
                // Every available field gets a view model, whether or not the show uses it; ToShow
                // later keeps only those with Enabled set.
                ShowFacilityFieldViewModel showField = new ShowFacilityFieldViewModel(field, show);
                showField.PropertyChanged += FacilityField_PropertyChanged;

                FacilityFields.Add(showField);
            }

            foreach (ShowEvent ev in show.Events)
            {
                ShowEventViewModel showEv = new ShowEventViewModel(ev, this, DeleteEventCommand);
                showEv.PropertyChanged += Event_PropertyChanged;

                Events.Add(showEv);
            }

            SortEvents();
            Events.CollectionChanged += Events_CollectionChanged;
            FacilityFields.CollectionChanged += FacilityFields_CollectionChanged;
            PropertyChanged += Show_PropertyChanged;
        }

        #region "Change Tracking"

        /// <summary>
        /// Keeps subscriptions in step with the collection: added fields get the Enabled watcher
        /// and removed ones lose it. Each added or removed item stamps LastUpdated, and a replace
        /// carries both lists, so it goes through both branches.
        /// </summary>
        private void FacilityFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ShowFacilityFieldViewModel field in e.NewItems.Cast<ShowFacilityFieldViewModel>())
                {
                    field.PropertyChanged += FacilityField_PropertyChanged;
                    this.LastUpdated = DateTime.Now;
                }
            }

            if (e.OldItems != null)
            {
                foreach (ShowFacilityFieldViewModel field in e.OldItems.Cast<ShowFacilityFieldViewModel>())
                {
                    field.PropertyChanged -= FacilityField_PropertyChanged;
                    this.LastUpdated = DateTime.Now;
                }
            }
        }

        private void FacilityField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Enabled counts as an edit of the show; other field properties are
            // ignored.
            if (e.PropertyName == GetPropertyName<ShowFacilityFieldViewModel>(c => c.Enabled))
                this.LastUpdated = DateTime.Now;
        }

        /// <summary>
        /// Does the same as the facility field handler, but for events. AddEvent and DeleteEvent
        /// reach it through Events.Add and RemoveOnUi, which is how new events get their handler
        /// and removed ones drop it.
        /// </summary>
        private void Events_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ShowEventViewModel ev in e.NewItems.Cast<ShowEventViewModel>())
                {
                    ev.PropertyChanged += Event_PropertyChanged;
                    this.LastUpdated = DateTime.Now;
                }
            }

            if (e.OldItems != null)
            {
                foreach (ShowEventViewModel ev in e.OldItems.Cast<ShowEventViewModel>())
                {
                    ev.PropertyChanged -= Event_PropertyChanged;
                    this.LastUpdated = DateTime.Now;
                }
            }
        }

        private void Event_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to any event property outside this list marks the show updated. Sort order,
            // sound preview, playing state, editor and the min and max bounds are left out, so
            // sorting or previewing does not look like an edit.
            if (e.PropertyName != GetPropertyName<ShowEventViewModel>(c => c.SortOrder)
                && e.PropertyName != GetPropertyName<ShowEventViewModel>(c => c.SoundPreviewDisplay)
                && e.PropertyName != GetPropertyName<ShowEventViewModel>(c => c.IsSoundPlaying)
                && e.PropertyName != GetPropertyName<ShowEventViewModel>(c => c.Editor)
                && e.PropertyName != GetPropertyName<ShowEventViewModel>(c => c.MaximumValue)
                && e.PropertyName != GetPropertyName<ShowEventViewModel>(c => c.MinimumValue))
                this.LastUpdated = DateTime.Now;
        }
        /// <summary>
        /// Any property of the show itself other than LastUpdated stamps it. The early return stops
        /// the stamp's own change notice, if SetValue raises one, from calling this handler again
        /// without end.
        /// </summary>
        private void Show_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<ShowViewModel>(c => c.LastUpdated))
                return;

            this.LastUpdated = DateTime.Now;
        }
        #endregion

        #region Properties

        public IShowService ShowService { get; set; }

        /// <summary>
        /// Static, so every ShowViewModel in the process shares this counter: the first event added
        /// anywhere gets sort order 1000, the next 1001, and so on.
        /// </summary>
        private static int _newEventSortOrder = 1000;

        public ObservableCollection<ShowEventViewModel> Events
        {
            get { return GetValue(c => c.Events); }
            set { SetValue(c => c.Events, value); }
        }

        public ConcurrentObservableCollection<ShowFacilityFieldViewModel> FacilityFields
        {
            get { return GetValue(c => c.FacilityFields); }
            set { SetValue(c => c.FacilityFields, value); }
        }

        public List<EnumDisplay<GameModeType>> AvailableGameModeTypes
        {
            get { return GetValue(c => c.AvailableGameModeTypes); }
            set { SetValue(c => c.AvailableGameModeTypes, value); }
        }

        public GameModeType SelectedGameModeType
        {
            get { return GetValue(c => c.SelectedGameModeType); }
            set { SetValue(c => c.SelectedGameModeType, value); }
        }

        public bool EnableAllMissions
        {
            get { return GetValue(c => c.EnableAllMissions); }
            set { SetValue(c => c.EnableAllMissions, value); }
        }

        /// <summary>
        /// Computed from Events and not stored, so code that changes Events must raise its change
        /// notice by hand, as AddEvent and DeleteEvent do.
        /// </summary>
        public bool HasEvents => this.Events.Count > 0;

        public Guid Id { get; }

        public string ShowName
        {
            get { return GetValue(c => c.ShowName); }
            set { SetValue(c => c.ShowName, value); }
        }

        public DateTime LastUpdated
        {
            get { return GetValue(c => c.LastUpdated); }
            set { SetValue(c => c.LastUpdated, value); }
        }

        public bool IsDeleted
        {
            get { return GetValue(c => c.IsDeleted); }
            set { SetValue(c => c.IsDeleted, value); }
        }

        public Guid FacilityId
        {
            get { return GetValue(c => c.FacilityId); }
            set { SetValue(c => c.FacilityId, value); }
        }

        public ICommand SelectShowCommand
        {
            get { return GetValue(c => c.SelectShowCommand); }
            set { SetValue(c => c.SelectShowCommand, value); }
        }

        public ICommand AddEventCommand
        {
            get { return GetValue(c => c.AddEventCommand); }
            set { SetValue(c => c.AddEventCommand, value); }
        }

        public ICommand DeleteEventCommand
        {
            get { return GetValue(c => c.DeleteEventCommand); }
            set { SetValue(c => c.DeleteEventCommand, value); }
        }

        public ICommand SortEventsCommand
        {
            get { return GetValue(c => c.SortEventsCommand); }
            set { SetValue(c => c.SortEventsCommand, value); }
        }

        public ICommand PlayManualShowEventsCommand
        {
            get { return GetValue(c => c.PlayManualShowEventsCommand); }
            set { SetValue(c => c.PlayManualShowEventsCommand, value); }
        }
        #endregion

        #region Commands

        private void CreateCommands()
        {
            AddEventCommand = new RelayCommand(_ => AddEvent());
            DeleteEventCommand = new AsyncRelayCommand<ShowEventViewModel>(DeleteEvent);
            SortEventsCommand = new RelayCommand(_ => SortEvents());
            PlayManualShowEventsCommand = new RelayCommand(_ => PlayManualShowEvents());
        }

        private void AddEvent()
        {
            // New events are created as ShowEventNullType with type EightNozzleLights and take the
            // next shared sort order.
            ShowEventNullType ev = new ShowEventNullType(_newEventSortOrder++, ShowEventType.EightNozzleLights);
            ShowEventViewModel viewEv = new ShowEventViewModel(ev, this, DeleteEventCommand);

            Events.Add(viewEv);
            OnPropertyChanged(x => x.HasEvents);

            ThreadPool.QueueUserWorkItem(_ =>
            {

            });
        }

        private void PlayManualShowEvents()
        {
            // Only ManualPlay events are previewed, in collection order, with lights before sound
            // for each one.
            foreach (ShowEventViewModel ev in this.Events.Where(x => x.EventType == ShowEventType.ManualPlay))
            {
                ev.PreviewLights();
                ev.PreviewSound();
            }
        }

        private Task DeleteEvent(ShowEventViewModel ev)
        {
            // The work runs on the thread pool. RemoveOnUi is awaited before the service call, so
            // the list changes first and the collection handler detaches the event and stamps
            // LastUpdated.
            return Task.Run(async () =>
            {
                await Events.RemoveOnUi(ev);

                ShowService.DeleteShowEvent(ev.ToShowEvent());
                OnPropertyChanged(x => x.HasEvents);
            });
        }

        private void SortEvents()
        {
            // Each event is passed the whole Events collection, while the loop walks a copied
            // list. Event_PropertyChanged ignores sort order changes, so sorting does not stamp
            // LastUpdated.
            Events
                .ToList()
                .ForEach(x => x.UpdateSortOrder(Events));
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Builds a new Show from the current values. Events keep their collection order and are
        /// each converted by ToShowEvent, and facility fields with Enabled false are dropped.
        /// </summary>
        public Show ToShow()
        {
            return new Show()
            {
                Id = Id,
                Name = ShowName,
                Events = Events.Select(x => x.ToShowEvent()).ToList(),
                IsDeleted = IsDeleted,
                LastUpdated = LastUpdated,
                FacilityId = this.FacilityId,
                GameModeType = SelectedGameModeType,
                EnableAllGameModes = EnableAllMissions,
                ShowFacilityFields = this.FacilityFields
                    .Where(x => x.Enabled)
                    .Select(x => x.ToShowFacilityField())
                    .ToList()
            };
        }
        #endregion
    }
}
