/*
 * Adapts a target match setup page view model to the executor, device-ID announce server and
 * game-information factory context interfaces. Only the device list, the cancellation flag and the
 * session ID are read from the view model, live on each access. Every other member returns a fixed
 * value: empty collections, zero delays and countdown, int.MaxValue durations, friendly fire on
 * and hidden team 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Windows.ViewModels.Helpers {
    public class TargetMatchSetupPageViewModelContext : IBaseExecutorContext, IDeviceIdAnnounceServerFactoryContext, IGameInformationFactoryContext, ISuperBaseContext {
        /// <summary>
        /// Every view-model-backed member reads through this reference.
        /// </summary>
        private readonly TargetMatchSetupPageViewModel _viewModel;

        public TargetMatchSetupPageViewModelContext( TargetMatchSetupPageViewModel viewModel ) {
            _viewModel = viewModel;
        }

        public IEnumerable<ILoadableDevice> AllLoadableDevices {
            get {
                // OfType keeps only wireless targets, so other target kinds are never loaded. The
                // query is lazy and rereads the team's targets each time it is enumerated.
                return _viewModel.TargetTeam.Targets.OfType<TargetWirelessViewModel>();
            }
        }

        public bool CancellationPending {
            get {
                // Polled rather than cached, so a cancellation requested after setup starts is
                // still seen.
                return _viewModel.CancellationPending;
            }
        }

        public InfraredBankType InfraredBankType {
            get {
                return InfraredBankType.Random;
            }
        }

        public short GetMatchSessionId() {
            return _viewModel.MatchSessionId;
        }

        public IList<ICalnoNexPlayerData> Get10BitDevicesThatShoot() {
            // Empty arrays rather than null, so callers can enumerate without a null check.
            return new ICalnoNexPlayerData[0];
        }

        public IList<IDeviceData> GetAllGunDevices() {
            return new IDeviceData[0];
        }

        public uint GetAfterDamageInvulnerabilityMilliseconds() {
            return 0;
        }

        public IEnumerable<DominationBucketColor> GetDominationBucketColors() {
            return new DominationBucketColor[0];
        }

        public bool GetFriendlyFire() {
            return true;
        }

        public int GetMatchDurationInflatedMilliseconds() {
            // Same int.MaxValue as the plain duration below.
            return int.MaxValue;
        }

        public int GetMatchDurationMilliseconds() {
            return int.MaxValue;
        }

        public uint GetRespawnDelayMilliseconds() {
            return 0;
        }

        public int GetMatchCountdownMilliseconds() {
            return 0;
        }

        public bool Are10BitIdsRequired() {
            return false;
        }

        public byte GetHiddenTeamNumber() {
            return 1;
        }

        public short GetMaximumRefreshTime() {
            throw new NotImplementedException();
        }

        public short GetMinimumRefreshTime() {
            throw new NotImplementedException();
        }
    }
}
