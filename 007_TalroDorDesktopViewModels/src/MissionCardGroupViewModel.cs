/*
 * Holds one editable group of missions inside a mission card. It is either created fresh, with a
 * new Guid and a five-minute duration, or rebuilt from a stored data model. The caller passes in
 * the three group-level commands (delete, move up, move down). The add and delete mission commands
 * are created here and act only on this group's own mission collection. Each child mission view
 * model gets the same delete command, so removing a mission in the UI comes back to this group's
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using DATA = TalroDor.Data;

namespace TalroDor.Desktop.ViewModels
{
    public class MissionCardGroupViewModel : BaseViewModel<MissionCardGroupViewModel>
    {
        public MissionCardGroupViewModel(ICommand deleteMissionGroupCommand, ICommand missionGroupOrderUpCommand,
            ICommand missionGroupOrderDownCommand)
        {
            // A new group gets a fresh Guid, which is later handed to each mission added through
            // AddMissionCardGroupMission as its group id.
            Id = Guid.NewGuid();
            // New groups default to five minutes; loaded groups take their duration from the model
            // instead.
            Duration = TimeSpan.FromMinutes(5);
            DeleteMissionGroupCommand = deleteMissionGroupCommand;
            MissionGroupOrderUpCommand = missionGroupOrderUpCommand;
            MissionGroupOrderDownCommand = missionGroupOrderDownCommand;
            AddMissionCardGroupMissionCommand = new RelayCommand(p => AddMissionCardGroupMission());
            DeleteMissionCardGroupMissionCommand = new RelayCommand<MissionCardGroupMissionViewModel>(DeleteMissionCardGroupMission);
            MissionCardGroupMissions = new ConcurrentObservableCollection<MissionCardGroupMissionViewModel>();
        }

        public MissionCardGroupViewModel(DATA.MissionCardGroup model, ICommand deleteMissionGroupCommand,
            ICommand missionGroupOrderUpCommand, ICommand missionGroupOrderDownCommand)
        {
            Id = model.Id;
            MissionCardId = model.MissionCardId;
            Order = model.Order;
            // The stored duration is a count of seconds, so a model value of 300 becomes a
            // TimeSpan of five minutes.
            Duration = TimeSpan.FromSeconds(model.Duration);
            RepeatMission = model.RepeatMission;
            DeleteMissionGroupCommand = deleteMissionGroupCommand;
            MissionGroupOrderUpCommand = missionGroupOrderUpCommand;
            MissionGroupOrderDownCommand = missionGroupOrderDownCommand;
            DeleteMissionCardGroupMissionCommand = new RelayCommand<MissionCardGroupMissionViewModel>(DeleteMissionCardGroupMission);
            AddMissionCardGroupMissionCommand = new RelayCommand(p => AddMissionCardGroupMission());
            // The delete mission command is assigned on the line above so that each loaded mission
            // receives that command rather than an unset value.
            MissionCardGroupMissions = new ConcurrentObservableCollection<MissionCardGroupMissionViewModel>(model.MissionCardGroupMissions.Select(x => new MissionCardGroupMissionViewModel(x, DeleteMissionCardGroupMissionCommand)));
        }

        public Guid Id { get; set; }
        public Guid MissionCardId { get; set; }

        /// <summary>
        /// The label is built from Order, so a group with Order 3 shows the localized mission word
        /// followed by 3.
        /// </summary>
        public string Name => $"{DisplayResources.Mission} {Order}";

        /// <summary>
        /// Setting Order also raises a change for Name, so the displayed label follows when groups
        /// are reordered.
        /// </summary>
        public int Order { get => GetValue<int>(c => c.Order); set => SetValue(c => c.Order, value, c => c.Name); }
        public TimeSpan Duration { get => GetValue<TimeSpan>(c => c.Duration); set => SetValue(c => c.Duration, value); }
        public bool RepeatMission { get => GetValue<bool>(c => c.RepeatMission); set => SetValue(c => c.RepeatMission, value); }
        public ConcurrentObservableCollection<MissionCardGroupMissionViewModel> MissionCardGroupMissions { get => GetValue<ConcurrentObservableCollection<MissionCardGroupMissionViewModel>>(c => c.MissionCardGroupMissions); set => SetValue(c => c.MissionCardGroupMissions, value); }
        public ICommand DeleteMissionCardGroupMissionCommand { get => GetValue<ICommand>(c => c.DeleteMissionCardGroupMissionCommand); set => SetValue(c => c.DeleteMissionCardGroupMissionCommand, value); }
        public ICommand AddMissionCardGroupMissionCommand { get => GetValue<ICommand>(c => c.AddMissionCardGroupMissionCommand); set => SetValue(c => c.AddMissionCardGroupMissionCommand, value); }

        public ICommand DeleteMissionGroupCommand { get => GetValue<ICommand>(c => c.DeleteMissionGroupCommand); set => SetValue(c => c.DeleteMissionGroupCommand, value); }
        public ICommand MissionGroupOrderUpCommand { get => GetValue<ICommand>(c => c.MissionGroupOrderUpCommand); set => SetValue(c => c.MissionGroupOrderUpCommand, value); }
        public ICommand MissionGroupOrderDownCommand { get => GetValue<ICommand>(c => c.MissionGroupOrderDownCommand); set => SetValue(c => c.MissionGroupOrderDownCommand, value); }

        /// <summary>
        /// Bound to DeleteMissionCardGroupMissionCommand, which each child mission holds, so a
        /// mission asks its own group to remove it.
        /// </summary>
        private void DeleteMissionCardGroupMission(MissionCardGroupMissionViewModel model)
        {
            MissionCardGroupMissions.Remove(model);
        }

        /// <summary>
        /// Each added mission gets this group's Id and starts with GameAction as its game mode.
        /// </summary>
        private void AddMissionCardGroupMission()
        {
            MissionCardGroupMissions.Add(new MissionCardGroupMissionViewModel(DeleteMissionCardGroupMissionCommand, Id)
            {
                SelectedGameModeType = GameModeType.GameAction,
            });
        }
    }
}
