/*
 * Drives a page that lists the show cards of the licensed facility and edits one active card at a
 * time. Loading starts on a thread-pool worker, which first synchronizes the local show data and
 * the show cards. It then rebuilds ShowCards on the UI thread and picks the first card, or creates
 * one if there are none. Selecting a card, adding one or unloading the page first saves the active
 * card through the automation service, so edits are persisted without a separate save command.
 */
using TalroDor.Data;
using TalroDor.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using System.Windows;

namespace TalroDor.Desktop.ViewModels
{
    public class ShowCardsPageViewModel : IcePageViewModel<ShowCardsPageViewModel>
    {

        public PelbeNo.Windows.Collections.ConcurrentObservableCollection<ShowCardViewModel> ShowCards
        {
            get { return GetValue<PelbeNo.Windows.Collections.ConcurrentObservableCollection<ShowCardViewModel>>(c => ShowCards); }
            set { SetValue(c => ShowCards, value); }
        }

        public ShowCardViewModel ActiveShowCardViewModel
        {
            get { return GetValue<ShowCardViewModel>(c => ActiveShowCardViewModel); }
            set { SetValue(c => ActiveShowCardViewModel, value); }
        }

        public bool IsLoading
        {
            get { return GetValue<bool>(c => IsLoading); }
            set { SetValue(c => IsLoading, value); }
        }

        public bool HasShows
        {
            // HasShows is computed rather than stored, so the code raises its change notification
            // by hand after each change to ShowCards.
            get => ShowCards.Any();
        }

        public string LoadingMessage
        {
            get { return GetValue<string>(c => LoadingMessage); }
            set { SetValue(c => LoadingMessage, value); }
        }

        public ICommand SynchronizeCommand
        {
            get { return GetValue<ICommand>(c => SynchronizeCommand); }
            set { SetValue(c => SynchronizeCommand, value); }
        }

        public ICommand AddShowCardCommand
        {
            get { return GetValue<ICommand>(c => AddShowCardCommand); }
            set { SetValue(c => AddShowCardCommand, value); }
        }

        public ICommand SelectShowCardCommand
        {
            get { return GetValue<ICommand>(c => SelectShowCardCommand); }
            set { SetValue(c => SelectShowCardCommand, value); }
        }

        public ICommand DeleteShowCardCommand
        {
            get { return GetValue<ICommand>(c => DeleteShowCardCommand); }
            set { SetValue(c => DeleteShowCardCommand, value); }
        }




        /// <summary>
        /// Both services come from the container in the constructor. AvailableShows stays null
        /// until the first load has run.
        /// </summary>
        private IAutomationService AutomationService;
        private IShowService ShowService;
        private IEnumerable<Show> AvailableShows { get; set; }

        public ShowCardsPageViewModel() : base(DisplayResources.ShowCards, PelbeNo.Windows.Enums.IcePageType.AutomationService)
        {
            AutomationService = Container.GetObject<IAutomationService>();
            ShowService = Container.GetObject<IShowService>();
            ShowCards = new ConcurrentObservableCollection<ShowCardViewModel>();
            // Select and delete receive the card bound as the command parameter.
            SynchronizeCommand = new RelayCommand(x => Synchronize());
            AddShowCardCommand = new RelayCommand(x => AddNewShowCard());
            SelectShowCardCommand = new RelayCommand<ShowCardViewModel>(ShowCardSelected);
            DeleteShowCardCommand = new RelayCommand<ShowCardViewModel>(DeleteShowCard);
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            Synchronize();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            // Saves the active card's last edits before each card's property-changed handlers are
            // removed.
            SaveActiveShowCard();
            ShowCards.ForEach(x => x.RemovePropertyChangedEvents());
        }

        public void Synchronize()
        {
            // The three steps run strictly in order because each one is awaited. Synchronize
            // itself returns at once, before any of them has finished.
            ThreadPool.QueueUserWorkItem(async (t) =>
            {
                LoadingMessage = DisplayResources.Loading;
                IsLoading = true;
                await ShowService.SynchronizeLocalDatabase();
                await AutomationService.SynchronizeShowCards();
                await LoadShowCards();
            });
        }

        private async Task LoadShowCards()
        {
            IsLoading = true;
            LoadingMessage = DisplayResources.Loading;
            // Shows are limited to undeleted ones belonging to the licensed facility and
            // materialized with ToList. Every card therefore shares one list instead of re-running
            // the query.
            var facilityId = LicenseProvider.GetCustomer().FacilityId;
            AvailableShows = ShowService.GetShows().Where(x => (x.IsDeleted == false) && (x.FacilityId == facilityId)).ToList();
            var showCards = AutomationService.GetShowCards(facilityId).OrderBy(x => x.Name).Select(x => new ShowCardViewModel(x, SelectShowCardCommand, AvailableShows)).ToList();
            // The collection is replaced on the UI thread because this method runs on the pool
            // thread that Synchronize started.
            await ShowCards.ClearAndAddRangeOnUi(showCards);
            // A facility with no cards gets a fresh card at once, so an active card is set after
            // every load.
            if (!showCards.Any()) AddNewShowCard();
            else ActiveShowCardViewModel = showCards.FirstOrDefault();
            IsLoading = false;
            this.OnPropertyChanged(c => c.HasShows);
        }

        private void SaveActiveShowCard(bool? isDeleted = false)
        {
            // Does nothing when no card is active. The isDeleted flag is passed straight to the
            // service.
            if (ActiveShowCardViewModel != null) AutomationService.SaveShowCard(ActiveShowCardViewModel.ToShowCard(LicenseProvider.GetCustomer().FacilityId), isDeleted);
        }

        private void AddNewShowCard()
        {
            SaveActiveShowCard(false);
            // New names count up from the current size, so with three cards the new one is named
            // Show Card 4.
            var card = new ShowCardViewModel(SelectShowCardCommand, AvailableShows) { Name = "Show Card " + (ShowCards.Count + 1).ToString() };
            ShowCards.Add(card);
            ActiveShowCardViewModel = card;
            this.OnPropertyChanged(c => c.HasShows);
        }

        private void ShowCardSelected(ShowCardViewModel card)
        {
            // Persists the card being left before switching. The old card is saved even when the
            // same card is selected again.
            if (ActiveShowCardViewModel != null)
            {
                LoadingMessage = DisplayResources.Saving;
                IsLoading = true;
                AutomationService.SaveShowCard(ActiveShowCardViewModel.ToShowCard(LicenseProvider.GetCustomer().FacilityId), false);
                IsLoading = false;
            }
            ActiveShowCardViewModel = card;
        }

        private void DeleteShowCard(ShowCardViewModel card)
        {
            ShowCards.Remove(card);
            SaveActiveShowCard(true);
            // After the removal, the first remaining card becomes active, or null when no cards
            // remain.
            ActiveShowCardViewModel = ShowCards.FirstOrDefault();
            this.OnPropertyChanged(c => c.HasShows);
        }





    }
}
