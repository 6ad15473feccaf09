/*
 * Builds the Zigbee game-information command sent to each device when a match loads. Build takes
 * the V2 path for device types marked GameInfoV2Support and the V1 path for all others. Both paths
 * read match-wide values from the factory context and settings from the system information fetched
 * in the constructor. Two counters hand out IR gun ids and entity indexes and persist across
 * calls, so the order of Build calls on one instance decides which ids each device receives.
 */
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Interfaces;
using System;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class GameInformationCommandFactory
    {
        /// <summary>
        /// Used as the after-damage invulnerability for Flag and Grenade entities in the V1 path.
        /// </summary>
        private const uint DefaultBellRespawnInvincibility = 125;
        private readonly IGameInformationFactoryContext _gameInformationFactoryContext;
        private SystemInformation _systemInformation;
        /// <summary>
        /// How many consecutive gun ids a slave shooter of each type uses up in LoadEntityData; a
        /// type not listed here takes one.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<DeviceType, int> _deviceTypeGunIdsRequired = new System.Collections.Generic.Dictionary<DeviceType, int>
        {
            { DeviceType.MachineGun, 4 },
            { DeviceType.Invictus, 4 },
            { DeviceType.Shotgun, 2 }
        };
        /// <summary>
        /// Next gun id and next entity index to hand out. The constructor argument replaces the gun
        /// id initializer, and both counters keep advancing across Build calls.
        /// </summary>
        private short _irTechThreeStartingGunId = 4;
        private short _irTechThreeStartingEntityId = 0;

        public GameInformationCommandFactory(IGameInformationFactoryContext gameInformationFactoryContext, short irTechThreeStartingGunId)
        {
            _gameInformationFactoryContext = gameInformationFactoryContext;
            _irTechThreeStartingGunId = irTechThreeStartingGunId;
            _systemInformation = Container.GetObject<ISystemInformationService>().GetSystemInformation();
        }

        public ZigbeeHailCommand Build(ILoadableDevice loadableDevice)
        {
            return loadableDevice.DeviceType.HasAttribute(typeof(GameInfoV2Support))
                ? LoadV2GameInfo(loadableDevice)
                : LoadV1GameInfo(loadableDevice);
        }

        private ZigbeeHailCommand LoadV2GameInfo(ILoadableDevice loadableDevice)
        {
            // Ammo settings come from the type-specific magazine size, for example the configured
            // SMG size, or 30 for types with no case in GetMagazineSize.
            var hostDeviceAmmo = loadableDevice.GetHostDeviceAmmoSettings(GetMagazineSize(loadableDevice.DeviceType));
            // On a fresh load the host takes the current next gun id. LoadEntityData has not
            // advanced the counter yet, so this equals the id given to the first slave shooter. A
            // reloading mission keeps the existing id.
            loadableDevice.GunId = loadableDevice.IsReloadingMission ? loadableDevice.GunId : _irTechThreeStartingGunId;

            // Starting dead applies only when health is loaded per player and the device allows
            // it.
            bool medicCanStartDead = (_systemInformation.DeviceHealthLoadingMode == DeviceHealthLoadingMode.Player) && loadableDevice.CanStartDead;
            var maxAllowedRespawns = loadableDevice.GetMaxRespawnCount();
            // A medic that can start dead gets one extra respawn unless the count is already 255,
            // which keeps the sum within a byte. For example, a max of 3 becomes 4, and that value
            // fills both MaxRespawnCount and StartingRespawns.
            byte maxRespawns = (byte)(maxAllowedRespawns + ((medicCanStartDead && (loadableDevice.GetMaxRespawnCount() < 255)) ? 1 : 0));

            var serverGameInformationCommand = new ServerGameInformationV2(loadableDevice.ZigbeeAddress, _gameInformationFactoryContext.GetMatchSessionId(), loadableDevice.DeviceType)
            {
                RequiresAcknowledgement = true,
                TeamNumber = loadableDevice.GetTeamNumber(),
                GameDurationSeconds = (short)(_gameInformationFactoryContext.GetMatchDurationInflatedMilliseconds() / 1000),
                AfterDamageInvulnerabilityMs = (short) _gameInformationFactoryContext.GetAfterDamageInvulnerabilityMilliseconds(),
                AutoRespawnTimeMs = (ushort)loadableDevice.GetAutoRespawnDurationMilliseconds(),
                RespawnBoxDelayMs = (short) _gameInformationFactoryContext.GetRespawnDelayMilliseconds(),
                MaxRespawnCount = maxRespawns,
                StartingRespawns = maxRespawns,
                GunOutputMode = loadableDevice.GunOutputMode,
                RespawnAmmo = hostDeviceAmmo.RespawnAmmo,
                StartingAmmo = hostDeviceAmmo.StartingAmmo,
                MaxHealth = loadableDevice.GetRespawnHealth(),
                RespawnHealth = loadableDevice.GetRespawnHealth(),
                StartingHealth = medicCanStartDead ? (short)0 : loadableDevice.GetHealth(),
                AutoShootPeriodMs = (short)loadableDevice.GetAutoShootMilliseconds(),
                VestSlaveDeviceShooters = loadableDevice.SlaveDeviceShooters.ToList(),
                AutoShootId = (short)0,
                MagazineSize = (byte)hostDeviceAmmo.MagazineCapacity,
                RoundsInMagazine = (byte)(hostDeviceAmmo.RoundsInMagazine),
                IrId = loadableDevice.GunId,
                FireWhileSpawning = _systemInformation.RespawnProtectionEnabled,
                MaxAmmo = hostDeviceAmmo.MaxAmmo
            };

            // A zero duration is sent as -1 instead.
            if (serverGameInformationCommand.GameDurationSeconds == 0)
            {
                serverGameInformationCommand.GameDurationSeconds = -1;
            }

            // All three health fields become -1 only when both starting and max health are zero. A
            // medic starting dead with a nonzero max health keeps a StartingHealth of 0.
            if (serverGameInformationCommand.StartingHealth == 0 && serverGameInformationCommand.MaxHealth == 0)
            {
                serverGameInformationCommand.StartingHealth = -1;
                serverGameInformationCommand.RespawnHealth = -1;
                serverGameInformationCommand.MaxHealth = -1;
            }

            // This must run before the auto-shoot lookup so the slave shooters already carry their
            // newly assigned gun ids.
            LoadEntityData(loadableDevice);
            // Uses the gun id of the first zombie, medic or zombie-config slave shooter, or 0 when
            // there is none.
            serverGameInformationCommand.AutoShootId = loadableDevice.SlaveDeviceShooters.FirstOrDefault(x => IsZombieOrMedicDeviceType(x.DeviceType))?.GunId ?? 0;

            var teamColor = loadableDevice.GetTeamColor().ToBaseLedColor();
            // The base color passes through the LED mode; the second argument is the team color
            // multiplied by 8.
            serverGameInformationCommand.AddColorInfo(GetBaseLedColor(teamColor, loadableDevice.DeviceType), teamColor * 8);

            switch (loadableDevice.DeviceType)
            {
                case DeviceType.Invictus:
                    serverGameInformationCommand.AddInvictusInfo(GetInvictusFlags(), _systemInformation.InvictusGripTriggerEffectMode, _systemInformation.InvictusHalfTriggerEffectMode);
                    break;

                case DeviceType.Smg:
                    // In Classic mode the device's own easy-reload setting decides. In any other
                    // mode, easy reload is on only when the system mode is Easy.
                    serverGameInformationCommand.AddSmgInfo(_systemInformation.SmgReloadMode == ReloadMode.Classic ? loadableDevice.EnableSmgEasyReload : _systemInformation.SmgReloadMode == ReloadMode.Easy);
                    break;

                case DeviceType.Shotgun:
                    serverGameInformationCommand.AddShotgunInfo(_systemInformation.IrShotgunSlamFireEnabled);
                    break;

                case DeviceType.MachineGun:
                    break;

                case DeviceType.Headset:
                    // Headsets are sent IR id 0, overriding the gun id set above.
                    serverGameInformationCommand.IrId = (short) 0;
                    break;

                case DeviceType.Vest:
                case DeviceType.Bandolier:
                    break;

                default:
                    // Any other device type that reaches the V2 path throws.
                    throw new ArgumentOutOfRangeException();
            }

            return serverGameInformationCommand;
        }

        private ZigbeeHailCommand LoadV1GameInfo(ILoadableDevice loadableDevice)
        {
            switch (loadableDevice.DeviceType)
            {
                case DeviceType.Dome:
                case DeviceType.Headset:
                case DeviceType.Zombie:
                case DeviceType.Tool:
                case DeviceType.Spawn:
                case DeviceType.MachineGun:
                case DeviceType.Shotgun:
                    // Hosts, zombies, tools, spawns and these gun types share the full V1 payload;
                    // the respawn delay also fills the gun activation delay.
                    var serverGameInformation = new ServerGameInformation(loadableDevice.ZigbeeAddress, _gameInformationFactoryContext.GetMatchSessionId())
                    {
                        GameDurationMilliseconds = _gameInformationFactoryContext.GetMatchDurationInflatedMilliseconds(),
                        RespawnTimeMilliseconds = loadableDevice.GetAutoRespawnDurationMilliseconds(),
                        TeamNumber = loadableDevice.GetTeamNumber(),
                        StartingHealth = loadableDevice.GetHealth(),
                        AfterDamageInvulnerabilityMilliseconds = _gameInformationFactoryContext.GetAfterDamageInvulnerabilityMilliseconds(),
                        RespawnBoxDelayMilliseconds = _gameInformationFactoryContext.GetRespawnDelayMilliseconds(),
                        GunActivationDelayMilliseconds = _gameInformationFactoryContext.GetRespawnDelayMilliseconds(),
                        MaxRespawnCount = loadableDevice.GetMaxRespawnCount(),
                        RespawnBoxEnabled = true,
                        MachineGunsEnabled = true,
                        SlaveDeviceShooters = loadableDevice.SlaveDeviceShooters.ToList(),
                        GunOutputMode = loadableDevice.GunOutputMode,
                        IrAutoShootPeriodMilliseconds = loadableDevice.GetAutoShootMilliseconds(),
                        SmgEasyReload = loadableDevice.EnableSmgEasyReload
                    };

                    // Smart devices also carry the player name, ammo and a device-type byte: 1 for
                    // a medic Dome, 0 for any other Dome and 255 for every other type. On a fresh
                    // load they also take the next gun id.
                    if (loadableDevice.IsSmartDevice)
                    {
                        serverGameInformation.SmartHostDevicePlayerName = loadableDevice.PlayerName;
                        serverGameInformation.SmartHostDeviceAmmo = loadableDevice.GetAmmoValue();
                        serverGameInformation.SmartHostRecordPresent = true;
                        serverGameInformation.SmartHostShowsLiveScore = true;
                        serverGameInformation.SmartHostDeviceType = (loadableDevice.DeviceType == DeviceType.Dome) ? (byte)(loadableDevice.IsMedic ? 1 : 0) : (byte) 255;
                        if (!loadableDevice.IsReloadingMission)
                        {
                            loadableDevice.GunId = _irTechThreeStartingGunId;
                        }
                    }

                    // Runs for smart and non-smart devices alike and advances the counters unless
                    // the mission is reloading.
                    LoadEntityData(loadableDevice);
                    return serverGameInformation;

                // Bell and Viper both get a domination-bucket config with the context's bucket
                // colors and a false flag, not game information.
                case DeviceType.Bell:
                    return new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress, _gameInformationFactoryContext.GetDominationBucketColors(), false);

                case DeviceType.Flag:
                case DeviceType.Grenade:
                    // Flags and grenades are sent as entities on the hidden team, with zero
                    // health, no respawn time and 255 max respawns.
                    var serverEntityInformation = new ServerGameInformation(loadableDevice.ZigbeeAddress, _gameInformationFactoryContext.GetMatchSessionId())
                    {
                        GameDurationMilliseconds = _gameInformationFactoryContext.GetMatchDurationInflatedMilliseconds(),
                        RespawnTimeMilliseconds = 0,
                        TeamNumber = _gameInformationFactoryContext.GetHiddenTeamNumber(),
                        StartingHealth = 0,
                        AfterDamageInvulnerabilityMilliseconds = DefaultBellRespawnInvincibility,
                        MaxRespawnCount = 255,
                    };

                    // Unlike LoadEntityData, this assigns the entity index and advances the
                    // counter even when the mission is reloading.
                    loadableDevice.Index = _irTechThreeStartingEntityId;
                    _irTechThreeStartingEntityId++;
                    return serverEntityInformation;

                case DeviceType.Viper:
                    return new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress, _gameInformationFactoryContext.GetDominationBucketColors(), false);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// On a fresh load, gives the device the next entity index and each slave shooter a block
        /// of gun ids. For example, starting at 4 with a MachineGun and then an Smg, they get 4 and
        /// 8 and the counter ends at 9. A reloading mission leaves all ids untouched.
        /// </summary>
        private void LoadEntityData(ILoadableDevice loadableDevice)
        {
            if (!loadableDevice.IsReloadingMission)
            {
                loadableDevice.Index = _irTechThreeStartingEntityId;
                foreach (var slaveDeviceShooter in loadableDevice.SlaveDeviceShooters)
                {
                    slaveDeviceShooter.GunId = _irTechThreeStartingGunId;
                    // Shooters are indexed by their host's entity index when the match has
                    // entities, and by the host's team number otherwise.
                    slaveDeviceShooter.Index = _gameInformationFactoryContext.HasEntities() ? loadableDevice.Index : loadableDevice.GetTeamNumber();
                    _irTechThreeStartingGunId += (short)(_deviceTypeGunIdsRequired.ContainsKey(slaveDeviceShooter.DeviceType) ? _deviceTypeGunIdsRequired[slaveDeviceShooter.DeviceType] : 1);
                }
                _irTechThreeStartingEntityId++;
            }
        }

        private bool IsZombieOrMedicDeviceType(DeviceType deviceType)
            => deviceType == DeviceType.Zombie || deviceType == DeviceType.Medic || deviceType == DeviceType.ZombieConfig;

        /// <summary>
        /// LED mode None gives black. Stealth gives the stealth variant of the team color, doubled
        /// for Bandolier. Any other mode keeps the team color.
        /// </summary>
        private LedColor GetBaseLedColor(LedColor baseColor, DeviceType deviceType)
            => _systemInformation.LedModeType == LedModeType.None
                ? LedColor.Black
                : _systemInformation.LedModeType == LedModeType.Stealth
                    ? (deviceType == DeviceType.Bandolier ? LedColor.GetStealthMode(baseColor) * 2 : LedColor.GetStealthMode(baseColor))
                    : baseColor;

        /// <summary>
        /// Builds the Invictus display flags from the flashlight and shield settings; with both off
        /// the result is 0.
        /// </summary>
        private GameInformationV2InvictusFlags GetInvictusFlags()
        {
            GameInformationV2InvictusFlags invictusFlags = 0;

            if (_systemInformation.InvictusFlashlightEnabled)
            {
                invictusFlags |= GameInformationV2InvictusFlags.DisplayFlashlight;
            }

            if (_systemInformation.InvictusShieldEnabled)
            {
                invictusFlags |= GameInformationV2InvictusFlags.DisplayShield;
            }

            return invictusFlags;
        }

        /// <summary>
        /// Vest gets 0 and unlisted types get 30; configured sizes are cast to byte.
        /// </summary>
        private byte GetMagazineSize(DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.Invictus:
                    return (byte) _systemInformation.InvictusMagazineSize;

                case DeviceType.Smg:
                    return (byte) _systemInformation.SmgMagazineSize;

                case DeviceType.Shotgun:
                    return (byte) _systemInformation.IrShotgunMagazineSize;

                case DeviceType.Vest:
                    return 0;

                default:
                    return 30;
            }
        }
    }
}
