/*
 * Turns a loadable device into the Zigbee hail command that sets it up for a match. Build chooses
 * a builder by DeviceType. Each builder combines per-device values from the ILoadableDevice with
 * match-wide values from the injected context, such as the session id and the durations. Several
 * device types share a builder, and a type not listed throws.
 */
using System;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class GameInformationCommandFactory
    {
        /// <summary>
        /// After-damage invulnerability in milliseconds, sent to each bell in place of the
        /// context's value.
        /// </summary>
        private const uint DefaultBellRespawnInvincibility = 125;

        private readonly IGameInformationFactoryContext _gameInformationFactoryContext;

        public GameInformationCommandFactory(
            IGameInformationFactoryContext gameInformationFactoryContext)
        {
            _gameInformationFactoryContext = gameInformationFactoryContext;
        }

        public ZigbeeHailCommand Build(ILoadableDevice loadableDevice)
        {
            // CalnoNex and CalnoNexGun share the gun builder; IrTactical, Rifle, Target and
            // TacticalVest share the tactical builder; ContinuumContXt360 and DominationBucket
            // share the bucket builder. Any other type except Bell throws
            // ArgumentOutOfRangeException.
            switch (loadableDevice.DeviceType)
            {
                case DeviceType.CalnoNex:
                case DeviceType.CalnoNexGun:
                    return BuildServerCalnoNexGunGameInformation(loadableDevice);
                case DeviceType.IrTactical:
                case DeviceType.Rifle:
                case DeviceType.Target:
                case DeviceType.TacticalVest:
                    return BuildServerIrTacticalGame(loadableDevice);
                case DeviceType.Bell:
                    return BuildServerBellGame(loadableDevice);
                case DeviceType.ContinuumContXt360:
                case DeviceType.DominationBucket:
                    return BuildServerDominationBucketConfig(loadableDevice);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Uses the plain match duration, while the tactical and bell builders use the inflated
        /// one. Here the respawn box and machine guns are always on, and IR auto-shoot is always
        /// off.
        /// </summary>
        private ZigbeeHailCommand BuildServerCalnoNexGunGameInformation(ILoadableDevice loadableDevice)
        {
            // Like every hail command built here, it is addressed to the device's Zigbee address
            // and tagged with the current match session id.
            var command = new ServerCalnoNexGunGameInformation(loadableDevice.ZigbeeAddress, _gameInformationFactoryContext.GetMatchSessionId())
            {
                Health = loadableDevice.GetHealth(),
                GameDurationMs = _gameInformationFactoryContext.GetMatchDurationMilliseconds(),
                RespawnTimeMs = loadableDevice.GetAutoRespawnDurationMilliseconds(),
                TeamNumber = loadableDevice.GetTeamNumber(),
                DisplayAsMedic = loadableDevice.IsMedic,
                GunId = loadableDevice.GunId,
                GameName = Extensions.MatchUtility.MatchDisplayName,
                PlayerName = loadableDevice.PlayerName,
                RespawnBoxDelayMilliseconds = _gameInformationFactoryContext.GetRespawnDelayMilliseconds(),
                RespawnBoxEnabled = true,
                MachineGunsEnabled = true,
                IrAutoShootEnabled = false,
                MaxRespawnCount = loadableDevice.GetMaxRespawnCount(),
                Ammo = loadableDevice.GetAmmoValue()
            };

            return command;
        }
        
        /// <summary>
        /// Auto-shoot is enabled whenever the role player mode is not normal, and its period is
        /// sent either way. Target mode is set only for DeviceType.Target, so the four types that
        /// share this builder differ only in that flag.
        /// </summary>
        private ZigbeeHailCommand BuildServerIrTacticalGame(ILoadableDevice loadableDevice)
        {
            // The gun id is sent as Custom10BitId only when the context requires 10-bit ids.
            var command = new ServerIrTacticalGame(loadableDevice.ZigbeeAddress, _gameInformationFactoryContext.GetMatchSessionId())
            {
                DurationMilliseconds = _gameInformationFactoryContext.GetMatchDurationInflatedMilliseconds(),
                RespawnTimeMilliseconds = loadableDevice.GetAutoRespawnDurationMilliseconds(),
                FriendlyFire = _gameInformationFactoryContext.GetFriendlyFire(),
                TeamNumber = loadableDevice.GetTeamNumber(),
                StartingHealth = loadableDevice.GetHealth(),
                AfterDamageInvulnerabilityMilliseconds = _gameInformationFactoryContext.GetAfterDamageInvulnerabilityMilliseconds(),
                RespawnBoxDelayMilliseconds = _gameInformationFactoryContext.GetRespawnDelayMilliseconds(),
                MaxRespawnCount = loadableDevice.GetMaxRespawnCount(),
                RespawnBoxEnabled = true,
                MachineGunsEnabled = true,

                IrAutoShootEnabled = loadableDevice.IsRolePlayerModeNotNormal(),
                IrAutoShootPeriodMilliseconds = loadableDevice.GetAutoShootMilliseconds(),
                // 10-Bit Custom IDs, zero for no id's
                Custom10BitId =
                    (ushort) (_gameInformationFactoryContext.Are10BitIdsRequired()
                        ? loadableDevice.GunId
                        : 0),
                TargetModeEnabled =
                    loadableDevice.DeviceType == DeviceType.Target
            };

            return command;
        }

        /// <summary>
        /// Bells reuse the tactical game command with fixed values: no respawn time, zero starting
        /// health, friendly fire on, the context's hidden team number and uint.MaxValue as the
        /// maximum respawn count. Fields not set here keep the command's own defaults.
        /// </summary>
        private ZigbeeHailCommand BuildServerBellGame(ILoadableDevice loadableDevice)
        {
            var command = new ServerIrTacticalGame(loadableDevice.ZigbeeAddress, _gameInformationFactoryContext.GetMatchSessionId())
            {
                DurationMilliseconds = _gameInformationFactoryContext.GetMatchDurationInflatedMilliseconds(),
                RespawnTimeMilliseconds = 0,
                FriendlyFire = true,
                TeamNumber = _gameInformationFactoryContext.GetHiddenTeamNumber(),
                StartingHealth = 0,
                AfterDamageInvulnerabilityMilliseconds = DefaultBellRespawnInvincibility,
                MaxRespawnCount = uint.MaxValue
            };

            return command;
        }

        /// <summary>
        /// ContinuumContXt360 devices receive the same configuration as domination buckets: the
        /// context's bucket colors and a fixed false third argument.
        /// </summary>
        private ZigbeeHailCommand BuildServerDominationBucketConfig(ILoadableDevice loadableDevice)
        {
            return new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress,
                _gameInformationFactoryContext.GetDominationBucketColors(),
                false);
        }
    }
}
