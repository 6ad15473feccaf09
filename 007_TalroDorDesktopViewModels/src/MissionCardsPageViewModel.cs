/*
 * Drives the mission cards page. On load it asks the automation service to synchronize mission
 * cards, refills the facility's fields and then rebuilds the card list on thread pool threads,
 * making the first card active. Only one card is active at a time. It is saved through
 * SaveMissionCard when the user switches cards, adds a card, deletes a card or leaves the page.
 * IsLoading and LoadingMessage show progress while this work runs.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Collections;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using SERVICE = TalroDor.Common.Services;
using TalroDor.Common.Services;
using TalroDor.Data.Services;
using TalroDor.Data;

namespace TalroDor.Desktop.ViewModels
{
    public class MissionCardsPageViewModel : IcePageViewModel<MissionCardsPageViewModel>
    {
        /// <summary>
        /// Both services are resolved from the container in the constructor and used for every load
        /// and save on this page.
        /// </summary>
        readonly IAutomationService AutomationService;
        readonly SERVICE.ILicenseProvider LicenseProvider;

        public MissionCardsPageViewModel() : base(DisplayResources.MissionCards, IcePageType.MissionCards)
        {
            AutomationService = Container.GetObject<IAutomationService>();
            LicenseProvider = Container.GetObject<TalroDor.Common.Services.ILicenseProvider>();
            MissionCards = new ConcurrentObservableCollection<MissionCardViewModel>();
            AvailableFacilityFields = new ConcurrentObservableCollection<FacilityField>();
            SynchronizeCommand = new RelayCommand(x => Synchronize());
            AddMissionCardCommand = new RelayCommand(x => AddNewMissionCard());
            SelectMissionCardCommand = new RelayCommand<MissionCardViewModel>(MissionCardSelected);
            DeleteMissionCardCommand = new RelayCommand<MissionCardViewModel>(DeleteMissionCard);
            AddMissionCardGroupCommand = new RelayCommand<MissionCardViewModel>(AddMissionCardGroup);
        }
        
        public ConcurrentObservableCollection<MissionCardViewModel> MissionCards
        {
            get => GetValue<ConcurrentObservableCollection<MissionCardViewModel>>(c => c.MissionCards);
            set => SetValue(c => c.MissionCards, value);
        }

        public MissionCardViewModel ActiveMissionCardViewModel { get => GetValue<MissionCardViewModel>(c => c.ActiveMissionCardViewModel); set => SetValue(c => c.ActiveMissionCardViewModel, value); }
        public ConcurrentObservableCollection<FacilityField> AvailableFacilityFields { get => GetValue<ConcurrentObservableCollection<FacilityField>>(c => c.AvailableFacilityFields); set => SetValue(c => c.AvailableFacilityFields, value); }

        public bool IsLoading { get => GetValue<bool>(c => c.IsLoading); set => SetValue(c => c.IsLoading, value); }
        /// <summary>
        /// Computed from the collection rather than stored, so each method that changes
        /// MissionCards raises its change notification by hand.
        /// </summary>
        public bool HasMissions => MissionCards.Any();
        public string LoadingMessage
        {
            get => GetValue<string>(c => c.LoadingMessage);
            set => SetValue(c => c.LoadingMessage, value);
        }
        public ICommand SynchronizeCommand { get => GetValue<ICommand>(c => c.SynchronizeCommand); set => SetValue(c => c.SynchronizeCommand, value); }
        public ICommand AddMissionCardCommand { get => GetValue<ICommand>(c => c.AddMissionCardCommand); set => SetValue(c => c.AddMissionCardCommand, value); }
        public ICommand SelectMissionCardCommand { get => GetValue<ICommand>(c => c.SelectMissionCardCommand); set => SetValue(c => c.SelectMissionCardCommand, value); }
        public ICommand DeleteMissionCardCommand { get => GetValue<ICommand>(c => c.DeleteMissionCardCommand); set => SetValue(c => c.DeleteMissionCardCommand, value); }
        public ICommand AddMissionCardGroupCommand { get => GetValue<ICommand>(c => c.AddMissionCardGroupCommand); set => SetValue(c => c.AddMissionCardGroupCommand, value); }

        /// <summary>
        /// Synchronizes again each time the page is shown, so the list reflects the automation
        /// service's current data.
        /// </summary>
        public override void PageLoaded()
        {
            base.PageLoaded();
            Synchronize();
        }

        /// <summary>
        /// Saves the active card on leaving so edits made since the last switch are kept.
        /// </summary>
        public override void PageUnloaded()
        {
            base.PageUnloaded();
            SaveActiveMissionCard();
        }

        /// <summary>
        /// Runs on a thread pool thread so the page stays responsive while the service
        /// synchronizes.
        /// </summary>
        public void Synchronize()
        {
            ThreadPool.QueueUserWorkItem(async (t) =>
            {
                LoadingMessage = DisplayResources.Loading;
                IsLoading = true;
                await AutomationService.SynchronizeMissionCards();
                // The facility fields are refilled before the cards are built, because
                // LoadMissionCards hands this same collection to each card view model.
                var facilityFields = AutomationService.GetFacilityFields(LicenseProvider.GetComputerSettings().FacilityId);
                AvailableFacilityFields.ClearAndAddRange(facilityFields);
                LoadMissionCards();
            });            
        }

        /// <summary>
        /// Sets the loading flags right away, then builds the cards in another queued work item.
        /// </summary>
        private void LoadMissionCards()
        {
            IsLoading = true;
            LoadingMessage = DisplayResources.Loading;
            ThreadPool.QueueUserWorkItem(async (t) =>
            {
                // Cards are sorted by name before display.
                var missionCards = AutomationService.GetMissionCards(LicenseProvider.GetCustomer().FacilityId).Select(x => new MissionCardViewModel(x, SelectMissionCardCommand, AvailableFacilityFields)).OrderBy(x => x.Name);
                // The collection is replaced on the UI thread and awaited, so the checks below see
                // the new contents.
                await MissionCards.ClearAndAddRangeOnUi(missionCards);
                // Adding a card when none exist means First on the next line always has an
                // element.
                if (!MissionCards.Any())
                    AddNewMissionCard();
                ActiveMissionCardViewModel = MissionCards.First();
                IsLoading = false;
                OnPropertyChanged(c => c.HasMissions);
            });
        }

        /// <summary>
        /// The nullable flag is passed straight to the service; DeleteMissionCard calls this with
        /// true, and every other caller uses the default of false.
        /// </summary>
        private void SaveActiveMissionCard(bool? isDeleted = false)
        {
            if (ActiveMissionCardViewModel != null)
                AutomationService.SaveMissionCard(ActiveMissionCardViewModel.ToMissionCard(LicenseProvider.GetCustomer().FacilityId), isDeleted);
        }

        private void AddNewMissionCard()
        {
            // The outgoing card is saved before the new one replaces it as active.
            SaveActiveMissionCard();
            var missionCard = new MissionCardViewModel(SelectMissionCardCommand, AvailableFacilityFields)
            {
                Name = $"Mission Card {MissionCards.Count + 1}",
            };
            // Each new card starts with one group.
            missionCard.AddMissionCardGroup();
            MissionCards.Add(missionCard);
            ActiveMissionCardViewModel = missionCard;
            OnPropertyChanged(c => c.HasMissions);
        }

        /// <summary>
        /// Saves the outgoing card synchronously, with the loading flags set around the call, and
        /// then makes the chosen card active.
        /// </summary>
        private void MissionCardSelected(MissionCardViewModel card)
        {
            if (ActiveMissionCardViewModel != null)
            {
                LoadingMessage = DisplayResources.Saving;
                IsLoading = true;
                AutomationService.SaveMissionCard(ActiveMissionCardViewModel.ToMissionCard(LicenseProvider.GetCustomer().FacilityId), false);
                IsLoading = false;
            }
            ActiveMissionCardViewModel = card;
        }

        /// <summary>
        /// After removal, the currently active card is saved with the deleted flag, and then the
        /// first remaining card, or null when none remain, becomes active.
        /// </summary>
        private void DeleteMissionCard(MissionCardViewModel card)
        {
            MissionCards.Remove(card);
            SaveActiveMissionCard(true);
            ActiveMissionCardViewModel = MissionCards.FirstOrDefault();
            OnPropertyChanged(c => c.HasMissions);
        }

        /// <summary>
        /// Delegates to the card itself, which builds and adds the new group.
        /// </summary>
        private void AddMissionCardGroup(MissionCardViewModel missionCard)
        {
            missionCard.AddMissionCardGroup();
        }
    }
}
