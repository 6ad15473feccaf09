/*
 * Holds one team's side of equipment assignment: its reservations, the host devices paired with
 * them, and the team color. Reservations go into an observable collection whose change handler
 * hands each new item the team's sync and assign commands and watches it for selection and
 * device-type changes. Those events raise change notifications for the computed totals and
 * averages. The auto-assign and toggle commands pair reservations with devices by writing both
 * sides, so the reservation and the device row stay in step. Changing the team color can also save
 * a game mode through the game mode service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Most state sits behind the base class's GetValue/SetValue, so each setter there raises a
    /// change notification. The computed properties are refreshed only where this class raises them
    /// by hand.
    /// </summary>
    public class EquipmentAssignmentTeamViewModel : BaseViewModel<EquipmentAssignmentTeamViewModel>, IEquipmentAssignmentTeam
    {
        #region Members

        /// <summary>
        /// Id of the single game mode that the TeamColor setter looks up among the tactical custom
        /// game modes.
        /// </summary>
        private readonly Guid _customTimeLimitId = Guid.Parse("22B9816F-B637-4F04-8F35-4033D3D8EE77");
        /// <summary>
        /// Backing list for PreviousSessionHostDeviceAddresses; it starts empty and the setter
        /// never lets it become null.
        /// </summary>
        private List<String> _previousSessionHostDeviceAddresses = new List<string>();
        /// <summary>
        /// Resolved from the container in the base constructor and used only by the TeamColor
        /// setter.
        /// </summary>
        protected IGameModeService GameModeService { get; set; }

        #endregion Members
        #region Constructors

        /// <summary>
        /// Builds the team from a transport model. It passes Guid.Empty as the game mode team id,
        /// so the TeamColor setter finds no game mode team for teams built this way.
        /// </summary>
        public EquipmentAssignmentTeamViewModel(FacilitySessionTeamTransportModel team, IEnumerable<FacilitySessionReservationTransportModel> reservations, bool isRightSide)
            : this(team.FacilitySessionId, team.Name, team.ColorTypeId, team.SessionDate, isRightSide, Guid.Empty)
        {
            // The chained constructor assigned a fresh Guid, which this replaces with the
            // persisted team id.
            this.FacilitySessionTeamId = team.FacilitySessionTeamId;
            // Each new item raises an Add event, so the handler wires the team's commands into
            // every reservation added here.
            this.Reservations.AddRange(reservations.Select(r => new EquipmentAssignmentReservationViewModel(r)));
        }

        /// <summary>
        /// Chains to the base constructor with a new random team id, which callers may overwrite
        /// afterwards.
        /// </summary>
        public EquipmentAssignmentTeamViewModel(Guid facilitySessionId, String name, TeamColor teamColor, DateTime sessionDate, bool isRightSide, Guid gameModeTeamId)
            : this(Guid.NewGuid())
        {
            this.GameModeTeamId = gameModeTeamId;
            this.FacilitySessionId = facilitySessionId;
            // The incoming name is passed through DynamicResourceManager.GetString before it is
            // stored.
            this.Name = DynamicResourceManager.GetString(name);
            this.TeamColor = teamColor;
            this.SessionDate = sessionDate;
            this.IsRightTeamGroup = isRightSide;
        }

        /// <summary>
        /// Every other constructor ends up here, so this is where the collection, the event hookup
        /// and the commands are set up.
        /// </summary>
        public EquipmentAssignmentTeamViewModel(Guid facilitySessionTeamId)
        {
            this.FacilitySessionTeamId = facilitySessionTeamId;
            Reservations = new ObservableCollection<EquipmentAssignmentReservationViewModel>();
            // The handler must be attached before any reservation is added, or added items would
            // miss their commands and property subscriptions.
            Reservations.CollectionChanged += ReservationsOnCollectionChanged;

            // The command parameter is cast directly, so it must be a ReservationDeviceViewModel
            // sequence; any other type throws InvalidCastException.
            AutoAssignDevicesCommand = new RelayCommand(x => AutoAssignDevices((IEnumerable<ReservationDeviceViewModel>)x));
            ToggleEquipmentAssignmentCommand = new RelayCommand(x => ToggleEquipmentAssignment((ReservationDeviceViewModel)x));
            ToggleFilterDevicesCommand = new RelayCommand(x => ToggleFilterDevices());

            GameModeService = PelbeNo.Common.Container.GetObject<IGameModeService>();
            // Every instance starts as ranked until a caller changes it.
            IsRankedSession = true;
        }

        #endregion Constructors

        #region Properties
        internal Guid GameModeTeamId { get; set; }
        public Guid FacilitySessionTeamId { get; set; }
        public Guid FacilitySessionId { get; set; }
        public DateTime SessionDate { get; set; }
        /// <summary>
        /// Replacing the whole collection through this setter does not move the CollectionChanged
        /// subscription made in the constructor.
        /// </summary>
        public ObservableCollection<EquipmentAssignmentReservationViewModel> Reservations { get => this.GetValue(c => c.Reservations); set => this.SetValue(c => c.Reservations, value); }
        /// <summary>
        /// True when at least one reservation carries a host device name from the previous session.
        /// </summary>
        public bool HasPreviousSessionHostDevices => Reservations.Any(x => !String.IsNullOrEmpty(x.PreviousSessionHostDeviceName));

        public List<String> PreviousSessionHostDeviceAddresses
        {
            get => _previousSessionHostDeviceAddresses;
            // Null is replaced with an empty list, so the Contains check in AutoAssignDevices
            // always has a list to search.
            set => _previousSessionHostDeviceAddresses = value ?? new List<string>();
        }

        public bool AnyReservationsSelected => Reservations.Any(x => x.IsSelected);

        public int ReservationsSelectedCount => Reservations.Count(x => x.IsSelected);
        public String Name { get => this.GetValue(c => c.Name); set => this.SetValue(c => c.Name, value); }
        /// <summary>
        /// Returns 0 for an empty team, because Average throws on an empty sequence; skills 3 and 5
        /// give 4.
        /// </summary>
        public double AveragePlayerSkill => Reservations.Count > 0 ? Reservations.Average(r => r.SkillLevel) : 0;

        /// <summary>
        /// Averages only the selected reservations and returns 0 when none are selected, for the
        /// same reason.
        /// </summary>
        public double AveragePlayerSkillSelectedOnly => AnyReservationsSelected ? Reservations.Where(x => x.IsSelected).Average(x => x.SkillLevel) : 0;
        public bool IsRightTeamGroup { get => this.GetValue(c => c.IsRightTeamGroup); set => this.SetValue(c => c.IsRightTeamGroup, value); }
        public bool IsFilteringDevices { get => this.GetValue(c => c.IsFilteringDevices); set => this.SetValue(c => c.IsFilteringDevices, value); }
        public TeamColor TeamColor
        {
            get => this.GetValue(c => c.TeamColor);
            set
            {
                // The game mode lookup and the color rules run only on a real change. The value is
                // still stored and preload info is still resent when it does not change.
                if (this.TeamColor != value)
                {
                    // None is never stored when it differs from the current color; it becomes
                    // Green.
                    if (value == TeamColor.None)
                        value = TeamColor.Green;

                    // First throws InvalidOperationException if the service returns no game mode
                    // with this id.
                    GameMode gameMode = GameModeService.GetTacticalCustomGameModes().First(x => x.Id.Equals(_customTimeLimitId));
                    GameModeTeam gameModeTeam = gameMode.GameModeTeams.FirstOrDefault(x => x.Id == this.GameModeTeamId);

                    // No match is found when GameModeTeamId is Guid.Empty or unknown; in that case
                    // only the view model's color changes.
                    if (gameModeTeam != null)
                    {
                        if (gameModeTeam.Color != value)
                        {
                            gameModeTeam.Color = value;
                            // The game mode is saved only when its team's stored color actually
                            // differs, and an empty device list is passed.
                            GameModeService.SaveGameMode(gameMode, new List<IArmoryDevice>());
                        }
                    }
                }

                this.SetValue(c => c.TeamColor, value);

                // Each reservation resends its preload information so its device reflects the new
                // color.
                this.Reservations?.ForEach(x => x.SendActivePreloadInformation(false));
            }
        }

        public ICommand DeleteTeamCommand { get => this.GetValue(c => c.DeleteTeamCommand); set => this.SetValue(c => c.DeleteTeamCommand, value); }
        public ICommand AddSelectedDevicesToTeamCommand { get => this.GetValue(c => c.AddSelectedDevicesToTeamCommand); set => this.SetValue(c => c.AddSelectedDevicesToTeamCommand, value); }
        public ICommand ClearDeviceSyncCommand
        {
            get => this.GetValue(c => c.ClearDeviceSyncCommand);
            set
            {
                this.SetValue(c => c.ClearDeviceSyncCommand, value);
                // Setting the command pushes it into every current reservation; reservations added
                // later get it from the Add branch of the collection handler.
                UpdateReservationCommands();
            }
        }
        public ICommand StartDeviceManualSyncCommand
        {
            get => this.GetValue(c => c.StartDeviceManualSyncCommand);
            set
            {
                this.SetValue(c => c.StartDeviceManualSyncCommand, value);
                UpdateReservationCommands();
            }
        }
        public ICommand AssignDevicesCommand
        {
            get => this.GetValue(c => c.AssignDevicesCommand);
            set
            {
                this.SetValue(c => c.AssignDevicesCommand, value);
                UpdateReservationCommands();
            }
        }
        public ICommand SelectDevicesCommand { get => this.GetValue(c => c.SelectDevicesCommand); set => this.SetValue(c => c.SelectDevicesCommand, value); }
        public ICommand AutoAssignDevicesCommand { get => this.GetValue(c => c.AutoAssignDevicesCommand); set => this.SetValue(c => c.AutoAssignDevicesCommand, value); }
        public ICommand ToggleFilterDevicesCommand { get => this.GetValue(c => c.ToggleFilterDevicesCommand); set => this.SetValue(c => c.ToggleFilterDevicesCommand, value); }
        public ICommand ToggleEquipmentAssignmentCommand { get => this.GetValue(c => c.ToggleEquipmentAssignmentCommand); set => this.SetValue(c => c.ToggleEquipmentAssignmentCommand, value); }
        /// <summary>
        /// A round trip through the brush: setting it converts to a TeamColor and so runs the full
        /// TeamColor setter.
        /// </summary>
        public System.Windows.Media.Brush TeamColorBrush
        {
            get => this.TeamColor.ToBrush();
            set => this.TeamColor = value.ToTeamColor();
        }
        public bool IsRankedSession { get => this.GetValue(c => c.IsRankedSession); set => this.SetValue(c => c.IsRankedSession, value); }
        /// <summary>
        /// Counts reservations that have a host address, as text; with 2 of 5 assigned it reads
        /// "2".
        /// </summary>
        public String AssignedReservationsDisplay => Reservations.Count(x => !String.IsNullOrEmpty(x.HostDeviceAddress)).ToString();
        /// <summary>
        /// Distinct host device types, taken as group keys in the order they first appear.
        /// </summary>
        public IEnumerable<DeviceType> HostDeviceTypes => Reservations.GroupBy(x => x.HostDeviceType).Select(x => x.Key);
        /// <summary>
        /// Only Add and Remove are handled. Other actions skip item wiring but still raise the
        /// aggregate notifications below.
        /// </summary>
        private void ReservationsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Each added reservation receives the team reference, the team id and the
                    // three commands, and is then watched for property changes.
                    foreach (EquipmentAssignmentReservationViewModel reservation in args.NewItems.OfType<EquipmentAssignmentReservationViewModel>())
                    {
                        UpdateReservationCommands(reservation);
                        reservation.PropertyChanged += ReservationOnPropertyChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (EquipmentAssignmentReservationViewModel reservation in args.OldItems.OfType<EquipmentAssignmentReservationViewModel>())
                    {
                        // Removed reservations are detached from the team and unsubscribed, so
                        // they stop updating this team's totals.
                        reservation.Team = null;
                        reservation.FacilitySessionTeamId = null;
                        reservation.PropertyChanged -= ReservationOnPropertyChanged;
                    }
                    break;
            }

            // Membership changes can alter all of these values, so their notifications are raised
            // after every collection change.
            OnPropertyChanged(c => c.HasPreviousSessionHostDevices);
            OnPropertyChanged(c => c.AveragePlayerSkill);
            OnPropertyChanged(c => c.AssignedReservationsDisplay);
            FirePropertyChangedForSelectedReservations();
        }

        private void ReservationOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A selection change affects the three selected-only values; a device type change
            // affects HostDeviceTypes. Other properties are ignored.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<EquipmentAssignmentReservationViewModel>(x => x.IsSelected))
            {
                FirePropertyChangedForSelectedReservations();
            }
            else if (propertyChangedEventArgs.PropertyName == GetPropertyName<EquipmentAssignmentReservationViewModel>(x => x.HostDeviceType))
            {
                OnPropertyChanged(c => c.HostDeviceTypes);
            }
        }

        private void FirePropertyChangedForSelectedReservations()
        {
            OnPropertyChanged(c => c.AnyReservationsSelected);
            OnPropertyChanged(c => c.ReservationsSelectedCount);
            OnPropertyChanged(c => c.AveragePlayerSkillSelectedOnly);
        }

        /// <summary>
        /// Reapplies the team's current commands to all reservations; called whenever one of the
        /// three synced commands is replaced.
        /// </summary>
        private void UpdateReservationCommands()
        {
            foreach (EquipmentAssignmentReservationViewModel reservation in Reservations)
            {
                UpdateReservationCommands(reservation);
            }
        }

        /// <summary>
        /// Shared by the Add handler and the command setters, so every reservation points at this
        /// team's latest commands.
        /// </summary>
        private void UpdateReservationCommands(EquipmentAssignmentReservationViewModel reservation)
        {
            reservation.Team = this;
            reservation.FacilitySessionTeamId = this.FacilitySessionTeamId;
            reservation.ClearSyncCommand = this.ClearDeviceSyncCommand;
            reservation.StartManualSyncCommand = this.StartDeviceManualSyncCommand;
            reservation.AssignDevicesCommand = this.AssignDevicesCommand;
        }

        /// <summary>
        /// Assigns in two passes over the filtered devices; devices chosen in earlier iterations
        /// count as taken because the All check reads the addresses just written.
        /// </summary>
        private void AutoAssignDevices(IEnumerable<ReservationDeviceViewModel> filteredArmoryDevices)
        {
            //Assign devices to principals based on previous session host device name/device type
            foreach (EquipmentAssignmentReservationViewModel reservation in Reservations.Where(x => !String.IsNullOrEmpty(x.PreviousSessionHostDeviceName) && String.IsNullOrEmpty(x.HostDeviceAddress)))
            {
                // Matches a reservation to a device by the previous session's name and type,
                // ignoring devices already held by a reservation of this team.
                ReservationDeviceViewModel hostDevice = filteredArmoryDevices.FirstOrDefault(x => x.DeviceName == reservation.PreviousSessionHostDeviceName &&
                                                                                         x.DeviceType == reservation.PreviousSessionHostDeviceType &&
                                                                                         Reservations.All(r => r.HostDeviceAddress != x.ZigbeeAddress && !x.IsDisabled));

                // The first pass stops at the first reservation that has no matching device; every
                // reservation still unassigned then falls through to the second pass.
                if (hostDevice == null)
                    break;

                this.AssignDeviceToReservation(reservation, hostDevice);
            }

            // Assign any unassigned reservations
            foreach (EquipmentAssignmentReservationViewModel reservation in Reservations.Where(x => String.IsNullOrEmpty(x.HostDeviceAddress)))
            {
                //First, any unassigned device that wasnt pulled in from another game
                ReservationDeviceViewModel hostDevice = filteredArmoryDevices.FirstOrDefault(x => !x.IsDisabled && !PreviousSessionHostDeviceAddresses.Contains(x.ZigbeeAddress) && Reservations.All(r => r.HostDeviceAddress != x.ZigbeeAddress));

                // Only when no fresh device is left does this take a device that was used in a
                // previous session.
                if (hostDevice == null)
                    hostDevice = filteredArmoryDevices.FirstOrDefault(x => !x.IsDisabled && Reservations.All(r => r.HostDeviceAddress != x.ZigbeeAddress));

                // Running out of devices ends the loop, and the remaining reservations stay
                // unassigned.
                if (hostDevice == null)
                    break;

                this.AssignDeviceToReservation(reservation, hostDevice);
            }

            // The count changes without a collection change, so it is raised here by hand.
            OnPropertyChanged(c => c.AssignedReservationsDisplay);
        }

        /// <summary>
        /// Writes both sides of the pairing: the reservation is marked synced with the device's
        /// address, color, type and name, and the device row is selected and labelled with the
        /// player.
        /// </summary>
        private void AssignDeviceToReservation(EquipmentAssignmentReservationViewModel reservation, ReservationDeviceViewModel device)
        {
            reservation.MarkSynced(device.ZigbeeAddress, device.Color.ToBrush(), device.DeviceType, device.DeviceName);
            device.IsSelected = true;
            device.AssignedPlayerName = reservation.UserName;
        }

        /// <summary>
        /// The devices are passed in because the team holds only addresses; each assigned device
        /// found by address is deselected and cleared.
        /// </summary>
        public void ClearAssignedDevices(IEnumerable<ReservationDeviceViewModel> allHostDevices)
        {
            foreach (EquipmentAssignmentReservationViewModel reservation in this.Reservations)
            {
                ReservationDeviceViewModel device = allHostDevices.FirstOrDefault(x => x.ZigbeeAddress == reservation.HostDeviceAddress);
                if (device != null)
                {
                    device.IsSelected = false;
                    device.AssignedPlayerName = string.Empty;
                }

                // Runs whether or not a matching device was found.
                reservation.ClearSync();
            }

            OnPropertyChanged(c => c.AssignedReservationsDisplay);
        }

        private void ToggleEquipmentAssignment(ReservationDeviceViewModel hostDevice)
        {
            // A device already held by one of this team's reservations is unassigned; any other
            // device goes to the next free reservation.
            EquipmentAssignmentReservationViewModel reservation = Reservations.FirstOrDefault(x => x.HostDeviceAddress == hostDevice.ZigbeeAddress);
            if(reservation == null)
            {
                // May be null when every reservation is assigned. The null-conditional calls then
                // do nothing, and the device ends up unselected with a null player name.
                EquipmentAssignmentReservationViewModel nextUnassignedReservation = GetNextUnassignedReservation();
                nextUnassignedReservation?.MarkSynced(hostDevice.ZigbeeAddress, hostDevice.Color.ToBrush(), hostDevice.DeviceType, hostDevice.DeviceName);
                hostDevice.AssignedPlayerName = nextUnassignedReservation?.UserName;
                // Selection follows whether a reservation was actually found.
                hostDevice.IsSelected = nextUnassignedReservation != null;
                nextUnassignedReservation?.SendPreloadInfo(nextUnassignedReservation.UserName, nextUnassignedReservation.TeamColor);
            }
            else
            {
                reservation.ClearSync();
                hostDevice.AssignedPlayerName = String.Empty;
                hostDevice.IsSelected = false;
            }

            OnPropertyChanged(c => c.AssignedReservationsDisplay);
        }

        private void ToggleFilterDevices()
        {
            this.IsFilteringDevices = !this.IsFilteringDevices;
        }

        /// <summary>
        /// The first reservation in collection order that has no host address.
        /// </summary>
        private EquipmentAssignmentReservationViewModel GetNextUnassignedReservation()
        {
            return Reservations.FirstOrDefault(x => String.IsNullOrEmpty(x.HostDeviceAddress));
        }

        #endregion Methods

        #region IEquipmentAssignmentTeam Implementation

        /// <summary>
        /// Copies the team's identity fields into a transport model; reservations are not included
        /// and the last argument is null.
        /// </summary>
        internal FacilitySessionTeamTransportModel ToFacilitySessionTeamTransportModel()
        {
            return new FacilitySessionTeamTransportModel(this.FacilitySessionTeamId, this.FacilitySessionId, this.Name, this.TeamColor, this.SessionDate, null);
        }

        /// <summary>
        /// Converts each reservation with its own ToUnrankedSessionGroupPlayer.
        /// </summary>
        internal UnrankedSessionTeam ToUnrankedSessionTeam()
        {
            return new UnrankedSessionTeam()
            {
                Id = this.FacilitySessionTeamId,
                Name = this.Name,
                Players = this.Reservations.Select(x => x.ToUnrankedSessionGroupPlayer()).ToList(),
                TeamColor = this.TeamColor,
                UnrankedSessionId = this.FacilitySessionId
            };
        }

        /// <summary>
        /// Builds a new list on every call, so changes to the returned list do not affect
        /// Reservations.
        /// </summary>
        List<ISessionReservation> IEquipmentAssignmentTeam.Reservations => this.Reservations.Select(x => (ISessionReservation)x).ToList();

        #endregion IEquipmentAssignmentTeam Implementation
    }
}
