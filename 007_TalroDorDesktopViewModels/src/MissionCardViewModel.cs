/*
 * Wraps a mission card so it can be edited and turned back into a stored card. The data
 * constructor copies the card's fields and builds group view models from its groups. It also makes
 * one facility-field entry per available field, marked enabled when the card already links that
 * field. The card creates the group delete and reorder commands once and hands them to every group
 * view model it builds or adds. The editing methods keep group Order values numbered 1 to N with
 * no gaps, and they change only Order, never collection position. ToMissionCard walks that state
 * to rebuild a MissionCard entity graph.
 */
using System;
using System.Windows.Input;
using TalroDor.Data;
using System.Linq;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Extensions;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class MissionCardViewModel : BaseViewModel<MissionCardViewModel>
    {
        /// <summary>
        /// Sets only an Id and empty collections; the commands and player limits stay at their
        /// defaults.
        /// </summary>
        public MissionCardViewModel()
        {
            Id = Guid.NewGuid();
            MissionCardGroups = new PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardGroupViewModel>();
            MissionCardFacilityFields = new PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardFacilityFieldViewModel>();
        }
        public MissionCardViewModel(MissionCard missionCard, ICommand selectMissionCardCommand, PelbeNo.Windows.Collections.ConcurrentObservableCollection<FacilityField> availableFacilityFields)
        {
            Id = missionCard.Id;

            MinimumPlayers = missionCard.MinimumPlayers;
            MaximumPlayers = missionCard.MaximumPlayers;
            // The stored countdown is whole seconds, and this TimeSpan overload takes days, hours,
            // minutes and seconds, so 90 becomes 1:30.
            Countdown = new TimeSpan(0, 0, 0, missionCard.Countdown);
            Name = missionCard.Name;
            SelectMissionCardCommand = selectMissionCardCommand;
            // These commands must exist before MissionCardGroups is built below, because each
            // group view model receives them in its constructor.
            DeleteMissionCardGroupCommand = new PelbeNo.Windows.Commands.RelayCommand<MissionCardGroupViewModel>(DeleteMissionCardGroup);
            MissionGroupOrderUpCommand = new PelbeNo.Windows.Commands.RelayCommand<MissionCardGroupViewModel>(MissionGroupOrderUp, c => c != null && c.Order > 1);
            // The CanExecute check reads MissionCardGroups.Count when it runs, so the last group
            // (Order equal to Count) cannot move down, however many groups are added later.
            MissionGroupOrderDownCommand = new PelbeNo.Windows.Commands.RelayCommand<MissionCardGroupViewModel>(MissionGroupOrderDown, c => c != null && c.Order != MissionCardGroups.Count);
            MissionCardGroups = new PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardGroupViewModel>(missionCard.MissionCardGroups.Select(x => new MissionCardGroupViewModel(x, DeleteMissionCardGroupCommand, MissionGroupOrderUpCommand, MissionGroupOrderDownCommand)).ToList());
            // For each available field, the card's stored links are scanned to decide Enabled; a
            // stored link to a field not in availableFacilityFields produces no entry and is lost
            // on save.
            MissionCardFacilityFields = new PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardFacilityFieldViewModel>(availableFacilityFields.Select(x =>  new MissionCardFacilityFieldViewModel(Id, x.Id, x.Name, missionCard.MissionCardFacilityFields.Any(f => f.FacilityFieldId == x.Id))).ToList());
            AddMissionCardGroupCommand = new PelbeNo.Windows.Commands.RelayCommand(x => AddMissionCardGroup());
        }
        /// <summary>
        /// Builds a new, unsaved card with defaults: 1 to 40 players, a 5 second countdown, no
        /// groups, and every available facility field enabled.
        /// </summary>
        public MissionCardViewModel(ICommand selectMissionCardCommand, PelbeNo.Windows.Collections.ConcurrentObservableCollection<FacilityField> availableFacilityFields)
        {
            Id = Guid.NewGuid();
            MinimumPlayers = 1;
            MaximumPlayers = 40;
            Countdown = new TimeSpan(0, 0, 0, 5);
            SelectMissionCardCommand = selectMissionCardCommand;
            DeleteMissionCardGroupCommand = new PelbeNo.Windows.Commands.RelayCommand<MissionCardGroupViewModel>(DeleteMissionCardGroup);
            MissionGroupOrderUpCommand = new PelbeNo.Windows.Commands.RelayCommand<MissionCardGroupViewModel>(MissionGroupOrderUp, c => c != null && c.Order > 1);
            MissionGroupOrderDownCommand = new PelbeNo.Windows.Commands.RelayCommand<MissionCardGroupViewModel>(MissionGroupOrderDown, c => c != null && c.Order != MissionCardGroups.Count);
            MissionCardGroups = new PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardGroupViewModel>();
            MissionCardFacilityFields = new PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardFacilityFieldViewModel>(availableFacilityFields.Select(x => new MissionCardFacilityFieldViewModel(Id, x.Id, x.Name, true)).ToList());
            AddMissionCardGroupCommand = new PelbeNo.Windows.Commands.RelayCommand(x => AddMissionCardGroup());
        }
        #region Properties
        public Guid Id
        {
            get => GetValue<Guid>(c => c.Id);
            set => SetValue(c => c.Id, value);
        }
        public int MinimumPlayers
        {
            get => GetValue<int>(c => c.MinimumPlayers);
            set => SetValue(c => c.MinimumPlayers, value);
        }
        public int MaximumPlayers
        {
            get => GetValue<int>(c => c.MaximumPlayers);
            set => SetValue(c => c.MaximumPlayers, value);
        }
        public string Name
        {
            get => GetValue<string>(c => c.Name);
            set => SetValue(c => c.Name, value);
        }
        public ICommand SelectMissionCardCommand
        {
            get => GetValue<ICommand>(c => c.SelectMissionCardCommand);
            set => SetValue(c => c.SelectMissionCardCommand, value);
        }
        public ICommand AddMissionCardGroupCommand
        {
            get => GetValue<ICommand>(c => c.AddMissionCardGroupCommand);
            set => SetValue(c => c.AddMissionCardGroupCommand, value);
        }
        public ICommand DeleteMissionCardGroupCommand
        {
            get => GetValue<ICommand>(c => c.DeleteMissionCardGroupCommand);
            set => SetValue(c => c.DeleteMissionCardGroupCommand, value);
        }
        public ICommand MissionGroupOrderUpCommand
        {
            get => GetValue<ICommand>(c => c.MissionGroupOrderUpCommand);
            set => SetValue(c => c.MissionGroupOrderUpCommand, value);
        }
        public ICommand MissionGroupOrderDownCommand
        {
            get => GetValue<ICommand>(c => c.MissionGroupOrderDownCommand);
            set => SetValue(c => c.MissionGroupOrderDownCommand, value);
        }
        public TimeSpan Countdown
        {
            get => GetValue<TimeSpan>(c => c.Countdown);
            set => SetValue(c => c.Countdown, value);
        }
        /// <summary>
        /// This is computed and not stored, so the methods that add or remove groups raise its
        /// change notice themselves.
        /// </summary>
        public bool HasGroups => MissionCardGroups.Any();
        public PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardGroupViewModel> MissionCardGroups
        {
            get => GetValue<PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardGroupViewModel>>(c => c.MissionCardGroups);
            set => SetValue(c => c.MissionCardGroups, value);
        }
        public PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardFacilityFieldViewModel> MissionCardFacilityFields
        {
            get => GetValue<PelbeNo.Windows.Collections.ConcurrentObservableCollection<MissionCardFacilityFieldViewModel>>(c => c.MissionCardFacilityFields);
            set => SetValue(c => c.MissionCardFacilityFields, value);
        }
        #endregion
        public void AddMissionCardGroup()
        {
            // New groups go to the end: with three groups the new one gets Order 4, which keeps
            // the ordering gapless.
            var newGroup = new MissionCardGroupViewModel(DeleteMissionCardGroupCommand, MissionGroupOrderUpCommand, MissionGroupOrderDownCommand) { Order = MissionCardGroups.Count + 1, MissionCardId = Id };
            // Each new group starts with one mission, preset to the Ricochet game mode.
            newGroup.MissionCardGroupMissions.Add(new MissionCardGroupMissionViewModel(newGroup.DeleteMissionCardGroupMissionCommand, newGroup.Id) { SelectedGameModeType = GameModeType.Ricochet });
            MissionCardGroups.Add(newGroup);
            OnPropertyChanged(c => c.HasGroups);
        }
        /// <summary>
        /// After removing the group, every later group moves up one place; deleting Order 2 from
        /// 1,2,3,4 leaves 1,2,3.
        /// </summary>
        void DeleteMissionCardGroup(MissionCardGroupViewModel model)
        {
            MissionCardGroups.Remove(model);
            foreach (var group in MissionCardGroups.Where(x => x.Order > model.Order))
                group.Order--;
            OnPropertyChanged(c => c.HasGroups);
        }
        /// <summary>
        /// Swaps Order numbers with the group just above it and does nothing if none has Order
        /// minus one; the CanExecute rule already blocks Order 1.
        /// </summary>
        void MissionGroupOrderUp(MissionCardGroupViewModel model)
        {
            var prevModel = MissionCardGroups.FirstOrDefault(x => x.Order == model.Order - 1);
            if (prevModel != null)
            {
                prevModel.Order++;
                model.Order--;
            }
        }
        /// <summary>
        /// Mirror of MissionGroupOrderUp: swaps with the group whose Order is one higher, so with
        /// orders 1,2,3, moving 2 down gives it 3 and the old 3 gets 2.
        /// </summary>
        void MissionGroupOrderDown(MissionCardGroupViewModel model)
        {
            var nextModel = MissionCardGroups.FirstOrDefault(x => x.Order == model.Order + 1);
            if (nextModel != null)
            {
                nextModel.Order--;
                model.Order++;
            }
        }
        /// <summary>
        /// Builds a fresh entity graph from the current view state, and facilityId is the only
        /// value taken from outside.
        /// </summary>
        public MissionCard ToMissionCard(Guid facilityId)
        {
            var missionCard = new MissionCard()
            {
                Id = Id,
                MaximumPlayers = MaximumPlayers,
                MinimumPlayers = MinimumPlayers,
                Countdown = (int)Countdown.TotalSeconds,
                Name = Name,
                FacilityId = facilityId
            };
            foreach (var item in MissionCardGroups)
            {
                var missionCardGroup = new MissionCardGroup()
                {
                    Id = item.Id,
                    Duration = (int)item.Duration.TotalSeconds,
                    RepeatMission = item.RepeatMission,
                    MissionCardId = item.MissionCardId,
                    Order = item.Order
                };
                foreach (var missionCardMission in item.MissionCardGroupMissions)
                {
                    var newMissionCardGroupMission = new MissionCardGroupMission()
                    {
                        Id = missionCardMission.Id,
                        GameModeType = missionCardMission.SelectedGameModeType,
                        MissionCardGroupId = missionCardMission.MissionCardGroupId
                    };
                    missionCardGroup.MissionCardGroupMissions.Add(newMissionCardGroupMission);
                }
                missionCard.MissionCardGroups.Add(missionCardGroup);
            }
            // Only enabled fields become links, so unticking a field removes its link from the
            // saved card.
            foreach (var item in MissionCardFacilityFields.Where(x => x.Enabled))
            {
                var missionCardFacilityField = new MissionCardFacilityField()
                {
                    FacilityFieldId = item.FacilityFieldId,
                    MissionCardId = item.MissionCardId
                };
                missionCard.MissionCardFacilityFields.Add(missionCardFacilityField);
            }
            return missionCard;
        }
    }
}
