/*
 * Serves match setup data from one MatchSetupViewModel to device loaders and game-information
 * builders: the devices to load, team counts, gun device data, damage, timing and domination
 * bucket colours. GetAllGunDevices gathers device data from every slave that can shoot and picks
 * the most common gun type among live shooters. It then adds unassigned placeholder hosts for each
 * standard player role, each with a reserved block of gun IDs, and records them in
 * AvailableLiveLoadIndexes. The result is cached in _deviceData until SetupNewLoad sets NewLoad,
 * so call SetupNewLoad before a fresh load. ReloadDevice narrows AllLoadableDevices to a single
 * device until then.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Common.Helpers;
using TalroDor.Desktop.ViewModels.Extensions;
using TalroDor.Desktop.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class MatchSetupPageViewModelContext : IBaseExecutorContext,
        IDeviceIdAnnounceServerFactoryContext, ISuperBaseContext, IGameInformationFactoryContext
    {
        #region Variables

        /// <summary>
        /// Every read goes through this view model. The DateTime-only constructor leaves it and the
        /// lists below null, so members that use them need the view-model constructor.
        /// </summary>
        private readonly MatchSetupViewModel _matchSetupViewModel; //calling context
        /// <summary>
        /// In these modes GetDominationBucketColors returns one colour per eligible team instead of
        /// the single red colour.
        /// </summary>
        private readonly WinningMode[] _winningModes;
        private readonly List<IDeviceData> _deviceData;
        /// <summary>
        /// Gun IDs taken by one slave of each listed type; any type not listed takes 1.
        /// </summary>
        private readonly Dictionary<DeviceType, int> _deviceTypeGunIdsRequired;

        /// <summary>
        /// Number of placeholder hosts made for each standard player role when a gun type is found;
        /// 0 adds none.
        /// </summary>
        public int AdditionalHostDevicesPerRole { get; set; }
        public bool IsReload { get; set; }
        public bool NewLoad { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Entity hosts plus live-load placeholders, or 0 when no host is a smart device;
        /// GetAllGunDevices uses this to choose how placeholder indexes are numbered.
        /// </summary>
        public short NumberOfEntities => HasSmartDevices ? (short)(_matchSetupViewModel.TeamHostDevices.Count(x => x.IsEntity) + AvailableLiveLoadIndexes.Count) : (short)0;
        /// <summary>
        /// Reading this calls GetAllGunDevices, so it can rebuild the cache and the placeholders as
        /// a side effect.
        /// </summary>
        public short NumberOfIds => (short)GetAllGunDevices().Count;
        /// <summary>
        /// Only read while the match is active; otherwise the mission's own duration is used.
        /// </summary>
        public int? MatchDurationMillisecondOverride { get; set; }

        #endregion
        private bool HasSmartDevices => _matchSetupViewModel.TeamHostDevices.Any(x => x.IsSmartDevice);
        public MatchSetupPageViewModelContext(DateTime createdOn)
        {
            this.CreatedOn = createdOn;
        }

        /// <summary>
        /// The context of a match setup. Each team gets its own domination bucket colour in the
        /// domination modes; the gun ID counts per type are those of the game information factory.
        /// </summary>
        public MatchSetupPageViewModelContext(MatchSetupViewModel matchSetupViewModel) : this(DateTime.Now)
        {
            _matchSetupViewModel = matchSetupViewModel;
            _winningModes = new[] { WinningMode.Domination, WinningMode.DominationBox };
            _deviceData = new List<IDeviceData>();
            _deviceTypeGunIdsRequired = new Dictionary<DeviceType, int>
            {
                { DeviceType.MachineGun, 4 },
                { DeviceType.Invictus, 4 },
                { DeviceType.Shotgun, 2 }
            };
            LiveLoadableDeviceTypes = new List<DeviceType>();
            AvailableLiveLoadIndexes = new List<AvailableLiveLoadIndex>();
        }

        #region IDeviceIdAnnounceServerFactoryContext Members

        public DateTime CreatedOn { get; private set; }

        /// <summary>
        /// Makes AllLoadableDevices yield only this device until SetupNewLoad clears IsReload.
        /// </summary>
        public void ReloadDevice(HostDeviceViewModel hostDevice)
        {
            IsReload = true;
            ReloadingDevices = new List<HostDeviceViewModel> { hostDevice };
        }


        #endregion

        #region ISuperBaseContext
        /// <summary>
        /// HostDevice or Entity
        /// </summary>
        public virtual IEnumerable<ILoadableDevice> AllLoadableDevices => IsReload ? ReloadingDevices : _matchSetupViewModel.TeamHostDevices;
        public int NumberOfTeams => _matchSetupViewModel.SelectedMission.Teams.Count;
        public IList<DeviceType> LiveLoadableDeviceTypes { get; set; }

        public IList<IDeviceData> GetAllGunDevices()
        {
            // Rebuilds only when a new load was requested or nothing is cached; otherwise the
            // cached list itself is returned, in the order entries were added.
            if (NewLoad || _deviceData.Count == 0)
            {
                NewLoad = false;
                _deviceData.Clear();
                // The placeholders are rebuilt below, so the old ones are dropped together with
                // the old device data.
                AvailableLiveLoadIndexes.Clear();

                var slaveDevices = _matchSetupViewModel.TeamHostDevices.SelectMany(x => x.SlaveDevices).Where(x => x.CanShoot).ToList();

                foreach (var slave in slaveDevices)
                {
                    _deviceData.AddRange(slave.GetDeviceData());
                }

                // Zombies and non-shooters are left out; SP1, SP2 and M2 count as M3. The largest
                // group wins and ties go to the larger enum value, e.g. three M3-group guns
                // against two shotguns gives M3. No shooters gives Undefined.
                var gunDeviceType = slaveDevices.Where(x => !x.IsZombie && x.IsShooter).GroupBy(GetSlaveGunDeviceType)
                                        .OrderByDescending(x => x.Count()).ThenByDescending(x => x.Key).FirstOrDefault()?.Key ?? DeviceType.Undefined;

                if (gunDeviceType == DeviceType.Undefined)
                {
                    // With no gun type no placeholders are made, and the data is returned sorted
                    // by Index, then GunId.
                    return _deviceData.OrderBy(x => x.Index).ThenBy(x => x.GunId).ToList();
                }
                else
                {
                    // The chosen type and every type with matching default damage are marked as
                    // live-loadable.
                    LiveLoadableDeviceTypes.Add(gunDeviceType);
                    LiveLoadableDeviceTypes.AddRange(GetCompatibleDeviceTypes(gunDeviceType));
                    // First free gun ID is 4 plus the IDs taken by all shooting slaves, zombies
                    // included. Example: one MachineGun and two unlisted slaves give 4 + 4 + 1 + 1
                    // = 10.
                    var nextEntityGunId = (short)(4 + slaveDevices.Sum(x => _deviceTypeGunIdsRequired.ContainsKey(x.DeviceType) ? _deviceTypeGunIdsRequired[x.DeviceType] : 1));

                    foreach (var role in _matchSetupViewModel.SelectedMission.AllGameModeTeamRoles.Where(x => x.IsStandardPlayerRole))
                    {
                        for (var i = 0; i < AdditionalHostDevicesPerRole; i++)
                        {
                            var hostDevice = new HostDeviceViewModel
                            {
                                IsNotAssigned = true,
                                Role = role,
                                DeviceType = gunDeviceType
                            };

                            // The placeholder gets its device modes, the first free gun ID and
                            // damage set by the mission's friendly-fire setting.
                            var slaveDevice = new SlaveDeviceViewModel(hostDevice, gunDeviceType)
                            {
                                HostDevice = hostDevice
                            };
                            slaveDevice.AddDeviceModes();
                            slaveDevice.GunId = nextEntityGunId;
                            hostDevice.SlaveDevices.Add(slaveDevice);
                            hostDevice.UpdateDamage(GetFriendlyFire(), false);

                            // With smart devices present, the index follows all hosts and
                            // placeholders so far, e.g. 5 hosts and 2 placeholders give 7.
                            // Otherwise the role's team number is used.
                            var nextHostIndex = slaveDevice.Index = NumberOfEntities > 0 ? (short)(_matchSetupViewModel.TeamHostDevices.Count() + AvailableLiveLoadIndexes.Count) : role.TeamNumber;

                            var gunIds = new List<short>();
                            // Reserves consecutive gun IDs and advances the counter, so a
                            // MachineGun starting at 10 takes 10 to 13 and the next placeholder
                            // starts at 14.
                            var gunsRequired = _deviceTypeGunIdsRequired.ContainsKey(gunDeviceType) ? _deviceTypeGunIdsRequired[gunDeviceType] : 1;
                            for (var z = 0; z < gunsRequired; z++)
                            {
                                gunIds.Add(nextEntityGunId++);
                            }

                            _deviceData.AddRange(slaveDevice.GetDeviceData());

                            var slaveDeviceCollection = new List<SlaveDeviceViewModel> { slaveDevice };
                            AvailableLiveLoadIndexes.Add(new AvailableLiveLoadIndex(role.Id, nextHostIndex, role.TeamNumber, gunIds, slaveDeviceCollection));
                        }
                    }
                    // Returns a sorted copy that includes the placeholders' data.
                    var toReturn = _deviceData.OrderBy(x => x.Index).ThenBy(x => x.GunId).ToList();
                    return toReturn;
                }
            }
            return _deviceData;
        }

        /// <summary>
        /// Finds other types marked with LiveLoadSupportAttribute whose default device data has the
        /// same number of entries and, matched by GunId, the same normal and team damage as this
        /// type's.
        /// </summary>
        private IList<DeviceType> GetCompatibleDeviceTypes(DeviceType deviceType)
        {
            var toReturn = new List<DeviceType>();

            var originalSlave = new SlaveDeviceViewModel(new HostDeviceViewModel(), deviceType);
            // Both sides are built without friendly fire or difficulty, so only the types' own
            // damage values are compared.
            var originalData = originalSlave.AddDeviceModes().UpdateDamage(false, DifficultyFlag.None).GetDeviceData();

            var deviceTypes = EnumHelper.GetEnumsWithAttribute<DeviceType>(typeof(LiveLoadSupportAttribute));

            foreach (var type in deviceTypes.Where(x => x != deviceType))
            {
                var checkedSlave = new SlaveDeviceViewModel(new HostDeviceViewModel(), type);
                var checkedData = checkedSlave.AddDeviceModes().UpdateDamage(false, DifficultyFlag.None).GetDeviceData();

                if (originalData.Count == checkedData.Count)
                {
                    if (originalData.All(dd => dd.NormalDamage == checkedData.FirstOrDefault(cdd => cdd.GunId == dd.GunId)?.NormalDamage
                        && dd.TeamDamage == checkedData.FirstOrDefault(cdd => cdd.GunId == dd.GunId)?.TeamDamage))
                    {
                        toReturn.Add(type);
                    }
                }
            }
            return toReturn;
        }

        private DeviceType GetSlaveGunDeviceType(SlaveDeviceViewModel slave)
        {
            // SP1, SP2 and M2 are treated as M3 when choosing the shared gun type.
            return slave.DeviceType == DeviceType.SP2 || slave.DeviceType == DeviceType.SP1 || slave.DeviceType == DeviceType.M2 ? DeviceType.M3 : slave.DeviceType;
        }

        /// <summary>
        /// Gets hosts that are entities. These have no live load indexes
        /// </summary>
        /// <returns></returns>
        public IList<ILoadableDevice> GetAllHostDevices()
        {
            return _matchSetupViewModel.TeamHostDevices.Where(x => x.IsEntity).ToList<ILoadableDevice>();
        }

        public virtual bool CancellationPending => _matchSetupViewModel.CancellationPending;

        public InfraredBankType InfraredBankType => _matchSetupViewModel.InfraredBankType;

        #endregion

        #region IGameInformationFactoryContext

        public List<AvailableLiveLoadIndex> AvailableLiveLoadIndexes { get; set; }
        //used for reloadings
        private IEnumerable<HostDeviceViewModel> ReloadingDevices { get; set; }
        #endregion

        public uint GetAfterDamageInvulnerabilityMilliseconds() => (uint)DamageUtility.AfterDamageInvulnerabilityMilliseconds;

        public IEnumerable<DominationBucketColor> GetDominationBucketColors()
        {
            // In the neutral-HQ mode the one colour is that of the first BLUEORANGE team holding a
            // HostBucket role; if there is none, the checks below apply.
            if (_matchSetupViewModel.SelectedMission.WinningMode == WinningMode.MostJoysticksInBucketsNeutralHQ)
            {
                var neutralTeam = _matchSetupViewModel.SelectedMission.Teams.FirstOrDefault(x => x.DisplayType == GameModeTeamDisplayType.BLUEORANGE && x.Roles.Any(r => r.RoleType == RoleType.HostBucket));
                if (neutralTeam != null)
                {
                    return new[] { neutralTeam.TeamColor.ToDominationBucketColor() };
                }
            }

            // Teams count only if they are BLUEORANGE and have host devices in standard or special
            // player roles; the sequence is evaluated lazily.
            if (_winningModes.Contains(_matchSetupViewModel.SelectedMission.WinningMode))
                return _matchSetupViewModel.SelectedMission.Teams.Where(x => x.DisplayType == GameModeTeamDisplayType.BLUEORANGE
                                                                           && x.AllHostDevicesFromStandardOrSpecialPlayerRoles.Any())
                                                                   .Select(x => x.TeamColor.ToDominationBucketColor());
            else
                return new[] { DominationBucketColor.Red };

        }

        public bool GetFriendlyFire() => _matchSetupViewModel.SelectedMission.FriendlyFire;

        public int GetMatchDurationInflatedMilliseconds()
        {
            // The override is raised by 5% and truncated, e.g. 600000 ms becomes 630000 ms.
            return _matchSetupViewModel.IsMatchActive && MatchDurationMillisecondOverride.HasValue ? (int)(MatchDurationMillisecondOverride.Value * 1.05) : _matchSetupViewModel.SelectedMission.GetMatchDurationInflatedMilliseconds();
        }

        public int GetMatchDurationMilliseconds()
        {
            return _matchSetupViewModel.IsMatchActive && MatchDurationMillisecondOverride.HasValue ? MatchDurationMillisecondOverride.Value : _matchSetupViewModel.SelectedMission.GetMatchDurationInflatedMilliseconds();
        }

        public short GetMatchSessionId() => MatchSetupViewModel.MatchSessionId;

        public virtual short GetMaximumRefreshTime() => _matchSetupViewModel.TeamHostDevices.GetMaximumRefreshTime();

        public virtual short GetMinimumRefreshTime() => _matchSetupViewModel.TeamHostDevices.GetMinimumRefreshTime();

        /// <summary>
        /// Seconds are converted to milliseconds, e.g. a 5 s delay gives 5000.
        /// </summary>
        public uint GetRespawnDelayMilliseconds() => (uint)(DamageUtility.RespawnBoxDelaySeconds * 1000);

        /// <summary>
        /// The cast applies to TotalSeconds before multiplying, so fractions are dropped: 2.7 s
        /// gives 2000 ms.
        /// </summary>
        public int GetMatchCountdownMilliseconds() => (int)_matchSetupViewModel.SelectedMission.Countdown.TotalSeconds * 1000;

        public byte GetHiddenTeamNumber()
        {
            // One past the highest team number among the loadable devices; Max throws if there are
            // none.
            var max = AllLoadableDevices.Max(x => x.GetTeamNumber());
            return ++max;
        }

        public bool HasEntities()
        {
            // Decides by device type alone, not by the IsEntity flag that NumberOfEntities and
            // GetAllHostDevices use.
            return _matchSetupViewModel.TeamHostDevices.Any(x => x.DeviceType == DeviceType.HYDRA || x.DeviceType == DeviceType.RTSK || x.DeviceType == DeviceType.BCB || x.DeviceType == DeviceType.TargetBox);
        }

        /// <summary>
        /// Leaves reload mode and makes the next GetAllGunDevices call rebuild the device data and
        /// placeholders.
        /// </summary>
        public void SetupNewLoad()
        {
            IsReload = false;
            NewLoad = true;
        }

    }
}
