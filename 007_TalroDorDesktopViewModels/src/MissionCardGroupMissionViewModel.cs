/*
 * Represents one game-mode entry inside a mission card group, with the sorted list of selectable
 * modes and a delete command supplied by the owner. A new entry gets a fresh Guid and every
 * GameModeType. An entry built from a stored MissionCardGroupMission copies its id, group id and
 * mode, and lists only the modes that lack TargetGameModeAttribute.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

#endregion
namespace TalroDor.Desktop.ViewModels
{
    public class MissionCardGroupMissionViewModel : BaseViewModel<MissionCardGroupMissionViewModel>
    {
        #region ctor
        /// <summary>
        /// SelectedGameModeType is not set here, so a new entry starts at the enum's default value.
        /// </summary>
        public MissionCardGroupMissionViewModel(ICommand deleteMissionCardGroupMission, Guid missionCardGroupId)
        {
            Id = Guid.NewGuid();

            MissionCardGroupId = missionCardGroupId;
            // The modes are ordered by their display text, not by enum value, so the list follows
            // what the user reads.
            AvailableGameModes = EnumDisplay<GameModeType>.ToList().OrderBy(x => x.Display).ToList();

            DeleteMissionCardGroupMissionCommand = deleteMissionCardGroupMission;
        }

        public MissionCardGroupMissionViewModel(TalroDor.Data.MissionCardGroupMission groupMission, ICommand deleteMissionCardGroupMission)
        {
            Id = groupMission.Id;
            MissionCardGroupId = groupMission.MissionCardGroupId;
            SelectedGameModeType = groupMission.GameModeType;
            AvailableGameModes = EnumDisplay<GameModeType>.ToListWithoutAttribute(typeof(TargetGameModeAttribute)).ToList().OrderBy(x=>x.Display).ToList();

            DeleteMissionCardGroupMissionCommand = deleteMissionCardGroupMission;
        }
        #endregion
        #region Public Properties
        public Guid Id { get; set; }
        public Guid MissionCardGroupId { get; set; }
        public GameModeType SelectedGameModeType
        {
            get => GetValue(c => c.SelectedGameModeType); set => SetValue(c => c.SelectedGameModeType, value);
        }
        /// <summary>
        /// Assigned once in the constructors, where the two constructors filter the modes
        /// differently.
        /// </summary>
        public List<EnumDisplay<GameModeType>> AvailableGameModes
        {
            get => GetValue(c => c.AvailableGameModes); set => SetValue(c => c.AvailableGameModes, value);
        }
        /// <summary>
        /// Supplied by the caller, so removing this entry is handled by whoever owns the group's
        /// list.
        /// </summary>
        public ICommand DeleteMissionCardGroupMissionCommand
        {
            get => GetValue(c => c.DeleteMissionCardGroupMissionCommand);
            set => SetValue(c => c.DeleteMissionCardGroupMissionCommand, value);
        }
        #endregion

    }
}
