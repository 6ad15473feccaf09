/*
 * Exposes a single match page's live settings to the code that starts and runs a match, through
 * the interfaces this class implements. Every member reads straight from the wrapped
 * MatchPageViewModel or from DamageUtility, so results follow the page as it changes rather than
 * being copied when the object is made. Device-list answers flatten each team host device into its
 * slave devices. The loadable-device list is fixed at construction to the one device passed in.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using TalroDor.Common.Helpers;

using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class MatchPageViewModelContext : IBaseExecutorContext, IDeviceIdAnnounceServerFactoryContext, IGameInformationFactoryContext, ISuperBaseContext
    {
        private readonly MatchPageViewModel _matchPageViewModel;

        public MatchPageViewModelContext(MatchPageViewModel matchPageViewModel, ILoadableDevice loadableDevice)
        {
            _matchPageViewModel = matchPageViewModel;

            // AllLoadableDevices always holds exactly one element, which keeps the Max in
            // GetHiddenTeamNumber from ever seeing an empty sequence.
            AllLoadableDevices = new[] { loadableDevice };
        }

        public IEnumerable<ILoadableDevice> AllLoadableDevices { get; private set; }

        #region Methods ###########################################################################

        #region IQueryableContext #################################################################

        public bool CancellationPending
        {
            // Reports a cancellation request whenever the page is not Running, including during
            // Countdown and before the match starts.
            get { return _matchPageViewModel.State != MatchPlayState.Running; }
        }

        #endregion IQueryableContext ##############################################################

        #region IDeviceIdAnnounceServerFactoryContext #############################################

        public InfraredBankType InfraredBankType
        {
            get { return _matchPageViewModel.InfraredBankType; }
        }

        public IList<ICalnoNexPlayerData> Get10BitDevicesThatShoot()
        {
            // Devices with DeviceId 0 are left out even when they can shoot 10-bit.
            return _matchPageViewModel.TeamHostDevices
                  .SelectMany(x => x.MatchSlaveDevices)
                  .Where(x => x.CanShoot10Bit && x.DeviceId != 0)
                  .ToList<ICalnoNexPlayerData>();
        }

        public uint GetAfterDamageInvulnerabilityMilliseconds()
        {
            return (uint) DamageUtility.AfterDamageInvulnerabilityMilliseconds;
        }

        public IList<IDeviceData> GetAllGunDevices()
        {
            return _matchPageViewModel.TeamHostDevices.SelectMany(x => x.MatchSlaveDevices).ToList<IDeviceData>();
        }

        public IEnumerable<DominationBucketColor> GetDominationBucketColors()
        {
            // Outside DominationBox mode the answer is the single Automatic colour, whatever teams
            // exist.
            if (_matchPageViewModel.WinningMode != WinningMode.DominationBox)
            {
                return new[] { DominationBucketColor.Automatic };
            }

            // Deferred LINQ query: the colours come from the visible player teams, in Teams order,
            // at the moment the caller enumerates them.
            return _matchPageViewModel.Teams
                                      .Where(x => x.IsVisible && x.DisplayType == GameModeTeamDisplayType.Player)
                                      .Select(x => x.Color.ToDominationBucketColor());
        }

        public bool GetFriendlyFire()
        {
            return _matchPageViewModel.FriendlyFire;
        }

        public int GetMatchDurationInflatedMilliseconds()
        {
            // Adds 5% to the remaining time, truncated; for example 600000 ms gives 630000 ms.
            return (int)(GetMatchDurationMilliseconds() * 1.05);
        }

        public int GetMatchDurationMilliseconds()
        {
            // Uses the time still remaining, so once the clock has started this is less than the
            // full configured length.
            return (int)_matchPageViewModel.TimeRemaining.TotalMilliseconds;
        }

        public short GetMatchSessionId()
        {
            return _matchPageViewModel.MatchSessionId;
        }

        public short GetMaximumRefreshTime()
        {
            return _matchPageViewModel.TeamHostDevices.GetMaximumRefreshTime();
        }

        public short GetMinimumRefreshTime()
        {
            return _matchPageViewModel.TeamHostDevices.GetMinimumRefreshTime();
        }

        public uint GetRespawnDelayMilliseconds()
        {
            // Converts seconds to milliseconds; for example a 5 second delay gives 5000.
            return (uint)(DamageUtility.RespawnBoxDelaySeconds * 1000);
        }
        #endregion IDeviceIdAnnounceServerFactoryContext ##########################################

        #region IGameInformationFactoryContext ####################################################

        public int GetMatchCountdownMilliseconds()
        {
            return (int)_matchPageViewModel.Countdown.TotalMilliseconds;
        }

        public bool Are10BitIdsRequired()
        {
            // True if any host device is a DoubleGun or DoubleGunBarrier; false when there are no
            // host devices.
            return _matchPageViewModel.TeamHostDevices.Any(x => x.DeviceType == DeviceType.DoubleGun || 
                                                                x.DeviceType == DeviceType.DoubleGunBarrier);
        }

        public byte GetHiddenTeamNumber()
        {
            // With the single loadable device on team 3 this gives 4, a team number one above any
            // loaded device.
            var maximumTeamNumber = AllLoadableDevices.Max(x => x.GetTeamNumber());

            return (byte)(maximumTeamNumber + 1);
        }

        #endregion IGameInformationFactoryContext #################################################

        #endregion Methods ########################################################################
    }
}
