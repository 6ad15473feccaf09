/*
 * Turns a received ClientEventHit into an IClientHitEventContext by picking one of two private
 * implementations in the static Factory method. Both resolve hit location and timing the same way
 * from the host device's type. A Node or Vest host reports ScoreBoard, and an Edge host reports
 * Node. An EdgeNode host or a negative timestamp falls back to the match page's elapsed seconds.
 * The grenade variant uses fixed values (grenade launcher type, fixed damage unless stunned, no
 * shooter, IsValid true). The other variant asks a ShooterContext for the shooter and works out
 * damage from the shooter device, its per-gun modes and team membership.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using TalroDor.Common.Helpers;
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels
{
    public class ClientHitEventContextFactory
    {
        /// <summary>
        /// Only IsGrenadeHit decides which context is built; the page and host device arguments are
        /// handed through unchanged to either constructor.
        /// </summary>
        public static IClientHitEventContext Factory(ClientEventHit clientEventHit, MatchPageViewModel matchPageViewModel, MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            if (clientEventHit.IsGrenadeHit)
            {
                return new GrenadeHitEventContext(clientEventHit, matchPageViewModel, matchHostDeviceViewModel);
            }
            else
            {
                return new HitEventContext(clientEventHit, matchPageViewModel, matchHostDeviceViewModel);
            }
        }

        /// <summary>
        /// Builds no ShooterContext, so no shooter is resolved: ShooterHostDevice is null and
        /// IsInfectedKill is false for every grenade hit.
        /// </summary>
        private class GrenadeHitEventContext : IClientHitEventContext
        {
            private readonly ClientEventHit _clientEventHit;
            private readonly MatchHostDeviceViewModel _matchHostDeviceViewModel;

            public GrenadeHitEventContext(ClientEventHit clientEventHit, MatchPageViewModel matchPageViewModel, MatchHostDeviceViewModel matchHostDeviceViewModel)
            {
                _clientEventHit = clientEventHit;
                _matchHostDeviceViewModel = matchHostDeviceViewModel;
                MatchPageViewModel = matchPageViewModel;
            }

            public short Damage
            {
                get
                {
                    // A stun grenade deals zero damage; any other grenade hit deals the shared
                    // DamageUtility.IrGrenadeDamage value, with no team check.
                    if (_clientEventHit.IsGrenadeStun)
                    {
                        return 0;
                    }

                    return DamageUtility.IrGrenadeDamage;
                }
            }

            public DeviceType DeviceType => DeviceType.GrenadeLauncher;

            public short EventIndex => _clientEventHit.EventIndex;

            public DeviceHitLocation HitLocation
            {
                get
                {
                    // Same rule as HitEventContext.HitLocation, so keep the two in step. Node and
                    // Vest hosts map to ScoreBoard and Edge to Node, and only other host types
                    // keep the location carried in the message.
                    if (_matchHostDeviceViewModel.DeviceType == DeviceType.Node || _matchHostDeviceViewModel.DeviceType == DeviceType.Vest)
                    {
                        return DeviceHitLocation.ScoreBoard;
                    }

                    if (_matchHostDeviceViewModel.DeviceType == DeviceType.Edge)
                    {
                        return DeviceHitLocation.Node;
                    }

                    return _clientEventHit.HitLocation;
                }
            }

            public bool IsInfectedKill => false;

            public bool IsValid => true;

            public MatchPageViewModel MatchPageViewModel { get; }

            public short SecondsFromStart
            {
                get
                {
                    // The getter re-evaluates on each read. A message value of -1, or any hit on
                    // an EdgeNode host, yields MatchPageViewModel.TotalElapsedSeconds as it stands
                    // at the moment of reading.
                    if (_matchHostDeviceViewModel.DeviceType == DeviceType.EdgeNode || _clientEventHit.SecondsFromStart < 0)
                    {
                        return MatchPageViewModel.TotalElapsedSeconds;
                    }

                    return _clientEventHit.SecondsFromStart;
                }
            }

            public MatchHostDeviceViewModel ShooterHostDevice => null;
        }

        /// <summary>
        /// Wraps a ShooterContext built from the hit and the match page; DeviceType, EventIndex,
        /// IsValid, MatchPageViewModel and ShooterHostDevice are all read straight from it.
        /// </summary>
        private class HitEventContext : IClientHitEventContext
        {
            private readonly MatchHostDeviceViewModel _matchHostDeviceViewModel;
            private readonly ShooterContext _shooterContext;

            public HitEventContext(ClientEventHit clientEventHit, MatchPageViewModel matchPageViewModel, MatchHostDeviceViewModel matchHostDeviceViewModel)
            {
                _shooterContext = new ShooterContext(clientEventHit, matchPageViewModel);
                _matchHostDeviceViewModel = matchHostDeviceViewModel;
            }

            /// <summary>
            /// IsOnSameTeam on the host device decides between the team and normal damage tables;
            /// both helpers read DeviceType, which comes from the shooter context.
            /// </summary>
            public short Damage => _matchHostDeviceViewModel.IsOnSameTeam(_shooterContext) ? GetTeamDamage() : GetNormalDamage();
            public DeviceType DeviceType => _shooterContext.DeviceType;
            public short EventIndex => _shooterContext.EventIndex;

            public DeviceHitLocation HitLocation
            {
                get
                {
                    if (_matchHostDeviceViewModel.DeviceType == DeviceType.Node || _matchHostDeviceViewModel.DeviceType == DeviceType.Vest)
                    {
                        return DeviceHitLocation.ScoreBoard;
                    }

                    if (_matchHostDeviceViewModel.DeviceType == DeviceType.Edge)
                    {
                        return DeviceHitLocation.Node;
                    }

                    return _shooterContext.HitLocation;
                }
            }

            /// <summary>
            /// Counts as an infected kill only in Infected mode when damage exactly equals the
            /// host's CurrentHealth. For example, damage 10 against health 10 qualifies, while
            /// health 15 or 5 does not.
            /// </summary>
            public bool IsInfectedKill => _matchHostDeviceViewModel.GameModeType == GameModeType.Infected && Damage == _matchHostDeviceViewModel.CurrentHealth;
            public bool IsValid => _shooterContext.IsValid;
            public MatchPageViewModel MatchPageViewModel => _shooterContext.MatchPageViewModel;

            public short SecondsFromStart
            {
                get
                {
                    if (_matchHostDeviceViewModel.DeviceType == DeviceType.EdgeNode || _shooterContext.SecondsFromStart < 0)
                    {
                        return MatchPageViewModel.TotalElapsedSeconds;
                    }

                    return _shooterContext.SecondsFromStart;
                }
            }

            public MatchHostDeviceViewModel ShooterHostDevice => _shooterContext.ShooterHostDevice;

            private short GetNormalDamage()
            {
                // Any device type other than HeroBlaster, Invictus and Shotgun uses the shooter
                // device's flat NormalDamage.
                if (DeviceType != DeviceType.HeroBlaster && DeviceType != DeviceType.Invictus && DeviceType != DeviceType.Shotgun)
                {
                    return _shooterContext.ShooterDevice.NormalDamage;
                }

                // Only the mode list matching the current DeviceType is searched, for the entry
                // whose GunId equals ShotById; the other two lookups stay null.
                var hbDevice = DeviceType == DeviceType.HeroBlaster ? _shooterContext.ShooterDevice.HeroBlastDeviceModes.FirstOrDefault(x => x.GunId == _shooterContext.ShotById) : null;
                var falconDevice = DeviceType == DeviceType.Invictus ? _shooterContext.ShooterDevice.InvictusDeviceModes.FirstOrDefault(x => x.GunId == _shooterContext.ShotById) : null;
                var shotgunDevice = DeviceType == DeviceType.Shotgun ? _shooterContext.ShooterDevice.ShotgunDeviceModes.FirstOrDefault(x => x.GunId == _shooterContext.ShotById) : null;

                // The first non-null mode value wins; if no mode entry matches the gun ID, the
                // device-level NormalDamage is used instead.
                return hbDevice?.NormalDamage ??
                       falconDevice?.NormalDamage ??
                       shotgunDevice?.NormalDamage ??
                       _shooterContext.ShooterDevice.NormalDamage;
            }

            /// <summary>
            /// Same lookup as GetNormalDamage but reading TeamDamage; a change to one mode lookup
            /// needs the same change in the other.
            /// </summary>
            private short GetTeamDamage()
            {
                if (DeviceType != DeviceType.HeroBlaster && DeviceType != DeviceType.Invictus && DeviceType != DeviceType.Shotgun)
                {
                    return _shooterContext.ShooterDevice.TeamDamage;
                }

                var hbDevice = DeviceType == DeviceType.HeroBlaster ? _shooterContext.ShooterDevice.HeroBlastDeviceModes.FirstOrDefault(x => x.GunId == _shooterContext.ShotById) : null;
                var falconDevice = DeviceType == DeviceType.Invictus ? _shooterContext.ShooterDevice.InvictusDeviceModes.FirstOrDefault(x => x.GunId == _shooterContext.ShotById) : null;
                var shotgunDevice = DeviceType == DeviceType.Shotgun ? _shooterContext.ShooterDevice.ShotgunDeviceModes.FirstOrDefault(x => x.GunId == _shooterContext.ShotById) : null;

                return hbDevice?.TeamDamage ??
                       falconDevice?.TeamDamage ??
                       shotgunDevice?.TeamDamage ??
                       _shooterContext.ShooterDevice.TeamDamage;
            }
        }
    }
}
