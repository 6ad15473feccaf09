/*
 * Adapts a MatchPageViewModel to the context interfaces used by executors, device-id announce
 * servers and game-information factories, so they can query match settings without holding the
 * page view model. Every member reads the wrapped view model or the static damage helpers at call
 * time, so answers follow the page's current state; only AllLoadableDevices is fixed at
 * construction. The inflated duration, hidden team number, entity counts and domination colours
 * are derived here rather than stored on the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;
namespace TalroDor.Desktop.ViewModels
{
    public class MatchPageViewModelContext :
        IBaseExecutorContext, IDeviceIdAnnounceServerFactoryContext, ISuperBaseContext, IGameInformationFactoryContext
    {
        private readonly MatchPageViewModel _matchPageViewModel;
        public MatchPageViewModelContext(MatchPageViewModel matchPageViewModel, ILoadableDevice loadableDevice)
        {
            _matchPageViewModel = matchPageViewModel;

            // The single device passed in becomes the whole device set, so GetHiddenTeamNumber
            // takes its maximum over this one-element array and never sees an empty sequence.
            AllLoadableDevices = new ILoadableDevice[] { loadableDevice };
        }

        public IEnumerable<ILoadableDevice> AllLoadableDevices { get; private set; }

        /// <summary>
        /// Entity hosts are counted only when at least one host is a smart device; without one this
        /// reports zero even if entity hosts exist.
        /// </summary>
        public short NumberOfEntities => HasSmartDevices ? (short)_matchPageViewModel.TeamHostDevices.Count(x => x.IsEntity) : (short)0;

        /// <summary>
        /// All devices with a gun, including stand alone
        /// </summary>
        public short NumberOfIds => (short)GetAllGunDevices().Count;

        private bool HasSmartDevices => _matchPageViewModel.TeamHostDevices.Any(x => x.IsSmartDevice);

        public bool CancellationPending
        {
            get
            {
                // Any state other than Running or Countdown counts as a cancellation request, so
                // work polling this stops as soon as the match leaves those two states.
                return _matchPageViewModel.State != MatchPlayState.Running
                       && _matchPageViewModel.State != MatchPlayState.Countdown;
            }
        }

        public Common.Enums.InfraredBankType InfraredBankType => _matchPageViewModel.InfraredBankType;
        
        public uint GetAfterDamageInvulnerabilityMilliseconds()
        {
            return (uint)Common.Helpers.DamageUtility.AfterDamageInvulnerabilityMilliseconds;
        }

        public IList<IDeviceData> GetAllGunDevices()
        {
            return _matchPageViewModel.MatchSetupLoadedGunDevices;
        }

        public IList<ILoadableDevice> GetAllHostDevices()
        {
            return _matchPageViewModel.TeamHostDevices.Where(x => x.IsEntity).ToList<ILoadableDevice>();
        }
        
        public IEnumerable<DominationBucketColor> GetDominationBucketColors()
        {
            // In Domination mode one bucket colour is produced per visible team-member team,
            // evaluated lazily on enumeration; every other mode gets a single Normal bucket.
            if (_matchPageViewModel.WinningMode == WinningMode.Domination)
            {
                return _matchPageViewModel.Teams
                    .Where(x => x.IsVisible && (x.DisplayType == GameModeTeamDisplayType.TeamMember))
                    .Select(x => x.TeamColor.ToDominationBucketColor());
            }

            return new[] { DominationBucketColor.Normal };
        }

        public bool GetFriendlyFire()
        {
            return _matchPageViewModel.FriendlyFire;
        }

        public int GetMatchDurationInflatedMilliseconds()
        {
            // Adds five percent headroom to the match length, e.g. 600000 ms becomes 630000 ms;
            // the int cast drops any fraction.
            return (int)(GetMatchDurationMilliseconds() * 1.05);
        }

        public int GetMatchDurationMilliseconds()
        {
            return (int)_matchPageViewModel.TotalMatchDurationMilliseconds;
        }

        public short GetMatchSessionId()
        {
            return _matchPageViewModel.MatchSessionId;
        }

        public short GetMaximumRefreshTime()
        {
            return MatchUtility.GetMaximumRefreshTime(_matchPageViewModel.TeamHostDevices);
        }

        public short GetMinimumRefreshTime()
        {
            return MatchUtility.GetMinimumRefreshTime(_matchPageViewModel.TeamHostDevices);
        }

        public uint GetRespawnDelayMilliseconds()
        {
            // Converts the respawn delay from seconds to milliseconds, e.g. 5 seconds gives 5000.
            return (uint)(Common.Helpers.DamageUtility.RespawnBoxDelaySeconds * 1000);
        }
        public int GetMatchCountdownMilliseconds()
        {
            return (int)_matchPageViewModel.TotalCountDownDurationMilliseconds;
        }

        public byte GetHiddenTeamNumber()
        {
            // The hidden team is one above the highest team number in use, e.g. a device on team 3
            // gives 4.
            var maxTeamNumber = AllLoadableDevices.Max(x => x.GetTeamNumber());

            return (byte)(maxTeamNumber + 1);
        }

        public bool HasEntities()
        {
            // Checks only the four hidden-zone beacon device types, unlike NumberOfEntities and
            // GetAllHostDevices, which filter on IsEntity.
            return _matchPageViewModel.TeamHostDevices.Any(x =>
                x.DeviceType == DeviceType.HiddenZoneBeaconProximity ||
                x.DeviceType == DeviceType.HiddenZoneBeaconSensor ||
                x.DeviceType == DeviceType.HiddenZoneBeaconSensorProximity || 
                x.DeviceType == DeviceType.HiddenZoneBeacon );
        }
    }
}
